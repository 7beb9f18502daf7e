using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	// A world scene as the map's scenes hold it: the number scene, the fade, the building manager, the
	// map loader, the rock and exit, the scroll bounds, the backgrounds and the hub button.
	static void WorldScene(WorldsKit kit)
	{
		kit.NumberScene(new Vector3(0, 5, -20), 7f);
		foreach (string n in new[] { "rocher", "sortie", "Max", "Max2", "BG1", "BG2" })
		{
			GameObject go = TestKit.Place(n, new Vector3(n == "Max2" ? 30 : 10, 0, 50));
			go.AddComponent<MeshRenderer>();
			go.SetActive(true);
		}
		GameObject fade = TestKit.Place("Fade", Vector3.zero);
		fade.AddComponent<MeshRenderer>();
		fade.AddComponent<Fade>();
		GameObject bm = TestKit.Place("BuildingManager", Vector3.zero);
		bm.AddComponent<BuildingManager>();
		GameObject loader = TestKit.Place("MapLoader", Vector3.zero);
		loader.AddComponent<MapLoader>();
		GameObject hub = TestKit.Place("BT_Hub", new Vector3(3, 10, 0));
		hub.AddComponent<BoxCollider>();
		hub.AddComponent<BT_Hub>();
		foreach (GameObject go in new[] { fade, bm, loader, hub }) go.SetActive(true);
	}

	static void Register(WorldsKit kit)
	{
		foreach (string p in new[] { "Prefab/stargateback", "Prefab/stargateout", "Prefab/PermaLevel" })
			EngineHost.CreatePrefab(p).AddComponent<MeshRenderer>();
		GameObject star = EngineHost.CreatePrefab("Accessoires/Star");
		star.AddComponent<BoxCollider>().isTrigger = true;
		star.AddComponent<BoxCollider>();
		star.AddComponent<Rigidbody>();
		star.AddComponent<Accessoire>();
		kit.Loading();
		foreach (string s in new[] { "ScNumbers_Pyramid", "ScNumbers_Sub3" })
			EngineHost.RegisterScene(s, () => WorldScene(kit));
		EngineHost.RegisterScene("ScNumbers_WorldMap", () => TestKit.MainCamera(new Vector3(0, 0, -10), 10f));
	}

	static string Scene()
	{
		return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	}

	static void Cursor(int z, int y, int x)
	{
		LevelGenerator.CurrentMapZ = z;
		LevelGenerator.CurrentMapY = y;
		LevelGenerator.CurrentMapX = x;
	}

	static void Hub()
	{
		WorldsKit.Click(new Vector3(3, 10, 0));
		EngineHost.RunSeconds(4f);
	}

	// A zone's first room is built from the map (a block, the gate back, the rock out of the way,
	// the exit open); the hub button moves the cursor on, saves the room and goes to the world map.
	// A sub-scene keeps what the player left in it and gives it back on the next visit.
	[Fact]
	public void WorldZonesAreBuiltAndTheSubSceneKeepsItsBlocks()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Register(kit);
			Cursor(0, 0, 0);
			Application.LoadLevel("ScNumbers_Pyramid");
			EngineHost.RunFrames(3);
			Assert.Equal(1, WorldsKit.Blocks().Single().m_Value);
			Assert.False(GameObject.Find("rocher") != null);
			Assert.True(GameObject.Find("sortie").activeSelf);
			Assert.NotNull(GameObject.Find("/PermaLevel(Clone)"));
			Assert.Equal(30f, GameObject.Find("Max").transform.position.x);

			Hub();
			Assert.Equal(1, LevelGenerator.CurrentMapX);
			Assert.Equal("ScNumbers_WorldMap", Scene());
			Assert.Contains("m_LElement", VALROVIA.Persistence.DataPersistence.LoadData("ScNumbers_Pyramid.xml"));

			// The sub-scene: nothing built on the first visit; a block of 4 left there comes back.
			Application.LoadLevel("ScNumbers_Sub3");
			EngineHost.RunFrames(3);
			Assert.Empty(WorldsKit.Blocks());
			WorldsKit.Block(4, new Vector3(2, 3, 0));
			EngineHost.RunFrames(2);
			kit.NoErrors();
			Hub();
			Assert.Equal("ScNumbers_WorldMap", Scene());
			Application.LoadLevel("ScNumbers_Sub3");
			EngineHost.RunFrames(3);
			Assert.Equal(4, WorldsKit.Blocks().Single().m_Value);
			kit.NoErrors();
		}
	}

	// Leaving the last room of the last zone keeps the cursor on the map, so the next room loads.
	[Fact]
	public void LeavingTheLastRoomOfTheLastZoneKeepsTheMapCursorInRange()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Register(kit);
			Cursor(2, 4, 4);
			Application.LoadLevel("ScNumbers_Pyramid");
			EngineHost.RunFrames(3);
			Hub();
			Assert.InRange(LevelGenerator.CurrentMapZ, 0, 2);
			Application.LoadLevel("ScNumbers_Pyramid");
			EngineHost.RunFrames(3);
			Assert.Single(WorldsKit.Blocks());
			kit.NoErrors();
		}
	}

	// The world map: planets not reached yet stay under their clouds, the current one gets the portal,
	// and each planet shows one icon a branch: done, current or to do.
	[Fact]
	public void WorldMapShowsTheReachedPlanetsAndTheCurrentBranch()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			TestKit.MainCamera(new Vector3(0, 0, -10), 10f);
			GameObject[] icons = new[] { "ToDo", "Doing", "Done" }.Select(n =>
			{
				GameObject p = EngineHost.CreatePrefab("Icon/" + n);
				p.AddComponent<MeshRenderer>();
				return p;
			}).ToArray();
			GameObject map = TestKit.Place("ScWorldMap", Vector3.zero);
			ScWorldMap sc = map.AddComponent<ScWorldMap>();
			sc.m_IconLevel_ToDo = icons[0];
			sc.m_IconLevel_Doing = icons[1];
			sc.m_IconLevel_Done = icons[2];
			for (int i = 0; i < 3; i++)
			{
				sc.m_LCloud.Add(TestKit.Child(map, "Cloud" + i));
				GameObject planet = TestKit.Child(map, "Planet" + i, new Vector3(0, 10 * i, 0));
				planet.AddComponent<BoxCollider>();
				sc.m_LPlanet.Add(planet);
			}
			Cursor(1, 2, 0);
			map.SetActive(true);
			EngineHost.RunFrames(2);
			Assert.Equal(new[] { false, false, true }, sc.m_LCloud.Select(c => c.activeSelf).ToArray());
			Assert.NotNull(sc.m_LPlanet[1].GetComponent<BT_Portal>());
			Assert.Null(sc.m_LPlanet[0].GetComponent<BT_Portal>());
			string[] planet1 = sc.m_LPlanet[1].GetComponentsInChildren<MeshRenderer>().Select(r => r.name).ToArray();
			Assert.Equal(new[] { "Done(Clone)", "Done(Clone)", "Doing(Clone)", "ToDo(Clone)", "ToDo(Clone)" }, planet1);
			Assert.All(sc.m_LPlanet[0].GetComponentsInChildren<MeshRenderer>(), r => Assert.Equal("Done(Clone)", r.name));
			kit.NoErrors();
		}
	}

	// Two rooms joined by door "A": each holds the world scene, the basket platform under the camera,
	// the World bounds and its door.
	static void DoorRoom(WorldsKit kit, string scene, float doorX, string other)
	{
		EngineHost.RegisterScene(scene, () =>
		{
			WorldScene(kit);
			GameObject basket = TestKit.Child(Camera.main.gameObject, "Basket");
			TestKit.Child(basket, "Platform", new Vector3(2, -6, 20)).transform.localScale = new Vector3(4, 1, 1);
			GameObject world = GameObject.Find("World");
			TestKit.Child(world, "Min", new Vector3(-10, 0, 0));
			TestKit.Child(world, "Max", new Vector3(10, 0, 0));
			GameObject door = TestKit.Place("Door_A", new Vector3(doorX, 8, 0));
			door.AddComponent<BoxCollider>();
			DoorWarpScript d = door.AddComponent<DoorWarpScript>();
			d.m_DoorName = "A";
			d.m_SceneToOpen = other;
			door.SetActive(true);
		});
	}

	// A door leads to the other room: what lies in the basket comes along, set on the basket in the new
	// room, the rest stays behind; the camera opens on the matching door.
	[Fact]
	public void DoorTakesThePlayerToTheOtherRoomWithTheBasketContent()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Register(kit);
			Basket.m_IsOpen = true;
			Basket.m_LContent = null;
			DoorWarpScript.CurrentDoor = string.Empty;
			DoorRoom(kit, "ScNumbers_Village", -2, "ScNumbers_House");
			DoorRoom(kit, "ScNumbers_House", 1, "ScNumbers_Village");
			Application.LoadLevel("ScNumbers_Village");
			EngineHost.RunFrames(2);
			Assert.Equal(0f, Camera.main.transform.position.x);
			WorldsKit.Block(4, new Vector3(2, 3, 0));
			WorldsKit.Block(2, new Vector3(-3, 3, 0));
			EngineHost.RunFrames(2);
			Vector3 onPlatform = WorldsKit.Blocks().Single(b => b.m_Value == 4).transform.position - GameObject.Find("Main Camera/Basket/Platform").transform.position;

			WorldsKit.Click(new Vector3(-2, 8, 0));
			EngineHost.RunSeconds(4f);
			Assert.Equal("ScNumbers_House", Scene());
			Assert.Equal("A", DoorWarpScript.CurrentDoor);
			Assert.Equal(1f, Camera.main.transform.position.x);
			BT_TetriBlock_Item carried = WorldsKit.Blocks().Single();
			Assert.Equal(4, carried.m_Value);
			Assert.Equal("World", carried.transform.parent.parent.name);
			// Set on the platform, then the basket closes: both go up by 6.
			Vector3 platform = GameObject.Find("Main Camera/Basket/Platform").transform.position;
			Assert.False(Basket.m_IsOpen);
			Assert.Equal(onPlatform.y, carried.transform.position.y - platform.y, 3);
			kit.NoErrors();
		}
	}

	// The map overlay as a scene holds it (backgrounds, button root with one locked place), the button
	// that opens it, and the unlock effect prefab: a click opens the map; unlocking a place (as the
	// dragon's rewards do) opens the map, unlocks the place and goes; a tap on the place then loads it.
	[Fact]
	public void MapOpensUnlocksAPlaceAndLoadsIt()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			kit.Loading();
			EngineHost.RegisterScene("ScPreSchool_Dragon", () => TestKit.MainCamera(Vector3.zero, 10f));
			TestKit.MainCamera(new Vector3(0, 0, -10), 8f);
			GameObject fx = EngineHost.CreatePrefab("Prefab/MapUnlockFx");
			fx.AddComponent<MeshRenderer>();
			GameObject unlocker = EngineHost.CreatePrefab("Prefab/MapUnlocker");
			TestKit.SetField(unlocker.AddComponent<MapUnlocker>(), "m_ParticlesPrefab", fx);

			GameObject map = TestKit.Place("MainMap", Vector3.zero);
			GameObject black = TestKit.Child(map, "Black");
			GameObject back = TestKit.Child(map, "Back");
			back.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(400, 300, TextureFormat.RGBA32, false), new Rect(0, 0, 400, 300), Vector2.zero);
			GameObject root = TestKit.Child(map, "Buttons");
			GameObject place = TestKit.Child(root, "PS_3", new Vector3(1, 1, -1));
			place.AddComponent<SpriteRenderer>();
			place.AddComponent<BoxCollider>();
			SpriteRenderer high = TestKit.Child(place, "HighLight").AddComponent<SpriteRenderer>();
			BT_MapMain main = map.AddComponent<BT_MapMain>();
			BT_MapLoadScene bt = place.AddComponent<BT_MapLoadScene>();
			TestKit.SetField(bt, "m_TheMap_MainScript", main);
			TestKit.SetField(bt, "m_GOChild_HighLight", high);
			TestKit.SetField(bt, "m_SceneToLaunch", "ScPreSchool_Dragon");
			TestKit.SetField(main, "m_BlackBackGround", black);
			TestKit.SetField(main, "m_BackGround", back);
			TestKit.SetField(main, "m_ButtonRoot", root);
			GameObject open = TestKit.Place("BT_MapOpen", new Vector3(-4, -4, 0));
			open.AddComponent<BoxCollider>();
			open.AddComponent<BT_MapOpen>().TheMap = map;
			map.SetActive(true);
			open.SetActive(true);
			EngineHost.RunFrames(2);
			Assert.False(root.activeSelf);

			WorldsKit.Click(open.transform.position);
			Assert.True(root.activeSelf && back.activeSelf && black.activeSelf);
			Assert.Equal(8f * 5 / 32, map.transform.localScale.x, 4);
			Assert.True(bt.IsLocked);
			main.Close();

			MapUnlocker.UnloclMap("PS_3");
			EngineHost.RunFrames(2);
			Assert.True(root.activeSelf);
			EngineHost.RunSeconds(2.2f);
			Assert.False(bt.IsLocked);
			Assert.Equal(Color.white, place.GetComponent<SpriteRenderer>().color);
			Assert.NotNull(GameObject.Find("MapUnlockFx(Clone)"));
			EngineHost.RunSeconds(2.2f);
			Assert.Null(Object.FindObjectOfType<MapUnlocker>());

			WorldsKit.Click(place.transform.position);
			Assert.True(high.enabled);
			EngineHost.RunSeconds(4f);
			Assert.Equal("ScPreSchool_Dragon", Scene());
			kit.NoErrors();
		}
	}
}
