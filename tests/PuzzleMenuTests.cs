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
		TestKit.Click(s.Tiles[3].transform.position);
		EngineHost.RunSeconds(2f);
		Assert.Equal(BT_Tirette.State.Down, s.Tirette.m_State);

		// Five coins of 1 dragged from the purse onto Fish pay its price.
		for (int i = 0; i < 5; i++)
		{
			TestKit.Drag(s.Coin1.transform.position, s.Tiles[2].transform.position, 6, false);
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
		TestKit.Click(s.Tiles[2].transform.position);
		Assert.Equal("Fish", BT_LaunchPuzzle.CurrentLevel);
		EngineHost.RunSeconds(2f);
		Assert.Equal(BT_Tirette.State.Up, s.Tirette.m_State);

		// A tap on the curtain brings it down again.
		TestKit.Click(s.Tirette.transform.position);
		Assert.Equal(BT_Tirette.State.GoingDown, s.Tirette.m_State);
		EngineHost.RunSeconds(2f);
		Assert.Equal(BT_Tirette.State.Down, s.Tirette.m_State);
		Assert.True(s.Tirette.IsFullDown);
		s.NoErrors();
	}
}

public class PuzzleMenuRuleTests
{
	// From the start, a level with a lock level (Frog asks for one level won) is Locked and stays
	// shut until the player has won one.
	[Fact]
	public void LockedLevelStaysShutUntilItsLockLevelIsReached()
	{
		PuzzleScene s = PuzzleScene.Boot();
		Assert.Equal(LevelStatus.State.Locked, s.List.GetStatus("Frog").m_State);
		TestKit.Click(s.Tiles[4].transform.position);
		EngineHost.RunSeconds(2f);
		Assert.Equal(BT_Tirette.State.Down, s.Tirette.m_State);
		Assert.NotEqual("Frog", BT_LaunchPuzzle.CurrentLevel);

		// One level won (Cat, one star): on the next refresh Frog opens.
		s.List.GetStatus("Cat").m_State = LevelStatus.State.Done;
		s.List.GetStatus("Cat").m_NbrStars = 1;
		s.List.RefreshCurrentCat();
		Assert.Equal(LevelStatus.State.Virgin, s.List.GetStatus("Frog").m_State);
		TestKit.Click(s.Tiles[4].transform.position);
		Assert.Equal("Frog", BT_LaunchPuzzle.CurrentLevel);
		s.NoErrors();
	}
}

public class PuzzlePurseTests
{
	// Change comes back from an overpayment, a part payment is given back on a tap, a coin of a
	// kind the purse lacks cannot be taken, and a coin dropped beside the tiles goes back.
	[Fact]
	public void CoinsPayPricesAndComeBackToThePurse()
	{
		PuzzleScene s = PuzzleScene.Boot(false, mgr =>
			mgr.m_DataStorer.SetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "PurseCount", "21"));

		// A coin of 10 on Fish (price 5): the price is paid and 5 fly back.
		TestKit.Drag(s.Coin10.transform.position, s.Tiles[2].transform.position, 6, false);
		Assert.Equal(11, s.Purse.m_NumberCoin);
		EngineHost.RunSeconds(2f);
		Assert.Equal(0, s.List.GetStatus("Fish").m_CurrentPrice);
		Assert.Equal(16, s.Purse.m_NumberCoin);

		// One coin on Bird (price 12), then a tap on Bird: the coin comes back, the price is whole.
		TestKit.Drag(s.Coin1.transform.position, s.Tiles[3].transform.position, 6, false);
		EngineHost.RunSeconds(1f);
		Assert.Equal(11, s.List.GetStatus("Bird").m_CurrentPrice);
		Assert.Equal(15, s.Purse.m_NumberCoin);
		TestKit.Click(s.Tiles[3].transform.position);
		EngineHost.RunSeconds(2f);
		Assert.Equal(12, s.List.GetStatus("Bird").m_CurrentPrice);
		Assert.Equal(16, s.Purse.m_NumberCoin);
		Assert.Equal(BT_Tirette.State.Down, s.Tirette.m_State);

		// A coin dropped where no tile is goes back.
		TestKit.Drag(s.Coin1.transform.position, new Vector3(0, -3.5f, 20), 6, false);
		EngineHost.RunSeconds(2f);
		Assert.Equal(16, s.Purse.m_NumberCoin);

