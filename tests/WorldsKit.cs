using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// What the scenes of the worlds, map, bigger zone, space, village and intro jobs hold, built as a scene
// would hold them (objects placed inactive, fields set, then activated), and the prefabs they spawn from,
// each with the project's component on it. Exceptions logged by game scripts are collected.
public sealed class WorldsKit : IDisposable
{
	public readonly List<string> Errors = new List<string>();
	public GameMgr Mgr;
	readonly Vector3 m_Gravity = Physics.gravity;

	public WorldsKit()
	{
		Mgr = TestRun.Boot();
		Physics.gravity = Vector3.zero;
		Application.logMessageReceived += OnLog;
		SetStatic(typeof(NumFactory), "m_Instance", null);
		SetStatic(typeof(BT_Generic_Item), "m_PrefabSnap", null);
		SetStatic(typeof(BT_Generic_Item), "Prefab_FX", null);
		SetStatic(typeof(BT_Generic_Item), "FxFolder", null);
		SetStatic(typeof(SoundMgr), "m_PrefabSound", null);
		BT_Generic_Item.m_LTetriblockHold.Clear();
		GameObject sound = EngineHost.CreatePrefab("Prefab/Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<TimedAutodestroy>();
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		Physics.gravity = m_Gravity;
	}

	void OnLog(string message, string stack, LogType type)
	{
		if (type == LogType.Exception) Errors.Add(message + "\n" + stack);
	}

	public void NoErrors()
	{
		Assert.True(Errors.Count == 0, string.Join("\n", Errors));
	}

	public static void SetStatic(Type t, string name, object value)
	{
		t.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	public static object Get(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	public static void Set(object o, string name, object value)
	{
		o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
	}

	// An inactive object, as a scene holds it before it loads.
	public static GameObject Place(string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	public static GameObject Child(GameObject parent, string name, Vector3 local = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	public static Camera MainCamera(Vector3 pos, float size = 10f)
	{
		GameObject cam = Place("Main Camera", pos);
		cam.tag = "MainCamera";
		Camera c = cam.AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = size;
		cam.SetActive(true);
		return c;
	}

	public static Vector3 Screen(Vector3 world)
	{
		return Camera.main.WorldToScreenPoint(world);
	}

	// A press and release of the mouse over a world point.
	public static void Click(Vector3 world)
	{
		Input.SetMousePosition(Screen(world));
		EngineHost.Frame();
		Input.SetMouseButton(0, true);
		EngineHost.Frame();
		Input.SetMouseButton(0, false);
		EngineHost.Frame();
	}
}
