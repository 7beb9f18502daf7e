using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static TestKit;

// The number-play scene as a level holds it (camera, World, FxFolder, floor, scene services) and the
// prefabs its pieces spawn from: each carries the project's component, a collider and the children
// the code looks up by name. Input goes in as the mouse or fingers, read by GameMgr's MultiTouchMgr2.
public sealed class NumberPlayScene : IDisposable
{
	public readonly List<string> Errors;
	public GameMgr Mgr;
	public GameObject World;
	readonly Vector3 m_Gravity = Physics.gravity;

	public NumberPlayScene()
	{
		Mgr = TestRun.Boot();
		// The stand-in has no contact solver: nothing rests on the floor, so pieces float.
		Physics.gravity = Vector3.zero;
		Errors = WatchExceptions();

		RegisterPrefabs();

		MainCamera(new Vector3(0, 5, -20), 10);
		World = Place("World", Vector3.zero);
		World.SetActive(true);
		Place("FxFolder", Vector3.zero).SetActive(true);
		Place("FX_Snap", new Vector3(-25, 0, 0)).SetActive(true);
		GameObject map = Place("Map", Vector3.zero);
		map.SetActive(true);
		GameObject floor = Place("Cube_Down", new Vector3(0, -6, 0), map.transform);
		floor.AddComponent<BoxCollider>().size = new Vector3(400, 1, 1);
		floor.SetActive(true);
		GameObject nsds = Place("NumSceneDirectoryServices", Vector3.zero);
		nsds.AddComponent<NumSceneDirectoryServices>();
		nsds.SetActive(true);
		EngineHost.RunFrames(2);
	}

	public void Dispose()
	{
		Physics.gravity = m_Gravity;
	}

	public void NoErrors()
	{
		NoExceptions(Errors);
	}

	// ---- prefabs ----

	void RegisterPrefabs()
	{
		for (int pow = 1; pow <= 1000; pow *= 10)
		{
			for (int n = 1; n <= 10; n++) BlockPrefab("Prefab/Block/" + pow + "/Block" + n, n);
			for (int n = 0; n <= 9; n++) BallPrefab("Prefab/Ball/" + pow + "/Ball_" + n, n, (int)Math.Log10(pow));
		}
		BlockPrefab("Prefab/Block/1/FakeBlock1", 1);
		EngineHost.CreatePrefab("Prefab/Ball/Ball_Link").AddComponent<Ball_Link_Script>();
		GameObject snap = EngineHost.CreatePrefab("Prefab/FXSnapPlusPrefab");
		Child(snap, "Le0").AddComponent<SWF_Animation>();
		snap.AddComponent<FXSnapScript>();
		GameObject noEat = EngineHost.CreatePrefab("Prefab/FXNoEat");
		noEat.AddComponent<MeshRenderer>();
		noEat.AddComponent<FXNoEat>();
		GameObject aspiration = EngineHost.CreatePrefab("Prefab/TuyauV2/AspirationFxGros");
		aspiration.AddComponent<MeshRenderer>();
		aspiration.AddComponent<ParticleSystem>();
		foreach (string fx in new[] { "Prefab/ParticleWarpHot", "Prefab/Trash/Particles", "Prefab/FX/SmokeBlock", "Prefab/FX/SmokeGround", "Prefab/FX/SmokeSlice", "2D/Particules/Prefab_nuageNoir" })
			EngineHost.CreatePrefab(fx);
		BlobPrefab();
		ReceptorRodPrefab();
		ReceptorBallPrefab();
		for (int n = 1; n <= 10; n++)
		{
			StonePrefab("Accessoires/WoodRod_" + n.ToString("00") + "_Movable", n);
			StonePrefab("Accessoires/StoneRod_" + n.ToString("00") + "_Movable", n);
		}
		EngineHost.CreatePrefab("Slice/Particle_slice").AddComponent<ParticleSystem>();
		SoundPrefab();
		EngineHost.CreatePrefab("Prefab/Fire").AddComponent<MeshRenderer>();
	}

	// The pivot of a rod is its bottom unit: the rod stands on it.
	static void BlockPrefab(string path, int n)
	{
		WorldsKit.BlockPrefab(path, n, new Vector3(0, (n - 1) / 2f, 0));
	}

