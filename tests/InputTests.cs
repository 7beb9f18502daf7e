using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static PlatformScene;

public class InputTests
{
	// A Touchable with a box collider, its hooks writing what it gets into the log, as the game's scripts hook it.
	static Touchable Target(string name, Vector3 at, List<string> log)
	{
		return Place<Touchable>(name, t =>
		{
			t.gameObject.AddComponent<BoxCollider>();
			t.transform.position = at;
			t.m_TouchDown += () => log.Add(name + " down " + t.m_ID);
			t.m_Dragged += () => log.Add(name + " drag");
			t.m_Staionnary += () => log.Add(name + " still");
			t.m_TouchOver += () => log.Add(name + " over");
			t.m_TouchUp += () => log.Add(name + " up");
		});
	}

	[Fact]
	public void J3_MouseAndTwoFingersReachTheTouchableUnderThemAndBlockInputStopsIt()
	{
		GameMgr mgr = TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		MainCamera();
		List<string> log = new List<string>();
		Touchable a = Target("A", new Vector3(-2, 0, 0), log);
		Touchable b = Target("B", new Vector3(2, 0, 0), log);
		EngineHost.Frame();
		Assert.Same(mgr.m_TouchMgr, a.m_TouchMgr);

		// The mouse: press on A, hold still, move, release (away from A: it still goes to A).
		Vector3 onA = ScreenOf(a.transform.position);
		Mouse(onA, true);
		Mouse(onA);
		Mouse(onA + new Vector3(30, 0, 0));
		Mouse(ScreenOf(b.transform.position), false);
		Assert.Equal(new[] { "A down -1", "A still", "A over", "A drag", "A over", "A drag", "A over", "A up" }, log);
		Assert.Equal(MultiTouchMgr2.TouchState.ClickUp, mgr.m_TouchMgr.CurrentState);

		// Two fingers: each goes to the touchable it began on, by finger id.
		log.Clear();
		Input.SetTouches(Finger(3, a.transform.position), Finger(7, b.transform.position));
		EngineHost.Frame();
		Assert.Equal(new[] { "A down 3", "B down 7" }, log);
		log.Clear();
		Input.SetTouches(Finger(3, new Vector3(-1, 1, 0)), Finger(7, b.transform.position));
		EngineHost.Frame();
		Assert.Equal(new[] { "A drag", "A over", "B still", "B over" }, log);
		log.Clear();
		Input.SetTouches(Finger(7, b.transform.position));
		EngineHost.Frame();
		Assert.Equal(new[] { "B still", "B over", "A up" }, log);
		Assert.Equal(-1, a.m_ID);
		log.Clear();
		Input.SetTouches();
		EngineHost.RunFrames(2);
		Assert.Equal(new[] { "B up" }, log);

		// Blocked input: nothing reaches the touchables.
		log.Clear();
		mgr.m_TouchMgr.m_BlockInput = true;
		Click(a.transform.position);
		Input.SetTouches(Finger(1, b.transform.position));
		EngineHost.Frame();
		Input.SetTouches();
		EngineHost.RunFrames(2);
		Assert.Empty(log);
		Assert.Null(mgr.m_TouchMgr.CurrentTouchable);

		// A button that answers OnMouseDown gets the click.
		EngineHost.RegisterScene("TestCape", () => MainCamera());
		BT_LaunchCape cape = Place<BT_LaunchCape>("Cape", c =>
		{
			c.gameObject.AddComponent<BoxCollider>();
			c.transform.position = new Vector3(0, -3, 0);
		});
		Click(cape.transform.position);
		EngineHost.Frame();
		Assert.Equal("TestCape", SceneManager.GetActiveScene().name);
		NoExceptions(exceptions);
	}
}
