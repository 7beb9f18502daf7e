using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenusHelp;
using static TestKit;

// Player profiles, save slots, scene save and restore by configs.
public class ProfilesTests
{
	// The profile screen as its scene holds it: the first player button (label child, BT_ChoosePlayer),
	// the three panels, the name field and the three toggles.
	static ScChooseProfil ProfileScreen()
	{
		MainCamera();
		GameObject all = Go("AllButtons");
		GameObject button = Go("Player1", all);
		button.AddComponent<RectTransform>();
		Go("Label", button).AddComponent<Text>();
		GameObject screen = Go("ScChooseProfil");
		screen.SetActive(false);
		ScChooseProfil sc = screen.AddComponent<ScChooseProfil>();
		BT_ChoosePlayer bt = button.AddComponent<BT_ChoosePlayer>();
		bt.m_ScChooseProfil = sc;
		sc.m_Button1 = button.AddComponent<Button>();
		sc.m_PanelAllBUtton = all;
		sc.m_PanelChooseEdit = Go("ChooseEdit");
		sc.m_PanelModePlay = Go("ModePlay");
		sc.m_PanelEditPlayer = Go("EditPlayer");
		sc.m_InputField = Go("Name", sc.m_PanelEditPlayer).AddComponent<InputField>();
		sc.m_IsTutoDone = Go("Tuto", sc.m_PanelEditPlayer).AddComponent<Toggle>();
		sc.m_Has1000Coins = Go("Coins", sc.m_PanelEditPlayer).AddComponent<Toggle>();
		sc.m_GooseAllOpen = Go("Goose", sc.m_PanelEditPlayer).AddComponent<Toggle>();
		screen.SetActive(true);
		EngineHost.Frame();
		return sc;
	}

	// The top one (last sibling) when several answer for the same player.
	static BT_ChoosePlayer PlayerButton(int i)
	{
		BT_ChoosePlayer found = null;
		foreach (BT_ChoosePlayer b in GameObject.Find("ScChooseProfil").GetComponent<ScChooseProfil>().m_Button1.transform.parent.GetComponentsInChildren<BT_ChoosePlayer>(true))
			if (b.m_Player == i) found = b;
		return found;
	}

	static string Label(BT_ChoosePlayer b) { return b.transform.GetChild(0).GetComponent<Text>().text; }

	[Fact]
	public void PlayerProfiles()
	{
		string folder = TestRun.NewFolder();
		GameMgr mgr = Boot(folder);
		Scenes("ScIntro");
		ScChooseProfil sc = ProfileScreen();
		Assert.Equal(4, Object.FindObjectsOfType<BT_ChoosePlayer>().Length);
		Assert.Equal("Player3", Label(PlayerButton(2)));
		Assert.True(sc.m_PanelModePlay.activeSelf);

		// The edit mode, a tap on the second player, a new name typed and confirmed.
		sc.SetState(1);
		PlayerButton(1).Clic();
		Assert.Equal(ScChooseProfil.State.EditPlayer, sc.m_State);
		Assert.False(sc.m_PanelAllBUtton.activeSelf);
		Assert.Equal("Player2", sc.m_InputField.text);
		sc.m_InputField.text = "Ann";
		sc.NewPlayerName();
		sc.m_IsTutoDone.isOn = true;
		sc.ToggleTutoDoneCurrentPlayer();
		Assert.Equal("Ann", Label(PlayerButton(1)));
		Assert.True(mgr.m_SlotMgr.IsSlotOpen(1));
		Assert.Equal(1, mgr.m_SlotMgr.GetNbOpenSlot());

		// Back to play mode: a tap on Ann selects her and goes on to the intro.
		sc.SetState(ScChooseProfil.State.GoToPlay);
		PlayerButton(1).Clic();
		RunUntilLoaded("ScIntro");
		Assert.Equal("Ann", mgr.m_AppInfoMgr.m_LastPlayerName);
		NoErrors();

		// A second start in the same folder reads the same players and picks the last one again.
		EngineHost.Quit();
		mgr = Boot(folder);
		Assert.Equal("Ann", mgr.m_SlotMgr.GetSlotPlayerName(1));
		Assert.Equal(1, mgr.m_SlotMgr.GetCurrentPlayerIndex());
		Assert.True(mgr.m_SlotMgr.CurrentSlot_IsTutoDone());
		sc = ProfileScreen();
		Assert.Equal("Ann", Label(PlayerButton(1)));

		// Deleting her (edit, reset) gives the slot back as Player2.
		sc.SetState(ScChooseProfil.State.ChooseEdit);
		PlayerButton(1).Clic();
		sc.ResetCurrentPlayer();
		Assert.Equal("Player2", Label(PlayerButton(1)));
		Assert.False(sc.m_IsTutoDone.isOn);
		Assert.False(mgr.m_SlotMgr.IsSlotOpen(1));
		NoErrors();
	}

