using System.Linq;
using UnityEngine;
using Xunit;

public class ToolboxTests
{
	static BT_Toolbox_Warp Pipe(Vector3 pos, BT_Toolbox_Warp.CreateMode mode, int tenPow, int max = 40)
	{
		GameObject go = NumberPlayScene.Place("Pipe", pos);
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
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
			EngineHost.RunSeconds(1.1f);
			s.NoErrors();
			BT_TetriBlock_Item rod = s.Pieces<BT_TetriBlock_Item>().Single();
			Assert.Equal(30, rod.GetFullValue());
			Assert.Same(rod, pipe.GetNumCreated());
		}
	}

	[Fact]
	public void UnitPipeStopsDispensingAtItsLimit()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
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
			GameObject mouth = NumberPlayScene.Place("Destructor", new Vector3(-6, 4, 0), pipe.transform);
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
			Assert.Equal(new[] { 2 }, s.Pieces<BT_TetriBlock_Item>().Select(b => b.m_Value));
			s.Drag(two.transform.position, trash.transform.position, 10, false);
			EngineHost.RunFrames(2);
			s.NoErrors();
			Assert.Empty(s.Pieces<BT_TetriBlock_Item>());
		}
	}
}
