using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PlatformScene;
using static TestKit;

public class SoundTests
{
	// The options panel: the music slider knob under its bar.
	static BT_MusicOnOff Slider()
	{
		GameObject bar = new GameObject("MusicBar");
		return Place<BT_MusicOnOff>("BT_MusicOnOff", s => s.gameObject.AddComponent<BoxCollider>(), bar.transform);
	}

	static float Stored()
	{
		return float.Parse(GameMgr.m_Instance.m_DataStorer.GetString("MusicVolume", "-1"));
	}

	[Fact]
	public void DraggingTheMusicSliderSetsSavesAndPlaysTheVolumeAndItOpensThereAgain()
	{
		string folder = TestRun.NewFolder();
		TestRun.Boot(folder);
		List<string> exceptions = WatchExceptions();
		MainCamera();
		SoundPrefab();
		AudioSource music = SoundMgr.PlayMusic("Sound/boucleGen", 0.6f);
		SoundAmbiance ambiance = Place<SoundAmbiance>("Ambiance", a =>
		{
			SetField(a, "m_Sound", Resources.Load<AudioClip>("Sound/Ambiance/Wind"));
			SetField(a, "m_Volume", 1f);
		});
		BT_MusicOnOff slider = Slider();
		EngineHost.RunSeconds(2.1f);
		Assert.Equal(0.4f, PrefMgr.m_MusicVolume);
		Assert.Equal(0.24f, music.volume, 4);
		Assert.Equal(0.4f, ambiance.m_Source.volume, 4);
		Assert.True(ambiance.m_Source.isPlaying && ambiance.m_Source.loop);
		float opened = slider.transform.localPosition.x;

		// Pressing the knob where it stands and letting go leaves the volume as it was.
		Click(slider.transform.position);
		Mouse(ScreenOf(slider.transform.position) + new Vector3(3, 0, 0), true);
		Mouse(ScreenOf(slider.transform.position), false);
		Assert.Equal(0.4f, PrefMgr.m_MusicVolume, 2);

		// Drag the knob to x 1.2 of the 1.8 end: the volume is that part of 1.5 times the default.
		Mouse(ScreenOf(slider.transform.position), true);
		Mouse(ScreenOf(new Vector3(0.5f, 0, 0)));
		Mouse(ScreenOf(new Vector3(1.2f, 0, 0)));
		Assert.Equal(1.2f, slider.transform.localPosition.x, 3);
		float vol = (1.2f + 0.62f) / (1.8f + 0.62f) * 0.6f;
		Assert.Equal(vol, PrefMgr.m_MusicVolume, 3);
		Assert.Equal(0.6f * vol, music.volume, 3);
		EngineHost.Frame();
		Assert.Equal(vol, ambiance.m_Source.volume, 3);
		Assert.Equal(0.4f, Stored(), 2);
		Mouse(ScreenOf(new Vector3(1.2f, 0, 0)), false);
		Assert.Equal(vol, Stored(), 4);

		// Past the end the knob stops at the end.
		Mouse(ScreenOf(slider.transform.position), true);
		Mouse(ScreenOf(new Vector3(4f, 0, 0)));
		Mouse(ScreenOf(new Vector3(4f, 0, 0)), false);
		Assert.Equal(1.8f, slider.transform.localPosition.x, 3);
		Assert.Equal(0.6f, PrefMgr.m_MusicVolume, 3);
		Mouse(ScreenOf(slider.transform.position), true);
		Mouse(ScreenOf(new Vector3(1.2f, 0, 0)));
		Mouse(ScreenOf(new Vector3(1.2f, 0, 0)), false);
		NoExceptions(exceptions);

		// After a restart the slider opens where the saved volume puts it.
		TestRun.Boot(folder);
		Assert.Equal(vol, PrefMgr.m_MusicVolume, 3);
		MainCamera();
		slider = Slider();
		EngineHost.Frame();
		Assert.Equal(1.2f, slider.transform.localPosition.x, 3);
		Assert.NotEqual(opened, slider.transform.localPosition.x);
	}

	static SoundAmbiance Ambiance(string sound, float volume)
	{
		return Place<SoundAmbiance>("Ambiance " + sound, a =>
		{
			SetField(a, "m_Sound", Resources.Load<AudioClip>("Sound/Ambiance/" + sound));
			SetField(a, "m_Volume", volume);
		});
	}

	[Fact]
	public void AmbianceFadesInAndANewOneFadesTheOldOneOutSmoothly()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		MainCamera();
		SoundPrefab();

		// The rain fades in over 2 s to its volume times the music volume (0.4).
		SoundAmbiance rain = Ambiance("Rain", 0.5f);
		EngineHost.RunSeconds(1f);
		Assert.Equal(0.1f, rain.m_Source.volume, 2);
		EngineHost.RunSeconds(1.1f);
		Assert.Equal(0.2f, rain.m_Source.volume, 3);

		// The wind comes in: the rain fades from where it is, without a jump, and goes.
		SoundAmbiance wind = Ambiance("Wind", 1f);
		EngineHost.Frame();
		Assert.InRange(rain.m_Source.volume, 0.19f, 0.2f);
		EngineHost.RunSeconds(1f);
		Assert.Equal(0.1f, rain.m_Source.volume, 2);
		Assert.Equal(0.2f, wind.m_Source.volume, 2);
		EngineHost.RunSeconds(1.1f);
		Assert.True(rain == null);
		Assert.Equal(0.4f, wind.m_Source.volume, 3);
		NoExceptions(exceptions);
	}
}
