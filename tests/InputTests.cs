using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static PlatformScene;
using static TestKit;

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
	public void MouseAndTwoFingersReachTheTouchableUnderThemAndBlockInputStopsIt()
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

	[Fact]
	public void TouchRulesClickWithoutDragRestRetentionMaskedLayersAndUnregister()
	{
		GameMgr mgr = TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		MainCamera();
		List<string> log = new List<string>();
		Touchable a = Target("A", Vector3.zero, log);
		int clicked = 0, dragStarts = 0;
		a.m_ClickedUp += () => clicked++;
		a.m_DraggedStart += () => dragStarts++;
		TouchableRetention retention = Place<TouchableRetention>("Retention", r => r.m_FollowTime = 1f);
		// Ground in front of A does not stop the ray; a touchable on the Puzzle layer is never picked.
		Place<BoxCollider>("Ground", g => { g.gameObject.layer = LayerMask.NameToLayer("Ground"); g.transform.position = new Vector3(0, 0, -2); g.transform.localScale = new Vector3(3, 3, 1); });
		Touchable p = Target("P", new Vector3(3, 0, 0), log);
		p.gameObject.layer = LayerMask.NameToLayer("Puzzle");
		EngineHost.Frame();

		// A click is a press and a release without a drag; the retention keeps A a second after.
		Click(a.transform.position);
		Click(p.transform.position);
		Assert.Equal(new[] { "A down -1", "A still", "A over", "A up" }, log);
		Assert.Equal(1, clicked);
		Assert.Same(a, retention.GetTouchable());
		EngineHost.RunSeconds(0.9f);
		Assert.Same(a, retention.GetTouchable());
		EngineHost.RunSeconds(0.2f);
		Assert.Null(retention.GetTouchable());

		// A drag: the first move starts it once; resting half a second makes it still again;
		// the release after a drag is no click.
		Vector3 onA = ScreenOf(a.transform.position);
		Mouse(onA, true);
		Mouse(onA + new Vector3(20, 0, 0));
		Mouse(onA + new Vector3(40, 0, 0));
		Assert.Equal(MultiTouchMgr2.TouchState.Drag, mgr.m_TouchMgr.CurrentState);
		EngineHost.RunSeconds(0.4f);
		Assert.Equal(MultiTouchMgr2.TouchState.Drag, mgr.m_TouchMgr.CurrentState);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(MultiTouchMgr2.TouchState.Stationnary, mgr.m_TouchMgr.CurrentState);
		Mouse(onA, false);
		Assert.Equal(1, dragStarts);
		Assert.Equal(1, clicked);

		// A finger that begins on nothing reaches no one as it moves and lifts.
		log.Clear();
		Input.SetTouches(Finger(2, new Vector3(-3, 3, 0)));
		EngineHost.Frame();
		Input.SetTouches(Finger(2, a.transform.position));
		EngineHost.Frame();
		Input.SetTouches();
		EngineHost.RunFrames(2);
		Assert.Empty(log);

		// A destroyed touchable leaves the manager.
		Assert.Contains(a, mgr.m_TouchMgr.m_LTouchable);
		Object.Destroy(a.gameObject);
		EngineHost.Frame();
		Assert.DoesNotContain(a, mgr.m_TouchMgr.m_LTouchable);
		NoExceptions(exceptions);
	}
}
