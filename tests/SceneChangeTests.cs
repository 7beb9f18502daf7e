using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static PlatformScene;

public class SceneChangeTests
{
	// The curtain prefab: LoadAnimRod (a GOLoader) with its background, its own camera and the rod it drops.
	internal static void CurtainPrefab()
	{
		GameObject rod = EngineHost.CreatePrefab("Prefab/Load/Rod");
		rod.AddComponent<RodSprite>();

		GameObject prefab = EngineHost.CreatePrefab("Prefab/LoadAnimRod");
		GameObject back = new GameObject("Background");
		back.AddComponent<MeshRenderer>();
		back.transform.parent = prefab.transform;
		GameObject cam = new GameObject("LoadCam");
		cam.AddComponent<Camera>().orthographic = true;
		cam.transform.parent = prefab.transform;
		prefab.AddComponent<Animation>();
		LoadAnimRod loader = prefab.AddComponent<LoadAnimRod>();
		Set(loader, "m_RodPrefab", rod);
		Set(loader, "m_Background", back);
		Set(loader, "m_Cam", cam.GetComponent<Camera>());
	}

	[Fact]
	public void J2_LoadLevelFadesInSwitchesThroughScLoadingToTheTargetAndFadesOut()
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
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "ScLoading"));
		Assert.True(curtain != null);
		Assert.Equal(200, curtain.GetComponentsInChildren<RodSprite>().Length);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "ScRockYou"));
		Assert.NotNull(GameObject.Find("RockYouStage"));
		Assert.True(curtain != null);

		// The rods leave (fade out) and the curtain is destroyed.
		Assert.True(RunUntil(() => curtain == null));
		Assert.False(GOLoader.m_IsLoading);
		EngineHost.RunFrames(10);
		Assert.Equal("ScRockYou", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("PuzzleStage"));
		Assert.Equal(1, exits);
		NoExceptions(exceptions);
	}
}