	// The two wipes: BT_DestroyAllPlayer after its question resets every player; BT_DEleteAll (a
	// click) erases every stored thing, app info included, so the next start is a first opening.
	[Fact]
	public void PlayerDataWipe()
	{
		string folder = TestRun.NewFolder();
		GameMgr mgr = Boot(folder);
		ScChooseProfil sc = ProfileScreen();
		mgr.m_SlotMgr.SetCurrentSlot(3);
		mgr.m_SlotMgr.CurrentSlot_SetPlayerName("Cy");
		mgr.m_SlotMgr.CurrentSlot_SetOpen(true);
		Form_Question form = Place<Form_Question>("Question", Vector3.zero, f =>
		{
			f.m_Text = Go("T", f.gameObject).AddComponent<Text>();
			f.m_TextAnswer0 = Go("A0", f.gameObject).AddComponent<Text>();
			f.m_TextAnswer1 = Go("A1", f.gameObject).AddComponent<Text>();
		}, null, false);
		Assert.False(form.gameObject.activeSelf);
		BT_DestroyAllPlayer destroy = Place<BT_DestroyAllPlayer>("DestroyAll", Vector3.zero, d => { d.m_Question = form; d.m_ChooseProfilPannel = sc; });

		destroy.Clic();
		Assert.True(form.gameObject.activeSelf);
		Assert.Equal("Yes", form.m_TextAnswer0.text);
		form.OnClicButtonAnswer(1);
		Assert.Equal("Cy", mgr.m_SlotMgr.GetSlotPlayerName(3));
		destroy.Clic();
		form.OnClicButtonAnswer(0);
		Assert.False(form.gameObject.activeSelf);
		Assert.Equal("Player4", mgr.m_SlotMgr.GetSlotPlayerName(3));
		Assert.False(mgr.m_SlotMgr.OneSlotOpen());
		Assert.Equal("Player4", Label(PlayerButton(3)));

		mgr.m_SlotMgr.CurrentSlot_SetPlayerName("Dee");
		mgr.m_AppInfoMgr.SetCurrentUserID("u-1");
		string device = mgr.m_AppInfoMgr.DeviceID;
		BT_DEleteAll wipe = Place<BT_DEleteAll>("DeleteAll", new Vector3(2, 2, 0));
		Tap(wipe.gameObject);
		Assert.Equal("Player4", mgr.m_SlotMgr.GetSlotPlayerName(3));
		Assert.Equal("", mgr.m_AppInfoMgr.CurrentUserID);
		Assert.NotEqual(device, mgr.m_AppInfoMgr.DeviceID);
		Assert.False(mgr.m_DataStorer.HasKey("AppInfos/CurrentUserID"));
		NoErrors();
		EngineHost.Quit();

		mgr = Boot(folder);
		Assert.True(mgr.m_AppInfoMgr.m_FirstOpeningOnThisDevice);
		Assert.Equal("Player4", mgr.m_SlotMgr.GetSlotPlayerName(3));
		NoErrors();
	}

