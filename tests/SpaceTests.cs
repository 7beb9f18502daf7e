using System.Linq;
using UnityEngine;
using Xunit;

public class SpaceTests
{
	sealed class Space
	{
		public SpaceManager Mgr;
		public BT_Zoom Zoom;
		public RocketScript Rocket;
		public PlanetManager Planets;
		public Rocket_Popup Popup;
	}

	// The number-line zoom scene: the space manager with its labels and sub-space tiles, the background,
	// the zoom button, the planets, the trail and the rocket, and the prefabs they spawn from.
	static Space Build(WorldsKit kit)
	{
		kit.NumberScene(new Vector3(0, 5, -100), 7f);
		GameObject txt = EngineHost.CreatePrefab("Zoom/Sub_Text");
		txt.AddComponent<TextMesh>();
		GameObject mark = TestKit.Child(txt, "Graduation");
		mark.AddComponent<MeshRenderer>();
		txt.AddComponent<SubTextScript>().m_Graduation = mark;
		EngineHost.CreatePrefab("Zoom/Sub_1_Floor").AddComponent<MeshRenderer>();
		EngineHost.CreatePrefab("Zoom/Sub_1_Warp").AddComponent<MeshRenderer>();
		GameObject planet = EngineHost.CreatePrefab("Prefab/Planet");
		TestKit.Child(planet, "Shadow");
		GameObject points = TestKit.Child(planet, "Points");
		SpacePointDisplayer spd = points.AddComponent<SpacePointDisplayer>();
		spd.r = points.AddComponent<MeshRenderer>();
		spd.tm = points.AddComponent<TextMesh>();
		spd.m_FadeMax = 100f;
		planet.AddComponent<Planet_Script>();
		GameObject trail = EngineHost.CreatePrefab("Prefab/Trail");
		trail.AddComponent<MeshRenderer>();
		trail.AddComponent<RocketTrailScript>();

		Space s = new Space();
		GameObject space = TestKit.Place("Space", Vector3.zero);
		TestKit.Child(space, "SpaceText");
		s.Mgr = space.AddComponent<SpaceManager>();
		s.Mgr.MinScroll = 0;
		s.Mgr.MaxScroll = 20000;
		SubSpaceManager sub = TestKit.Child(space, "Sub_1").AddComponent<SubSpaceManager>();
		sub.m_Min = 6;
		sub.m_Max = 60;
		GameObject bg = TestKit.Place("BG", new Vector3(0, 0, 200));
		bg.AddComponent<SpaceBG>();

		GameObject zoom = TestKit.Place("BT_Zoom", new Vector3(-3, 0, 0));
		zoom.AddComponent<BoxCollider>();
		zoom.AddComponent<MeshRenderer>();
		s.Zoom = zoom.AddComponent<BT_Zoom>();
		GameObject slice = TestKit.Place("SliceManager", Vector3.zero);
		s.Zoom.m_SliceM = slice.AddComponent<SliceManager>();
		s.Zoom.m_ToolBox1 = TestKit.Place("ToolBox1", Vector3.zero);
		s.Zoom.m_ToolBox2 = TestKit.Place("ToolBox2", Vector3.zero);

		GameObject pm = TestKit.Place("PlanetManager", Vector3.zero);
		s.Planets = pm.AddComponent<PlanetManager>();
		s.Planets.m_PlanetPrefab = planet;
		GameObject popup = TestKit.Place("Rocket_Popup", new Vector3(0, 8, 0));
		popup.AddComponent<BoxCollider>();
		s.Popup = popup.AddComponent<Rocket_Popup>();
		s.Popup.m_TextMesh = TestKit.Child(popup, "Text").AddComponent<TextMesh>();
		s.Planets.m_Popup = s.Popup;
		GameObject tm = TestKit.Place("TrailManager", Vector3.zero);
		tm.AddComponent<TrailManager>().m_TrailPrefab = trail;

		GameObject rocket = TestKit.Place("Rocket", new Vector3(4, 1, 0));
		rocket.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		s.Rocket = rocket.AddComponent<RocketScript>();
		GameObject sc = TestKit.Place("ScZoom", Vector3.zero);
		sc.AddComponent<ScZoom>();
		foreach (GameObject go in new[] { space, bg, zoom, pm, popup, tm, rocket, sc }) go.SetActive(true);
		// The edit-mode camera settles on the start of the line.
		EngineHost.RunFrames(40);
		return s;
	}

