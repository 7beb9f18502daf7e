using System.Collections.Generic;
using UnityEngine;
using Xunit;
using LevelStatus = BT_ListPuzzle.LevelStatus;

public class PuzzleMenuTests
{
	static void SetPurse(GameMgr mgr, int coins)
	{
		mgr.m_DataStorer.SetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "PurseCount", coins.ToString());
	}

	[Fact]
	public void LevelMenuListsLevelsAndOpensAPaidLevelOnlyWithEnoughCoins()
	{
		PuzzleScene s = PuzzleScene.Boot(false, mgr => SetPurse(mgr, 7));
		GameMgr mgr = GameMgr.m_Instance;

		// The first category of the progression, its nine levels on the tiles with their pictures.
		Assert.Equal(new[] { "Cat", "Dog", "Fish", "Bird", "Frog", "Duck", "Cow", "Pig", "Hen" },
			System.Array.ConvertAll(s.Tiles, t => t.m_PuzzleName));
		Assert.Equal(new Color(220 / 255f, 40 / 255f, 40 / 255f, 1f), s.Tiles[0].m_PuzzleTexture.GetPixel(0, 0));
		Assert.Equal("Animals", BT_ListPuzzle.GetCurrentCategorieName());
		Assert.Equal(7, s.Purse.m_NumberCoin);
		// Free levels show no price; Fish costs 5 and Bird 12.
		Assert.False(s.Tiles[0].m_PinkRoot.activeSelf);
		Assert.Equal("5", s.Tiles[2].m_TxtPrice.text);
		Assert.Equal("12", s.Tiles[3].m_TxtPrice.text);

		// Bird costs more than the purse holds: a tap does not open it.
		s.Click(s.Tiles[3].transform.position);
		EngineHost.RunSeconds(2f);
		Assert.Equal(BT_Tirette.State.Down, s.Tirette.m_State);

		// Five coins of 1 dragged from the purse onto Fish pay its price.
		for (int i = 0; i < 5; i++)
		{
			s.Drag(s.Coin1.transform.position, s.Tiles[2].transform.position);
			EngineHost.RunSeconds(1f);
		}
		Assert.Equal(2, s.Purse.m_NumberCoin);
		Assert.Equal(0, s.List.GetStatus("Fish").m_CurrentPrice);
		EngineHost.RunSeconds(3f);
		Assert.False(s.Tiles[2].m_PinkRoot.activeSelf);
		string path = mgr.m_SlotMgr.GetCurrentPlayerPath();
		Assert.Equal("2", mgr.m_DataStorer.GetString(path + "PurseCount", ""));
		Assert.Contains("{Fish,0,0,0,0,", mgr.m_DataStorer.GetString(path + "/LevelStatus_Puzzle", ""));

		// Paid, Fish opens: the curtain goes up over the menu.
		s.Click(s.Tiles[2].transform.position);
		Assert.Equal("Fish", BT_LaunchPuzzle.CurrentLevel);
		EngineHost.RunSeconds(2f);
		Assert.Equal(BT_Tirette.State.Up, s.Tirette.m_State);

		// A tap on the curtain brings it down again.
		s.Click(s.Tirette.transform.position);
		Assert.Equal(BT_Tirette.State.GoingDown, s.Tirette.m_State);
		EngineHost.RunSeconds(2f);
		Assert.Equal(BT_Tirette.State.Down, s.Tirette.m_State);
		Assert.True(s.Tirette.IsFullDown);
		s.NoErrors();
	}
}
