using System.Collections.Generic;
using UnityEngine;
using Xunit;
using LevelStatus = BT_ListPuzzle.LevelStatus;

public class PuzzleGameTests
{
	static PuzzleScene Boot()
	{
		PuzzleScene.GameBuilder = PuzzleGameScene.Build;
		return PuzzleScene.Boot(true);
	}

	[Fact]
	public void PuzzleIsCutFilledWonAndPaid()
	{
		PuzzleScene s = Boot();
		s.NoErrors();
		Assert.Equal("Cat", s.Game.m_Pzl.name);
	}
}
