/*
 * Tests of the toolbox pieces: pipes that dispense rods when tapped, a destructor and a trash that
 * remove dropped rods, the ToolBox wheel that cycles through its tools, a warp that drops a number
 * at its spot, and a vortex that swallows a rod and shows its value. The helpers Pipe and
 * PlaceToolBox build what a level would hold, fill private fields through TestKit.SetField and
 * activate each object once it is wired. Input goes through the scene's Tap and Drag, and the
 * results are read from the scene's pieces and from which toolbox children are active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolboxTests
{
	/// <summary>
	/// Builds an active pipe with a 2 × 2 collider that makes block pieces of the given mode and
	/// ten power; m_MaxTotalValue defaults to 40.
	/// </summary>
	static BT_Toolbox_Warp Pipe(Vector3 pos, BT_Toolbox_Warp.CreateMode mode, int tenPow, int max = 40)
	{
		GameObject go = TestKit.Place("Pipe", pos);
		go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		BT_Toolbox_Warp pipe = go.AddComponent<BT_Toolbox_Warp>();
		pipe.m_Mode = mode;
		pipe.m_Type = BT_Toolbox_Warp.WarpType.Block;
		pipe.m_TenPow = tenPow;
		pipe.m_MaxTotalValue = max;
		go.SetActive(true);
		return pipe;
	}

	[Fact]
	public void PipeTappedThreeTimesDispensesThreeOfItsTenPower()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_Toolbox_Warp pipe = Pipe(new Vector3(-6, 8, 0), BT_Toolbox_Warp.CreateMode.MULTI, 1);
			EngineHost.RunFrames(2);
			for (int i = 0; i < 3; i++) s.Tap(pipe.transform.position);
			// The taps are gathered first: right after them, no rod exists yet.
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			EngineHost.RunSeconds(1.1f);
			s.NoErrors();
			BT_TetriBlock_Item rod = s.Pieces<BT_TetriBlock_Item>().Single();
			// Three taps on a tens pipe give one rod of 3 tens, which is 30, and the pipe reports
			// that rod as its created number.
			Assert.Equal(30, rod.GetFullValue());
			Assert.Same(rod, pipe.GetNumCreated());
		}
	}

	[Fact]
	public void UnitPipeStopsDispensingAtItsLimit()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			// A unit pipe with a limit of 2 makes a 1 for each of the first two taps and nothing
			// for the third, and a ParticleWarpHot clone appears in the scene.
			BT_Toolbox_Warp pipe = Pipe(new Vector3(-6, 8, 0), BT_Toolbox_Warp.CreateMode.UNIT, 0, 2);
			EngineHost.RunFrames(2);
			for (int i = 0; i < 3; i++)
			{
				s.Tap(pipe.transform.position);
				EngineHost.RunFrames(2);
			}
			s.NoErrors();
			Assert.Equal(new[] { 1, 1 }, s.Pieces<BT_TetriBlock_Item>().Select(b => b.m_Value));
			Assert.NotNull(GameObject.Find("ParticleWarpHot(Clone)"));
		}
	}

	[Fact]
	public void DestructorAndTrashRemoveWhatIsDroppedOnThem()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			BT_Toolbox_Warp pipe = Pipe(new Vector3(-6, 8, 0), BT_Toolbox_Warp.CreateMode.MULTI, 0);
			// The destructor's mouth is a child of the pipe with its own 3 × 2 collider.
			GameObject mouth = TestKit.Place("Destructor", new Vector3(-6, 4, 0), pipe.transform);
			mouth.AddComponent<BoxCollider>().size = new Vector3(3, 2, 1);
			mouth.AddComponent<BT_ToolBox_Destructor>();
			mouth.SetActive(true);
			Trash trash = NumberPlayScene.PlaceTrigger<Trash>("Trash", new Vector3(6, 4, 0), new Vector3(2, 2, 1),
				t => t.m_Particles = (GameObject)Resources.Load("Prefab/Trash/Particles"));
			BT_TetriBlock_Item four = NumFactory.Instance.Create<BT_TetriBlock_Item>(4, new Vector3(0, 4, 0));
			BT_TetriBlock_Item two = NumFactory.Instance.Create<BT_TetriBlock_Item>(2, new Vector3(2, 8, 0));
			EngineHost.RunSeconds(2.1f);
			s.Drag(four.transform.position, mouth.transform.position);
			EngineHost.RunFrames(2);
			// Only the 2 is left after the 4 goes into the destructor.
			Assert.Equal(new[] { 2 }, s.Pieces<BT_TetriBlock_Item>().Select(b => b.m_Value));
			s.Drag(two.transform.position, trash.transform.position, 10, false);
			EngineHost.RunFrames(2);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
		}
	}

	/// <summary>
	/// Makes an active child of parent with the given name, placed at the parent's position.
	/// </summary>
	static GameObject Part(Transform parent, string name)
	{
		GameObject go = TestKit.Place(name, parent.position, parent);
		go.SetActive(true);
		return go;
	}

	// The toolbox as a level holds it: a slot for each tool, the wheel, the plugs, and the
	// "specific" faces with their heads.
	internal static ToolBox PlaceToolBox(string name, params ToolBox.ToolBoxType[] tools)
	{
		GameObject go = TestKit.Place(name, new Vector3(-8, 8, 0));
		ToolBox box = go.AddComponent<ToolBox>();
		// Every tool type except Empty gets a child slot named after it, stored in the ToolBox
		// field m_ plus the type name, or in m_ItemWarp for Item.
		foreach (ToolBox.ToolBoxType t in System.Enum.GetValues(typeof(ToolBox.ToolBoxType)))
		{
			if (t == ToolBox.ToolBoxType.Empty) continue;
			string field = t == ToolBox.ToolBoxType.Item ? "m_ItemWarp" : "m_" + t;
			GameObject slot = Part(go.transform, t.ToString());
			// The two specific types also get a ToolBoxBlocInfo with heads Head1 to Head9 and a
			// BT_ToolBox_Specific with Pow0 and Pow1, each linked to the other.
			if (t == ToolBox.ToolBoxType.RodFaceUSpecific || t == ToolBox.ToolBoxType.BallFaceUSpecific)
			{
				ToolBoxBlocInfo info = Part(slot.transform, "Info").AddComponent<ToolBoxBlocInfo>();
				TestKit.SetField(info, "m_LHeads", Enumerable.Range(1, 9).Select(i => Part(slot.transform, "Head" + i)).ToList());
				BT_ToolBox_Specific specific = slot.AddComponent<BT_ToolBox_Specific>();
				TestKit.SetField(specific, "m_GOTenPow", new[] { Part(slot.transform, "Pow0"), Part(slot.transform, "Pow1") });
				TestKit.SetField(specific, "m_TlbInfo", info);
				TestKit.SetField(info, "m_Warp", specific);
			}
			TestKit.SetField(box, field, slot);
		}
		GameObject roue = Part(go.transform, "Roue");
		roue.transform.position = new Vector3(-8, 5, 0);
		roue.AddComponent<MeshRenderer>();
		roue.AddComponent<BoxCollider>();
		// The Roue gets a renderer and a collider so it can be tapped, and its ToolBoxRoue points
		// back at the box.
		TestKit.SetField(roue.AddComponent<ToolBoxRoue>(), "m_ToolBox", box);
		GameObject plugs = Part(go.transform, "Bouchons");
		for (int i = 0; i < 4; i++) Part(plugs.transform, "Bouchon_" + i);
		TestKit.SetField(box, "m_Roue", roue);
		TestKit.SetField(box, "m_Bouchons", plugs);
		TestKit.SetField(box, "m_ToolBoxName", name);
		// m_DesignersState receives the offered tools in order; with EnableEmpty false the wheel
		// never stops on no tool.
		TestKit.SetField(box, "m_DesignersState", tools.ToList());
		box.EnableEmpty = false;
		go.SetActive(true);
		return box;
	}

	[Fact]
	public void ToolBoxWheelCyclesThroughTheConfiguredTools()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			ToolBox box = PlaceToolBox("ToolBoxTest", ToolBox.ToolBoxType.PipeRod, ToolBox.ToolBoxType.Trash);
			EngineHost.RunFrames(2);
			// The box is found in ToolBoxMgr under the name given as m_ToolBoxName.
			Assert.Same(box, ToolBoxMgr.GetToolBox("ToolBoxTest"));
			Transform t = box.transform;
			// Only the first offered tool, PipeRod, is active at the start.
			Assert.True(t.Find("PipeRod").gameObject.activeSelf);
			Assert.False(t.Find("Trash").gameObject.activeSelf);
			Assert.False(t.Find("Ball").gameObject.activeSelf);
			Assert.True(t.Find("Roue").GetComponent<Renderer>().enabled);

			s.Tap(t.Find("Roue").position);
			Assert.False(t.Find("PipeRod").gameObject.activeSelf);
			Assert.True(t.Find("Trash").gameObject.activeSelf);
			// Round again: the empty state is skipped when it is not enabled.
			s.Tap(t.Find("Roue").position);
			s.NoErrors();
			Assert.True(t.Find("PipeRod").gameObject.activeSelf);
			// GetConfig reports the current tool by its name.
			Assert.Equal("PipeRod", ((ToolBoxConfig)box.GetConfig()).CurrentTool);

			// A level's configuration replaces the offer: the ball pipe first, plugged, then the
			// slate, then nothing.
			box.Configure(new ToolBoxConfig { RootObject = "World", Position = new Vector3(-8, 8, 0), Scale = Vector3.one,
				LTool = new List<string> { "Ball", "Write" }, EnableEmpty = true, CurrentTool = "Ball",
				LBouchonState = new List<bool> { true, false, false, false } });
			// After Configure, the chosen Ball tool is active and Bouchon_0 shows, following the
			// first entry of LBouchonState.
			Assert.True(t.Find("Ball").gameObject.activeSelf);
			Assert.True(t.Find("Bouchons/Bouchon_0").gameObject.activeInHierarchy);
			Assert.False(t.Find("PipeRod").gameObject.activeSelf);
			s.Tap(t.Find("Roue").position);
			Assert.True(t.Find("Write").gameObject.activeSelf);
			// Moving on to Write hides the Bouchons object.
			Assert.False(t.Find("Bouchons").gameObject.activeSelf);
			s.Tap(t.Find("Roue").position);
			s.NoErrors();
			// With EnableEmpty true, the next tap lands on no tool.
			Assert.False(t.Find("Write").gameObject.activeSelf || t.Find("Ball").gameObject.activeSelf);
		}
	}

	[Fact]
	public void WarpClickedThreeTimesDropsAThreeAtItsSpot()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			GameObject spot = TestKit.Place("Spot", new Vector3(4, 6, 0));
			spot.SetActive(true);
			GameObject go = TestKit.Place("Warp", new Vector3(4, 10, 0));
			go.AddComponent<BoxCollider>();
			// The warp drops its number at m_Spot, 4 units below it.
			go.AddComponent<WarpScript>().m_Spot = spot;
			go.SetActive(true);
			for (int i = 0; i < 3; i++) s.Tap(go.transform.position);
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			EngineHost.RunSeconds(1f);
			s.NoErrors();
			BT_TetriBlock_Item three = s.Pieces<BT_TetriBlock_Item>().Single();
			// Three taps and 1 s give a single rod of 3 at the spot's x.
			Assert.Equal(3, three.m_Value);
			Assert.Equal(4f, three.transform.position.x, 3);
		}
	}

	[Fact]
	public void VortexSwallowsARodReleasedInItAndShowsItsValue()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			GameObject anim = EngineHost.CreatePrefab("Prefab/AnimNum");
			GameObject text = new GameObject("Text");
			text.transform.parent = anim.transform;
			anim.AddComponent<Animation>();
			AnimDisplayValue display = anim.AddComponent<AnimDisplayValue>();
			// m_DisplayTime is set high so the shown value is still there when the test reads it.
			display.m_DisplayTime = 100;
			TestKit.SetField(display, "m_Text", text.AddComponent<TextMesh>());
			GameObject render = TestKit.Place("Render", Vector3.zero);
			render.AddComponent<MeshRenderer>();
			render.SetActive(true);
			NumberPlayScene.PlaceTrigger<VortexTool>("Vortex", new Vector3(5, 4, 0), new Vector3(2, 2, 1), v =>
			{
				TestKit.SetField(v, "m_Render", render);
				TestKit.SetField(v, "m_PrefabAnimNum", display);
			});
			BT_TetriBlock_Item four = NumFactory.Instance.Create<BT_TetriBlock_Item>(4, new Vector3(-5, 4, 0));
			EngineHost.RunFrames(3);
			s.Drag(four.transform.position, new Vector3(5, 4, 0));
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			// The shown text is the value of the swallowed rod.
			Assert.Equal("4", Object.FindObjectOfType<AnimDisplayValue>().GetComponentInChildren<TextMesh>().text);
		}
	}
}
