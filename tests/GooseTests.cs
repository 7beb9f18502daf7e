using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static RunnerGooseKit;
using static TestKit;

// The goose board (ScGoose): its CSV, the rungs, the tiles a number lands on, the goal.
public class GooseTests
{
	class Scene
	{
		public GameObject Cam;
		public Menu Menu;
		public GooseBoard Board;
		public List<string> Errors;
	}

	static void Prefabs()
	{
		// The number rods, as the pipes make them: a rod of n units, its shadow.
		for (int n = 1; n <= 10; n++)
		{
			int v = n;
			Prefab("Prefab/Block/1/Block" + v, p =>
			{
				// A rod is a unit cube stretched to its value.
				GameObject rod = Go("Rod", p);
				rod.transform.localScale = new Vector3(1, v, 1);
				Box(rod, Vector3.one);
				rod.AddComponent<Rigidbody>();
				rod.AddComponent<MeshRenderer>();
				Sprite("Shadow", rod);
				rod.AddComponent<BT_TetriBlock_Item>().m_Value = v;
			});
		}
		Prefab("Prefab/Block/1/FakeBlock1", p =>
		{
			GameObject rod = Go("Rod", p);
			rod.AddComponent<MeshRenderer>();
			rod.AddComponent<Rigidbody>();
			rod.AddComponent<BT_TetriBlock_Item>().m_Value = 1;
		});
		Prefab("Prefab/FX/SmokeGround", p => p.AddComponent<ParticleSystem>());
		Prefab("Prefab/FX/SmokeBlock", p => p.AddComponent<ParticleSystem>());
		Prefab("Prefab/FX/SmokeSlice", p => p.AddComponent<ParticleSystem>());
		// The rungs: an animator holding the tile.
		foreach (string type in new[] { "Add", "Goal", "Key", "Cut", "Bomb" })
		{
			string t = type;
			Prefab("Prefab/NewBiggerZone/Itm_" + t, p =>
			{
				p.AddComponent<Animator>();
				// Add and Goal sit on the animator's object (the board reads them there); the others under it.
				GameObject part = t == "Add" || t == "Goal" ? p : Go("Part", p);
				Text("Txt", p);
				if (t == "Add") part.AddComponent<BoardPartAdd>();
				if (t == "Goal") part.AddComponent<BoardPartGoal>();
				if (t == "Key") part.AddComponent<BoardPartKey>();
				if (t == "Cut") part.AddComponent<BoardPartCut>();
				if (t == "Bomb") part.AddComponent<BoardPartBomb>();
			});
		}
		Prefab("Test/Graduation", p => p.AddComponent<Animator>());
		Prefab("Test/Value", p => { p.AddComponent<Animator>(); Text("Txt", p).gameObject.AddComponent<BoardPartValue>(); });
		Prefab("Test/FireWork", p => p.AddComponent<ParticleSystem>());
		Prefab("Test/Bonus", p => p.AddComponent<ParticleSystem>());
		Prefab("Prefab/TuyauV2/AspirationFxGros", p => { p.AddComponent<ParticleSystem>(); p.AddComponent<MeshRenderer>(); });
	}

	static BT_ToolBox_Specific Pipe(string name, GameObject tb)
	{
		BT_ToolBox_Specific pipe = Add<BT_ToolBox_Specific>(name, tb);
		ToolBoxBlocInfo info = Add<ToolBoxBlocInfo>("Info", pipe.gameObject);
		info.F("m_Warp", pipe).F("m_LHeads", List(10, i => Go("Head" + (i + 1), info.gameObject)));
		return pipe.F("m_GOTenPow", new[] { Go("Pow1", pipe.gameObject) }).F("m_TlbInfo", info);
	}

