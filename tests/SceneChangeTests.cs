using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static PlatformScene;
using static TestKit;

public class SceneChangeTests
{
	// The curtain prefab: LoadAnimRod (a GOLoader) with its background, its own camera and the rod it drops.
	internal static void CurtainPrefab()
	{
		GameObject rod = EngineHost.CreatePrefab("Prefab/Load/Rod");
		RodPicture(rod);

		GameObject prefab = EngineHost.CreatePrefab("Prefab/LoadAnimRod");
		GameObject back = new GameObject("Background");
		back.AddComponent<MeshRenderer>();
		back.transform.parent = prefab.transform;
		GameObject cam = new GameObject("LoadCam");
		cam.AddComponent<Camera>().orthographic = true;
		cam.transform.parent = prefab.transform;
		prefab.AddComponent<Animation>();
		LoadAnimRod loader = prefab.AddComponent<LoadAnimRod>();
		SetField(loader, "m_RodPrefab", rod);
		SetField(loader, "m_Background", back);
		SetField(loader, "m_Cam", cam.GetComponent<Camera>());
	}

	[Fact]
	public void LoadLevelFadesInSwitchesThroughScLoadingToTheTargetAndFadesOut()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		SoundPrefab();
		CurtainPrefab();
		EngineHost.RegisterScene("ScLoading", () => { MainCamera(); Place<ScLoading>("ScLoading"); });
		EngineHost.RegisterScene("ScRockYou", () => { MainCamera(); new GameObject("RockYouStage"); });
		EngineHost.RegisterScene("ScPuzzle", () => { MainCamera(); new GameObject("PuzzleStage"); });
		MainCamera();
		Screen.orientation = ScreenOrientation.Portrait;

		int exits = 0;
		ScLoading.m_OnLevelExit = () => exits++;
		ScLoading.LoadLevel("ScRockYou");
		Assert.Equal(1, exits);
		Assert.True(Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight);
		Assert.False(Screen.autorotateToPortrait);

		LoadAnimRod curtain = Object.FindObjectOfType<LoadAnimRod>();
		Assert.NotNull(curtain);
		Assert.True(GOLoader.m_IsLoading);
		EngineHost.RunFrames(5);

		// A second load asked during the fade is ignored: no exit callback, its target never loads.
		ScLoading.m_OnLevelExit = () => exits++;
		ScLoading.LoadLevel("ScPuzzle");
		Assert.Equal(1, exits);
		Assert.Single(Object.FindObjectsOfType<LoadAnimRod>());

		// The rods fall (fade in), then the loading scene comes, which loads the target.
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "ScLoading", 1000));
		Assert.True(curtain != null);
		Assert.Equal(200, curtain.GetComponentsInChildren<RodSprite>().Length);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "ScRockYou", 1000));
		Assert.NotNull(GameObject.Find("RockYouStage"));
		Assert.True(curtain != null);

		// The rods leave (fade out) and the curtain is destroyed.
		Assert.True(RunUntil(() => curtain == null, 1000));
		Assert.False(GOLoader.m_IsLoading);
		EngineHost.RunFrames(10);
		Assert.Equal("ScRockYou", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("PuzzleStage"));
		// The curtain's sounds are gone too (the kept end sound destroys itself once played).
		Assert.Empty(Object.FindObjectsOfType<AudioSource>());
		Assert.Equal(1, exits);
		ScLoading.m_OnLevelExit = null;
		NoExceptions(exceptions);
	}

	[Fact]
	public void ACurtainPlayingItsClipsFollowsTheCameraAndUnlistedLevelsArePortrait()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		// The curtain in its clip form: the GOLoader plays LoadAnimFI and LoadFO on its Animation.
		GameObject prefab = EngineHost.CreatePrefab("Prefab/LoadAnimRod");
		GameObject shield = new GameObject("Bouclier");
		shield.AddComponent<MeshRenderer>();
		shield.transform.parent = prefab.transform;
		prefab.AddComponent<Animation>();
		prefab.AddComponent<GOLoader>().m_Bouclier = shield;
		EngineHost.RegisterScene("ScLoading", () => { MainCamera(); Place<ScLoading>("ScLoading"); });
		EngineHost.RegisterScene("ScIntro", () => MainCamera().transform.position = new Vector3(5, 0, -10));
		MainCamera();
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		ScLoading.LoadLevel("ScIntro");
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.True(Screen.autorotateToPortrait && Screen.autorotateToPortraitUpsideDown);
		Assert.False(Screen.autorotateToLandscapeLeft);
		GOLoader curtain = Object.FindObjectOfType<GOLoader>();
		Renderer shade = curtain.transform.Find("Bouclier").GetComponent<Renderer>();
		Assert.True(shade.enabled);
		Assert.Equal(0.5f, shade.material.GetColor("_TintColor").a);
		Assert.Equal(new Vector3(0, 0, -9), curtain.transform.position);

		// The fade-in clip plays a second, then the loading scene and the target come.
		EngineHost.RunSeconds(0.9f);
		Assert.Equal("", SceneManager.GetActiveScene().name);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "ScIntro", 100));
		EngineHost.Frame();
		Assert.Equal(new Vector3(5, 0, -9), curtain.transform.position);
		Assert.True(GOLoader.m_IsLoading);

		// The fade-out clip plays, then the curtain goes.
		Assert.True(RunUntil(() => curtain == null, 100));
		Assert.False(GOLoader.m_IsLoading);
		Assert.False(shade.enabled);
		NoExceptions(exceptions);
	}

	[Fact]
	public void FadeClearsInHalfItsDurationAndCallsBackWhenDark()
	{
		TestRun.Boot();
		Fade fade = Place<Fade>("Fade", f => f.gameObject.AddComponent<MeshRenderer>());
		Material tint = fade.GetComponent<Renderer>().material;
		EngineHost.Frame();
		Assert.Same(fade, Fade.Instance);
		EngineHost.RunSeconds(0.25f);
		Assert.InRange(tint.GetColor("_TintColor").a, 0.22f, 0.26f);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(0f, tint.GetColor("_TintColor").a);

		int called = 0;
		fade.StartOut(() => called++);
		EngineHost.RunSeconds(0.9f);
		Assert.Equal(0.5f, tint.GetColor("_TintColor").a);
		Assert.Equal(0, called);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(1, called);
		Assert.Equal(-1f, fade.m_StartTime);
	}
}
