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

	[Fact]
	public void StoneGateTurnsRodIntoStonePlankAndRotateGateTurnsIt()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			PorteStone stoneGate = NumberPlayScene.PlaceTrigger<PorteStone>("PorteStone", new Vector3(-3, 4, 0), new Vector3(2, 10, 20));
			GameObject bar = new GameObject("transfoBarre");
			bar.transform.parent = stoneGate.transform;
			NumberPlayScene.PlaceTrigger<PorteRotate>("PorteRotate", new Vector3(4, 4, 0), new Vector3(2, 10, 20));
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(-8, 4, 0));
			EngineHost.RunFrames(3);
			s.Drag(five.transform.position, new Vector3(1, 4, 0), 12);
			EngineHost.RunFrames(2);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			AccessoireStone plank = Object.FindObjectsOfType<AccessoireStone>().Single();
			Assert.StartsWith("WoodRod_05_Movable", plank.name);
			Assert.True(plank.m_IsVertical);

			s.Drag(plank.transform.position, new Vector3(8, 4, 5), 12);
			s.NoErrors();
			Assert.False(plank.m_IsVertical);
			Assert.Equal(90f, plank.transform.rotation.eulerAngles.z, 1);

			s.Drag(plank.transform.position, new Vector3(-8, 4, 5), 20);
			EngineHost.RunFrames(2);
			s.NoErrors();
			Assert.Empty(Object.FindObjectsOfType<AccessoireStone>());
			Assert.Equal(5, s.Pieces<BT_TetriBlock_Item>().Single().GetFullValue());
		}
	}
}