	static void BallPrefab(string path, int n, int tenPow)
	{
		GameObject root = EngineHost.CreatePrefab(path);
		GameObject item = Child(root, root.name);
		Child(item, "Shadow").AddComponent<MeshRenderer>();
		Child(item, "Le" + n).AddComponent<SWF_Ball>();
		Child(item, "Text").AddComponent<TextMesh>();
		item.AddComponent<BoxCollider>();
		item.AddComponent<Rigidbody>();
		item.AddComponent<MeshRenderer>();
		BT_Ball_Item ball = item.AddComponent<BT_Ball_Item>();
		ball.m_Value = n;
		ball.m_TenPow = tenPow;
	}

	static void BlobPrefab()
	{
		GameObject root = EngineHost.CreatePrefab("Prefab/Blob/Blob");
		GameObject item = Child(root, "Blob");
		Child(item, "Shadow").AddComponent<MeshRenderer>();
		GameObject shape = Child(item, "Shape");
		shape.AddComponent<MeshRenderer>();
		shape.AddComponent<Blob_TextureMaker>();
		Child(item, "Visage").AddComponent<MeshRenderer>();
		GameObject ribbon = Child(item, "Ribbon");
		ribbon.AddComponent<MeshRenderer>();
		ribbon.AddComponent<Blob_RibbonMaker>();
		Child(item, "Le1").AddComponent<SWF_Numb>().enabled = false;
		item.AddComponent<BoxCollider>();
		item.AddComponent<Rigidbody>();
		item.AddComponent<BT_Blob_Item>().m_Value = 1;
	}

	// A stone plank the player drags: its drag handle, body, collider and the plank component.
	static void StonePrefab(string path, int n)
	{
		GameObject root = EngineHost.CreatePrefab(path);
		GameObject renders = Child(root, "Renders");
		BoxCollider box = root.AddComponent<BoxCollider>();
		box.size = new Vector3(1, n, 1);
		root.AddComponent<Rigidbody>();
		Dragable_Item drag = root.AddComponent<Dragable_Item>();
		drag.m_DragEnable = true;
		AccessoireStone stone = root.AddComponent<AccessoireStone>();
		stone.m_StoneSize = n;
		drag.m_Accessoire = stone;
		SetField(stone, "m_DgbItm", drag);
		SetField(stone, "m_Renders", renders);
		SetField(stone, "m_LCollider", new List<Collider>());
	}

	static ReceptorRod_Cloche Cloche(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		ReceptorRod_Cloche cloche = go.AddComponent<ReceptorRod_Cloche>();
		foreach (string part in new[] { "Up", "Mid", "Down" })
		{
			GameObject p = Child(go, part);
			p.AddComponent<MeshRenderer>();
			SetField(cloche, "m_Cloche_" + part, p);
		}
		return cloche;
	}

	static List<Material> Materials(int n)
	{
		return Enumerable.Range(0, n).Select(i => new Material((Shader)null)).ToList();
	}

	// The rod receptor: its seat collider, bell, sign, head, speaker, fire and fireworks.
	static void ReceptorRodPrefab()
	{
		GameObject root = EngineHost.CreatePrefab("Receptor/ReceptorRod");
		ReceptorRod_Cloche freeze = Cloche(root, "ClocheFreeze");
		ReceptorRod_Cloche cloche = Cloche(root, "Cloche");
		GameObject panneau = Child(root, "Panneau");
		panneau.AddComponent<MeshRenderer>();
		Receptor_Panneau sign = panneau.AddComponent<Receptor_Panneau>();
		GameObject text = Child(panneau, "Text");
		text.AddComponent<MeshRenderer>();
		SetField(sign, "m_TextMesh", text.AddComponent<TextMesh>());
		root.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		ReceptorScript r = root.AddComponent<ReceptorScript>();
		SetField(r, "m_ClocheFreeze", freeze);
		SetField(r, "m_Cloche", cloche);
		SetField(r, "m_PanneauTxt", sign);
		SetField(r, "m_FireworkLoop", Child(root, "FireworkLoop").AddComponent<ParticleSystem>());
		SetField(r, "m_Firework", Child(root, "Firework").AddComponent<ParticleSystem>());
		foreach (string part in new[] { "Head", "Speaker", "Fire" })
		{
			GameObject go = Child(root, part);
			go.AddComponent<MeshRenderer>();
			SetField(r, "m_" + part, go);
		}
		SetField(r, "m_LNumsMat", Materials(10));
		SetField(r, "m_ClocheMat", Materials(12));
	}