	// In flight mode the wheel zooms the number line and its labels step by powers of ten; a block
	// of 7 paid to the rocket flies it to 7, where a goal planet at 7 is reached; a click brings it
	// back down, where it drops the 7 again.
	[Fact]
	public void SpaceZoomAndRocketFlightToAPlanet()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Space s = Build(kit);
			// One floor and enough warp tiles to cover the line (20000 / 53.76, rounded up).
			SubSpaceManager sub = Object.FindObjectOfType<SubSpaceManager>();
			Assert.Equal(1 + 373, sub.m_ListInstance.Count);
			Assert.Equal(4, s.Planets.m_LPlanet.Count);
			Assert.All(s.Planets.m_LPlanet, p => Assert.InRange(p.m_Value, 1000, 9999));
			Assert.True(s.Popup.gameObject.activeSelf);
			WorldsKit.Click(s.Popup.transform.position);
			Assert.False(s.Popup.gameObject.activeSelf);

			// Flight mode, then the wheel zooms out past 50: labels every 10.
			WorldsKit.Click(s.Zoom.transform.position);
			Assert.False(s.Zoom.isEditionMode);
			Assert.Equal(25f, s.Mgr.m_ZoomCoeff, 3);
			Input.SetAxis("Mouse ScrollWheel", -0.5f);
			EngineHost.RunFrames(3);
			Input.SetAxis("Mouse ScrollWheel", 0f);
			EngineHost.Frame();
			Assert.True(s.Mgr.m_ZoomCoeff > 50f && s.Mgr.m_ZoomCoeff < 500f);
			Assert.Equal(s.Mgr.m_ZoomCoeff + 1, Camera.main.orthographicSize, 3);
			Assert.NotEmpty(s.Mgr.index);
			Assert.All(s.Mgr.index.Keys, k => Assert.Equal(0, k % 10));
			Assert.Equal(0f, sub.valalpha);

			// The up arrow scrolls one unit a frame.
			float centre = s.Mgr.m_ZoomCenter;
			Input.SetKey(KeyCode.UpArrow, true);
			EngineHost.Frame();
			Input.SetKey(KeyCode.UpArrow, false);
			Assert.Equal(centre + 1f, s.Mgr.m_ZoomCenter, 3);

			// Back to edit mode; a goal planet at 7 and a block of 7 carried onto the rocket.
			WorldsKit.Click(s.Zoom.transform.position);
			EngineHost.RunFrames(30);
			Planet_Script goal = s.Planets.CreatePlanet(7);
			EngineHost.Frame();
			WorldsKit.Block(7, new Vector3(-2, 1, 0));
			EngineHost.RunFrames(2);
			TestKit.Drag(new Vector3(-2, 1, 0), s.Rocket.transform.position, 8);
			Assert.Empty(WorldsKit.Blocks());
			Assert.Equal(3f, s.Rocket.m_Duration);

			EngineHost.RunSeconds(3.5f);
			Assert.True(s.Rocket.isOnTop);
			Assert.Equal(8f, s.Rocket.transform.position.y, 1);
			Assert.True(goal.m_Reached);
			Assert.Equal("X", goal.GetComponentInChildren<TextMesh>().text);
			Assert.Equal(4, s.Planets.GetUnreachedList().Count);

			// Waits at the top until clicked, then comes down and drops the value.
			EngineHost.RunSeconds(3f);
			Assert.Equal(8f, s.Rocket.transform.position.y, 1);
			WorldsKit.Click(s.Rocket.transform.position);
			Assert.True(s.Rocket.AllowBackward);
			EngineHost.RunSeconds(3.5f);
			Assert.Equal(1f, s.Rocket.transform.position.y, 1);
			Assert.Equal(7, WorldsKit.Blocks().Single().GetFullValue());
			Assert.True(s.Zoom.isEditionMode);
			kit.NoErrors();
		}
	}

	// A drop in the space scene is handled once, as in a plain number scene: a 7 onto a 5 makes a 10 and a 2.
	[Fact]
	public void SpaceDropIsEatenOnce()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Build(kit);
			WorldsKit.Block(7, new Vector3(-2, 1, 0));
			WorldsKit.Block(5, new Vector3(-7, 1, 0));
			EngineHost.RunFrames(2);
			TestKit.Drag(new Vector3(-2, 1, 0), WorldsKit.Blocks().Single(b => b.m_Value == 5).transform.position + new Vector3(0, 0.5f, 0), 8);
			EngineHost.RunSeconds(4);
			Assert.Equal(new[] { 2, 10 }, WorldsKit.Blocks().Select(b => b.m_Value).OrderBy(v => v));
			kit.NoErrors();
		}
	}
}
