using System;
using UnityEngine;
using static TestKit;

// Scene building and player input shared by the pre-school, practice and handwriting tests.
public static class LessonScene
{
	// An object as a scene holds it: placed inactive, its components added and set, then activated.
	public static GameObject Obj(string name, Transform parent, Vector3 pos, params Type[] components)
	{
		GameObject go = Place(name, pos, parent);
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
		GameObject go = Child(parent, name, localPos);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}
