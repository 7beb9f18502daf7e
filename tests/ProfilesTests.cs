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
}
