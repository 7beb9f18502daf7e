/*
 * Tests of how number pieces combine in a NumberPlayScene: rods eating rods, balls merging, rods
 * chaining, blobs joining, balls splitting, and how NumFactory lays out a number as pieces. Pieces
 * are made with NumFactory or SliceManager and given a few frames to settle. They are then moved
 * with Drag or Tap, and the survivors are read back with Pieces. Values are compared per piece as
 * m_Value with m_TenPow, written value e power, as sums of m_Value × 10^m_TenPow, or as
 * GetFullValue over a chain.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NumberBlockTests
{
	[Fact]
	public void BlockDraggedOntoAnotherIsEatenIntoTheirSum()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_TetriBlock_Item seven = NumFactory.Instance.Create<BT_TetriBlock_Item>(7, new Vector3(-5, 8, 0));
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(4, 8, 0));
			EngineHost.RunFrames(3);
			s.NoErrors();
			// The 7 is released half a unit above the 5 so that it lands on it.
			s.Drag(seven.transform.position, five.transform.position + new Vector3(0, 0.5f, 0));
			EngineHost.RunSeconds(4f);
			s.NoErrors();
			var blocks = s.Pieces<BT_TetriBlock_Item>();
			// 7 + 5 leaves a full rod of 10 and a rod of 2, and GetFullValue of the first piece
			// returned covers both: 12.
			Assert.Equal(new[] { 2, 10 }, blocks.Select(b => b.m_Value).OrderBy(v => v));
			Assert.Equal(12, blocks[0].GetFullValue());
		}
	}
	[Fact]
	public void TensEatingTensSpillOverAsTens()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			// With the last argument the factory builds a rod of tens, so 70 becomes a 7 with
			// m_TenPow 1.
			BT_TetriBlock_Item seven = NumFactory.Instance.Create<BT_TetriBlock_Item>(70, new Vector3(-5, 8, 0), true);
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(50, new Vector3(4, 8, 0), true);
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.Equal(1, seven.m_TenPow);
			s.Drag(seven.transform.position, five.transform.position + new Vector3(0, 0.5f, 0));
			EngineHost.RunSeconds(6f);
			s.NoErrors();
			var blocks = s.Pieces<BT_TetriBlock_Item>();
			// Ten tens stay a 10 rod of tens and the spill is 2 tens, not 2 units: 120.
			Assert.Equal("10e1,2e1", string.Join(",", blocks.OrderByDescending(b => b.m_Value).Select(b => b.m_Value + "e" + b.m_TenPow)));
			Assert.Equal(120, blocks[0].GetFullValue());
		}
	}

	[Fact]
	public void RodsOfDifferentTenPowersDoNotEat()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_TetriBlock_Item three = NumFactory.Instance.Create<BT_TetriBlock_Item>(3, new Vector3(-5, 8, 0));
			BT_TetriBlock_Item twenty = NumFactory.Instance.Create<BT_TetriBlock_Item>(20, new Vector3(4, 8, 0), true);
			EngineHost.RunFrames(3);
			s.Drag(three.transform.position, twenty.transform.position + new Vector3(0, 0.5f, 0));
			EngineHost.RunSeconds(2f);
			s.NoErrors();
			// 3e0 dropped on 2e1 leaves both pieces as they were.
			Assert.Equal(new[] { "2e1", "3e0" }, s.Pieces<BT_TetriBlock_Item>().Select(b => b.m_Value + "e" + b.m_TenPow).OrderBy(x => x));
		}
	}

	[Fact]
	public void NumFactoryBuildsRodsAndBallsDigitByDigit()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			// Without the last argument every rod has m_TenPow 0, so 234 becomes one rod of 4 and
			// 23 rods of 10: 4 + 230.
			var rods = NumFactory.Instance.CreateL(234, NumFactory.NumType.BLOC, new Vector3(0, 8, 0));
			Assert.Equal(new[] { 4 }.Concat(Enumerable.Repeat(10, 23)), rods.Select(r => r.m_Value));
			Assert.All(rods, r => Assert.Equal(0, r.m_TenPow));
			// With it, each nonzero digit becomes one rod of its power, lowest first; the 0 in the
			// hundreds of 2034 makes no rod.
			var digits = NumFactory.Instance.CreateL(2034, NumFactory.NumType.BLOC, new Vector3(-6, 8, 0), true);
			Assert.Equal(new[] { "4e0", "3e1", "2e3" }, digits.Select(r => r.m_Value + "e" + r.m_TenPow));
			// Balls come one per digit, and each ball's m_Follow points to the ball of the next
			// higher power, with null at the top.
			var balls = NumFactory.Instance.CreateL<BT_Ball_Item>(234, new Vector3(6, 8, 0));
			Assert.Equal(new[] { "4e0", "3e1", "2e2" }, balls.Select(r => r.m_Value + "e" + r.m_TenPow));
			Assert.Same(balls[1], balls[0].m_Follow);
			Assert.Same(balls[2], balls[1].m_Follow);
			Assert.Null(balls[2].m_Follow);
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.Equal(234, balls.Sum(b => b.m_Value * (int)Mathf.Pow(10, b.m_TenPow)));
			// CreateL gives an empty list for NumType.BLOB.
			Assert.Empty(NumFactory.Instance.CreateL(5, NumFactory.NumType.BLOB, Vector3.zero));
		}
	}

	[Fact]
	public void BallDroppedOnBallMergesIntoTheirSum()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_Ball_Item twentyFive = NumFactory.Instance.Create<BT_Ball_Item>(25, new Vector3(-5, 4, 0));
			BT_Ball_Item eight = NumFactory.Instance.Create<BT_Ball_Item>(8, new Vector3(4, 4, 0));
			EngineHost.RunFrames(3);
			// The 8 is dropped on the ball that the 25's m_FollowedBy points to.
			s.Drag(eight.transform.position, twentyFive.m_FollowedBy.transform.position);
			EngineHost.RunSeconds(3f);
			s.NoErrors();
			var balls = s.Pieces<BT_Ball_Item>();
			Assert.Equal(33, balls.Sum(b => b.m_Value * (int)Mathf.Pow(10, b.m_TenPow)));
			// 5 + 8 = 13 carries one ten, which gives 3 units and 2 + 1 = 3 tens.
			Assert.Equal(new[] { "3e0", "3e1" }, balls.Select(b => b.m_Value + "e" + b.m_TenPow).OrderBy(x => x));
		}
	}

	[Fact]
	public void BallEatsABallWithABlockAboveIt()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_Ball_Item three = NumFactory.Instance.Create<BT_Ball_Item>(3, new Vector3(-5, 4, 0));
			BT_Ball_Item four = NumFactory.Instance.Create<BT_Ball_Item>(4, new Vector3(4, 4, 0));
			EngineHost.RunFrames(3);
			// A rod floats over the spot where the held ball eats: it is knocked up, the meal goes on.
			NumFactory.Instance.Create<BT_TetriBlock_Item>(2, three.transform.position + new Vector3(0, 5, 0));
			s.Drag(four.transform.position, three.transform.position);
			EngineHost.RunSeconds(3f);
			s.NoErrors();
			// 3 + 4 ends as the single ball 7e0.
			Assert.Equal(new[] { "7e0" }, s.Pieces<BT_Ball_Item>().Select(b => b.m_Value + "e" + b.m_TenPow));
		}
	}

	[Fact]
	public void BlockDroppedOnTopOfAnotherChainsToIt()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_TetriBlock_Item three = NumFactory.Instance.Create<BT_TetriBlock_Item>(3, new Vector3(-5, 8, 0));
			BT_TetriBlock_Item four = NumFactory.Instance.Create<BT_TetriBlock_Item>(4, new Vector3(4, 8, 0));
			// The puzzle's rods carry a centre picto, dropped once the rod is joined under another.
			GameObject picto = new GameObject("CenterPicto");
			picto.transform.parent = four.transform;
			four.m_CenterPicto = picto;
			EngineHost.RunFrames(3);
			// The 3 is released 3.6 above the 4, so it lands on top of it and not beside it.
			s.Drag(three.transform.position, four.transform.position + new Vector3(0.2f, 3.6f, 0));
			EngineHost.RunSeconds(1f);
			s.NoErrors();
			// three.m_TetriTo names the rod below it and four.GetRoot() the top of the chain;
			// together they hold 3 + 4 = 7, and the picto is destroyed.
			Assert.Same(four, three.m_TetriTo);
			Assert.Same(three, four.GetRoot());
			Assert.Equal(7, four.GetFullValue());
			Assert.True(picto == null);
			// The rod below now rides the one held: dragging the top carries both.
			Vector3 before = four.transform.position;
			s.Drag(three.transform.position, three.transform.position + new Vector3(-3, 0, 0));
			EngineHost.RunFrames(2);
			Assert.True(four.transform.position.x < before.x - 2);
			// Both rods end at the same x.
			Assert.Equal(three.transform.position.x, four.transform.position.x, 3);
		}
	}

	[Fact]
	public void BlobDroppedBesideAnotherOfItsHeightJoinsIt()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_Blob_Item a = SliceManager.CreateBlob(2, 3, new Vector3(-6, 2, 0)).GetComponentInChildren<BT_Blob_Item>();
			BT_Blob_Item b = SliceManager.CreateBlob(3, 3, new Vector3(4, 2, 0)).GetComponentInChildren<BT_Blob_Item>();
			EngineHost.RunFrames(3);
			// Blob a is released at x = 2, beside b.
			s.Drag(a.transform.position, new Vector3(2, 2.5f, 0));
			EngineHost.RunFrames(3);
			s.NoErrors();
			BT_Blob_Item joined = s.Pieces<BT_Blob_Item>().Single();
			// The widths add, 2 + 3 = 5, and the shared height of 3 stays.
			Assert.Equal(5, joined.m_CoeffX);
			Assert.Equal(3, joined.m_CoeffY);
			Assert.Equal(3.5f, joined.transform.position.x, 3);
		}
	}

	[Fact]
	public void QuickClicksOnABallSplitOffOneUnitOfItsPowerEach()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_Ball_Item tens = NumFactory.Instance.Create<BT_Ball_Item>(25, new Vector3(0, 4, 0));
			EngineHost.RunFrames(3);
			for (int i = 0; i < 2; i++) s.Tap(tens.transform.position);
			EngineHost.RunSeconds(2f);
			s.NoErrors();
			// Two clicks on the tens take off 20: the chains are 5 and 20.
			var roots = s.Pieces<BT_Ball_Item>().Where(b => b.m_Follow == null).Select(b => b.GetFullValue()).OrderBy(v => v);
			Assert.Equal(new[] { 5, 20 }, roots);
		}
	}
}
