using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestKit;

// What the menu tests place as their scenes would hold, and the player's taps. Not game code.
public static class MenusHelp
{
	public static List<string> Errors = new List<string>();

	// The start in a folder (a new one unless given), listening for exception logs from the first frame.
	public static GameMgr Boot(string folder = null)
	{
		global::Boot.Start(folder ?? TestRun.NewFolder());
		SoundPrefab();
		Errors = WatchExceptions(true);
		EngineHost.RunFrames(2);
		return GameMgr.m_Instance;
	}

	public static void NoErrors()
	{
		NoExceptions(Errors);
	}

	public static GameObject Go(string name, GameObject parent = null, Vector3 pos = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.position = pos;
		return go;
	}

	// A component placed as in a scene: the object inactive while its fields are set, then activated.
	public static T Place<T>(string name, Vector3 pos, Action<T> fields = null, GameObject parent = null, bool collider = true) where T : Component
	{
		GameObject go = Go(name, parent, pos);
		go.SetActive(false);
		if (collider) go.AddComponent<BoxCollider>();
		T c = go.AddComponent<T>();
		if (fields != null) fields(c);
		go.SetActive(true);
		return c;
	}

	public static void Press(GameObject go) { MouseDown(go.transform.position); }

	// A tap on the object: press, release, then a frame for what it started.
	public static void Tap(GameObject go) { Click(go.transform.position); EngineHost.Frame(); }

	// Moves the held mouse by dy pixels up the screen over a few frames.
	public static void Drag(float dy)
	{
		Vector3 p = Input.mousePosition;
		for (int i = 1; i <= 4; i++) { Input.SetMousePosition(p + new Vector3(0, dy * i / 4, 0)); EngineHost.Frame(); }
	}

	// The fade prefab and loading scene ScLoading.LoadLevel goes through, and the named scenes
	// (a camera plus what build adds).
	public static void Scenes(params string[] names)
	{
		Loaded = null;
		LoadingCurtainPrefab();
		EngineHost.RegisterScene("ScLoading", () => { MainCamera(); Go("Loading").AddComponent<ScLoading>(); });
		foreach (string n in names) EngineHost.RegisterScene(n, () => { MainCamera(); Loaded = n; });
	}

	public static string Loaded;

	// Runs until that scene is loaded and the fade is over.
	public static void WaitScene(string scene)
	{
		for (int i = 0; i < 1000 && (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != scene || UnityEngine.Object.FindObjectOfType<GOLoader>() != null); i++)
			EngineHost.Frame();
		Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	public static void RunUntilLoaded(string scene)
	{
		for (int i = 0; i < 1000 && Loaded != scene; i++) EngineHost.Frame();
		Assert.Equal(scene, Loaded);
	}
}
