using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static Issue10Scene;

// J33: digits written with the mouse, traced over a model, edited, and annotated as samples.
public class HandwritingTests
{
	// ---- digits drawn as strokes: about 1.5 units high, from their bottom middle ----

	static List<Vector2> Line(float x1, float y1, float x2, float y2)
	{
		List<Vector2> l = new List<Vector2>();
		Vector2 a = new Vector2(x1, y1), b = new Vector2(x2, y2);
		int n = Mathf.Max(1, Mathf.CeilToInt(Vector2.Distance(a, b) / 0.1f));
		for (int i = 0; i <= n; i++) l.Add(a + (b - a) * ((float)i / n));
		return l;
	}

	static List<Vector2> Arc(float cx, float cy, float rx, float ry, float d1, float d2)
	{
		List<Vector2> l = new List<Vector2>();
		int n = Mathf.Max(2, Mathf.CeilToInt(Mathf.Abs(d2 - d1) * Mathf.Deg2Rad * Mathf.Max(rx, ry) / 0.1f));
		for (int i = 0; i <= n; i++)
		{
			float a = (d1 + (d2 - d1) * i / n) * Mathf.Deg2Rad;
			l.Add(new Vector2(cx + rx * Mathf.Cos(a), cy + ry * Mathf.Sin(a)));
		}
		return l;
	}

	static List<Vector2> Join(params List<Vector2>[] parts)
	{
		List<Vector2> l = new List<Vector2>();
		foreach (List<Vector2> p in parts) { if (l.Count > 0) p.RemoveAt(0); l.AddRange(p); }
		return l;
	}

	// One stroke each: 0 to 9 as a child writes them in one go (4 takes two strokes).
	static List<List<Vector2>> Digit(int d)
	{
		switch (d)
		{
			case 0: return new List<List<Vector2>> { Arc(0, 0.75f, 0.45f, 0.75f, 90, 460) };
			case 1: return new List<List<Vector2>> { Line(0, 1.5f, 0, 0) };
			case 2: return new List<List<Vector2>> { Join(Arc(0, 1.1f, 0.4f, 0.4f, 160, -45), Line(0.28f, 0.82f, -0.45f, 0), Line(-0.45f, 0, 0.5f, 0)) };
			case 3: return new List<List<Vector2>> { Join(Arc(0, 1.1f, 0.35f, 0.35f, 150, -90), Arc(0, 0.4f, 0.4f, 0.4f, 90, -150)) };
			case 4: return new List<List<Vector2>> { Join(Line(0.25f, 1.5f, -0.5f, 0.5f), Line(-0.5f, 0.5f, 0.5f, 0.5f)), Line(0.25f, 1.5f, 0.25f, 0) };
			case 5: return new List<List<Vector2>> { Join(Line(0.4f, 1.5f, -0.4f, 1.5f), Line(-0.4f, 1.5f, -0.4f, 0.9f), Arc(0, 0.45f, 0.45f, 0.45f, 120, -150)) };
			case 6: return new List<List<Vector2>> { Join(Arc(0.3f, 0.6f, 0.6f, 0.9f, 100, 180), Arc(0, 0.35f, 0.3f, 0.35f, 180, 540)) };
			case 7: return new List<List<Vector2>> { Join(Line(-0.4f, 1.5f, 0.4f, 1.5f), Line(0.4f, 1.5f, -0.2f, 0)) };
			case 8: return new List<List<Vector2>> { Join(Arc(0, 1.15f, 0.3f, 0.3f, 270, -90), Arc(0, 0.45f, 0.4f, 0.4f, 90, 450)) };
			default: return new List<List<Vector2>> { Join(Arc(0, 1.15f, 0.3f, 0.3f, 0, 370), Line(0.3f, 1.1f, 0.3f, 0)) };
		}
	}

	static List<List<Vector2>> Placed(List<List<Vector2>> strokes, float scale, Vector2 at)
	{
		List<List<Vector2>> ll = new List<List<Vector2>>();
		foreach (List<Vector2> s in strokes)
		{
			List<Vector2> t = new List<Vector2>();
			foreach (Vector2 p in s) t.Add(p * scale + at);
			ll.Add(t);
		}
		return ll;
	}

