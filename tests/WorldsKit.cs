using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static TestKit;

// What the scenes of the worlds, map, bigger zone, space, village and intro jobs hold, built as a scene
// would hold them (objects placed inactive, fields set, then activated), and the prefabs they spawn from,
// each with the project's component on it. Exceptions logged by game scripts are collected.
public sealed class WorldsKit : IDisposable
{
	public readonly List<string> Errors;
	public GameMgr Mgr;
	readonly Vector3 m_Gravity = Physics.gravity;

	public WorldsKit()
	{
		Mgr = TestRun.Boot();
		Physics.gravity = Vector3.zero;
		Errors = WatchExceptions();
		SoundPrefab();
	}

	public void Dispose()
	{
		Physics.gravity = m_Gravity;
	}

	public void NoErrors()
	{
		NoExceptions(Errors);
	}

	// The objects a number scene holds (camera, World, effects folders, floor, scene services) and the
	// block prefabs its pieces spawn from.
	public NumSceneDirectoryServices NumberScene(Vector3 cam, float size = 10f)
	{
		for (int pow = 1; pow <= 1000; pow *= 10)
			for (int n = 1; n <= 10; n++) BlockPrefab("Prefab/Block/" + pow + "/Block" + n, n);
		BlockPrefab("Prefab/Block/1/FakeBlock1", 1);
		GameObject snap = EngineHost.CreatePrefab("Prefab/FXSnapPlusPrefab");
		Child(snap, "Le0").AddComponent<SWF_Animation>();
		snap.AddComponent<FXSnapScript>();
		EngineHost.CreatePrefab("Prefab/FXNoEat").AddComponent<FXNoEat>();
		EngineHost.CreatePrefab("Prefab/Fire").AddComponent<MeshRenderer>();
		EngineHost.CreatePrefab("Prefab/FX/SmokeBlock").AddComponent<ParticleSystem>();
		EngineHost.CreatePrefab("Prefab/FX/SmokeGround").AddComponent<ParticleSystem>();
		MainCamera(cam, size);
		Place("World", Vector3.zero).SetActive(true);
		Place("FxFolder", Vector3.zero).SetActive(true);
		Place("FX_Snap", new Vector3(-25, 0, 0)).SetActive(true);
		GameObject floor = Place("Cube_Down", new Vector3(0, -6, 0));
		floor.AddComponent<BoxCollider>().size = new Vector3(400, 1, 1);
		floor.SetActive(true);
		GameObject nsds = Place("NumSceneDirectoryServices", Vector3.zero);
		NumSceneDirectoryServices services = nsds.AddComponent<NumSceneDirectoryServices>();
		nsds.SetActive(true);
		return services;
	}

	// A rod: the prefab root holds the item (at local), stretched to its value, with its shadow, fire and face.
	public static void BlockPrefab(string path, int n, Vector3 local = default(Vector3))
	{
		GameObject root = EngineHost.CreatePrefab(path);
		GameObject item = Child(root, root.name, local);
		item.transform.localScale = new Vector3(1, n, 1);
		Child(item, "Shadow").AddComponent<MeshRenderer>();
		Child(item, "Fire");
		Child(item, "Le" + n).AddComponent<SWF_Numb>();
		item.AddComponent<BoxCollider>();
		item.AddComponent<Rigidbody>();
		item.AddComponent<MeshRenderer>();
		item.AddComponent<BT_TetriBlock_Item>().m_Value = n;
	}

	// A block as the level builders place one (LevelGenerator.CreateNum's config), with the rods joined
	// on top of it if any.
	public static void Block(int value, Vector3 pos, params int[] sub)
	{
		NumConfig config = new NumConfig();
		config.NumT = NumFactory.NumType.BLOC;
		config.Value = value;
		config.SubValue = new List<int>(sub);
		config.Position = pos;
		config.RootObject = "World";
		NumSceneDirectoryServices.m_Instance.m_DesignFactory.FindOrInstantiate(config);
	}

	public static List<BT_TetriBlock_Item> Blocks()
	{
		return UnityEngine.Object.FindObjectsOfType<BT_TetriBlock_Item>().ToList();
	}

	// The loading curtain prefab (a GOLoader with its shield) and the loading scene.
	public void Loading()
	{
		LoadingCurtainPrefab();
		EngineHost.RegisterScene("ScLoading", () =>
		{
			MainCamera(Vector3.zero, 10f);
			GameObject go = Place("ScLoading", Vector3.zero);
			go.AddComponent<ScLoading>();
			go.SetActive(true);
		});
	}

	// The block toolbox under its viewport anchor: one child per power of ten and the head display.
	public static BT_ToolBox_Specific Toolbox(float viewportY, int forced)
	{
		GameObject anchor = Place("ToolBoxAnchor", Vector3.zero);
		GUIAnchor a = anchor.AddComponent<GUIAnchor>();
		a.m_Cam = Camera.main;
		a.m_ViewportPosition = new Vector3(0.1f, viewportY, 10f);
		GameObject tb = Child(anchor, "ToolBoxRight");
		GameObject pow0 = Child(tb, "Pow0");
		GameObject info = Child(tb, "Info");
		List<GameObject> heads = Enumerable.Range(1, 10).Select(i => Child(info, "Head" + i)).ToList();
		BT_ToolBox_Specific tool = tb.AddComponent<BT_ToolBox_Specific>();
		SetField(tool, "m_GOTenPow", new[] { pow0 });
		ToolBoxBlocInfo tbi = info.AddComponent<ToolBoxBlocInfo>();
		SetField(tbi, "m_Warp", tool);
		SetField(tbi, "m_LHeads", heads);
		SetField(tool, "m_TlbInfo", tbi);
		tool.m_ForcedValue = forced;
		anchor.SetActive(true);
		return tool;
	}

	// A press and release of the mouse over a world point, after a frame over it.
	public static void Click(Vector3 world)
	{
		TestKit.Drag(world, world, 0);
	}
}