	// The in-game player panels: the bubble menu (its profile bubble opens the players), the window of
	// the four players, the edit window (name, OK, restart with its confirmation).
	static OnePlayerChoice[] PlayerPanels()
	{
		MainCamera();
		GameObject menuGo = Go("MenuBubble");
		menuGo.SetActive(false);
		MenuBubble menu = menuGo.AddComponent<MenuBubble>();
		GameObject bubbles = Go("Bubbles", menuGo);
		int x = -5;
		foreach (string f in new[] { "m_BblPuzzle", "m_BblBiggerZ", "m_BblProfil", "m_BblParents", "m_BblRunner", "m_BblGoose" })
		{
			BubbleChild b = Go(f, bubbles, new Vector3(x += 2, 4, 0)).AddComponent<BubbleChild>();
			b.gameObject.AddComponent<BoxCollider>();
			SetField(b, "m_Tch", b.gameObject.AddComponent<Touchable>());
			SetField(b, "m_Cache", Go("Cache", b.gameObject));
			SetField(menu, f, b);
			menu.m_LBubble.Add(b);
		}
		TextMesh bubbleName = Go("BubbleName", menuGo).AddComponent<TextMesh>();
		SetField(menu, "m_PlayerName", bubbleName);
		SetField(menu, "m_EditText", Go("EditText", menuGo));
		SetField(menu, "m_EditIcone", Go("EditIcon", menuGo));
		menuGo.SetActive(true);

		GameObject edit = Go("EditWindow");
		edit.SetActive(false);
		Pn_ModifProfil profile = Place<Pn_ModifProfil>("EditPanel", Vector3.zero, p =>
		{
			SetField(p, "m_TextName", Go("Name", p.gameObject).AddComponent<InputField>());
			SetField(p, "m_TextYear", Go("Year", p.gameObject).AddComponent<TextMesh>());
			SetField(p, "m_TextMeshNameInBubble", bubbleName);
		}, edit, false);
		Place<BT_OKProfil>("OK", new Vector3(2, -3, 0), b => SetField(b, "m_PannelProfil", profile), profile.gameObject);
		GameObject confirm = Go("ConfirmRestart", profile.gameObject);
		Place<BT_ConfirmRestart>("Yes", new Vector3(-2, 0, 0), b => { SetField(b, "m_ConfirmPannel", confirm); SetField(b, "m_IsYes", true); }, confirm);
		confirm.SetActive(false);
		Place<BT_RestartPlayer>("Restart", new Vector3(-2, -3, 0), b => SetField(b, "m_ConfirmPannel", confirm), profile.gameObject);

		GameObject choose = Go("ChoosePlayer");
		choose.SetActive(false);
		OnePlayerChoice[] choices = new OnePlayerChoice[4];
		for (int i = 0; i < 4; i++)
		{
			int slot = i;
			choices[i] = Place<OnePlayerChoice>("Choice" + i, new Vector3(2 * i - 3, 2, 0), c =>
			{
				SetField(c, "m_CreatePlayer", Go("Create", c.gameObject));
				SetField(c, "m_ExistingPlayer", Go("Existing", c.gameObject));
				SetField(c, "m_PlayerName", Go("Label", c.gameObject).AddComponent<TextMesh>());
				SetField(c, "m_NumSlot", slot);
				SetField(c, "m_TextMeshNameInBubble", bubbleName);
				SetField(c, "m_WinToClose1", choose);
				SetField(c, "m_WinToClose2", Go("Other"));
				SetField(c, "m_WinToOpen1", edit);
				SetField(c, "m_MenuB", menu);
			}, choose);
		}
		SetField(menu.m_LBubble[2], "m_WinToOpen1", choose);
		Place<BT_EditPlayer>("Edit0", new Vector3(-3, 0, 0), b => b.m_PlayerChoice = choices[0], choose);
		Place<Pn_PlayerChoice>("Players", Vector3.zero, p => SetField(p, "m_APlayerChoice", choices), choose, false);
		EngineHost.Frame();
		return choices;
	}