	static Scene Build()
	{
		Scene s = new Scene();
		Prefabs();
		s.Cam = MainCamera();
		s.Cam.transform.position = new Vector3(0, 5, -10);
		GameObject services = Go("Services");
		services.AddComponent<NumSceneDirectoryServices>();
		GameObject world = Go("World"), min = Go("SceneMin"), max = Go("SceneMax"), down = Go("Cube_Down", null, new Vector3(0, -30, 0)), fx = Go("FxFolder");

		ChapterAssetSelecter chapters = Add<ChapterAssetSelecter>("Chapters");
		chapters.m_BackGround = Sprite("Background", chapters.gameObject);
		chapters.m_LChapter = List(2, i => { GameObject c = Go("Chapter" + i, chapters.gameObject); c.AddComponent<ChapterAssetSettings>(); return c; });

		BubbleGoalScript bubble = Add<BubbleGoalScript>("Bubble");
		GameObject h2 = Go("Head2", bubble.gameObject), h3 = Go("Head3", bubble.gameObject);
		bubble.m_BG = Go("BG", bubble.gameObject);
		foreach (string n in new[] { "H1", "H2", "Plus" }) Sprite(n, h2);
		foreach (string n in new[] { "H1", "H2", "H3", "Plus1", "Plus2" }) Sprite(n, h3);

		AnimNoomWin noom = Add<AnimNoomWin>("NoomWin");
		noom.m_NumLeft = Add<GUIAnchor>("NumLeft", noom.gameObject);
		noom.m_NumRight = Add<GUIAnchor>("NumRight", noom.gameObject);
		noom.m_NumLeft.m_Cam = noom.m_NumRight.m_Cam = s.Cam.GetComponent<Camera>();

		// The toolbox with its one pipe (the unit rod whose count the board keeps).
		ToolBox tb = Add<ToolBox>("ToolBox", null, new Vector3(6, 2, 0));
		foreach (string slot in new[] { "m_Roue", "m_PipeRod", "m_PipeRodDestructor", "m_Block", "m_Ball", "m_Write", "m_PorteOsmose", "m_Trash",
			"m_TrashItem", "m_ItemWarp", "m_RodFaceU", "m_RodFaceD", "m_RodFaceC", "m_RodFaceM", "m_RodFaceUWood", "m_RodFaceUStone",
			"m_RodFaceUMetal", "m_BallFaceU" })
			tb.F(slot, Go(slot.Substring(2), tb.gameObject));
		// Anchored to the screen's corner (the level's config gives the place).
		tb.gameObject.AddComponent<GUIAnchor>().m_Cam = s.Cam.GetComponent<Camera>();
		tb.F("m_ToolBoxName", "ToolBox").F("m_Roue", Sprite("Roue", tb.gameObject).gameObject);
		Box(GameObject.Find("Roue") ?? GetField<GameObject>(tb, "m_Roue"), Vector3.one);
		GameObject bouchons = Go("Bouchons", tb.gameObject);
		for (int i = 0; i < 4; i++) Go("Bouchon_" + i, bouchons);
		BT_ToolBox_Specific pipe = Pipe("RodFaceUSpecific", tb.gameObject);
		Box(pipe.gameObject, Vector3.one);
		BT_ToolBox_Specific ballPipe = Pipe("BallFaceUSpecific", tb.gameObject);
		tb.F("m_Bouchons", bouchons).F("m_RodFaceUSpecific", pipe.gameObject).F("m_BallFaceUSpecific", ballPipe.gameObject);
		// The destructor sits under the pipe whose count it lowers.
		BT_ToolBox_Destructor destructor = Add<BT_ToolBox_Destructor>("Destructor", pipe.gameObject, new Vector3(0, -4, 0));
		Box(destructor.gameObject, Vector3.one);

		s.Menu = BuildMenu(s.Cam);

		s.Board = Add<GooseBoard>("Board");
		s.Board.m_Selecteur = Go("Selecteur", s.Board.gameObject);
		s.Board.SpotLight = Go("SpotLight");
		GameObject light = Go("Light", s.Board.SpotLight);
		light.AddComponent<LightAnimator>().OnOff = Go("OnOff", light);
		s.Board.GraduationPrefab = Resources.Load<GameObject>("Test/Graduation");
		s.Board.ValuePrefab = Resources.Load<GameObject>("Test/Value");
		s.Board.m_PrefabFireWork = Resources.Load<GameObject>("Test/FireWork");
		s.Board.PrefabBonus = Resources.Load<GameObject>("Test/Bonus");
		s.Board.m_Tirette = s.Menu.Tirette;
		s.Board.m_ToolBox = tb;
		s.Board.m_CoinPrefab = s.Menu.CoinPrefab;
		s.Board.m_MenuP = s.Menu.MenuP;
		s.Board.m_LevelName = Text("LevelName", s.Cam);

		s.Cam.SetActive(true);
		Box(down, new Vector3(40, 1, 4));
		// The board's floor, its top a quarter below the spot.
		GameObject floor = Go("Floor", null, new Vector3(0, -0.75f, 0));
		Box(floor, new Vector3(16, 1, 4));
		Activate(services, world, min, max, down, fx, floor, chapters.gameObject, bubble.gameObject, noom.gameObject, tb.gameObject,
			s.Menu.Root, s.Board.gameObject, s.Board.SpotLight);
		return s;
	}