		// With no ten left (6 coins), the coin of 10 cannot be taken.
		TestKit.Drag(s.Coin10.transform.position, s.Tiles[3].transform.position, 6, false);
		TestKit.Drag(s.Coin10.transform.position, s.Tiles[3].transform.position, 6, false);
		EngineHost.RunSeconds(1f);
		Assert.Equal(6, s.Purse.m_NumberCoin);
		Assert.Equal(2, s.List.GetStatus("Bird").m_CurrentPrice);
		Assert.Equal("6", GameMgr.m_Instance.m_DataStorer.GetString(GameMgr.m_Instance.m_SlotMgr.GetCurrentPlayerPath() + "PurseCount", ""));
		s.NoErrors();
	}
}

public class PuzzleCategoryTests
{
	// The arrow moves the strip to the second category, whose levels the tiles then list (the
	// part paid on the first is given back); the category's name follows; a category index past
	// the list gives the default name.
	[Fact]
	public void CategoryStripSwitchesTheListedLevels()
	{
		PuzzleScene s = PuzzleScene.Boot(false, mgr =>
			mgr.m_DataStorer.SetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "PurseCount", "4"));
		TestKit.Drag(s.Coin1.transform.position, s.Tiles[3].transform.position, 6, false);
		EngineHost.RunSeconds(1f);
		Assert.Equal(3, s.Purse.m_NumberCoin);

		TestKit.Click(s.Arrow.transform.position);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(1, s.List.m_CurrentCategorie);
		Assert.Equal(1, GameMgr.m_Instance.m_SlotMgr.CurrentSlot_PuzzleMenu_CurrentCategory());
		Assert.Equal("Shapes", BT_ListPuzzle.GetCurrentCategorieName());
		Assert.Equal("Square", s.Tiles[0].m_PuzzleName);
		Assert.Equal("3", s.Tiles[3].m_TxtPrice.text);
		Assert.Equal(4, s.Purse.m_NumberCoin);
		Assert.Equal(12, s.List.GetStatus("Bird").m_CurrentPrice);

		// The third category holds one level: its tile shows alone and opens.
		TestKit.Click(s.Arrow.transform.position);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal("Numbers", BT_ListPuzzle.GetCurrentCategorieName());
		Assert.Single(System.Array.FindAll(s.Tiles, t => t.gameObject.activeSelf));
		TestKit.Click(s.Tiles[0].transform.position);
		Assert.Equal("One", BT_LaunchPuzzle.CurrentLevel);

		s.List.m_CurrentCategorie = 3;
		Assert.Equal("Categorie", BT_ListPuzzle.GetCurrentCategorieName());
		s.NoErrors();
	}

	// When every level of the category is done the reward picture shows; a click lays the tiles
	// out as the picture and hides the stars, a second click puts them back.
	[Fact]
	public void RewardPictureShowsTheDoneCategory()
	{
		PuzzleScene s = PuzzleScene.Boot();
		Assert.False(s.Picture.GetComponent<Renderer>().enabled);
		foreach (BT_LaunchPuzzle t in s.Tiles)
		{
			s.List.GetStatus(t.m_PuzzleName).m_State = LevelStatus.State.Done;
			s.List.GetStatus(t.m_PuzzleName).m_NbrStars = 1;
			t.m_PositionAsPicture = t.transform.localPosition * 0.5f;
		}
		s.List.RefreshCurrentCat();
		EngineHost.Frame();
		Assert.True(s.Picture.GetComponent<Renderer>().enabled);

		TestKit.Click(s.Picture.transform.position);
		EngineHost.RunSeconds(1.5f);
		Assert.True(s.Picture.IsZoomed);
		Assert.Equal(s.Tiles[0].m_PositionAsPicture, s.Tiles[0].transform.localPosition);
		Assert.False(s.List.m_AStar[0][0].activeSelf);

		TestKit.Click(s.Picture.transform.position);
		EngineHost.RunSeconds(1.5f);
		Assert.False(s.Picture.IsZoomed);
		Assert.Equal(s.Tiles[0].m_PositionAsLevel, s.Tiles[0].transform.localPosition);
		Assert.True(s.List.m_AStar[0][0].activeSelf);
		s.NoErrors();
	}
}
