using System.Linq;
using UnityEngine;
using Xunit;

public class LevelCatalogueTests
{
	// The template scene: the number scene with the scroll bounds, the camera's zoom child, the level
	// player, and the rod receptor prefab the builders place.
	static void Register(WorldsKit kit, System.Action more = null)
	{
		kit.Loading();
		GameObject rcpt = EngineHost.CreatePrefab("Receptor/ReceptorRod");
		rcpt.AddComponent<BoxCollider>().isTrigger = true;
		rcpt.AddComponent<ReceptorBase>();
		EngineHost.RegisterScene("ScTest_Template", () =>
		{
			kit.NumberScene(new Vector3(0, 5, -20), 7f);
			TestKit.Child(Camera.main.gameObject, "Zoom");
			foreach (string n in new[] { "Min", "Max" }) TestKit.Place(n, Vector3.zero).SetActive(true);
			GameObject player = TestKit.Place("LevelGenerator_Player", Vector3.zero);
			player.AddComponent<LevelGenerator_Player>();
			player.SetActive(true);
			more?.Invoke();
		});
		EngineHost.RegisterScene("ScMenuProf", () => TestKit.MainCamera(Vector3.zero, 10f));
	}

	// The catalogue's level chosen in the menu is built in the template scene (its receptor and
	// its block) and recorded as the last played; Next after the last entry reloads the template past the
	// end, which builds nothing and asks for the menu.
	[Fact]
	public void CataloguedLevelIsPlayedAndTheLastOneLeadsBackToTheMenu()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Register(kit);
			LevelGenerator lg = LevelGenerator.Instance;
			int tuto = Enumerable.Range(0, lg.GetNbItems()).First(i => lg.IsItemALevel(i) && lg.GetItemName(i) == "Lvl_TutoMoving");
			lg.Index = tuto;
			Application.LoadLevel("ScTest_Template");
			EngineHost.RunFrames(3);
			Assert.Equal(1, WorldsKit.Blocks().Single().m_Value);
			ReceptorBase r = Object.FindObjectsOfType<ReceptorBase>().Single();
			Assert.Equal(new Vector3(2, lg.rY, 0), r.transform.position);
			Assert.Equal("Lvl_TutoMoving", ScIntroScript.LastPlayed);
			Assert.Equal(tuto, ScIntroScript.LastPlayedIndex);