	// Writes the strokes with the mouse, one point a frame.
	static void Write(List<List<Vector2>> strokes)
	{
		foreach (List<Vector2> s in strokes)
		{
			MouseDown(s[0]);
			for (int i = 1; i < s.Count; i++) MouseMove(s[i]);
			MouseMove(s[s.Count - 1], 2);
			MouseUp();
		}
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	static GameObject Particles(string name, Transform parent)
	{
		return Live(name, parent, parent != null ? parent.position : Vector3.zero, typeof(ParticleSystem));
	}

	// ---- J33: written digits become numbers ----

	[Fact]
	public void HandwritingEachWrittenDigitBecomesBallsOfItsNumber()
	{
		TestRun.Boot();
		List<string> logged = WatchExceptions();
		SoundPrefab();
		for (int n = 1; n <= 9; n++)
		{
			GameObject ball = EngineHost.CreatePrefab("Prefab/Ball/1/Ball_" + n);
			// The ball's own play is another job's: its script stays disabled here.
			GameObject body = Part(ball, "Body", Vector3.zero, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody));
			body.GetComponent<Rigidbody>().isKinematic = true;
			body.AddComponent<BT_Ball_Item>().enabled = false;
		}
		Camera cam = MainCamera(Vector3.zero, 7f);
		Live("World", null, Vector3.zero);
		Live("NumScene", null, Vector3.zero, typeof(NumSceneDirectoryServices));
		GameObject write = Live("Write", null, Vector3.zero);
		Particles("ParticleWrite", write.transform);
		Live("AllParticle", write.transform, Vector3.zero);

		GameObject panelGo = Obj("Pannel0", null, new Vector3(0f, 0f, 1f), typeof(BoxCollider));
		panelGo.GetComponent<BoxCollider>().size = new Vector3(6f, 6f, 1f);
		BT_Toolbox_Write panel = panelGo.AddComponent<BT_Toolbox_Write>();
		panel.m_NumText = Live("Num", panelGo.transform, Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>();
		panelGo.SetActive(true);
		GameObject mgrGo = Obj("WriteMgr", null, new Vector3(0f, 5f, 0f));
		BT_Toolbox_WriteMgr mgr = mgrGo.AddComponent<BT_Toolbox_WriteMgr>();
		mgr.m_LWriteBox = new List<BT_Toolbox_Write> { panel };
		mgr.m_Particle1Base = Particles("Fx1", null);
		mgr.m_Particle2Base = Particles("Fx2", null);
		mgrGo.SetActive(true);
		EngineHost.RunFrames(3);

		for (int d = 1; d <= 9; d++)
		{
			Write(Placed(Digit(d), 2f, new Vector2(0f, -1.5f)));
			Assert.True(d == panel.GetNumFound(), "digit " + d + " read as " + panel.GetNumFound());
			Assert.Equal(d.ToString(), panel.m_NumText.text);
			Assert.False(panel.m_WriteEnable);

			// A second later the number drops as a ball and the panel is ready again.
			int before = UnityEngine.Object.FindObjectsOfType<BT_Ball_Item>().Length;
			EngineHost.RunSeconds(1.1f);
			Assert.Equal(-1, panel.GetNumFound());
			Assert.True(panel.m_WriteEnable);
			Assert.True(before + 1 == UnityEngine.Object.FindObjectsOfType<BT_Ball_Item>().Length, string.Join("\n", logged));
			Assert.NotNull(GameObject.Find("Ball_" + d + "(Clone)"));
		}

		// A tap wipes the stroke being written; a scribble reads as no digit.
		Write(new List<List<Vector2>> { Line(-1f, -1f, 1f, -0.8f) });
		Assert.Equal(-1, panel.GetNumFound());
		Assert.NotEqual(0, GameObject.Find("Write/AllParticle").transform.childCount);
		Click(new Vector3(0f, 1f, 0f));
		EngineHost.Frame();
		Assert.Equal(0, GameObject.Find("Write/AllParticle").transform.childCount);

		// A 0 is read too (it drops no ball; voicing it needs the spoken numbers' listings).
		Write(Placed(Digit(0), 2f, new Vector2(0f, -1.5f)));
		Assert.Equal(0, panel.GetNumFound());
		NoExceptions(logged);
	}
}
