using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenusHelp;

// J8 player profiles, J9 save slots, J10 scene save and restore by configs.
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

	static BT_ChoosePlayer PlayerButton(int i)
	{
		foreach (BT_ChoosePlayer b in GameObject.Find("ScChooseProfil").GetComponent<ScChooseProfil>().m_Button1.transform.parent.GetComponentsInChildren<BT_ChoosePlayer>(true))
			if (b.m_Player == i) return b;
		return null;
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
		ScMenuSave menu = Place<ScMenuSave>("ScMenuSave", Vector3.zero, m => Set(m, "m_TextInfo", info), null, false);
		GameObject save1 = Go("Save1", null, new Vector3(0, 0, 0));
		save1.AddComponent<SpriteRenderer>();
		save1.AddComponent<BoxCollider>();
		save1.AddComponent<BT_OpenSave>();
		Go("Save2");
		Place<BT_NewGame>("NewGameButton", new Vector3(0, 1, 0), b => { Set(b, "m_MenuSave", menu); Set(b, "m_Txt", Go("NewGameText").AddComponent<TextMesh>()); });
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
		Place<AutoSaveScene>("AutoSave", Vector3.zero, a => Set(a, "m_FileName", "Dragon"), null, false);
		Place<AutoLoadScene>("AutoLoad", Vector3.zero, a => { Set(a, "m_FilesName", new List<string> { "Dragon" }); Set(a, "m_AutoLoad", true); Set(a, "m_LGoToClean", new List<GameObject> { world }); }, null, false);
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
}
