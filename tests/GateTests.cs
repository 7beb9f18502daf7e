/*
 * Scene tests for gates, the osmose machine and the counting machine, each run inside a
 * NumberPlayScene that is disposed when its using block ends. Gates and slots are placed as
 * trigger volumes with PlaceTrigger, and numbers are made with NumFactory. The scene's Drag and
 * Tap drive input over several frames, and the surviving pieces are then read with Pieces and
 * their values checked. Machines that a level would hold are assembled by hand: components are
 * added to objects from TestKit.Place, private fields are set with TestKit.SetField, and each
 * object is activated only after its wiring.
 */
using System.Collections.Generic;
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
			// The gate is a tall trigger at x = 0, so a drag from x = -6 to x = 6 in 12 steps must
			// cross it.
			NumberPlayScene.PlaceTrigger<Porte_Script>("Porte", new Vector3(0, 4, 0), new Vector3(2, 10, 1));
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(-6, 4, 0));
			EngineHost.RunFrames(3);
			s.Drag(five.transform.position, new Vector3(6, 4, 0), 12);
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			// Crossing swaps the block for a single ball with the same full value, 5.
			BT_Ball_Item ball = s.Pieces<BT_Ball_Item>().Single();
			Assert.Equal(5, ball.GetFullValue());
			// The new ball stayed in the hand and was carried past the gate.
			Assert.True(ball.transform.position.x > 4);

			// Crossing back the other way turns the ball into a block of 5 again.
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
			// The triggers are 20 deep in z, so later drags at z = 5 still pass through them.
			PorteStone stoneGate = NumberPlayScene.PlaceTrigger<PorteStone>("PorteStone", new Vector3(-3, 4, 0), new Vector3(2, 10, 20));
			GameObject bar = new GameObject("transfoBarre");
			// A transfoBarre child is placed under the stone gate before any drag.
			bar.transform.parent = stoneGate.transform;
			NumberPlayScene.PlaceTrigger<PorteRotate>("PorteRotate", new Vector3(4, 4, 0), new Vector3(2, 10, 20));
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(-8, 4, 0));
			EngineHost.RunFrames(3);
			// The drag ends at x = 1, past the stone gate at x = -3 but short of the rotate gate
			// at x = 4.
			s.Drag(five.transform.position, new Vector3(1, 4, 0), 12);
			EngineHost.RunFrames(2);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			AccessoireStone plank = Object.FindObjectsOfType<AccessoireStone>().Single();
			// The rod is replaced by an AccessoireStone whose name starts with WoodRod_05_Movable
			// and which stands vertical.
			Assert.StartsWith("WoodRod_05_Movable", plank.name);
			Assert.True(plank.m_IsVertical);

			// Carried through the rotate gate, the plank lies down and is turned 90° about z.
			s.Drag(plank.transform.position, new Vector3(8, 4, 5), 12);
			s.NoErrors();
			Assert.False(plank.m_IsVertical);
			Assert.Equal(90f, plank.transform.rotation.eulerAngles.z, 1);

			// Dragged back to x = -8 across both gates, the plank is removed and a rod of 5 comes
			// back.
			s.Drag(plank.transform.position, new Vector3(-8, 4, 5), 20);
			EngineHost.RunFrames(2);
			s.NoErrors();
			Assert.Empty(Object.FindObjectsOfType<AccessoireStone>());
			Assert.Equal(5, s.Pieces<BT_TetriBlock_Item>().Single().GetFullValue());
		}
	}

	[Fact]
	public void RotateGateLeavesAHeldRodAsItIs()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			NumberPlayScene.PlaceTrigger<PorteRotate>("PorteRotate", new Vector3(0, 4, 0), new Vector3(2, 10, 20));
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(-6, 4, 0));
			EngineHost.RunFrames(3);
			s.Drag(five.transform.position, new Vector3(6, 4, 0), 12);
			EngineHost.RunFrames(2);
			s.NoErrors();
			// A rod that is held while it crosses the rotate gate keeps a z rotation of 0.
			Assert.Equal(0f, five.transform.rotation.eulerAngles.z);
		}
	}

	[Fact]
	public void OsmoseTurnsSeatedRodsIntoOneBallOfTheirSum()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			// The tens slot gets m_TenPow 1, and the unit slot keeps its default.
			OsmoseTrSlot tensSlot = NumberPlayScene.PlaceTrigger<OsmoseTrSlot>("SlotTens", new Vector3(0, 0, 0), new Vector3(1.5f, 3, 1), t => t.m_TenPow = 1);
			OsmoseTrSlot unitSlot = NumberPlayScene.PlaceTrigger<OsmoseTrSlot>("SlotUnits", new Vector3(3, 0, 0), new Vector3(1.5f, 3, 1));
			GameObject machine = TestKit.Place("OsmosTransformer", new Vector3(1.5f, -2, 0));
			OsmoseTransformer osmose = machine.AddComponent<OsmoseTransformer>();
			// The slots are handed to the machine in the order tens, then units.
			TestKit.SetField(osmose, "m_LSlot", new System.Collections.Generic.List<OsmoseTrSlot> { tensSlot, unitSlot });
			machine.SetActive(true);
			GameObject button = TestKit.Place("Button", new Vector3(-6, -2, 0));
			button.AddComponent<BoxCollider>();
			Touchable touch = button.AddComponent<Touchable>();
			BT_OsmoseTr bt = button.AddComponent<BT_OsmoseTr>();
			TestKit.SetField(bt, "m_Tch", touch);
			TestKit.SetField(bt, "m_OsTr", osmose);
			button.SetActive(true);
			// CreateL splits 34 into a unit rod of 4 and a tens rod of 3, and the first rod's
			// parent is moved 3 units right before the pieces settle.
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
			// The machine replaces both rods with balls whose values add up to 34, for example 4
			// units and 3 tens, and empties the tens slot.
			Assert.Equal(34, balls.Sum(b => b.m_Value * (int)Mathf.Pow(10, b.m_TenPow)));
			Assert.Null(tensSlot.Nums);
			// A unit rod in the tens slot is not seated but pushed away.
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(-8, 8, 0));
			EngineHost.RunFrames(3);
			s.Drag(five.transform.position, tensSlot.transform.position + new Vector3(0, 1, 0));
			EngineHost.RunFrames(2);
			Assert.Null(tensSlot.Nums);
			// The refused rod is left moving upward.
			Assert.True(five.GetComponent<Rigidbody>().velocity.y > 0);
		}
	}

	/// <summary>
	/// Builds three active children of parent, named name0 to name2 and stacked one unit apart in
	/// y, each with a Render child holding a MeshRenderer, and returns them in that order.
	/// </summary>
	static List<GameObject> Parts(Transform parent, string name)
	{
		var parts = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			GameObject part = TestKit.Place(name + i, parent.position + new Vector3(0, i, 0), parent);
			GameObject render = TestKit.Place("Render", part.transform.position, part.transform);
			render.AddComponent<MeshRenderer>();
			render.SetActive(true);
			part.SetActive(true);
			parts.Add(part);
		}
		return parts;
	}

	// The counting machine as a level holds it: grip, output, bucket, drop area, spot and ball grip.
	static CardiScript PlaceCardinette(Vector3 pos)
	{
		GameObject root = TestKit.Place("Cardinette", pos);
		CardiScript cardi = root.AddComponent<CardiScript>();
		Transform t = root.transform;
		GameObject go = TestKit.Place("Grip", pos + new Vector3(-3, 0, 0), t);
		cardi.m_CardiGrip = go.AddComponent<CardiGrip>();
		cardi.m_CardiGrip.m_LPart = Parts(go.transform, "Grip");
		go.SetActive(true);
		go = TestKit.Place("Output", pos + new Vector3(3, 0, 0), t);
		cardi.m_CardiOutput = go.AddComponent<CardiOutput>();
		cardi.m_CardiOutput.m_LPart = Parts(go.transform, "Output");
		go.SetActive(true);
		go = TestKit.Place("Benne", pos + new Vector3(0, -3, 0), t);
		cardi.m_CardiBenne = go.AddComponent<CardiBenne>();
		cardi.m_CardiBenne.m_LPart = Parts(go.transform, "Benne");
		go.SetActive(true);
		// The drop area sits under its own Drop object, with a 4 × 10 collider over the machine's
		// centre.
		GameObject dropRoot = TestKit.Place("Drop", pos, t);
		go = TestKit.Place("DropArea", pos, dropRoot.transform);
		go.AddComponent<BoxCollider>().size = new Vector3(4, 10, 1);
		cardi.m_CardiDropArea = go.AddComponent<CardiDropArea>();
		go.SetActive(true);
		dropRoot.SetActive(true);
		go = TestKit.Place("Spot", pos + new Vector3(6, 8, 0), t);
		cardi.m_CardiSpot = go.AddComponent<CardiSpot>();
		go.SetActive(true);
		go = TestKit.Place("GripOsmose", pos + new Vector3(-6, 8, 0), t);
		cardi.m_CardiGripOsmose = go.AddComponent<CardiGripOsmose>();
		// The osmose grip prefab gets a CardiGpOsmose that uses the prefab itself as both front
		// and back render, with size 1.
		GameObject grip = EngineHost.CreatePrefab("Prefab/CardiGpOsmose");
		CardiGpOsmose gp = grip.AddComponent<CardiGpOsmose>();
		gp.m_RenderFront = gp.m_RenderBack = grip;
		gp.m_Size = 1;
		cardi.m_CardiGripOsmose.m_OsmoseGripBase = gp;
		go.SetActive(true);
		cardi.m_Particles = EngineHost.CreatePrefab("Prefab/CardiParticles");
		cardi.m_AcceptRod = true;
		// The root is activated last, after every part has been wired.
		root.SetActive(true);
		return cardi;
	}

	[Fact]
	public void CountingMachineCountsTheRodsDroppedIn()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			CardiScript cardi = PlaceCardinette(new Vector3(0, 0, 0));
			// Three rods of 2 each, spaced 2 units apart above the machine.
			var rods = Enumerable.Range(0, 3).Select(i => NumFactory.Instance.Create<BT_TetriBlock_Item>(2, new Vector3(-10 + 2 * i, 10, 0))).ToList();
			BT_Ball_Item ball = NumFactory.Instance.Create<BT_Ball_Item>(4, new Vector3(10, 10, 0));
			EngineHost.RunFrames(3);
			for (int i = 0; i < 3; i++)
			{
				s.Drag(rods[i].transform.position, new Vector3(-1 + i, 0, 0));
				EngineHost.RunFrames(2);
			}
			s.NoErrors();
			// The machine counts rods, not their values: three rods of 2 give 3, not 6.
			Assert.Equal(3, cardi.Value);
			// The spot offers a rod of the count, the ball grip a ball of it.
			Assert.Equal(3, cardi.m_CardiSpot.m_Bti.m_Value);
			Assert.Equal(3, cardi.m_CardiGripOsmose.m_Balls.GetFullValue());
			// A ball is not taken by this machine: it is thrown back out.
			s.Drag(ball.transform.position, new Vector3(0, 1, 0));
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.Equal(3, cardi.Value);
			// The ball ends above y = 2, out of the drop area, and the count stays at 3.
			Assert.True(ball.transform.position.y > 2);

			// Taking the rod from the spot empties the machine.
			BT_TetriBlock_Item made = cardi.m_CardiSpot.m_Bti;
			s.Drag(made.transform.position, new Vector3(10, 0, 0));
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.Null(cardi.m_CardiSpot.m_Bti);
			// The taken rod is moved under the scene's World, as its parent's parent shows.
			Assert.Same(s.World.transform, made.transform.parent.parent);
		}
	}
}
