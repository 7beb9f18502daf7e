using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class IntroTests
{
	public sealed class IntroScene
	{
		public StepManager Steps;
		public TutoIntro Intro;
		public GameObject Hand;
		public GameObject Toolbox;
	}

	// The intro-puzzle scene: the intro tutorial and its step manager on one object with one object per
	// step, the first-noom hint hand, the bigger-zone goal whose toolbox comes in at step 12, and the
	// starting blocks given as the builder calls.
	public static IntroScene BuildIntro(WorldsKit kit, int[] blocks)
	{
		IntroScene s = new IntroScene();
		kit.NumberScene(new Vector3(0, 8, -10), 8f);
		TestKit.Place("SceneMax", new Vector3(0, 120, 0)).SetActive(true);
		EngineHost.CreatePrefab("Prefab/FXNewTuyau").AddComponent<MeshRenderer>();
		GameObject retention = TestKit.Place("TouchableRetention", Vector3.zero);
		TouchableRetention tr = retention.AddComponent<TouchableRetention>();
		retention.SetActive(true);

		s.Hand = TestKit.Place("Hand", Vector3.zero);
		s.Hand.AddComponent<Animator>();
		s.Hand.SetActive(true);
		GameObject first = TestKit.Place("TutoClicFirstNoom", Vector3.zero);
		TutoClicFirstNoom hint = first.AddComponent<TutoClicFirstNoom>();
		hint.m_Hand = s.Hand;
		hint.m_Target = TestKit.Child(first, "Target", new Vector3(1, 2, 0));
		hint.m_TR = tr;
		first.SetActive(true);

		BT_ToolBox_Specific tool = WorldsKit.Toolbox(1.25f, 1);
		s.Toolbox = tool.gameObject;
		s.Toolbox.SetActive(false);
		GameObject goal = TestKit.Place("Goal", Vector3.zero);
		goal.AddComponent<GoalBiggerZone>().m_ToolBox = tool;

		GameObject tuto = TestKit.Place("Tuto", Vector3.zero);
		s.Steps = tuto.AddComponent<StepManager>();
		for (int i = 0; i <= 15; i++) s.Steps.m_GO.Add(TestKit.Child(tuto, "Step" + i));
		s.Intro = tuto.AddComponent<TutoIntro>();
		s.Intro.TutoDone = new List<GameObject> { TestKit.Child(tuto, "Done") };
		s.Intro.m_TXTPlay = TestKit.Child(tuto, "TXTPlay");
		s.Intro.m_Toolbox = s.Toolbox;
		TestKit.SetField(s.Intro, "tutoClicFirstNoom", hint);
		foreach (GameObject go in new[] { goal, tuto }) go.SetActive(true);
		foreach (int v in blocks) WorldsKit.Block(v, new Vector3(3 * v - 10, 2, 0));
		return s;
	}

	static IntroScene Load(WorldsKit kit, int[] blocks)
	{
		IntroScene s = null;
		EngineHost.RegisterScene("ScIntroPuzzle", () => s = BuildIntro(kit, blocks));
		Application.LoadLevel("ScIntroPuzzle");
		EngineHost.RunFrames(2);
		return s;
	}

	// A new player goes through the intro steps in order: the hint hand comes for the first noom,
	// the steps wait for the blocks they ask for, the toolbox comes in, and at the end the tutorial is
	// marked done and the nooms dance.
	[Fact]
	public void IntroTutorialTakesANewPlayerThroughItsSteps()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Assert.False(kit.Mgr.m_SlotMgr.CurrentSlot_IsTutoDone());
			IntroScene s = Load(kit, new[] { 2, 4, 10 });
			Assert.Equal(0, s.Steps.CurrentMode);
			Assert.True(s.Intro.m_TXTPlay.activeSelf);
			Assert.True(s.Steps.m_GO[0].activeSelf);

			EngineHost.RunSeconds(3.2f);
			Assert.Equal(2, s.Steps.CurrentMode);
			Assert.True(s.Hand.GetComponent<Animator>().GetBool("Apparition"));
			// The first-noom hint hides once the player takes a noom.
			Assert.False(s.Hand.GetComponent<Animator>().GetBool("Disparition"));
			WorldsKit.Click(WorldsKit.Blocks().First(b => b.m_Value == 4).transform.position);
			Assert.True(s.Hand.GetComponent<Animator>().GetBool("Disparition"));
			EngineHost.RunSeconds(2.2f);
			Assert.Equal(3, s.Steps.CurrentMode);
			EngineHost.RunSeconds(15.2f);
			Assert.Equal(6, s.Steps.CurrentMode);
			EngineHost.RunSeconds(6f);
			Assert.Equal(11, s.Steps.CurrentMode);
			Assert.False(s.Toolbox.activeSelf);
			EngineHost.RunSeconds(2.2f);
			Assert.True(s.Toolbox.activeSelf);
			EngineHost.RunSeconds(1.5f);
			Assert.Equal(15, s.Steps.CurrentMode);
			Assert.True(s.Steps.m_GO[15].activeSelf);
			Assert.Equal(1, s.Steps.m_GO.Count(g => g.activeSelf));
			Assert.True(kit.Mgr.m_SlotMgr.CurrentSlot_IsTutoDone());
			kit.NoErrors();
		}
	}

	// A player who leaves the intro before its first step and comes back starts it again from step 0.
	[Fact]
	public void IntroEnteredAgainBeforeItsFirstStepStillMovesOn()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Load(kit, new int[0]);
			EngineHost.RunSeconds(1f);
			IntroScene again = Load(kit, new int[0]);
			Assert.Equal(0, again.Steps.CurrentMode);
			EngineHost.RunSeconds(3.2f);
			Assert.Equal(2, again.Steps.CurrentMode);
			kit.NoErrors();
		}
	}
}
