using System.Linq;
using UnityEngine;
using Xunit;

public class BiggerZoneTests
{
	// The bigger-zone scene: the zone and its goal on one object, the toolbox under its anchor, the
	// next-step button (hidden), the graduations and the firework prefabs.
	sealed class Zone
	{
		public ScBiggerZone Sc;
		public GoalBiggerZone Goal;
		public BT_ToolBox_Specific Tool;
		public GameObject Button;
		public BiggerGraduationPositionner Graduations;
	}

	static Zone Build(WorldsKit kit)
	{
		kit.NumberScene(new Vector3(0, 8, -10), 8f);
		TestKit.Place("SceneMax", new Vector3(0, 120, 0)).SetActive(true);
		GameObject fw1 = EngineHost.CreatePrefab("Prefab/Fx/Firework1");
		fw1.AddComponent<MeshRenderer>();
		GameObject fw2 = EngineHost.CreatePrefab("Prefab/Fx/Firework2");
		fw2.AddComponent<MeshRenderer>();
		EngineHost.CreatePrefab("Prefab/FXNewTuyau").AddComponent<MeshRenderer>();
		foreach (string n in new[] { "Grad10", "Grad5" })
		{
			GameObject g = EngineHost.CreatePrefab("Graduation/" + n);
			TestKit.Child(g, "Label").AddComponent<TextMesh>();
			g.AddComponent<MeshRenderer>();
			g.AddComponent<BiggerGraduationScript>();
		}

		Zone z = new Zone();
		z.Tool = WorldsKit.Toolbox(1f, 1);

		z.Button = TestKit.Place("BT_NextStep", Vector3.zero);
		z.Button.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		z.Button.AddComponent<BT_NextStep>();

		GameObject grad = TestKit.Place("Graduation", Vector3.zero);
		z.Graduations = grad.AddComponent<BiggerGraduationPositionner>();
		z.Graduations.m_GraduationPrefab10 = Resources.Load("Graduation/Grad10") as GameObject;
		z.Graduations.m_GraduationPrefab5 = Resources.Load("Graduation/Grad5") as GameObject;

		GameObject zone = TestKit.Place("ScBiggerZone", Vector3.zero);
		z.Sc = zone.AddComponent<ScBiggerZone>();
		z.Goal = zone.AddComponent<GoalBiggerZone>();
		z.Goal.m_ToolBox = z.Tool;
		z.Goal.m_CurrentStep = 0;
		z.Goal.m_TargetSize = 10;
		z.Goal.m_GOBT = z.Button;
		z.Goal.m_Fireworks1 = fw1;
		z.Goal.m_Fireworks2 = fw2;
		foreach (GameObject go in new[] { grad, zone }) go.SetActive(true);
		EngineHost.RunFrames(2);
		return z;
	}

	static int Clones(string name)
	{
		return Object.FindObjectsOfType<MeshRenderer>().Count(r => r.gameObject.name == name + "(Clone)");
	}

	// A block of ten reaches the first goal: one firework per ten passed, graduations up to its
	// head, then the next-step button; a click on it gives the next step (goal 100) and its toolbox refill.
	[Fact]
	public void BiggerZoneFirstTenGivesItsFireworkAndTheNextStep()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Zone z = Build(kit);
			Assert.Equal(101, z.Graduations.m_LGraduation.Count);
			Assert.Equal(0, z.Goal.m_CurrentStep);
			Assert.Equal("FirstTen", z.Sc.GetCurrentChapter());

			WorldsKit.Block(10, new Vector3(0, 5, 0));
			EngineHost.RunFrames(3);
			Assert.Equal(1, Clones("Firework1"));
			Assert.Equal(1, Clones("Firework2"));
			// The graduations show up to the head of the tallest block (its centre plus half its height).
			BT_TetriBlock_Item b0 = WorldsKit.Blocks()[0];
			Assert.Equal(b0.transform.position.y + 5f, BiggerGraduationScript.HighestHead);
			Assert.True(z.Graduations.m_LGraduation[(int)BiggerGraduationScript.HighestHead].GetComponent<MeshRenderer>().enabled);
			Assert.False(z.Graduations.m_LGraduation[30].GetComponent<MeshRenderer>().enabled);

			// The button waits 5 s after the start of the step.
			Assert.False(z.Button.activeSelf);
			EngineHost.RunSeconds(5f);
			Assert.True(z.Button.activeSelf);
			Assert.Equal(10.85f, z.Button.transform.position.y, 3);

			WorldsKit.Click(z.Button.transform.position);
			Assert.False(z.Button.activeSelf);
			Assert.Equal(1, z.Goal.m_CurrentStep);
			Assert.Equal(100, z.Goal.m_TargetSize);
			Assert.Equal("Hundred0", z.Sc.GetCurrentChapter());
			// Leaving step 0 keeps the board; the toolbox goes out and comes back refilled.
			Assert.Single(WorldsKit.Blocks());
			EngineHost.RunSeconds(2.5f);
			Assert.Equal(1, z.Tool.GetCurrentValue());
			Assert.Equal(1, Clones("FXNewTuyau"));
			kit.NoErrors();
		}
	}

	// A block of twenty lifts the camera; the zoom-out button frames the block (size and height
	// 20/2 + 1.6), the zoom-in button brings back the default size and the lifted height (20 + 2.6 - 8).
	[Fact]
	public void BiggerZoneZoomButtonsMoveTheCamera()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Zone z = Build(kit);
			Camera cam = Camera.main;
			GameObject[] zoom = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				zoom[i] = TestKit.Child(cam.gameObject, "BT_Zoom" + i, new Vector3(6f, -5f + 3f * i, 10f));
				zoom[i].AddComponent<MeshRenderer>();
				zoom[i].AddComponent<BoxCollider>();
				zoom[i].AddComponent<BT_ZoomBiggerZone>().m_ZoomOffset = i == 0 ? -0.05f : 0.05f;
			}
			WorldsKit.Block(10, new Vector3(0, 5, 0), 10);
			EngineHost.RunSeconds(1.5f);
			Assert.Equal(14.6f, cam.transform.position.y, 0.05f);

			WorldsKit.Click(zoom[0].transform.position);
			EngineHost.RunSeconds(1.5f);
			Assert.Equal(11.6f, cam.orthographicSize, 0.05f);
			Assert.Equal(11.6f, cam.transform.position.y, 0.05f);

			WorldsKit.Click(zoom[1].transform.position);
			EngineHost.RunSeconds(1.5f);
			Assert.Equal(8f, cam.orthographicSize, 0.05f);
			Assert.Equal(14.6f, cam.transform.position.y, 0.05f);
			kit.NoErrors();
		}
	}
}
