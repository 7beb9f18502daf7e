using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;
using LevelStatus = BT_ListPuzzle.LevelStatus;

public class PuzzleGameTests
{
	public static PuzzleScene Boot(System.Action<GameMgr> before = null)
	{
		PuzzleScene.GameBuilder = PuzzleGameScene.Build;
		return PuzzleScene.Boot(true, before);
	}

	// A number block of that value, made as the toolbox makes it, carried by the player onto a
	// point and let go there.
	public static void DropBlock(PuzzleScene s, int value, Vector3 to)
	{
		Vector3 cam = s.Cam.transform.position;
		BT_TetriBlock_Item block = NumFactory.Instance.Create_Teriblock_LLL(value, 0, new Vector3(cam.x + 3, cam.y + value / 2f, 0));
		EngineHost.RunFrames(2);
		TestKit.Drag(block.transform.position, to, 8, false);
		EngineHost.RunFrames(3);
	}

	[Fact]
	public void PuzzleIsCutFilledWonAndPaid()
	{
		// Frog stays locked until one level is won (its lock level in the progression).
		PuzzleScene s = Boot(m => m.m_DataStorer.SetString(m.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Puzzle", "[{Frog,2,0,0,0,0,0}]"));
		GameMgr mgr = GameMgr.m_Instance;
		Assert.Equal(LevelStatus.State.Locked, s.List.GetStatus("Frog").m_State);
		// The first level of the category is cut from its picture: a column of 5 and one of 1.
		Puzzle pzl = s.Game.m_Pzl;
		Assert.Equal("Cat", pzl.name);
		Assert.Equal(new[] { 5, 1 }, pzl.LPieces.ConvertAll(p => p.Value).ToArray());

		// The player opens Cat from the menu: the curtain goes up over the puzzle.
		TestKit.Click(s.Tiles[0].transform.position);
		EngineHost.RunSeconds(2f);
		Assert.Equal(BT_Tirette.State.Up, s.Tirette.m_State);
		pzl = s.Game.m_Pzl;
		Assert.Equal(PuzzlePiece.DisplayType.Value, pzl.LPieces[0].GetDisplayType());

		// A block of 1 dropped on the 5 fills nothing (no free 1 near); a block of 5 dropped near
		// the 5 fills it; a block of 1 fills the 1.
		DropBlock(s, 1, pzl.LPieces[0].transform.position + new Vector3(0, 1.5f, 0));
		Assert.Empty(pzl.LPieces.FindAll(p => p.IsFilled));
		DropBlock(s, 5, pzl.LPieces[0].transform.position + new Vector3(0.3f, 0.5f, 0));
		Assert.True(pzl.LPieces[0].IsFilled);
		Assert.False(pzl.Finished);
		Assert.Equal(1, ((KnowledgeArrayI)mgr.m_SlotMgr.CurrentSlot_GetKnowledge("FillSlotValue")).GetData()[4]);
		// The win is saved on a device whose culture has a decimal comma.
		using var frFR = new Culture("fr-FR");
		DropBlock(s, 1, pzl.LPieces[1].transform.position);
		Assert.True(pzl.LPieces[1].IsFilled);
		Assert.True(pzl.Finished);

		// The win: a star, the level done and saved, its coins paid into the purse, Frog open, the
		// level list shown again.
		// The curtain drops part way while the coins fly to the purse.
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(BT_Tirette.State.Coin, s.Tirette.m_State);
		EngineHost.RunSeconds(10.5f);
		LevelStatus cat = s.List.GetStatus("Cat");
		Assert.Equal(LevelStatus.State.Done, cat.m_State);
		Assert.Equal(1, cat.m_NbrStars);
		Assert.Equal(1, mgr.m_SlotMgr.CurrentSlot_GetNbPuzzleWon());
		Assert.Contains("{Cat,1,0,0,1,", mgr.m_DataStorer.GetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Puzzle", ""));
		// Read back, the saved level keeps its fractional play time (counted up to the win) and its game type.
		List<LevelStatus> read = new List<LevelStatus>();
		BT_ListPuzzle.ReadText(mgr.m_DataStorer.GetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Puzzle", ""), ref read);
		LevelStatus catRead = read.Find(l => l.m_Filename == "Cat");
		Assert.InRange(catRead.m_TimeCount, 1f, cat.m_TimeCount);
		Assert.NotEqual(0f, catRead.m_TimeCount % 1f);
		Assert.Equal(LevelStatus.GameType.Puzzle, catRead.m_GameType);
		// The first star pays the level's gain (10); bonus coins (one time in three) drop later
		// and wait for the player's taps.
		Assert.True(s.Purse.m_NumberCoin >= 10);
		Assert.Contains(s.Purse.m_NumberCoin + s.Game.m_CoinManager.m_LCoins.Count, new[] { 10, 20 });
		Assert.Equal(s.Purse.m_NumberCoin.ToString(), mgr.m_DataStorer.GetString(mgr.m_SlotMgr.GetCurrentPlayerPath() + "PurseCount", ""));
		Assert.Equal(BT_Tirette.State.Down, s.Tirette.m_State);
		Assert.Single(s.List.m_AStar[0]);
		Assert.Equal(LevelStatus.State.Virgin, s.List.GetStatus("Frog").m_State);
		s.NoErrors();
	}

	// Sets the current culture until disposed.
	internal sealed class Culture : System.IDisposable
	{
		readonly CultureInfo m_Was = CultureInfo.CurrentCulture;
		public Culture(string name) { CultureInfo.CurrentCulture = new CultureInfo(name); }
		public void Dispose() { CultureInfo.CurrentCulture = m_Was; }
	}
}

public class PuzzleCutTests
{
	static PuzzleScene Resume(string level)
	{
		return PuzzleGameTests.Boot(mgr =>
		{
			mgr.m_SlotMgr.CurrentSlot_SetLastPuzzlePlayed(level);
			mgr.m_SlotMgr.CurrentSlot_SetPuzzleMenu_CurrentCategory(1);
		});
	}

	// An area level is cut by colour areas: the 3x3 patch is one piece of 9, shown as its area.
	[Fact]
	public void AreaLevelIsCutByColourAreas()
	{
		PuzzleScene s = Resume("Blob");
		Puzzle pzl = s.Game.m_Pzl;
		Assert.Equal("Blob", pzl.name);
		PuzzlePiece piece = Assert.Single(pzl.LPieces);
		Assert.IsType<PuzzlePieceArea>(piece);
		Assert.Equal(9, piece.Value);
		Assert.True(piece.ContainPoint(piece.transform.position));

		// Opened from its tile, it is filled by a block of 9.
		TestKit.Click(s.Tiles[2].transform.position);
		EngineHost.RunSeconds(2f);
		pzl = s.Game.m_Pzl;
		PuzzleGameTests.DropBlock(s, 9, pzl.LPieces[0].transform.position);
		Assert.True(pzl.Finished);
		s.NoErrors();
	}
}

public class PuzzleBonusTests
{
	static List<PuzzlePiece> Free(Puzzle pzl) { return pzl.GetFreePiece(); }

	// The player traces the asked number with the mouse along its line.
	static void Trace(PuzzleScene s, KoLetterAreaDraw klad)
	{
		KoLetterDraw letter = TestKit.GetField<KoLetterDraw>(klad, "m_CurrentLetter");
		float scale = TestKit.GetField<float>(klad, "scaleFactor");
		List<Vector3> path = new List<Vector3>();
		for (int i = 0; i < letter.GetNbSplinePnt(); i++)
		{
			Color c = Color.black;
			Vector2 p = letter.GetSplinePnt(i, ref c);
			path.Add(klad.transform.position + new Vector3((p.x - 128f) * 3f / 130f * scale, (p.y - 158f) * -3f / 130f * scale, -2f));
		}
		TestKit.MouseDown(path[0]);
		foreach (Vector3 p in path) TestKit.MouseMove(p);
		TestKit.MouseUp();
	}

	// Sixteen pieces: a bonus sits on one, whose fill sends a star to fill another; after five or
	// six fills the player is asked to trace the number, and the traced number sends two stars.
	[Fact]
	public void BonusStarsAndTheTracedNumberFillPieces()
	{
		PuzzleScene s = PuzzleGameTests.Boot(mgr =>
		{
			mgr.m_SlotMgr.CurrentSlot_SetLastPuzzlePlayed("Stripes");
			mgr.m_SlotMgr.CurrentSlot_SetPuzzleMenu_CurrentCategory(1);
		});
		TestKit.Click(s.Tiles[1].transform.position);
		EngineHost.RunSeconds(2f);
		Puzzle pzl = s.Game.m_Pzl;
		Assert.Equal(16, pzl.LPieces.Count);
		PuzzleBonus bonus = Assert.Single(Object.FindObjectsOfType<PuzzleBonus>());

		PuzzleGameTests.DropBlock(s, 5, bonus.m_PzlPce.transform.position);
		EngineHost.RunSeconds(2f);
		Assert.Equal(14, Free(pzl).Count);

		KoLetterAreaDraw klad = TestKit.GetField<KoLetterAreaDraw>(s.Game, "m_DrawLetter");
		int drops = 1;
		while (!klad.gameObject.activeSelf && drops < 7)
		{
			PuzzleGameTests.DropBlock(s, 5, Free(pzl)[0].transform.position);
			EngineHost.RunSeconds(1f);
			drops++;
		}
		Assert.InRange(drops, 5, 6);
		Assert.False(pzl.IsResponsive);
		int free = Free(pzl).Count;

		// The number's line shows first, then the player traces it.
		EngineHost.RunSeconds(3f);
		Assert.Equal(KoLetterAreaDraw.State.Finger, klad.CurrentState);
		Trace(s, klad);
		EngineHost.RunSeconds(5f);
		Assert.Equal(1, ((KnowledgeArrayI)GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge("HasDrawnNumber")).GetData()[4]);
		Assert.False(klad.gameObject.activeSelf);
		Assert.True(pzl.IsResponsive);
		Assert.Equal(free - 2, Free(pzl).Count);
		s.NoErrors();
	}
}

public class PuzzleRewardTests
{
	// A level won before (Fish: price 5, gain 8) pays only its gain less its price on a replay.
	[Fact]
	public void ReplayedLevelPaysGainLessPrice()
	{
		PuzzleScene s = PuzzleGameTests.Boot(m =>
			m.m_DataStorer.SetString(m.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Puzzle", "[{Fish,1,0,0,1,0,0}]"));
		Assert.Equal(0, s.Purse.m_NumberCoin);
		TestKit.Click(s.Tiles[2].transform.position);
		EngineHost.RunSeconds(2f);
		Puzzle pzl = s.Game.m_Pzl;
		Assert.Equal("Fish", pzl.name);
		PuzzleGameTests.DropBlock(s, 3, Assert.Single(pzl.LPieces).transform.position);
		Assert.True(pzl.Finished);
		EngineHost.RunSeconds(12f);
		Assert.Equal(2, s.List.GetStatus("Fish").m_NbrStars);
		// 3 coins, and 3 more when the bonus drops (then waiting for the player's taps).
		Assert.True(s.Purse.m_NumberCoin >= 3);
		Assert.Contains(s.Purse.m_NumberCoin + s.Game.m_CoinManager.m_LCoins.Count, new[] { 3, 6 });
		s.NoErrors();
	}

	// A third star on the one level of a short category (its page padded with empty slots).
	[Fact]
	public void ThirdStarOnTheLevelOfAShortCategory()
	{
		PuzzleScene s = PuzzleGameTests.Boot(m =>
		{
			m.m_DataStorer.SetString(m.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus_Puzzle", "[{One,1,0,0,2,0,0}]");
			m.m_SlotMgr.CurrentSlot_SetPuzzleMenu_CurrentCategory(2);
		});
		TestKit.Click(s.Tiles[0].transform.position);
		EngineHost.RunSeconds(2f);
		foreach (PuzzlePiece p in s.Game.m_Pzl.LPieces.ToArray()) PuzzleGameTests.DropBlock(s, p.Value, p.transform.position);
		// A tap on the curtain in the coin view lowers it all the way at once (it does not rise first).
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(BT_Tirette.State.Coin, s.Tirette.m_State);
		TestKit.Click(s.Tirette.transform.position);
		Assert.Equal(BT_Tirette.State.GoingDown, s.Tirette.m_State);
		EngineHost.RunSeconds(1f);
		Assert.Equal(BT_Tirette.State.Down, s.Tirette.m_State);
		EngineHost.RunSeconds(12f);
		Assert.Equal(3, s.List.GetStatus("One").m_NbrStars);
		Assert.Equal(3, s.List.m_AStar[0].Count);
		s.NoErrors();
	}
}