			// Next from the last entry: the template reloads past the end and the menu opens.
			lg.Index = lg.GetNbItems() - 1;
			LevelGenerator_Player.Instance.Next();
			EngineHost.RunSeconds(8f);
			Assert.Equal(lg.GetNbItems(), lg.Index);
			Assert.Equal("ScMenuProf", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Empty(WorldsKit.Blocks());
			kit.NoErrors();

			// Holding the "Good" button for many frames goes on by one level only.
			lg.Index = tuto;
			Application.LoadLevel("ScTest_Template");
			EngineHost.RunFrames(3);
			GameObject good = TestKit.Place("Good", new Vector3(-4, 9, 0));
			good.AddComponent<BoxCollider>();
			good.AddComponent<MeshRenderer>();
			good.AddComponent<BT_Back>();
			good.SetActive(true);
			EngineHost.RunFrames(1);
			TestKit.Click(good.transform.position, 10);
			Assert.Equal(tuto + 1, lg.Index);
			kit.NoErrors();
		}
	}

	// The green-stone counting level drops as many green stones as its receptor asks for.
	[Fact]
	public void CountingLevelDropsTheGreenStonesItsReceptorNeeds()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Register(kit, () =>
			{
				ToolboxTests.PlaceToolBox("ToolBoxLeft");
				TestKit.Place("GUI_Text", Vector3.zero).AddComponent<TextMesh>().gameObject.SetActive(true);
			});
			for (int i = 1; i < 10; i++)
				foreach (string c in new[] { "V", "B" }) EngineHost.CreatePrefab("Prefab/Item/blub" + c + "0" + i + "_Props");
			LevelGenerator lg = LevelGenerator.Instance;
			lg.Index = Enumerable.Range(0, lg.GetNbItems()).First(i => lg.IsItemALevel(i) && lg.GetItemName(i) == "Lvl_CardinalityWithoutCountingTool");
			Application.LoadLevel("ScTest_Template");
			EngineHost.RunFrames(3);
			ReceptorBase r = Object.FindObjectsOfType<ReceptorBase>().Single();
			int green = Object.FindObjectsOfType<GameObject>().Count(g => g.name.StartsWith("blubV0"));
			Assert.Equal(TestKit.GetField<int>(r, "m_NeededNumb"), green);
			kit.NoErrors();
		}
	}

	// A room of a world with its level controller and wave manager: the rock, the exit, the camera's
	// intro scroll, the scroll bounds; the anti-number prefab the waves spawn.
	static void WaveRoom(WorldsKit kit)
	{
		GameObject anti = EngineHost.CreatePrefab("Receptor/ReceptorFight");
		GameObject body = TestKit.Child(anti, "Anti");
		body.AddComponent<BoxCollider>().isTrigger = true;
		body.AddComponent<Rigidbody>().isKinematic = true;
		body.AddComponent<AntiNumbScript>();
		GameObject star = EngineHost.CreatePrefab("Accessoires/Star");
		star.AddComponent<BoxCollider>().isTrigger = true;
		star.AddComponent<BoxCollider>();
		star.AddComponent<Rigidbody>().isKinematic = true;
		star.AddComponent<Accessoire>();
		foreach (string n in new[] { "2D/Particules/Prefab_eclairVert", "2D/Particules/Prefab_nuageCombat", "2D/Particules/Prefab_nuageNoir" })
			EngineHost.CreatePrefab(n).AddComponent<MeshRenderer>();
		EngineHost.RegisterScene("ScNumbers_Pyramid", () =>
		{
			kit.NumberScene(new Vector3(0, 5, -20), 7f);
			Camera.main.gameObject.AddComponent<IntroScroll>();
			foreach (string n in new[] { "rocher", "sortie", "Max", "Max2", "Min2", "Basket" })
				TestKit.Place(n, new Vector3(n == "Max2" ? 30 : 10, 0, 50)).SetActive(true);
			TestKit.Place("Min", new Vector3(-10, -20, 50)).SetActive(true);
			GameObject room = TestKit.Place("Room", Vector3.zero);
			room.AddComponent<ScTetriBlock>();
			room.AddComponent<ZombieWaveManager>();
			room.AddComponent<MeshRenderer>();
			room.AddComponent<Fade>();
			room.AddComponent<BuildingManager>();
			// The floor scroll the scene's slice manager adds at its start.
			room.AddComponent<FloorScrollScript>();
			room.SetActive(true);
		});
		kit.Loading();
		EngineHost.RegisterScene("ScNumbers_Pyramid_2", () => TestKit.MainCamera(Vector3.zero, 10f));
	}

	// A wave sends an anti-3 forward; a wrong number dropped on it is burnt, the 3 cancels it and
	// leaves a star; the room then opens its exit, and once the star is taken the camera slides out once
	// and the next room of the branch opens.
	[Fact]
	public void WaveIsCancelledByTheMatchingNumberAndTheRoomExits()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			WaveRoom(kit);
			ScTetriBlock.IntroCameraDirection = 0;
			LevelGenerator.CurrentMapZ = LevelGenerator.CurrentMapY = 0;
			LevelGenerator.CurrentMapX = 1;
			Application.LoadLevel("ScNumbers_Pyramid");
			EngineHost.RunFrames(2);
			Assert.False(GameObject.Find("sortie") != null);
			// As the wave builders do: one element on the current wave, then the launch.
			ZombieWave wave = ZombieWaveManager.Instance.m_Current;
			wave.m_LElement.Add(new WaveElement(0.5f, WaveType.Block, 3, new Vector3(4, 1, 0), 0.5f, AntiNumbScript.AntiNumbBehaviour.GoForwardAndStop));
			wave.Launch();
			WorldsKit.Block(2, new Vector3(-4, 1, 0));
			WorldsKit.Block(3, new Vector3(-2, 1, 0));
			EngineHost.RunSeconds(1f);
			AntiNumbScript a = Object.FindObjectOfType<AntiNumbScript>();
			Assert.Equal(3, a.m_NeededNumb);
			Assert.Single(wave.m_Instanciated);

			TestKit.Drag(new Vector3(-4, 1, 0), a.transform.position, 8);
			EngineHost.RunFrames(5);
			Assert.Equal(new[] { 3 }, WorldsKit.Blocks().Select(b => b.m_Value).ToArray());
			Assert.NotNull(Object.FindObjectOfType<AntiNumbScript>());

			TestKit.Drag(new Vector3(-2, 1, 0), a.transform.position, 8);
			EngineHost.RunFrames(5);
			Assert.Null(Object.FindObjectOfType<AntiNumbScript>());
			Assert.Empty(WorldsKit.Blocks());
			Accessoire star = Object.FindObjectOfType<Accessoire>();
			Assert.Equal("World", star.transform.parent.name);

			EngineHost.RunSeconds(1.5f);
			Assert.True(Object.FindObjectOfType<ScTetriBlock>().m_IsLevelFinished);
			Assert.True(GameObject.Find("sortie").activeSelf);
			Assert.Null(GameObject.Find("rocher"));
			Assert.Equal(30f, GameObject.Find("Max").transform.position.x);

			// The star taken away: one second later the camera slides to the exit in 0.6 s.
			Object.Destroy(star.gameObject);
			EngineHost.RunSeconds(1.7f);
			Assert.Equal(34f, Camera.main.transform.position.x, 1);
			// Past Max2 the floor scroll leaves for the next room of the branch.
			EngineHost.RunSeconds(3f);
			Assert.Equal("ScNumbers_Pyramid_2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Equal(2, LevelGenerator.CurrentMapX);
			kit.NoErrors();
		}
	}

	// An anti-number nobody stops walks off the left edge: the room is lost, the cursor steps back and
	// the zone's first room scene is loaded again.
	[Fact]
	public void AntiNumberPassingTheLeftEdgeSendsThePlayerBack()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			WaveRoom(kit);
			ScTetriBlock.IntroCameraDirection = 0;
			LevelGenerator.CurrentMapZ = LevelGenerator.CurrentMapY = 0;
			LevelGenerator.CurrentMapX = 2;
			Application.LoadLevel("ScNumbers_Pyramid");
			EngineHost.RunFrames(2);
			ScTetriBlock room = Object.FindObjectOfType<ScTetriBlock>();
			ZombieWave wave = ZombieWaveManager.Instance.m_Current;
			wave.m_LElement.Add(new WaveElement(0f, WaveType.Block, 5, new Vector3(4, 1, 0), 20f, AntiNumbScript.AntiNumbBehaviour.GoForward));
			wave.Launch();
			EngineHost.RunSeconds(1f);
			Assert.Equal(-1, ScTetriBlock.IntroCameraDirection);
			Assert.Equal(1, LevelGenerator.CurrentMapX);
			Assert.Equal("ScNumbers_Pyramid", MapLoader.NextScene);
			EngineHost.RunSeconds(3f);
			Assert.Equal("ScNumbers_Pyramid", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Null(Object.FindObjectOfType<AntiNumbScript>());
			Assert.NotSame(room, Object.FindObjectOfType<ScTetriBlock>());
			kit.NoErrors();
		}
	}
}
