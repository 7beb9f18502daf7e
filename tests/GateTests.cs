using System.Linq;
using UnityEngine;
using Xunit;

public class GateTests
{
	[Fact]
	public void BlockDraggedThroughGateBecomesBallAndBack()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			NumberPlayScene.PlaceTrigger<Porte_Script>("Porte", new Vector3(0, 4, 0), new Vector3(2, 10, 1));
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(-6, 4, 0));
			EngineHost.RunFrames(3);
			s.Drag(five.transform.position, new Vector3(6, 4, 0), 12);
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			BT_Ball_Item ball = s.Pieces<BT_Ball_Item>().Single();
			Assert.Equal(5, ball.GetFullValue());
			// The new ball stayed in the hand and was carried past the gate.
			Assert.True(ball.transform.position.x > 4);

			s.Drag(ball.transform.position, new Vector3(-6, 4, 0), 12);
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_Ball_Item>());
			Assert.Equal(5, s.Pieces<BT_TetriBlock_Item>().Single().GetFullValue());
		}
	}
}
