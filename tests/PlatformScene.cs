using System;
using System.Collections.Generic;
using UnityEngine;
using static TestKit;

// What the platform tests place as a scene or prefab would hold, and the player's input.
public static class PlatformScene
{
	public static List<string> WatchLog()
	{
		List<string> found = new List<string>();
		Application.logMessageReceived += (msg, stack, type) => found.Add(msg);
		return found;
	}

	// A scene object: built inactive, fields set, then activated (Awake runs as a scene loads).
	public static T Place<T>(string name, Action<T> fields = null, Transform parent = null) where T : Component
	{
		GameObject go = TestKit.Place(name, Vector3.zero, parent);
		T c = go.AddComponent<T>();
		if (fields != null) fields(c);
		go.SetActive(true);
		return c;
	}

	// The mouse goes to that screen point; the button goes down or up; one frame runs.
	public static void Mouse(Vector3 screen, bool? button = null)
	{
		Input.SetMousePosition(screen);
		if (button.HasValue) Input.SetMouseButton(0, button.Value);
		EngineHost.Frame();
	}

	public static Touch Finger(int id, Vector3 world)
	{
		Touch t = new Touch();
		t.fingerId = id;
		t.position = ScreenOf(world);
		return t;
	}
}
