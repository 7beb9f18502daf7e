/*
 * Tests that a swipe drawn over the slice manager cuts the number pieces it crosses: a rod in two,
 * two blobs each once, a ball chain at its link, and a join between chained rods. Each test builds
 * a play scene, places the slice manager, creates pieces, runs a few frames so they settle, drags
 * across them, runs a second so the cut resolves, then checks that no errors were logged and what
 * pieces remain.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SliceTests
{
	[Fact]
	public void SwipeAcrossRodCutsItInTwoAtTheCut()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			s.PlaceSliceManager();
			BT_TetriBlock_Item seven = NumFactory.Instance.Create<BT_TetriBlock_Item>(7, new Vector3(0, 8, 0));
			EngineHost.RunFrames(3);
			// The rod's position is its centre and a 7 stands seven units tall, so its bottom is
			// 3.5 below.
			float bottom = seven.transform.position.y - 3.5f;
			// Three units up from the bottom.
			s.Drag(new Vector3(-4, bottom + 3, 0), new Vector3(4, bottom + 3, 0));
			EngineHost.RunSeconds(1f);
			s.NoErrors();
			// Sorted by height, so index 0 is the lower piece.
			var rods = s.Pieces<BT_TetriBlock_Item>().OrderBy(r => r.transform.position.y).ToList();
			Assert.Equal(new[] { 3, 4 }, rods.Select(r => r.m_Value));
			// The 3 spans bottom to bottom+3, centre bottom+1.5; the 4 spans bottom+3 to bottom+7,
			// centre bottom+5.
			Assert.Equal(bottom + 1.5f, rods[0].transform.position.y, 1);
			Assert.Equal(bottom + 5f, rods[1].transform.position.y, 1);
		}
	}

	[Fact]
	public void SwipeAcrossTwoBlobsCutsEachOnce()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			s.PlaceSliceManager();
			SliceManager.CreateBlob(3, 4, new Vector3(-5, 5, 0)).transform.parent = s.World.transform;
			SliceManager.CreateBlob(2, 4, new Vector3(5, 5, 0)).transform.parent = s.World.transform;
			EngineHost.RunFrames(3);
			s.NoErrors();
			s.Drag(new Vector3(-9, 5, 0), new Vector3(9, 5, 0), 30);
			EngineHost.RunSeconds(1f);
			s.NoErrors();
			var blobs = Object.FindObjectsOfType<BT_Blob_Item>();
			// Each blob is cut once, at its own middle row, into two halves of its width.
			Assert.Equal(new[] { "2x2@(5.0, 4.0, 0.0)", "2x2@(5.0, 6.0, 0.0)", "3x2@(-5.0, 4.0, 0.0)", "3x2@(-5.0, 6.0, 0.0)" },
				blobs.Select(b => b.m_CoeffX + "x" + b.m_CoeffY + "@" + b.transform.position).OrderBy(x => x));
		}
	}

	[Fact]
	public void SwipeAcrossBallLinkSplitsTheChainKeepingItsValue()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			s.PlaceSliceManager();
			BT_Ball_Item tens = NumFactory.Instance.Create<BT_Ball_Item>(25, new Vector3(0, 4, 0));
			BT_Ball_Item units = tens.m_FollowedBy;
			EngineHost.RunSeconds(1.2f);
			Vector3 link = Object.FindObjectOfType<Ball_Link_Script>().transform.position;
			// A short diagonal through the link only, from above-left to below-right, so neither
			// ball is crossed.
			s.Drag(new Vector3(link.x - 3, link.y + 1, 0), new Vector3(link.x + 3, link.y - 1, 0), 12);
			EngineHost.RunSeconds(1f);
			s.NoErrors();
			// The tens keep a new zero of units behind them; the units ball goes off alone.
			Assert.Null(units.m_Follow);
			Assert.Equal(0, tens.m_FollowedBy.m_Value);
			// The 25 splits as 20 kept by the tens and 5 carried off by the units.
			Assert.Equal(20, tens.GetFullValue());
			Assert.Equal(5, units.GetFullValue());
		}
	}

	[Fact]
	public void SwipeAcrossAJoinUnchainsTheRods()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			s.PlaceSliceManager();
			BT_TetriBlock_Item three = NumFactory.Instance.Create<BT_TetriBlock_Item>(3, new Vector3(-5, 8, 0));
			BT_TetriBlock_Item four = NumFactory.Instance.Create<BT_TetriBlock_Item>(4, new Vector3(4, 4, 0));
			EngineHost.RunFrames(3);
			// Dropping the 3 onto the top of the 4 chains them, which the next assert checks
			// before cutting.
			s.Drag(three.transform.position, four.transform.position + new Vector3(0, 3.5f, 0));
			EngineHost.RunSeconds(1f);
			Assert.Same(four, three.m_TetriTo);
			// The 4 is centred on its position and four units tall, so its top, where the 3 joins,
			// is 2 above.
			float join = four.transform.position.y + 2;
			s.Drag(new Vector3(-4, join, 0), new Vector3(4, join, 0));
			EngineHost.RunSeconds(1f);
			s.NoErrors();
			Assert.Null(three.m_TetriTo);
			Assert.Null(four.m_TetriFrom);
			Assert.Equal(new[] { 3, 4 }, s.Pieces<BT_TetriBlock_Item>().Select(b => b.GetFullValue()).OrderBy(v => v));
		}
	}
}