	[Fact]
	public void InGamePlayerPanels()
	{
		string folder = TestRun.NewFolder();
		GameMgr mgr = Boot(folder);
		Scenes("ScIntroPuzzle");
		SlotMgr slots = mgr.m_SlotMgr;
		slots.SetCurrentSlot(0);
		slots.CurrentSlot_SetPlayerName("Ann");
		slots.CurrentSlot_SetOpen(true);
		slots.CurrentSlot_SetHasPlayPuzzle(true);
		slots.CurrentSlot_SetPlayerBirth(1, 2019);
		OnePlayerChoice[] choices = PlayerPanels();

		// A tap on the grown profile bubble opens the four players, entered once.
		GameAnalyticsSDK.Events.GA_Design.Events.Clear();
		EngineHost.RunSeconds(0.6f);
		Tap(GameObject.Find("m_BblProfil"));
		GameObject choose = choices[0].transform.parent.gameObject;
		Assert.True(choose.activeSelf);
		Assert.Single(GameAnalyticsSDK.Events.GA_Design.Events, e => ((string)e[0]).EndsWith("MenuEnter:ChoosePlayer"));

		// The four players: Ann shown, the others offered to create. Ann edited, restarted (name and
		// birth kept, progress gone), then OK goes back to the intro.
		Assert.Equal("Ann", choices[0].transform.Find("Label").GetComponent<TextMesh>().text);
		Assert.True(choices[1].transform.Find("Create").gameObject.activeSelf);
		Tap(GameObject.Find("Edit0"));
		Assert.False(choose.activeSelf);
		Assert.Equal("Ann", GameObject.Find("Name").GetComponent<InputField>().text);
		Assert.Equal("2019", GameObject.Find("Year").GetComponent<TextMesh>().text);
		Tap(GameObject.Find("Restart"));
		Tap(GameObject.Find("Yes"));
		Assert.True(GameObject.Find("ConfirmRestart") == null);
		Assert.False(slots.CurrentSlot_HasPlayPuzzle());
		Assert.Equal("Ann", slots.CurrentSlot_GetPlayerName());
		Assert.Equal(2019, slots.CurrentSlot_GetPlayerBirthYear());
		Tap(GameObject.Find("OK"));
		WaitScene("ScIntroPuzzle");
		Assert.True(slots.IsSlotOpen(0));

		// A new player in the third place: named, OK'd, opened; the bubble shows the name.
		choices = PlayerPanels();
		choices[0].transform.parent.gameObject.SetActive(true);
		Tap(choices[2].gameObject);
		Assert.Equal(2, slots.GetCurrentPlayerIndex());
		Assert.Equal("", GameObject.Find("Name").GetComponent<InputField>().text);
		GameObject.Find("Name").GetComponent<InputField>().text = "Ben";
		Tap(GameObject.Find("OK"));
		Assert.Equal("Ben", slots.GetSlotPlayerName(2));
		Assert.True(slots.IsSlotOpen(2));
		Assert.Equal("Ben", GameObject.Find("BubbleName").GetComponent<TextMesh>().text);
		WaitScene("ScIntroPuzzle");
		NoErrors();

		// The next start picks Ben again, the player named after he was chosen.
		EngineHost.Quit();
		mgr = Boot(folder);
		Assert.Equal(2, mgr.m_SlotMgr.GetCurrentPlayerIndex());
		Assert.Equal("Ben", mgr.m_SlotMgr.CurrentSlot_GetPlayerName());
	}

	// Players kept in the older layout (one list under Slot_Infos) are moved to one key each, the
	// list padded to four players.
	[Fact]
	public void OlderProfileListIsMovedToOneKeyPerPlayer()
	{
		string folder = TestRun.NewFolder();
		Boot(folder);
		var old = new List<SlotMgr.SlotInfo> { new SlotMgr.SlotInfo { m_PlayerName = "Old1" }, new SlotMgr.SlotInfo { m_PlayerName = "Old2", m_SlotIsOpen = true } };
		GameMgr.m_Instance.m_DataStorer.SetString("Slot_Infos", new VALROVIA.Persistence.JsonSerializor().Serialize(old));
		EngineHost.Quit();

		GameMgr mgr = Boot(folder);
		Assert.Equal(4, mgr.m_SlotMgr.GetNbSlot());
		Assert.Equal("Old2", mgr.m_SlotMgr.GetSlotPlayerName(1));
		Assert.True(mgr.m_SlotMgr.IsSlotOpen(1));
		Assert.Equal("Player3", mgr.m_SlotMgr.GetSlotPlayerName(2));
		Assert.False(mgr.m_DataStorer.HasKey("Slot_Infos"));
		Assert.True(mgr.m_DataStorer.HasKey("Slot_Infos3"));
		NoErrors();
	}

