using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Scene building and player input shared by the pre-school, practice and handwriting tests.
public static class Issue10Scene
{
	// An object as a scene holds it: placed inactive, its components added and set, then activated.
	public static GameObject Obj(string name, Transform parent, Vector3 pos, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject Live(string name, Transform parent, Vector3 pos, params Type[] components)
	{
		GameObject go = Obj(name, parent, pos, components);
		go.SetActive(true);
		return go;
	}

	// A prefab child (prefab parts are never activated by hand).
	public static GameObject Part(GameObject parent, string name, Vector3 localPos, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPos;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// The sound prefab SoundMgr plays its clips through.
	public static void SoundPrefab()
	{
		GameObject sound = EngineHost.CreatePrefab("Prefab/Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<TimedAutodestroy>();
	}

	// The main camera, orthographic, looking along +z from z = -10.
	public static Camera MainCamera(Vector3 pos, float size, params Type[] components)
	{
		GameObject go = Obj("Main Camera", null, new Vector3(pos.x, pos.y, -10f), components);
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = size;
		go.SetActive(true);
		return cam;
	}

	public static Vector3 ToScreen(Vector3 world)
	{
		return Camera.main.WorldToScreenPoint(world);
	}

	// Mouse moved onto a world point, then held down for a frame.
	public static void MouseDown(Vector3 world)
	{
		Input.SetMousePosition(ToScreen(world));
		Input.SetMouseButton(0, true);
		EngineHost.Frame();
	}

	public static void MouseMove(Vector3 world, int frames = 1)
	{
		Input.SetMousePosition(ToScreen(world));
		EngineHost.RunFrames(frames);
	}

	public static void MouseUp()
	{
		Input.SetMouseButton(0, false);
		EngineHost.Frame();
	}

	public static void Click(Vector3 world)
	{
		MouseDown(world);
		MouseUp();
	}

	// Frames until the condition holds (at most max).
	public static bool RunUntil(Func<bool> done, int max = 3000)
	{
		for (int i = 0; i < max; i++)
		{
			if (done()) return true;
			EngineHost.Frame();
		}
		return done();
	}

	// Collects the exceptions the game logs (the loop goes on after them).
	public static List<string> WatchExceptions()
	{
		List<string> list = new List<string>();
		Application.logMessageReceived += (msg, stack, type) =>
		{
			if (type == LogType.Exception) list.Add(msg + "\n" + stack);
		};
		return list;
	}

	public static void NoExceptions(List<string> logged)
	{
		Assert.True(logged.Count == 0, string.Join("\n---\n", logged));
	}
}