	static Scene Load(string statuses = null)
	{
		TestRun.Boot();
		SoundPrefab();
		GameMgr mgr = GameMgr.m_Instance;
		if (statuses != null) mgr.m_DataStorer.SetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Goose", statuses);
		List<string> errors = WatchExceptions();
		Scene s = null;
		EngineHost.RegisterScene("ScGoose", () => s = Build());
		Application.LoadLevel("ScGoose");
		Frames(3);
		s.Errors = errors;
		return s;
	}

	static void RunUntil(Scene s, System.Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Time.deltaTime) Frames(1);
		NoExceptions(s.Errors);
		Assert.True(done(), "not reached in " + seconds + " s");
	}

	// A rod of that value, made as the pipe makes it and dropped on the board's spot.
	static BT_TetriBlock_Item Drop(Scene s, int value)
	{
		return NumFactory.Instance.Create_Teriblock_LLL(value, 0, s.Board.SpotLight.transform.position + new Vector3(0, value / 2 + value / 2f - 0.5f, 0));
	}

	// The player raises the curtain, waits for the intro, and brings a 2 to the spot: the +3 rung
	// eats it into a 5, which lands on the goal.
	static void PlayTheFirstLevel(Scene s)
	{
		RunUntil(s, () => s.Menu.Tirette.GetComponent<Collider>().enabled, 3f);
		Tap(s.Menu.Tirette.transform.position);
		RunUntil(s, () => s.Menu.Tirette.m_State == BT_Tirette.State.Up && !Act_GooseIntroCam.IsSomeThingPlaying(), 5f);
		Drop(s, 2);
		RunUntil(s, () => s.Board.m_CurrentLevelIsDone, 8f);
	}

	[Fact]
	public void GooseBoardLaysOutItsCsvAndAMoveLandsOnTheGoal()
	{
		Scene s = Load();
		RunUntil(s, () => s.Board.m_LBoardPart.Count == 2, 3f);
		NoExceptions(s.Errors);
		Assert.Equal(new[] { 2, 5 }, s.Board.LConfig.ConvertAll(c => c.height).ToArray());
		Assert.IsType<BoardPartAdd>(s.Board.GetPart(2));
		Assert.Equal(3, ((BoardPartAdd)s.Board.GetPart(2)).m_ToAdd);
		Assert.IsType<BoardPartGoal>(s.Board.GetPart(5));
		int purse = s.Menu.Purse.m_NumberCoin;

		PlayTheFirstLevel(s);
		Assert.Equal(5, Assert.Single(Object.FindObjectsOfType<BT_TetriBlock_Item>()).GetFullValue());
		BT_ListPuzzle.LevelStatus st = s.Menu.List.GetStatus("Goose01");
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Done, st.m_State);
		Assert.Equal(1, st.m_NbrStars);
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Virgin, s.Menu.List.GetStatus("Goose02").m_State);
		GameMgr mgr = GameMgr.m_Instance;
		Assert.StartsWith("[{Goose01,1,0,0,1,", mgr.m_DataStorer.GetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Goose", ""));

		// The gain pops out as 3 coins; the player picks them up, they fly to the purse, and a while
		// after the last one the curtain comes down over the level list.
		List<Coin> coins = s.Board.m_CoinManager.m_LCoins;
		Assert.Equal(3, coins.Count);
		RunUntil(s, () => coins.TrueForAll(c => c.GetComponent<Rigidbody>().velocity == Vector3.zero), 4f);
		Assert.Equal(3, coins.Count);
		for (int tries = 0; coins.Count > 0 && tries < 10; tries++) Tap(coins[0].transform.position);
		Assert.Empty(coins);
		RunUntil(s, () => s.Menu.Purse.m_NumberCoin == purse + 3, 8f);
		Assert.NotEqual(BT_Tirette.State.Down, s.Menu.Tirette.m_State);
		RunUntil(s, () => s.Menu.Tirette.m_State == BT_Tirette.State.Down, 6f);

		// A tap on the second level's tile opens it.
		Tap(s.Menu.Tiles[1].transform.position);
		RunUntil(s, () => s.Menu.Tirette.m_State == BT_Tirette.State.Up, 3f);
		Assert.Equal("Goose02", s.Board.m_CurrentPto.m_Filename);
	}

	// Coins the player leaves on the board when lowering the curtain are gathered into the purse.
	[Fact]
	public void GooseCoinsLeftWhenTheCurtainIsLoweredGoToThePurse()
	{
		Scene s = Load();
		int purse = s.Menu.Purse.m_NumberCoin;
		PlayTheFirstLevel(s);
		Assert.Equal(3, s.Board.m_CoinManager.m_LCoins.Count);
		Tap(s.Menu.Tirette.transform.position);
		RunUntil(s, () => s.Menu.Tirette.m_State == BT_Tirette.State.Down, 3f);
		Assert.Empty(s.Board.m_CoinManager.m_LCoins);
		RunUntil(s, () => s.Menu.Purse.m_NumberCoin == purse + 3, 8f);
	}

	// The second level of a player who has done the first: a key tile opens the goal it locks, a
	// bomb tile blows the number into units, a cut tile halves it.
	[Fact]
	public void GooseKeyOpensItsLockedRungBombBlowsTheNumberUpCutHalvesIt()
	{
		Scene s = Load("[{Goose01,1,0,0,1,0,1},{Goose02,0,0,0,0,0,1}]");
		RunUntil(s, () => s.Menu.Tirette.GetComponent<Collider>().enabled, 3f);
		Assert.Equal("Goose02", s.Board.m_CurrentPto.m_Filename);
		Assert.IsType<BoardPartKey>(s.Board.GetPart(2));
		Assert.IsType<BoardPartBomb>(s.Board.GetPart(3));
		Assert.IsType<BoardPartCut>(s.Board.GetPart(4));
		Assert.Null(s.Board.GetPart(6));
		Assert.True(s.Board.GetBoardPartAtHeight(6).m_IsLocked);
		Tap(s.Menu.Tirette.transform.position);
		RunUntil(s, () => s.Menu.Tirette.m_State == BT_Tirette.State.Up && !Act_GooseIntroCam.IsSomeThingPlaying(), 5f);

		// A 2 on the key: the camera goes to the goal's rung, which appears; the key tile goes.
		BT_TetriBlock_Item two = Drop(s, 2);
		RunUntil(s, () => s.Board.GetPart(6) != null, 6f);
		Assert.IsType<BoardPartGoal>(s.Board.GetPart(6));
		RunUntil(s, () => !Act_GooseIntroCam.IsSomeThingPlaying(), 6f);
		Frames(2);
		Assert.True(s.Board.GetPart(2) == null);

		// The 2 goes to the pipe's destructor; a 3 on the bomb: three units fly off, then vanish,
		// and the pipe's count drops by 3.
		two.Destroy();
		Frames(2);
		BT_Toolbox_Warp pipe = s.Board.m_ToolBox.transform.FindChild("RodFaceUSpecific").GetComponent<BT_Toolbox_Warp>();
		int count = pipe.TotalValue;
		BT_TetriBlock_Item three = Drop(s, 3);
		RunUntil(s, () => three == null, 4f);
		Assert.Equal(count - 3, pipe.TotalValue);
		BT_TetriBlock_Item[] units = Object.FindObjectsOfType<BT_TetriBlock_Item>();
		Assert.Equal(3, units.Length);
		Assert.All(units, u => Assert.Equal(1, u.m_Value));
		RunUntil(s, () => Object.FindObjectsOfType<BT_TetriBlock_Item>().Length == 0, 4f);

		// A 4 on the cut: it is sliced in two halves of 2.
		BT_TetriBlock_Item four = Drop(s, 4);
		RunUntil(s, () => four == null, 4f);
		Frames(30);
		NoExceptions(s.Errors);
		Assert.Equal(new[] { 2, 2 }, System.Array.ConvertAll(Object.FindObjectsOfType<BT_TetriBlock_Item>(), r => r.m_Value));
	}
}