	// A deleted player's progress (the keys under Slot_N/) must go with her, even when another
	// DataPersistence on the same prefs (the level file's, the save menu's) wrote the key index last.
	[Fact]
	public void DeletedPlayerDoesNotComeBackAfterAnotherStoreWroteTheKeyIndex()
	{
		string folder = TestRun.NewFolder();
		GameMgr mgr = Boot(folder);
		// A world level saved (through the level file's store), then Bob wins a puzzle, then another level saved.
		Level_File.m_Level = new File_Level();
		Level_File.Sauvegarder("ScWorld1.xml");
		mgr.m_SlotMgr.SetCurrentSlot(2);
		mgr.m_SlotMgr.CurrentSlot_SetPlayerName("Bob");
		var status = new BT_ListPuzzle.LevelStatus { m_Filename = "Pzl01", m_NbrStars = 3, m_GameType = BT_ListPuzzle.LevelStatus.GameType.Puzzle };
		BT_ListPuzzle.SaveStatusInputList(BT_ListPuzzle.LevelStatus.GameType.Puzzle, new List<BT_ListPuzzle.LevelStatus> { status });
		string key = mgr.m_SlotMgr.GetPlayerPath(2) + "/LevelStatus_Puzzle";
		Assert.True(mgr.m_DataStorer.HasKey(key));
		Level_File.Sauvegarder("ScWorld2.xml");
		EngineHost.Quit();

		// Second start: Bob is deleted.
		mgr = Boot(folder);
		mgr.m_SlotMgr.ResetSlot(2);
		Assert.Equal("Player3", mgr.m_SlotMgr.GetSlotPlayerName(2));
		Assert.False(mgr.m_DataStorer.HasKey(key));
		Assert.Contains("ScWorld2.xml", mgr.m_DataStorer.GetAllKeys());
		NoErrors();
	}

	// The save menu as its scene holds it: the shown save (Save1, opens it), Save2, the new-game
	// button, the two arrows and the trash.
	static void SaveMenuScene()
	{
		MainCamera();
		TextMesh info = Go("Info").AddComponent<TextMesh>();
		ScMenuSave menu = Place<ScMenuSave>("ScMenuSave", Vector3.zero, m => SetField(m, "m_TextInfo", info), null, false);
		GameObject save1 = Go("Save1", null, new Vector3(0, 0, 0));
		save1.AddComponent<SpriteRenderer>();
		save1.AddComponent<BoxCollider>();
		save1.AddComponent<BT_OpenSave>();
		Go("Save2");
		Place<BT_NewGame>("NewGameButton", new Vector3(0, 1, 0), b => { SetField(b, "m_MenuSave", menu); SetField(b, "m_Txt", Go("NewGameText").AddComponent<TextMesh>()); });
		foreach (int dir in new[] { -1, 1 })
			Place<BT_SaveNext>("Arrow" + dir, new Vector3(dir * 3, 0, 0), a => { a.m_Direction = dir; a.gameObject.AddComponent<SpriteRenderer>(); a.gameObject.AddComponent<SphereCollider>(); }, null, false);
		Place<BT_TrashSlot>("Trash", new Vector3(0, -3, 0));
	}

