using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// What the platform tests place as a scene or prefab would hold, and the player's input.
public static class PlatformScene
{
	// Exceptions the game logs (the loop goes on after them); a test asserts the list stays empty.
	public static List<string> WatchExceptions()
	{
		List<string> found = new List<string>();
		Application.logMessageReceived += (msg, stack, type) =>
		{
			if (type == LogType.Exception) found.Add(msg + "\n" + stack);
		};
		return found;
	}

	public static List<string> WatchLog()
	{
		List<string> found = new List<string>();
		Application.logMessageReceived += (msg, stack, type) => found.Add(msg);
		return found;
	}

	public static void NoExceptions(List<string> exceptions)
	{
		Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
	}

	// An orthographic main camera at z -10 looking at the origin, 5 units half height.
	public static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5f;
		return cam;
	}

	// The prefab SoundMgr instantiates for every sound.
	public static void SoundPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("Prefab/Sound");
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<TimedAutodestroy>();
	}

	// A scene object: built inactive, fields set, then activated (Awake runs as a scene loads).
	public static T Place<T>(string name, Action<T> fields = null, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		T c = go.AddComponent<T>();
		if (fields != null) fields(c);
		go.SetActive(true);
		return c;
	}

	// An inspector field, private or not.
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new ArgumentException(field);
	}

	public static Vector3 ScreenOf(Vector3 world)
	{
		return Camera.main.WorldToScreenPoint(world);
	}

	// The mouse goes to that screen point; the button goes down or up; one frame runs.
	public static void Mouse(Vector3 screen, bool? button = null)
	{
		Input.SetMousePosition(screen);
		if (button.HasValue) Input.SetMouseButton(0, button.Value);
		EngineHost.Frame();
	}

	public static void Click(Vector3 world)
	{
		Mouse(ScreenOf(world), true);
		Mouse(ScreenOf(world), false);
	}

	public static Touch Finger(int id, Vector3 world)
	{
		Touch t = new Touch();
		t.fingerId = id;
		t.position = ScreenOf(world);
		return t;
	}

	// Frames until the condition holds; false if it never does within the bound.
	public static bool RunUntil(Func<bool> done, int maxFrames = 1000)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (done()) return true;
			EngineHost.Frame();
		}
		return done();
	}
}
