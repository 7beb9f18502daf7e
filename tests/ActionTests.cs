/*
 * Tests of the action system: actions are nested into series, parallels, loops and inserted
 * actions, handed to the scene director's action manager, and driven by the simulated clock
 * through EngineHost.Frame, RunFrames and RunSeconds. Sampled values are checked against reference
 * easing curves, and the tests also check hook order, animator flags and anchor positions. Every
 * test boots, watches exceptions, places its objects, runs a first frame, and ends by asserting
 * that no exception was raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PlatformScene;
using static TestKit;

public class ActionTests
{
	// Penner's curves for the samples (t from 0 to d, from b by c).
	static float QuadIn(float t, float b, float c, float d) { t /= d; return c * t * t + b; }
	/// <summary>
	/// Reference curve: t = 0.3, d = 0.5, c = 4 gives t = -0.4 and 4 × (1 - 0.064) = 3.744, the
	/// value checked for the vector's x.
	/// </summary>
	static float CubicOut(float t, float b, float c, float d) { t = t / d - 1; return c * (t * t * t + 1) + b; }

	[Fact]
	public void SerieParallelWaitLoopReachEachValueAlongItsCurveOnTheSceneActionMgr()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		NumSceneDirectoryServices dir = Place<NumSceneDirectoryServices>("NumSceneDirectoryServices");
		EngineHost.Frame();

		List<string> order = new List<string>();
		List<float[]> xs = new List<float[]>();
		List<float[]> vs = new List<float[]>();
		float delegateTime = 0, endTime = 0;

		ActionSerie serie = new ActionSerie();
		ActionInterpolate up = null;
		// Declared as null first so that the callback can read the action's own current value;
		// each call stores one (time, value) sample.
		up = new ActionInterpolate(InterpolateFct.Equations.QuadEaseIn, 0, 10, 1f, () => xs.Add(new[] { Time.time, up.GetValue() }));
		serie.AddAction(up);
		ActionDelegate said = new ActionDelegate();
		said.StartActionEvent += () => { order.Add("delegate"); delegateTime = Time.time; };
		serie.AddAction(said);
		ActionInterpolateVec3 move = null;
		move = new ActionInterpolateVec3(InterpolateFct.Equations.CubicEaseOut, Vector3.zero, new Vector3(4, 8, 0), 0.5f,
			() => vs.Add(new[] { Time.time, move.GetValue().x, move.GetValue().y }));
		serie.AddAction(move);
		float inserted = 0;
		// The factory runs only when the series reaches this step, which is why "insert" is
		// recorded after "delegate".
		serie.AddAction(new ActionInsertAction(() =>
		{
			order.Add("insert");
			ActionInterpolate more = null;
			more = new ActionInterpolate(InterpolateFct.Equations.Linear, 10, 20, 0.5f, () => inserted = more.GetValue());
			return more;
		}));

		ActionCounter.Counter counter = new ActionCounter.Counter();
		// Three passes of the counter step followed by a 0.2 s wait.
		ActionLoop loop = new ActionLoop(3);
		loop.AddAction(new ActionCounter(true, counter));
		loop.AddAction(new ActionWait(0.2f));

		// The series takes about 2 s (1 + 0.5 + 0.5 plus frame steps), and the loop takes about
		// 0.6 s. The 2.5 s wait is therefore the longest branch, so it decides when the final
		// delegate runs.
		ActionParallel all = new ActionParallel();
		all.AddAction(serie);
		all.AddAction(new ActionWait(2.5f));
		all.AddAction(loop);
		ActionSerie root = new ActionSerie();
		root.AddAction(all);
		ActionDelegate last = new ActionDelegate();
		last.StartActionEvent += () => { order.Add("end"); endTime = Time.time; };
		root.AddAction(last);

		float t0 = Time.time;
		dir.m_ActionMgr.Add(root);
		Assert.True(RunUntil(() => dir.m_ActionMgr.GetNbAction() == 0, 200));

		// The quad ease-in sample by sample, and its end value at its end time.
		foreach (float[] s in xs)
			if (s[0] - t0 < 1f - 1e-4f) Assert.Equal(QuadIn(s[0] - t0, 0, 10, 1), s[1], 3);
		Assert.Equal(10f, xs[xs.Count - 1][1]);
		// The last sample lands between 1 s and one 0.02 s frame after it.
		Assert.InRange(xs[xs.Count - 1][0] - t0, 1f - 1e-4f, 1.02f + 1e-4f);
		Assert.Contains(xs, s => Math.Abs(s[0] - t0 - 0.5f) < 1e-3f && Math.Abs(s[1] - 2.5f) < 1e-3f);

		// The vector follows the cubic ease-out on each axis from the frame after the delegate.
		float tv = delegateTime + 0.02f;
		// Times are measured from the frame after the delegate, and only samples inside the 0.5 s
		// span are compared to the curve.
		foreach (float[] s in vs)
			if (s[0] - tv < 0.5f - 1e-4f)
			{
				Assert.Equal(CubicOut(s[0] - tv, 0, 4, 0.5f), s[1], 3);
				Assert.Equal(CubicOut(s[0] - tv, 0, 8, 0.5f), s[2], 3);
			}
		Assert.Equal(new[] { 4f, 8f }, new[] { vs[vs.Count - 1][1], vs[vs.Count - 1][2] });
		Assert.Contains(vs, s => Math.Abs(s[0] - tv - 0.3f) < 1e-3f && Math.Abs(s[1] - 3.744f) < 1e-3f);

		// The inserted action was built when its turn came; the whole waits for the 2.5 s wait.
		Assert.Equal(new[] { "delegate", "insert", "end" }, order);
		Assert.Equal(20f, inserted);
		// The end comes at most a few 0.02 s frames after the 2.5 s wait finishes.
		Assert.InRange(endTime - t0, 2.5f, 2.58f);
		// The loop played its series three times.
		Assert.Equal(3, counter.m_Value);
		NoExceptions(exceptions);
	}

	[Fact]
	public void TutorialHandAppearsMovesToItsTargetClicksAndGoes()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		MainCamera();
		GameObject hand = new GameObject("Hand");
		hand.transform.position = new Vector3(0, -4, 0);
		Animator anim = hand.AddComponent<Animator>();
		GameObject target = new GameObject("Noom");
		target.transform.position = new Vector3(3, 0.5f, 0);
		TouchableRetention retention = Place<TouchableRetention>("Retention");
		TutoClicFirstNoom tuto = Place<TutoClicFirstNoom>("Tuto", t =>
		{
			t.m_Hand = hand;
			t.m_Target = target;
			t.m_TR = retention;
		});
		EngineHost.Frame();
		// The first frame already moves the hand to the Front layer.
		Assert.Equal(LayerMask.NameToLayer("Front"), hand.layer);

		tuto.Activate();
		Assert.True(anim.GetBool("Apparition"));
		// After 5.5 s the hand has still not left its start.
		EngineHost.RunSeconds(5.5f);
		Assert.Equal(new Vector3(0, -4, 0), hand.transform.position);
		// 5 units at 10 units a second: half way after a quarter second, there after half a second.
		EngineHost.RunSeconds(0.3f);
		// The path from (0, -4) to (3, 0) is a 3-4-5 line, so every point on it satisfies y = 4x/3
		// - 4.
		Assert.InRange(hand.transform.position.x, 0.5f, 2.5f);
		Assert.Equal(hand.transform.position.x * 4f / 3f - 4f, hand.transform.position.y, 3);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(new Vector3(3, 0, 0), hand.transform.position);

		// The click waits for the animator to enter the click state and to leave it.
		Assert.True(anim.GetBool("ClicRapide"));
		// Disparition stays off while the animator is in the click state, and for 0.5 s after it
		// returns to Idle. It is on by 1.1 s after Idle.
		EngineHost.RunSeconds(2f);
		anim.SetState("ClicRapide");
		EngineHost.RunSeconds(1f);
		Assert.False(anim.GetBool("Disparition"));
		anim.SetState("Idle");
		EngineHost.RunSeconds(0.5f);
		Assert.False(anim.GetBool("Disparition"));
		EngineHost.RunSeconds(0.6f);
		Assert.True(anim.GetBool("Disparition"));
		NoExceptions(exceptions);
	}

	[Fact]
	public void ActionRulesSoundLengthAbortToTheEndAndWaitCutShort()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		MainCamera();
		SoundPrefab();
		NumSceneDirectoryServices dir = Place<NumSceneDirectoryServices>("NumSceneDirectoryServices");
		EngineHost.Frame();

		// A sound action lasts its clip (1 s here), then its source goes.
		ActionCounter.Counter counter = new ActionCounter.Counter();
		ActionPlaySound sound = ActionPlaySound.CreatePlaySoundDefault("Sound/INTRO_Clic");
		ActionSerie serie = new ActionSerie();
		serie.AddAction(sound);
		// Judging by the assertions, a counter built from a number sets the counter to that value.
		// The next counter built with 3 takes it from 5 to 3, not to 8.
		serie.AddAction(new ActionCounter(5, counter));
		dir.m_ActionMgr.Add(serie);
		EngineHost.RunSeconds(0.5f);
		Assert.True(sound.m_SoundSource.isPlaying);
		Assert.Equal("INTRO_Clic", sound.m_SoundSource.clip.name);
		Assert.Equal(0, counter.m_Value);
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(5, counter.m_Value);
		Assert.True(sound.m_SoundSource == null);

		// A sound whose source is destroyed while it plays ends there; its series moves on.
		sound = ActionPlaySound.CreatePlaySoundDefault("Sound/INTRO_Clic");
		serie = new ActionSerie();
		serie.AddAction(sound);
		serie.AddAction(new ActionCounter(3, counter));
		dir.m_ActionMgr.Add(serie);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(5, counter.m_Value);
		// Destroying the source's object, not stopping the clip, is what ends the sound action
		// here.
		UnityEngine.Object.Destroy(sound.m_SoundSource.gameObject);
		EngineHost.RunFrames(3);
		Assert.Equal(3, counter.m_Value);
		Assert.Equal(0, dir.m_ActionMgr.GetNbAction());

		// Ending everything at once: the running delegate's hooks still fire, the waiting
		// interpolation jumps to its end value.
		List<string> hooks = new List<string>();
		float x = 0;
		ActionDelegate running = new ActionDelegate();
		running.StartActionEvent += () => hooks.Add("start");
		running.DoActionEvent += () => { hooks.Add("do"); return true; };
		running.EndActionEvent += () => hooks.Add("end");
		ActionInterpolate later = null;
		later = new ActionInterpolate(InterpolateFct.Equations.Linear, 0, 10, 2f, () => x = later.GetValue());
		serie = new ActionSerie();
		serie.AddAction(running);
		serie.AddAction(later);
		dir.m_ActionMgr.Add(serie);
		// Three frames give one start and three do calls.
		EngineHost.RunFrames(3);
		Assert.Equal(new[] { "start", "do", "do", "do" }, hooks);
		// Ending everything makes one more do call and then the end hook on the running delegate,
		// and pushes the waiting interpolation to 10.
		dir.m_ActionMgr.ToTheEnd();
		Assert.Equal(new[] { "start", "do", "do", "do", "do", "end" }, hooks);
		Assert.Equal(10f, x);
		Assert.Equal(0, dir.m_ActionMgr.GetNbAction());

		// An inserted action cut short ends its inner one once, at its end value.
		List<float> pushed = new List<float>();
		ActionInterpolate inner = null;
		// inner is assigned inside the factory, so the callback refers to the action that was
		// actually built.
		ActionInsertAction insert = new ActionInsertAction(() => inner = new ActionInterpolate(InterpolateFct.Equations.Linear, 0, 10, 2f, () => pushed.Add(inner.GetValue())));
		dir.m_ActionMgr.Add(insert);
		EngineHost.RunFrames(3);
		// The samples from the three frames are dropped, so only what the abort itself pushes
		// remains.
		pushed.Clear();
		insert.Abort();
		Assert.Equal(new[] { 10f }, pushed);
		// The manager drops the aborted action on the following frame.
		EngineHost.Frame();
		Assert.Equal(0, dir.m_ActionMgr.GetNbAction());

		// A long wait told to end ends on its next update.
		ActionWait wait = new ActionWait(100f);
		dir.m_ActionMgr.Add(wait);
		EngineHost.RunFrames(2);
		Assert.Equal(1, dir.m_ActionMgr.GetNbAction());
		// The 100 s wait ends on the next frame after this call, not when it is made.
		wait.ToTheEnd();
		EngineHost.Frame();
		Assert.Equal(0, dir.m_ActionMgr.GetNbAction());

		// A loop of no count plays its series on and on.
		counter = new ActionCounter.Counter();
		// A count of 0 repeats without end.
		ActionLoop forever = new ActionLoop(0);
		forever.AddAction(new ActionCounter(true, counter));
		forever.AddAction(new ActionWait(0.1f));
		dir.m_ActionMgr.Add(forever);
		EngineHost.RunSeconds(1f);
		// Each pass lasts a little over 0.1 s, so 1 s gives about ten passes; the range leaves
		// room for the 0.02 s frame stepping.
		Assert.InRange(counter.m_Value, 8, 11);
		Assert.Equal(1, dir.m_ActionMgr.GetNbAction());
		NoExceptions(exceptions);
	}

	[Fact]
	public void HandActionsWaitForTheirAnimatorStatesAndMoveTheAnchor()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		Camera cam = MainCamera();
		NumSceneDirectoryServices dir = Place<NumSceneDirectoryServices>("NumSceneDirectoryServices");
		GameObject hand = new GameObject("Hand");
		Animator anim = hand.AddComponent<Animator>();
		GUIAnchor anchor = hand.AddComponent<GUIAnchor>();
		anchor.m_Cam = cam;
		// The hand starts Invisible, so the appear/disappear action does not set Disparition.
		anim.SetState("Invisible");
		EngineHost.Frame();

		ActionSerie serie = new ActionSerie();
		serie.AddAction(new ActionTutoAD(hand, false));
		serie.AddAction(new ActionTutoClicDownUp(hand, true));
		serie.AddAction(new ActionTutoMoveAnchor(hand, new Vector3(0.2f, 0.2f, 1), new Vector3(0.8f, 0.5f, 1)));
		serie.AddAction(new ActionTutoClicDownUp(hand, false));
		dir.m_ActionMgr.Add(serie);
		// An invisible hand is not told to disappear; the press waits for the Down state.
		Assert.False(anim.GetBool("Disparition"));
		EngineHost.RunSeconds(0.5f);
		// Drag is set while the press waits for the Down state, and the anchor has not moved yet.
		Assert.True(anim.GetBool("Drag"));
		Assert.Equal(Vector3.zero, anchor.m_ViewportPosition);
		anim.SetState("Down");
		EngineHost.RunSeconds(0.54f);
		// 0.5 and 0.35 are half-way between the two ends (0.2 to 0.8, and 0.2 to 0.5).
		Assert.Equal(0.5f, anchor.m_ViewportPosition.x, 2);
		Assert.Equal(0.35f, anchor.m_ViewportPosition.y, 2);
		// The hand's world position is the camera's conversion of the anchor's viewport point.
		Assert.Equal(cam.ViewportToWorldPoint(anchor.m_ViewportPosition), hand.transform.position);
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(new Vector3(0.8f, 0.5f, 1), anchor.m_ViewportPosition);
		Assert.False(anim.GetBool("Drag"));
		// The final release is still waiting for the Up state.
		Assert.Equal(1, dir.m_ActionMgr.GetNbAction());
		anim.SetState("Up");
		EngineHost.RunFrames(3);
		Assert.Equal(0, dir.m_ActionMgr.GetNbAction());
		NoExceptions(exceptions);
	}
}