	// The dragon scene with its save and load of the "Dragon" file and one prop (a rock) under World.
	static void DragonScene()
	{
		MainCamera();
		GameObject world = Go("World");
		Object.Instantiate(Resources.Load("Prefab/Rock") as GameObject).transform.SetParent(world.transform);
		Place<AutoSaveScene>("AutoSave", Vector3.zero, a => SetField(a, "m_FileName", "Dragon"), null, false);
		Place<AutoLoadScene>("AutoLoad", Vector3.zero, a => { SetField(a, "m_FilesName", new List<string> { "Dragon" }); SetField(a, "m_AutoLoad", true); SetField(a, "m_LGoToClean", new List<GameObject> { world }); }, null, false);
	}

	static Props Rock() { return Object.FindObjectOfType<Props>(); }

	[Fact]
	public void SaveSlots()
	{
		GameMgr mgr = Boot();
		Scenes();
		EngineHost.CreatePrefab("Prefab/Rock").AddComponent<Props>();
		EngineHost.RegisterScene("ScMenuSave", SaveMenuScene);
		EngineHost.RegisterScene("ScPreSchool_Dragon", DragonScene);
		try
		{
			SaveMenuScene();
			EngineHost.Frame();
			Assert.Equal("Save00", GameObject.Find("NewGameText").GetComponent<TextMesh>().text);
			Assert.False(GameObject.Find("Arrow1").GetComponent<SpriteRenderer>().enabled);

			// A new game: a save is made and the dragon scene opens on it; the rock is moved, then the
			// level is left for the menu, which saves the scene into the slot.
			Tap(GameObject.Find("NewGameButton"));
			WaitScene("ScPreSchool_Dragon");
			Assert.Equal(0, ScMenuSave.m_CurrentSaveTarget);
			Rock().transform.position = new Vector3(5, 1, 0);
			ScLoading.LoadLevel("ScMenuSave");
			WaitScene("ScMenuSave");
			Assert.True(mgr.m_DataStorer.HasKey("SaveSlot_00/Dragon"));
			Assert.Single(ScMenuSave.Inst.m_LSaveInfo);
			Assert.StartsWith("Save00", GameObject.Find("Info").GetComponent<TextMesh>().text);

			// The arrows move to the new-game place and back.
			Tap(GameObject.Find("Arrow1"));
			Assert.Equal(1, ScMenuSave.Inst.m_CurrentSaveShown);
			Assert.True(GameObject.Find("NewGameButton") != null);
			Tap(GameObject.Find("Arrow-1"));
			Assert.Equal(0, ScMenuSave.Inst.m_CurrentSaveShown);

			// Opening the save brings the moved rock back in place of the scene's own.
			Tap(GameObject.Find("Save1"));
			WaitScene("ScPreSchool_Dragon");
			Assert.Single(Object.FindObjectsOfType<Props>());
			Assert.Equal(new Vector3(5, 1, 0), Rock().transform.position);
			Assert.Equal("World", Rock().transform.parent.name);
			Assert.Equal("Rock", Rock().name);

			// Back in the menu, the trash deletes the save and what it held.
			ScLoading.LoadLevel("ScMenuSave");
			WaitScene("ScMenuSave");
			Tap(GameObject.Find("Trash"));
			Assert.Empty(ScMenuSave.Inst.m_LSaveInfo);
			Assert.False(mgr.m_DataStorer.HasKey("SaveSlot_00/Dragon"));
			Assert.True(GameObject.Find("NewGameButton").activeSelf);
			NoErrors();
		}
		finally
		{
			ScLoading.m_OnLevelExit = null;
			ScMenuSave.m_CurrentSaveTarget = -1;
			ScMenuSave.Inst = null;
		}
	}

	// An accessory prefab as built: a trigger and a physics collider, a body that stays put.
	static void HatPrefab(string path)
	{
		GameObject hat = EngineHost.CreatePrefab(path);
		hat.AddComponent<BoxCollider>().isTrigger = true;
		hat.AddComponent<BoxCollider>();
		hat.AddComponent<Rigidbody>().useGravity = false;
		hat.AddComponent<Accessoire>();
	}

	static T New<T>(string prefab, GameObject parent, Vector3 pos) where T : Component
	{
		GameObject go = Object.Instantiate(Resources.Load(prefab) as GameObject);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.position = pos;
		return go.GetComponent<T>();
	}

