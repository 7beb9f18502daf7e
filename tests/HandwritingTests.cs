using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static LessonScene;
using static TestKit;

// Digits written with the mouse, traced over a model, edited, and annotated as samples.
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

	static GameObject Particles(string name, Transform parent)
	{
		return Live(name, parent, parent != null ? parent.position : Vector3.zero, typeof(ParticleSystem));
	}

	// ---- Written digits become numbers ----

	// The writing toolbox: the panels side by side, 7 units apart and centred on x 0 (panel i numbered i), and their manager.
	static List<BT_Toolbox_Write> WriteScene(int panels)
	{
		SoundPrefab();
		for (int n = 1; n <= 9; n++)
		{
			GameObject ball = EngineHost.CreatePrefab("Prefab/Ball/1/Ball_" + n);
			// The ball's own play is another job's: its script stays disabled here.
			GameObject body = Part(ball, "Body", Vector3.zero, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody));
			body.GetComponent<Rigidbody>().isKinematic = true;
			body.AddComponent<BT_Ball_Item>().enabled = false;
		}
		Camera cam = MainCamera(new Vector3(0, 0, -10), 7f);
		Live("World", null, Vector3.zero);
		Live("NumScene", null, Vector3.zero, typeof(NumSceneDirectoryServices));
		GameObject write = Live("Write", null, Vector3.zero);
		Particles("ParticleWrite", write.transform);
		Live("AllParticle", write.transform, Vector3.zero);

		List<BT_Toolbox_Write> boxes = new List<BT_Toolbox_Write>();
		for (int i = 0; i < panels; i++)
		{
			GameObject panelGo = Obj("Pannel" + i, null, new Vector3(7f * i - 3.5f * (panels - 1), 0f, 1f), typeof(BoxCollider));
			panelGo.GetComponent<BoxCollider>().size = new Vector3(6f, 6f, 1f);
			BT_Toolbox_Write panel = panelGo.AddComponent<BT_Toolbox_Write>();
			panel.m_NumPannel = i;
			panel.m_NumText = Live("Num", panelGo.transform, Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>();
			panelGo.SetActive(true);
			boxes.Add(panel);
		}
		GameObject mgrGo = Obj("WriteMgr", null, new Vector3(0f, 5f, 0f));
		BT_Toolbox_WriteMgr mgr = mgrGo.AddComponent<BT_Toolbox_WriteMgr>();
		mgr.m_LWriteBox = new List<BT_Toolbox_Write>(boxes);
		mgr.m_Particle1Base = Particles("Fx1", null);
		mgr.m_Particle2Base = Particles("Fx2", null);
		mgrGo.SetActive(true);
		EngineHost.RunFrames(3);
		return boxes;
	}

	[Fact]
	public void HandwritingEachWrittenDigitBecomesBallsOfItsNumber()
	{
		TestRun.Boot();
		List<string> logged = WatchExceptions();
		BT_Toolbox_Write panel = WriteScene(1)[0];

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

	// With two panels, a digit written on the first in digit order (the highest numbered) while the other
	// stays empty is the number: its ball drops.
	[Fact]
	public void HandwritingADigitBeforeAnEmptyPanelBecomesItsBall()
	{
		TestRun.Boot();
		List<string> logged = WatchExceptions();
		List<BT_Toolbox_Write> panels = WriteScene(2);
		Write(Placed(Digit(3), 2f, (Vector2)panels[1].transform.position + new Vector2(0f, -1.5f)));
		Assert.Equal(3, panels[1].GetNumFound());
		Assert.Equal(-1, panels[0].GetNumFound());
		EngineHost.RunSeconds(1.1f);
		Assert.NotNull(GameObject.Find("Ball_3(Clone)"));
		Assert.Equal(-1, panels[1].GetNumFound());
		NoExceptions(logged);
	}

	// ---- Tracing a digit's model, and editing its lines (ScDrawNumber) ----

	ScDrawNumber m_Draw;
	KoLetterAreaDraw m_Area;

	// The drawing tool's scene: thumbnails of RecoNumber/Drawing on the left, the tracing area,
	// the name label and the buttons.
	void BuildDrawScene(bool editor = false)
	{
		TestRun.Boot();
		EngineHost.IsEditor = editor;
		SoundPrefab();
		MainCamera(new Vector3(0, 0, -10), 7f);
		Live("DrawingName", null, new Vector3(0f, 6f, 0f), typeof(TextMesh));
		Live("Play", null, new Vector3(8f, -6f, 0f), typeof(BoxCollider), typeof(BT_Play));
		Live("ClearLines", null, new Vector3(8f, -4f, 0f), typeof(BoxCollider), typeof(BT_ClearLines));
		Live("NextLine", null, new Vector3(8f, -2f, 0f), typeof(BoxCollider), typeof(BT_NextLine));
		Live("SaveLines", null, new Vector3(8f, 0f, 0f), typeof(BoxCollider), typeof(BT_SaveLines));

		GameObject area = Obj("DrawArea", null, new Vector3(2f, 0f, 1f), typeof(BoxCollider));
		m_Area = area.AddComponent<KoLetterAreaDraw>();
		foreach (string f in new[] { "GOTutorTrail", "GOTutorHead", "GOSubTutorHead", "GOFingerTrail", "GOFingerHead" })
			SetField(m_Area, f, Particles(f, area.transform));
		GameObject boom = Particles("GOExplosion", area.transform);
		boom.AddComponent<TimedAutodestroy>();
		SetField(m_Area, "GOExplosion", boom);
		SetField(m_Area, "GODirectory", Live("Directory", area.transform, area.transform.position));
		SetField(m_Area, "m_HandTuto", Live("Hand", area.transform, area.transform.position, typeof(Animator)));
		area.SetActive(true);

		GameObject tool = Obj("ScDrawNumber", null, Vector3.zero);
		m_Draw = tool.AddComponent<ScDrawNumber>();
		SetField(m_Draw, "m_ScriptDrawArea", m_Area);
		tool.SetActive(true);
		EngineHost.RunFrames(2);
	}

	// A click on the n-th thumbnail (4 a row, 32 by 64 pixels, from the top left of the screen).
	static void ClickThumbnail(int n)
	{
		Input.SetMousePosition(new Vector3(n % 4 * 32 + 16, Screen.height - (n / 4 * 64 + 32), 0f));
		Input.SetMouseButton(0, true);
		EngineHost.Frame();
		MouseUp();
	}

	[Fact]
	public void HandwritingTracingTheShownDigitCompletesIt()
	{
		BuildDrawScene();
		List<string> logged = WatchExceptions();
		Assert.False(GameObject.Find("SaveLines") != null, "the line editing buttons are the editor's");

		// The model of each digit (and of a number, digit by digit) loads from RecoNumber/Lines.
		for (int d = 0; d <= 9; d++) Assert.True(KoLetterDrawBk.GetLetter(d).GetNbSplinePnt() > 5);
		Assert.Equal(KoLetterDrawBk.GetLetter(1).GetNbStroke() + KoLetterDrawBk.GetLetter(4).GetNbStroke(), KoLetterDrawBk.GetLetter(14).GetNbStroke());

		ClickThumbnail(4);
		Assert.Equal("3", GameObject.Find("DrawingName").GetComponent<TextMesh>().text);
		Click(GameObject.Find("Play").transform.position);
		Assert.Equal(KoLetterAreaDraw.State.Tutor, m_Area.CurrentState);

		// The tutor draws the digit, then waits for the finger.
		Assert.True(RunUntil(() => m_Area.CurrentState == KoLetterAreaDraw.State.Finger, 500));
		List<Vector3> path = m_Area.GetLPnt();
		Assert.True(path.Count > 10);

		// Left idle past two seconds, the hint hand appears and presses to drag along the digit; it is not hidden.
		Animator hand = GameObject.Find("DrawArea/Hand").GetComponent<Animator>();
		EngineHost.RunSeconds(2.5f);
		Assert.True(hand.GetBool("Drag"));
		Assert.False(hand.GetBool("Disparition"));

		// A stroke away from the digit does not trace it.
		MouseDown(path[0] + new Vector3(-6f, 3f, 0f));
		MouseMove(path[0] + new Vector3(-6f, -3f, 0f), 5);
		MouseUp();
		Assert.Equal(KoLetterAreaDraw.State.Finger, m_Area.CurrentState);

		// Following the digit's path completes it and counts a drawn number.
		KnowledgeArrayI drawn = (KnowledgeArrayI)GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge("HasDrawnNumber");
		int before = drawn.GetData()[drawn.GetLength() - 1];
		MouseDown(path[0]);
		foreach (Vector3 p in path) MouseMove(p);
		MouseUp();
		Assert.Equal(KoLetterAreaDraw.State.Explosion, m_Area.CurrentState);
		Assert.Equal(before + 1, drawn.GetData()[drawn.GetLength() - 1]);
		Assert.True(RunUntil(() => m_Area.IsComplete, 500));
		Assert.Equal(KoLetterAreaDraw.State.Empty, m_Area.CurrentState);
		NoExceptions(logged);
	}

	[Fact]
	public void HandwritingDrawNumberEditsAndSavesADigitsLines()
	{
		BuildDrawScene(true);
		List<string> logged = WatchExceptions();
		// In the editor the data path is the project's, which holds the Lines folder.
		Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources/RecoNumber/Lines"));

		// Pick the 7, clear its lines, place two strokes on the drawing panel and save them.
		ClickThumbnail(9);
		Assert.Equal("7", GameObject.Find("DrawingName").GetComponent<TextMesh>().text);
		Click(GameObject.Find("ClearLines").transform.position);
		foreach (Vector2 p in new[] { new Vector2(100, 60), new Vector2(170, 60), new Vector2(110, 250) })
		{
			Input.SetMousePosition(new Vector3(128 + p.x, Screen.height - p.y, 0f));
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			MouseUp();
		}
		Click(GameObject.Find("NextLine").transform.position);
		foreach (Vector2 p in new[] { new Vector2(105, 160), new Vector2(155, 160) })
		{
			Input.SetMousePosition(new Vector3(128 + p.x, Screen.height - p.y, 0f));
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			MouseUp();
		}
		Click(GameObject.Find("SaveLines").transform.position);

		string saved = File.ReadAllText(Path.Combine(Application.dataPath, "Resources/RecoNumber/Lines/7.txt"));
		var strokes = Newtonsoft.Json.JsonConvert.DeserializeObject<List<List<KoLetterDraw.Point>>>(saved);
		Assert.Equal(new[] { 3, 2 }, new[] { strokes[0].Count, strokes[1].Count });
		Assert.Equal(170f, strokes[0][1].x);
		Assert.Equal(160f, strokes[1][0].y);

		// Played, the edited lines are the model the tutor draws.
		Click(GameObject.Find("Play").transform.position);
		Assert.True(RunUntil(() => m_Area.CurrentState == KoLetterAreaDraw.State.Finger, 500));
		NoExceptions(logged);
	}

	// ---- The annotation tool's sample files ----

	static TextMesh Label(string name, float y, params Type[] components)
	{
		GameObject go = Live(name, null, new Vector3(-8f, y, 0f), typeof(TextMesh), typeof(BoxCollider));
		foreach (Type t in components) go.AddComponent(t);
		return go.GetComponent<TextMesh>();
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	// The tool's menu clicked on to its result view: the letter clicked in its toolbar is the model the sample is matched to.
	[Fact]
	public void HandwritingAnnotationToolbarChoosesTheLetter()
	{
		TestRun.Boot();
		List<string> logged = WatchExceptions();
		MainCamera(new Vector3(0, 0, -10), 7f);
		string data = Path.Combine(EngineHost.RunFolder, "Data");
		foreach (string dir in new[] { "RawData", "Error2" })
			Directory.CreateDirectory(Path.Combine(data, dir));
		KoRecognition reco = new KoRecognition();
		reco.AnalyseLLPnt(Placed(Digit(3), 1.5f, new Vector2(1f, 2f)));
		reco.SaveResultLocal("Error2", "a", 0);
		foreach (string l in new[] { "BT_FileName", "BT_NameTarget", "BT_ReadibilityTarget", "BT_NameFound2", "BT_ScaleFound2", "BT_PercentFound2" })
			Label(l, 0f);
		foreach (string l in new[] { "Analyse", "Info", "SaveCorpus", "BT_Stats" })
			Live(l, null, Vector3.zero);
		GameObject current = Live("BT_Current", null, new Vector3(6f, 6f, 0f), typeof(BoxCollider), typeof(BT_KoAnalyse));
		GameObject menu = Live("BT_Menu", null, new Vector3(6f, 4f, 0f), typeof(TextMesh), typeof(BoxCollider), typeof(BT_Menu));
		EngineHost.RunFrames(2);
		Click(menu.transform.position);
		Click(menu.transform.position);
		Click(current.transform.position);
		Assert.Equal("Found= 3", Text("BT_NameFound2"));

		// "All" is the toolbar's first cell, then one per letter.
		List<KoLetterPto> letters = KoLetterBk.Inst.m_LLetter;
		int seven = letters.FindIndex(l => l.m_Name == "7") + 1;
		ClickGUI((seven + 0.5f) * Screen.width / (letters.Count + 1), 20f);
		Click(current.transform.position);
		Assert.Equal("Found= 7", Text("BT_NameFound2"));

		// Its scale and smooth fields: drawn under a decimal comma, and the smooth one cleared to be typed anew.
		using (new PuzzleGameTests.Culture("fr-FR")) EngineHost.Frame();
		ClickGUI(Screen.width - 50f, 120f);
		Input.TypeText("\b");
		EngineHost.Frame();
		Input.TypeText("5");
		EngineHost.Frame();
		NoExceptions(logged);
	}

	[Fact]
	public void HandwritingAnnotationToolKeepsSavesAndReadsSamples()
	{
		TestRun.Boot();
		List<string> logged = WatchExceptions();
		MainCamera(new Vector3(0, 0, -10), 7f);
		string data = Path.Combine(EngineHost.RunFolder, "Data");
		foreach (string dir in new[] { "RawData", "RawDataTmp", "AnnotedData", "Error1", "Error2", "Result", "Output" })
			Directory.CreateDirectory(Path.Combine(data, dir));

		// Two raw samples, a 3 and a 7, as the recogniser saves them.
		KoRecognition reco = new KoRecognition();
		reco.AnalyseLLPnt(Placed(Digit(3), 1.5f, new Vector2(1f, 2f)));
		reco.SaveResultLocal("RawData", "a", 0);
		reco.AnalyseLLPnt(Placed(Digit(7), 1.5f, new Vector2(1f, 2f)));
		reco.SaveResultLocal("RawData", "b", 0);
		Assert.Equal(2, Directory.GetFiles(Path.Combine(data, "RawData")).Length);

		// The tool's labels and buttons.
		foreach (string l in new[] { "BT_FileName", "BT_NameTarget", "BT_ReadibilityTarget", "BT_NameFound2", "BT_ScaleFound2", "BT_PercentFound2", "BT_TargetNope" })
			Label(l, 0f);
		for (int d = 0; d <= 9; d++) Label("BT_Target" + d, -6f + d, typeof(BT_TargetNum)).GetComponent<BT_TargetNum>().m_ThisNumTarget = d;
		Label("BT_Readability", 6f, typeof(BT_Readability)).text = "R1";
		Label("BT_Readability0", 6f).text = "R1";
		GameObject next = Obj("BT_Next", null, new Vector3(6f, 6f, 0f), typeof(BoxCollider));
		next.AddComponent<BT_KoAnalyse>().whichFile = 1;
		next.SetActive(true);
		Live("BT_KoKeepFile", null, new Vector3(6f, 4f, 0f), typeof(BoxCollider), typeof(BT_KoKeepFile));
		Live("BT_SaveInfo", null, new Vector3(6f, 2f, 0f), typeof(TextMesh), typeof(BoxCollider), typeof(BT_SaveInfo));
		Live("BT_Stats", null, new Vector3(6f, 0f, 0f), typeof(BoxCollider), typeof(BT_Stats));
		EngineHost.RunFrames(2);

		// Browsing reads each sample back and recognises it (the "a" sample is the 3).
		Click(next.transform.position);
		string first = Text("BT_NameTarget");
		Assert.True(Text("BT_NameFound2") == (first == "Target= a" ? "Found= 3" : "Found= 7"), Text("BT_NameFound2") + string.Join("\n", logged));
		// Keep writes the viewed sample into Output, with the target and readability shown, and moves on.
		Click(GameObject.Find("BT_KoKeepFile").transform.position);
		string kept = Assert.Single(Directory.GetFiles(Path.Combine(data, "Output")));
		Assert.True(File.Exists(Path.Combine(data, "RawData", Path.GetFileName(kept))));
		KoFile.Info info = new KoFile.Info();
		info.Parse(File.ReadAllText(kept));
		Assert.Equal(first == "Target= a" ? "3" : "7", info.m_NameLetterFound);
		Assert.Equal("0", info.m_NameLetterTarget);
		Assert.Equal(1, info.m_ReadabilityTarget);
		Assert.NotEqual(first, Text("BT_NameTarget"));
		if (Text("BT_NameTarget") != "Target= a") Click(next.transform.position);
		Assert.Equal("Target= a", Text("BT_NameTarget"));
		Assert.Equal("Found= 3", Text("BT_NameFound2"));

		// Annotated as a 3 of readability 2, it moves from the raw samples to the annotated ones.
		Click(GameObject.Find("BT_Target3").transform.position);
		Assert.Equal(Color.red, GameObject.Find("BT_Target3").GetComponent<TextMesh>().color);
		Click(GameObject.Find("BT_Readability").transform.position);
		Assert.Equal("R2", Text("BT_Readability"));
		Click(GameObject.Find("BT_SaveInfo").transform.position);
		Assert.Single(Directory.GetFiles(Path.Combine(data, "RawData")));
		Assert.Single(Directory.GetFiles(Path.Combine(data, "RawDataTmp")));
		string annotated = Assert.Single(Directory.GetFiles(Path.Combine(data, "AnnotedData")));
		info.Parse(File.ReadAllText(annotated));
		Assert.Equal("3", info.m_NameLetterTarget);
		Assert.Equal(2, info.m_ReadabilityTarget);
		Assert.Equal("3", info.m_NameLetterFound);
		Assert.True(info.m_LLPnt[0].Count > 10);
		// Browsing goes on over the samples left.
		Click(next.transform.position);
		Click(next.transform.position);
		Assert.Equal("Target= b", Text("BT_NameTarget"));

		// The statistics recognise every annotated sample and write the result.
		Click(GameObject.Find("BT_Stats").transform.position);
		EngineHost.RunFrames(3);
		string result = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(data, "Result"))));
		Assert.StartsWith("NbNum = 1\r\nNbNumReco = 1 ", result);
		Assert.Contains("3\t\t:0;\t0;\t0;\t1;", result);
		NoExceptions(logged);
	}
}
