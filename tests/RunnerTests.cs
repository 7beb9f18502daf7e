using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static RunnerGooseKit;
using static TestKit;

// The runner scene (ScRunnerMain), its levels read from the level images, the run, the win.
public class RunnerTests
{
	class Scene
	{
		public GameObject Cam;
		public Menu Menu;
		public NewPerso Perso;
		public RunnerLevelGenerator Gen;
		public RN_Keyboard Keyboard;
		public RunnerWinAnim Win;
		public Slider Slider;
		public List<string> Errors;
		public RN_LevelSelector Selector;
		public RN_BTCloseSelector OpenSelector;
	}

	static void Prefabs()
	{
		Prefab("Prefab/RN_Wall", p =>
		{
			GameObject w = Go("Wall", p);
			Box(w, Vector3.one, true);
			w.AddComponent<MeshRenderer>();
			p.AddComponent<RN_Wall>().F("m_Wall", w);
		});
		Prefab("Prefab/RN_Bonus", p =>
		{
			p.layer = LayerMask.NameToLayer("Bonus");
			Box(p, new Vector3(0.8f, 0.8f, 1), true);
			Go("stars", p).AddComponent<MeshRenderer>();
			GameObject rod = Go("Rod", p), rootB = Go("RootB", p);
			p.AddComponent<RN_Stars>().F("m_RootB", rootB).F("m_Txt", Text("Txt", p)).F("m_RdSprt", RodPicture(rod))
				.F("m_Particle", Go("Particle", p)).F("m_Arr", rootB.AddComponent<StB_Arrival>());
		});
		Prefab("Prefab/RN_Coin", p =>
		{
			p.layer = LayerMask.NameToLayer("Bonus");
			Box(p, new Vector3(0.8f, 0.8f, 1), true);
			GameObject rootB = Go("RootB", p);
			p.AddComponent<RN_Coin>().F("m_RootB", rootB).F("m_Txt", Text("Txt", p)).F("m_RdSprt", Sprite("Rod", p).gameObject)
				.F("m_Particle", Go("Particle", p)).F("m_Arr", rootB.AddComponent<StB_Arrival>());
		});
		Prefab("Prefab/RN_Flag", p => Box(p, new Vector3(1, 20, 1), true));
		Prefab("Prefab/DecorWall", p => { p.AddComponent<MeshFilter>(); p.AddComponent<MeshRenderer>(); });
		Prefab("Prefab/DecorShadow", p => { p.AddComponent<MeshFilter>(); p.AddComponent<MeshRenderer>(); });
		for (int i = 1; i <= 4; i++) Prefab("Particles/Particule_" + i, p => p.AddComponent<ParticleSystem>());
	}