	// The ball receptor: its trigger, the catcher that seats a ball on the stick point, the fires.
	static void ReceptorBallPrefab()
	{
		GameObject root = EngineHost.CreatePrefab("Receptor/ReceptorBall");
		GameObject catcherGo = Child(root, "Catcher");
		BoxCollider catchBox = catcherGo.AddComponent<BoxCollider>();
		catchBox.size = new Vector3(2, 2, 1);
		catchBox.isTrigger = true;
		ReceptorBallCatcher catcher = catcherGo.AddComponent<ReceptorBallCatcher>();
		GameObject fires = Child(root, "Fires");
		Ball_fire_controller fire = fires.AddComponent<Ball_fire_controller>();
		GameObject flame = EngineHost.CreatePrefab("Receptor/Flame");
		flame.AddComponent<MeshRenderer>();
		fire.m_PrefabBase = flame;
		BoxCollider box = root.AddComponent<BoxCollider>();
		box.size = new Vector3(1, 1, 1);
		box.isTrigger = true;
		ReceptorBallScript r = root.AddComponent<ReceptorBallScript>();
		SetField(catcher, "m_ReceptorBall", r);
		SetField(r, "m_BallCatcher", catcher);
		SetField(r, "m_StickPoint", Child(root, "StickPoint"));
		SetField(r, "m_FireController", fire);
		SetField(r, "m_FireworkLoop", Child(root, "FireworkLoop").AddComponent<ParticleSystem>());
		SetField(r, "m_Firework", Child(root, "Firework").AddComponent<ParticleSystem>());
		SetField(r, "m_Text", Child(root, "Text").AddComponent<TextMesh>());
	}

	// A receptor placed as a level places it: through the scene's design factory.
	public static T Receptor<T>(ReceptorBase.ReceptorType type, int needed, Vector3 pos, string group = "Main", int tenPow = 0) where T : ReceptorBase
	{
		ReceptorConfig config = new ReceptorConfig { RType = type, NeededNumb = needed, Position = pos, Group = group, TenPow = tenPow, ShowNumber = true };
		return (T)NumSceneDirectoryServices.m_Instance.m_DesignFactory.FindOrInstantiate(config);
	}

	// An accessory of the village shop: a touch trigger and a body collider, a body, the component.
	public static void AccessoirePrefab(string path, bool vehicle, Accessoire.enumStickPoint stick)
	{
		GameObject root = EngineHost.CreatePrefab(path);
		root.AddComponent<BoxCollider>().isTrigger = true;
		root.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		root.AddComponent<Rigidbody>();
		Accessoire a = root.AddComponent<Accessoire>();
		a.isVehicule = vehicle;
		a.m_StickPoint = stick;
	}

	// The swipe surface behind the pieces, as the number-play scenes hold it.
	public SliceManager PlaceSliceManager()
	{
		GameObject go = Place("SliceManager", new Vector3(0, 0, 5));
		go.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
		SliceManager sm = go.AddComponent<SliceManager>();
		sm.m_ForbidScroll = true;
		go.SetActive(true);
		EngineHost.Frame();
		return sm;
	}

	// A scene object with a trigger box and the given component, its inspector fields set by init.
	public static T PlaceTrigger<T>(string name, Vector3 pos, Vector3 size, Action<T> init = null) where T : Component
	{
		GameObject go = Place(name, pos);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		T c = go.AddComponent<T>();
		if (init != null) init(c);
		go.SetActive(true);
		return c;
	}

	// ---- pieces and input ----

	public List<T> Pieces<T>() where T : BT_Generic_Item
	{
		return World.GetComponentsInChildren<T>().ToList();
	}

	// A drag that rests a few frames before the release (a throw keeps the speed of the last frames).
	public void Drag(Vector3 from, Vector3 to, int steps = 10, bool release = true, int rest = 5)
	{
		TestKit.Drag(from, to, steps, true, 1 + rest, release);
	}

	// Several fingers at once, finger i moving from its first point to its second, then lifted.
	public void DragFingers(int steps, params Vector3[][] moves)
	{
		for (int i = 0; i <= steps + 5; i++)
		{
			float t = Math.Min(1f, i / (float)steps);
			Input.SetTouches(moves.Select((m, f) => new Touch { fingerId = f, position = ScreenOf(Vector3.Lerp(m[0], m[1], t)) }).ToArray());
			EngineHost.Frame();
		}
		Input.SetTouches();
		EngineHost.Frame();
	}

	public void Tap(Vector3 at)
	{
		Drag(at, at, 0);
	}
}
