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

	[Fact]
	public void OsmoseTurnsSeatedRodsIntoOneBallOfTheirSum()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			OsmoseTrSlot tensSlot = NumberPlayScene.PlaceTrigger<OsmoseTrSlot>("SlotTens", new Vector3(0, 0, 0), new Vector3(1.5f, 3, 1), t => t.m_TenPow = 1);
			OsmoseTrSlot unitSlot = NumberPlayScene.PlaceTrigger<OsmoseTrSlot>("SlotUnits", new Vector3(3, 0, 0), new Vector3(1.5f, 3, 1));
			GameObject machine = NumberPlayScene.Place("OsmosTransformer", new Vector3(1.5f, -2, 0));
			OsmoseTransformer osmose = machine.AddComponent<OsmoseTransformer>();
			NumberPlayScene.SetField(osmose, "m_LSlot", new System.Collections.Generic.List<OsmoseTrSlot> { tensSlot, unitSlot });
			machine.SetActive(true);
			GameObject button = NumberPlayScene.Place("Button", new Vector3(-6, -2, 0));
			button.AddComponent<BoxCollider>();
			Touchable touch = button.AddComponent<Touchable>();
			BT_OsmoseTr bt = button.AddComponent<BT_OsmoseTr>();
			NumberPlayScene.SetField(bt, "m_Tch", touch);
			NumberPlayScene.SetField(bt, "m_OsTr", osmose);
			button.SetActive(true);
			var rods = NumFactory.Instance.CreateL(34, NumFactory.NumType.BLOC, new Vector3(-6, 8, 0), true);
			rods[0].transform.parent.position += new Vector3(3, 0, 0);
			EngineHost.RunFrames(3);
			BT_Generic_Item four = rods[0], three = rods[1];
			s.Drag(four.transform.position, unitSlot.transform.position + new Vector3(0, 1, 0));
			s.Drag(three.transform.position, tensSlot.transform.position + new Vector3(0, 1, 0));
			EngineHost.RunFrames(2);
			Assert.Same(three, tensSlot.Nums);
			Assert.Same(four, unitSlot.Nums);

			s.Tap(button.transform.position);
			EngineHost.RunSeconds(1.5f);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			var balls = s.Pieces<BT_Ball_Item>();
			Assert.Equal(34, balls.Sum(b => b.m_Value * (int)Mathf.Pow(10, b.m_TenPow)));
			Assert.Null(tensSlot.Nums);
			// A unit rod in the tens slot is not seated but pushed away.
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(-8, 8, 0));
			EngineHost.RunFrames(3);
			s.Drag(five.transform.position, tensSlot.transform.position + new Vector3(0, 1, 0));
			EngineHost.RunFrames(2);
			Assert.Null(tensSlot.Nums);
			Assert.True(five.GetComponent<Rigidbody>().velocity.y > 0);
		}
	}
}