	[Fact]
	public void SceneSaveAndRestoreByConfigs()
	{
		Boot();
		MainCamera();
		EngineHost.CreatePrefab("Prefab/Rock").AddComponent<Props>();
		EngineHost.CreatePrefab("Prefab/Sun").AddComponent<Props>().m_UniqueInstance = true;
		HatPrefab("Accessoires/Hat");
		// A movable prop: the root and the part the player drags.
		GameObject box = EngineHost.CreatePrefab("Prefab/Item/Box");
		MovableProps boxProps = box.AddComponent<MovableProps>();
		boxProps.m_RootObjectName = "World";
		boxProps.m_Movable = Go("Part", box).AddComponent<MovableItem>();
		boxProps.m_Movable.gameObject.AddComponent<BoxCollider>();
		boxProps.m_Movable.gameObject.AddComponent<Rigidbody>().useGravity = false;
		boxProps.m_Movable.m_Render = Go("Render", boxProps.m_Movable.gameObject);
		GameObject world = Go("World");
		GameObject shelf = Go("Shelf", world);
		NumSceneDirectoryServices nsds = Place<NumSceneDirectoryServices>("NSDS", Vector3.zero, null, null, false);
		Props rock = New<Props>("Prefab/Rock", shelf, new Vector3(1, 2, 0));
		Props sun = New<Props>("Prefab/Sun", null, new Vector3(0, 5, 0));
		sun.name = "Sun";
		Accessoire hat = New<Accessoire>("Accessoires/Hat", null, new Vector3(-2, 1, 0));
		MovableProps moved = New<MovableProps>("Prefab/Item/Box", null, new Vector3(3, -2, 0));
		EngineHost.Frame();
		Assert.Same(world.transform, hat.transform.parent);
		Drag(new Vector3(3, -2, 0), new Vector3(1, -3, 0), 4, true, 5);
		Assert.True(moved.m_Movable.transform.position == new Vector3(1, -3, 0));

		// The scene's configurables to JSON; the rock and hat go, the sun moves; all come back as they were.
		ConfigSerializor ser = (ConfigSerializor)nsds.m_ConfigSerializorDesgin;
		string json = ser.SerializeScene();
		Object.DestroyImmediate(rock.gameObject);
		Object.DestroyImmediate(hat.gameObject);
		Object.DestroyImmediate(moved.gameObject);
		sun.transform.position = new Vector3(9, 9, 0);
		List<IConfigurable> back = ser.Populate(json);
		Assert.Equal(4, back.Count);
		Assert.True(Object.FindObjectOfType<MovableProps>().m_Movable.transform.position == new Vector3(1, -3, 0));
		Props rock2 = Object.FindObjectsOfType<Props>().Single(p => p.name == "Rock");
		Assert.Equal(new Vector3(1, 2, 0), rock2.transform.position);
		Assert.Same(shelf.transform, rock2.transform.parent);
		Assert.Single(Object.FindObjectsOfType<Props>(), p => p.name == "Sun");
		Assert.Equal(new Vector3(0, 5, 0), sun.transform.position);
		Accessoire hat2 = Object.FindObjectOfType<Accessoire>();
		Assert.Equal("Hat", hat2.name);
		Assert.Equal(new Vector3(-2, 1, 0), hat2.transform.position);
		Assert.Same(world.transform, hat2.transform.parent);
		Assert.Null(ser.Populate("null"));

		// The level file: the world's accessories saved, gone, and loaded back at their places.
		Level_File.GetWorld();
		Level_File.Sauvegarder("ScWorld.xml");
		Object.DestroyImmediate(hat2.gameObject);
		Level_File.m_Level = new File_Level();
		Level_File.Charger("ScWorld.xml");
		Level_File.SetWorld();
		EngineHost.Frame();
		Accessoire hat3 = Object.FindObjectOfType<Accessoire>();
		Assert.Equal(new Vector3(-2, 1, 0), hat3.transform.position);
		Assert.Equal("Hat", hat3.name.Replace("(Clone)", ""));
		NoErrors();
	}
}
