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
			s.Drag(seven.transform.position, five.transform.position + new Vector3(0, 0.5f, 0));
			EngineHost.RunSeconds(4f);
			s.NoErrors();
			var blocks = s.Pieces<BT_TetriBlock_Item>();
			Assert.Equal(new[] { 2, 10 }, blocks.Select(b => b.m_Value).OrderBy(v => v));
			Assert.Equal(12, blocks[0].GetFullValue());
		}
	}
	[Fact]
	public void TensEatingTensSpillOverAsTens()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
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
}