	// ScRunnerMain as its scene holds it; NewPerso starts after the services it reads.
	static Scene Build()
	{
		Scene s = new Scene();
		Prefabs();
		s.Cam = MainCamera();
		ScRunner sc = s.Cam.AddComponent<ScRunner>();
		s.Cam.AddComponent<CamFollow>();
		sc.m_PV = Text("PV", s.Cam); sc.m_Bonus = Text("Bonus", s.Cam); sc.m_Fps = Text("Fps", s.Cam);
		sc.m_LDecors = List(4, i => Add<DecorsSheet>("Decor" + i, s.Cam));
		sc.m_MapMaterial = new Material(Shader.Find("Sprites/Default"));

		GameObject services = Go("Services");
		services.AddComponent<NumSceneDirectoryServices>();
		GameObject diff = Go("Difficulty_Selecter");
		for (int i = 1; i <= 4; i++) Sprite("Niv" + i, diff);
		RunnerBooster booster = Add<RunnerBooster>("Booster", s.Cam, new Vector3(-7, -4, 10));
		AnimNoomWin noom = Add<AnimNoomWin>("NoomWin");
		noom.m_NumLeft = Add<GUIAnchor>("NumLeft", noom.gameObject);
		noom.m_NumRight = Add<GUIAnchor>("NumRight", noom.gameObject);
		noom.m_NumLeft.m_Cam = noom.m_NumRight.m_Cam = s.Cam.GetComponent<Camera>();

		s.Menu = BuildMenu(s.Cam);

		s.Win = Add<RunnerWinAnim>("WinAnim", s.Cam, new Vector3(0, 0, 5));
		GameObject jauge = Go("Jauge", s.Win.gameObject);
		jauge.AddComponent<GUIAnchor>().m_Cam = s.Cam.GetComponent<Camera>();
		JaugeScript js = jauge.AddComponent<JaugeScript>();
		js.m_SpriteR = jauge.AddComponent<SpriteRenderer>();
		js.m_LSprite = List(20, i => (Sprite)null);
		s.Win.m_Jauge = js;
		s.Win.m_Star = Sprite("Star", s.Win.gameObject).gameObject;
		s.Win.m_Spot = Go("Spot", s.Win.gameObject, new Vector3(0, 2, 0));
		s.Win.m_FondAlpha = Go("FondAlpha", s.Win.gameObject);
		s.Win.m_Keyboard = Go("WinKeyboard", s.Win.gameObject);
		s.Win.m_TXTCounter = Text("Counter", s.Win.gameObject);
		s.Win.m_BTReplay = Go("Replay", s.Win.gameObject);
		s.Win.m_TxtTip = Go("Tip", s.Win.gameObject);
		s.Win.m_LGO = List(3, i => Sprite("Reward" + i, s.Win.gameObject).gameObject);
		s.Win.m_Difficulty = List(4, i => Go("Diff" + i, s.Win.gameObject));

		s.Gen = Add<RunnerLevelGenerator>("Generator");
		s.Gen.m_LMatStar = List(4, i => new Material(Shader.Find("Sprites/Default")));
		s.Gen.m_LSpriteStar = List(4, i => (Sprite)null);
		s.Gen.m_MatYellowStar = new Material(Shader.Find("Sprites/Default"));
		s.Gen.m_StarGUI = Sprite("StarGUI", s.Cam).gameObject;
		s.Gen.m_PictoDifficulty = Sprite("PictoDifficulty", s.Cam).gameObject;
		s.Gen.m_CoinPrefab = s.Menu.CoinPrefab;
		s.Gen.m_MenuP = s.Menu.MenuP;

		// The number keyboard: ten keys one unit apart, low on the screen.
		GameObject inputs = Go("Inputs", s.Cam, new Vector3(0, -5, 10));
		GameObject headKb = Go("HeadKeyboard", inputs);
		s.Keyboard = Add<RN_Keyboard>("NumberKeyboard", inputs);
		Box(s.Keyboard.gameObject, new Vector3(12, 1.5f, 1));
		s.Keyboard.F("m_ATouche", List(10, i => Go("Key" + (i + 1), s.Keyboard.gameObject, new Vector3(-4.5f + i, 0, 0))).ToArray());
		List<BT_ChangeInputFinger> bts = List(3, i =>
		{
			BT_ChangeInputFinger b = Add<BT_ChangeInputFinger>("Input" + i, inputs, new Vector3(7, 1 + i, 0));
			b.gameObject.AddComponent<SpriteRenderer>();
			b.m_OffVersion = Go("Off" + i, inputs);
			return b.F("m_HeadKeyboard", headKb).F("m_NumberKeyboard", s.Keyboard.gameObject).F("m_InputStyle", (NewPerso.InputStyle)i);
		});

		// The character.
		GameObject perso = Go("Perso");
		perso.layer = LayerMask.NameToLayer("Perso");
		Box(perso, new Vector3(0.8f, 0.8f, 1), true);
		perso.AddComponent<Rigidbody>().isKinematic = true;
		perso.AddComponent<LineRenderer>();
		Add<Animator>("Body", perso);
		GameObject cloud = Go("CloudTest", perso);
		cloud.AddComponent<LineRenderer>();
		Text("CloudTxt", cloud); Text("CloudInterTxt", cloud);
		GameObject phy = Go("Phylact", perso);
		Text("TxtShowTarget", phy);
		GameObject p256 = Go("Phylact256", phy), p128 = Go("Phylact128", phy);
		Go("Phylact", p256); Go("Patt", p256); Go("Patt", p128);
		SoundAmbiance amb = Add<SoundAmbiance>("Ambiance");
		amb.F("m_Sound", Resources.Load<AudioClip>("Sound/RunnerAmbiance")).F("m_Volume", 0.5f);
		GameObject fake = Prefab("Test/FakeOne", p => { p.AddComponent<SpriteRenderer>(); p.AddComponent<FakeOneAnimJump>(); });
		GameObject show = Prefab("Test/ShowValue", p =>
		{
			SpriteSelecter sel = p.AddComponent<SpriteSelecter>();
			sel.m_Target = Sprite("Head", p);
			sel.m_TMesh = Text("Value", p);
		});
		ParticleSystem fx = Prefab("Test/Fx", p => p.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
		s.Perso = perso.AddComponent<NewPerso>();
		s.Perso.F("ChocEffect", fx).F("GroundEffectL", fx).F("GroundEffectR", fx).F("FireWorks", fx)
			.F("m_Shadow", Sprite("Shadow", perso).gameObject).F("m_ambiance", amb).F("m_Crown", Go("Crown", perso)).F("m_Phylact", phy);
		s.Perso.m_FakeOne = fake;
		s.Perso.m_PrefabShowValue = show;
		s.Perso.m_BTInput = bts;
		s.Perso.m_MatLine = List(3, i => new Material(Shader.Find("Sprites/Default")));
		s.Gen.m_Perso = s.Perso;

		// The developer's level selector (closed) and the button that opens it.
		GameObject bt = Prefab("Test/BTLevel", p => { p.AddComponent<RN_BTLevel>().F("m_Text", Text("Name", p)); });
		s.Selector = Add<RN_LevelSelector>("LevelSelector");
		s.Selector.F("m_LvlGen", s.Gen).F("m_PrefabBT", bt).F("m_Perso", s.Perso).F("m_Maincam", s.Cam.GetComponent<Camera>());
		s.OpenSelector = Add<RN_BTCloseSelector>("OpenSelector", s.Cam, new Vector3(-7, 3, 10));
		Box(s.OpenSelector.gameObject, Vector3.one);
		s.OpenSelector.F("m_Seclector", s.Selector).F("m_Open", true);

		RN_SliderSpeed slider = Add<RN_SliderSpeed>("SliderSpeed", s.Cam);
		s.Slider = slider.gameObject.AddComponent<Slider>();
		s.Slider.maxValue = 40f;
		slider.m_Slider = s.Slider;

		GameObject[] order = { s.Cam, services, diff, booster.gameObject, noom.gameObject, s.Win.gameObject, s.Gen.gameObject,
			s.Menu.Root, inputs, s.OpenSelector.gameObject, amb.gameObject, perso, slider.gameObject };
		// Inputs and the menu sit under the camera: activate them after it, in that order.
		s.Cam.SetActive(true);
		Activate(order);
		return s;
	}

	static Scene Load(System.Action slot = null)
	{
		TestRun.Boot();
		SoundPrefab();
		if (slot != null) slot();
		List<string> errors = WatchExceptions();
		Scene s = null;
		EngineHost.RegisterScene("ScRunnerMain", () => s = Build());
		Application.LoadLevel("ScRunnerMain");
		Frames(3);
		s.Errors = errors;
		return s;
	}

	[Fact]
	public void RunnerLoadsTheLevelImageRunsJumpsAndWins()
	{
		Scene s = Load();
		NoExceptions(s.Errors);

		// The slot's level, read from its image: walls, stars, coins and the flag where it puts them.
		RN_Level lvl = s.Gen.m_Current;
		Assert.Equal("RunnerLvl001", lvl.m_TexLevel.name);
		Assert.Equal(new Vector2(30, 0), lvl.m_PosFlag);
		Assert.Equal(2, lvl.GetMaxBonus());
		Assert.Contains(lvl.m_LWallConf, w => w.m_PosX == 16 && w.m_PosY == -1 && w.m_Height == 3);
		Assert.Equal(2, Object.FindObjectsOfType<RN_Stars>().Length);
		Assert.Single(Object.FindObjectsOfType<RN_Coin>());
		int purse = s.Menu.Purse.m_NumberCoin;

		// The curtain is down: the player raises it, the level restarts and the character runs in.
		RaiseCurtain(s);
		// Speed from the CSV (10) times the difficulty's coefficient (medium: 0.5).
		Assert.Equal(5f, s.Slider.value);
		RunUntil(s, () => s.Perso.transform.position.x > 12f, 20f);
		Assert.Equal(NewPerso.State.Run, s.Perso.m_State);
		Assert.Equal(1, s.Perso.GetBonus());
		Assert.Equal(purse + 1, s.Menu.Purse.m_NumberCoin);

		// The first levels show five keys of the number keyboard.
		Assert.True(s.Keyboard.transform.GetChild(4).gameObject.activeSelf);
		Assert.False(s.Keyboard.transform.GetChild(5).gameObject.activeSelf);
		// Key 4 of the number keyboard: the character rises to 1 + 4 over the wall and takes the star there.
		MouseDown(s.Keyboard.transform.GetChild(3).position);
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.Jump, 2f);
		Assert.Equal(4, s.Perso.m_Keyboard_NbFinger);
		RunUntil(s, () => s.Perso.transform.position.x > 17.5f, 10f);
		Assert.InRange(s.Perso.transform.position.y, 4.5f, 5.5f);
		Assert.Equal(2, s.Perso.GetBonus());
		MouseUp();

		// Down again and on to the flag: the win.
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.Win, 20f);
		NoExceptions(s.Errors);
		BT_ListPuzzle.LevelStatus st = s.Menu.List.GetStatus("RunnerLvl001");
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Done, st.m_State);
		Assert.Equal(3, NewPerso.GetNbrStarFromStarCode(st.m_NbrStars, 1));
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Virgin, s.Menu.List.GetStatus("RunnerLvl002").m_State);
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Closed, s.Menu.List.GetStatus("RunnerLvl003").m_State);
		Assert.True(s.Win.isPlaying);
		Assert.False(s.Perso.gameObject.activeSelf);
		// Saved: the level's status in the slot, and the slot's runner wins.
		GameMgr mgr = GameMgr.m_Instance;
		Assert.StartsWith("[{RunnerLvl001,1,0,0,9399,", mgr.m_DataStorer.GetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Runner", ""));
		Assert.Equal(1, mgr.m_SlotMgr.CurrentSlot_GetNbRunnerWon());

		// The gauge counts the stars in, then the curtain comes down over the level list.
		RunUntil(s, () => s.Menu.Tirette.m_State == BT_Tirette.State.Down, 10f);
		Assert.Equal(100f, s.Win.m_Jauge.m_Percent, 2);

		// A tap on the second level's tile opens it.
		Tap(s.Menu.Tiles[1].transform.position);
		RunUntil(s, () => s.Menu.Tirette.m_State == BT_Tirette.State.Up, 3f);
		Assert.Equal("RunnerLvl002", s.Gen.m_Current.m_TexLevel.name);
	}

	// The slot of a player who has done every level of the category but the last, and plays that one.
	[Fact]
	public void RunnerWinThatCompletesTheCategoryUnlocksItsPicture()
	{
		Scene s = Load(slot: () =>
		{
			GameMgr mgr = GameMgr.m_Instance;
			string done = "";
			for (int i = 1; i <= 8; i++) done += "{RunnerLvl00" + i + ",1,0,0,9199,10,2},";
			mgr.m_DataStorer.SetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Runner", "[" + done + "{RunnerLvl009,0,0,0,0,0,2}]");
			mgr.m_SlotMgr.CurrentSlot_SetLastRunnerPlayed("RunnerLvl009");
		});
		Assert.Equal("RunnerLvl009", s.Gen.m_Current.m_TexLevel.name);
		Assert.False(BT_ShowPicture.IsAllPuzzleDone(-1));
		RaiseCurtain(s);
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.Win, 20f);
		Assert.True(BT_ShowPicture.IsAllPuzzleDone(-1));

		// Once the curtain is down, the picture that this win unlocked pulses in.
		float scale = 0f;
		RunUntil(s, () => (scale = Mathf.Max(scale, s.Menu.Picture.transform.localScale.x)) > 2f, 30f);
	}

	// The developer's selector lists the bank's levels and loads one; over its wide pit the camera
	// keeps framing the level.
	[Fact]
	public void LevelSelectorLoadsABankLevelAndTheCameraCrossesItsPit()
	{
		Scene s = Load();
		RaiseCurtain(s);
		Tap(s.OpenSelector.transform.position);
		Assert.True(s.Selector.gameObject.activeSelf);
		RN_BTLevel[] bts = s.Selector.GetComponentsInChildren<RN_BTLevel>();
		Assert.Equal(new[] { "RunnerLvl001", "RunnerLvl002" }, System.Array.ConvertAll(bts, b => b.m_Namee));
		Frames(1);
		// The buttons stand 0.05 of the screen apart: the upper half of the second is its own.
		Tap(bts[1].transform.position + new Vector3(0, 0.3f, 0));
		Assert.False(s.Selector.gameObject.activeSelf);
		Assert.Equal("RunnerLvl002", s.Gen.m_Current.m_TexLevel.name);

		// Two fingers over the pit (cells 8 to 21), then down on the far side and on to the flag.
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.Run && s.Perso.transform.position.x > 5f, 20f);
		MouseDown(s.Keyboard.transform.GetChild(1).position);
		float zoom = 0f;
		RunUntil(s, () => (zoom = Mathf.Max(zoom, Camera.main.orthographicSize)) > 0f && s.Perso.transform.position.x > 23f, 10f);
		Assert.InRange(s.Perso.transform.position.y, 2.5f, 3.5f);
		MouseUp();
		RunUntil(s, () => (zoom = Mathf.Max(zoom, Camera.main.orthographicSize)) > 0f && s.Perso.m_State == NewPerso.State.Win, 20f);
		Assert.InRange(zoom, 4f, 20f);
		// The win is recorded on the level played, and opens the level after it.
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Done, s.Menu.List.GetStatus("RunnerLvl002").m_State);
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Virgin, s.Menu.List.GetStatus("RunnerLvl003").m_State);
	}

	// A level fetched into the bank (as RN_LevelBk.DownloadFtpFiles fetches each .png of the level
	// server's listing; here served over HTTP on this machine) is listed and plays with its CSV speed.
	[Fact]
	public void DownloadedBankLevelIsListedAndPlays()
	{
		Scene s = Load();
		RaiseCurtain(s);
		int port;
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start(); port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
		string url = "http://127.0.0.1:" + port + "/web/Runner/RunnerLvl002.png";
		byte[] png = System.IO.File.ReadAllBytes(System.IO.Path.Combine(EngineHost.ResourcesRoot, "RunnerLevels/RunnerLvl002.png"));
		using (System.Net.HttpListener http = new System.Net.HttpListener())
		{
			http.Prefixes.Add("http://127.0.0.1:" + port + "/");
			http.Start();
			http.BeginGetContext(ar => { var c = http.EndGetContext(ar); c.Response.OutputStream.Write(png, 0, png.Length); c.Response.Close(); }, null);
			RN_LevelBk bk = GameMgr.m_Instance.m_LvlBk;
			s.Gen.StartCoroutine((System.Collections.IEnumerator)typeof(RN_LevelBk).GetMethod("Download",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(bk, new object[] { url }));
			for (int i = 0; i < 200 && bk.GetNbrLevel() < 3; i++) { System.Threading.Thread.Sleep(10); Frames(1); }
			Assert.Equal(url, bk.GetName(2));
		}

		Tap(s.OpenSelector.transform.position);
		Frames(1);
		RN_BTLevel[] bts = s.Selector.GetComponentsInChildren<RN_BTLevel>();
		Assert.Equal(url, bts[2].m_Namee);
		s.Slider.value = 0f;
		Tap(bts[2].transform.position + new Vector3(0, 0.3f, 0));
		NoExceptions(s.Errors);
		Assert.Equal(40, s.Gen.m_Current.m_TexLevel.width);
		Assert.Equal(5f, s.Slider.value);
	}

	// Hard difficulty: the speed doubles the medium one; a jump or a run into the wall throws the character
	// back; a win with half the stars earns none, unlocks nothing and offers a replay.
	[Fact]
	public void RunnerHardRunWithHalfTheStarsEarnsNoStarAndUnlocksNothing()
	{
		Scene s = Load(slot: () => GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetRunner_CurrentDifficulty(2));
		RaiseCurtain(s);
		Assert.Equal(10f, s.Slider.value);
		// One finger does not clear the wall: that jump is thrown back.
		RunUntil(s, () => s.Perso.transform.position.x > 12.5f, 20f);
		MouseDown(s.Keyboard.transform.GetChild(0).position);
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.GoBack, 5f);
		MouseUp();
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.Run, 5f);
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.GoBack, 20f);
		float hit = s.Perso.transform.position.x;
		Assert.InRange(hit, 14f, 15.5f);
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.Run, 5f);
		Assert.InRange(s.Perso.transform.position.x, hit - 3.5f, hit - 2.5f);

		// Two fingers clear the wall but not the star above it; let go, the new jump still hangs a moment.
		MouseDown(s.Keyboard.transform.GetChild(1).position);
		RunUntil(s, () => s.Perso.transform.position.x > 17.5f, 10f);
		MouseUp();
		Frames(5);
		Assert.Equal(NewPerso.State.Jump, s.Perso.m_State);
		RunUntil(s, () => s.Perso.m_State == NewPerso.State.Win, 20f);
		Assert.Equal(1, s.Perso.GetBonus());
		BT_ListPuzzle.LevelStatus st = s.Menu.List.GetStatus("RunnerLvl001");
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Done, st.m_State);
		Assert.Equal(0, NewPerso.GetNbrStarFromStarCode(st.m_NbrStars, 2));
		Assert.Equal(BT_ListPuzzle.LevelStatus.State.Closed, s.Menu.List.GetStatus("RunnerLvl002").m_State);
		RunUntil(s, () => s.Win.m_BTReplay.activeSelf, 10f);
		Assert.Equal(BT_Tirette.State.Up, s.Menu.Tirette.m_State);
	}

	static void RaiseCurtain(Scene s)
	{
		// The runner covers its first level 0.15 s after the start; the player raises the curtain after that.
		EngineHost.RunSeconds(0.2f);
		Tap(s.Menu.Tirette.transform.position);
		RunUntil(s, () => s.Menu.Tirette.m_State == BT_Tirette.State.Up, 3f);
	}

	static void RunUntil(Scene s, System.Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Time.deltaTime) Frames(1);
		NoExceptions(s.Errors);
		Assert.True(done(), "not reached in " + seconds + " s; perso at " + s.Perso.transform.position + " state " + s.Perso.m_State);
	}
}
