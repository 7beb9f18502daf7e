/*
 * Tests the puzzle settings screen end to end. The test builds the screen by hand, picks the Line
 * picture, limits pieces to 2 and presses Load. It waits for ScPuzzle to build the puzzle, then
 * checks the piece values, that every piece shows as a face, and the first toolbox's forced value.
 * The ScLoading and ScPuzzle scenes are registered first, and ScPuzzle is built with the game part
 * through PuzzleScene.GameBuilder. The Widget, Slider and Toggle helpers put each UI component on
 * its own new child of the given parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The puzzle settings editor: a picture picked in UIPuzzleSelection and the settings of its
// widgets (UItoolBoxConf, sliders, toggles) are what ScPuzzle then builds the puzzle with.
public class PuzzleSettingsTests
{
	/// <summary>
	/// Under the still inactive root, the new component's Awake waits until the root is activated.
	/// </summary>
	static T Widget<T>(string name, Transform parent) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// maxValue is set first because a Slider clamps value to its range. With the default maximum
	/// of 1, a value of 9 would become 1.
	/// </summary>
	static Slider Slider(string name, Transform parent, float value)
	{
		Slider sl = Widget<Slider>(name, parent);
		sl.maxValue = 100;
		sl.value = value;
		return sl;
	}

	static Toggle Toggle(string name, Transform parent, bool on)
	{
		Toggle t = Widget<Toggle>(name, parent);
		t.isOn = on;
		return t;
	}

	[Fact]
	public void SettingsEditorChangesThePuzzleScPuzzleBuilds()
	{
		GameMgr mgr = TestRun.Boot();
		List<string> errors = TestKit.WatchExceptions();
		TestKit.LoadingCurtainPrefab();
		// The loading scene gets just a tagged main camera and the ScLoading component.
		EngineHost.RegisterScene("ScLoading", () =>
		{
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			new GameObject("ScLoading").AddComponent<ScLoading>();
		});
		PuzzleScene game = null;
		// This is set before ScPuzzle can load, so PuzzleScene.Place(true) finds a builder.
		PuzzleScene.GameBuilder = PuzzleGameScene.Build;
		// game stays null until ScPuzzle loads, and the wait loop below relies on that.
		EngineHost.RegisterScene("ScPuzzle", () => game = PuzzleScene.Place(true));

		// The editor's scene: camera, picture list of the Shapes pictures, widgets, the screen.
		TestKit.MainCamera(new Vector3(0, 0, -10), 10);
		GameObject root = new GameObject("ScPuzzleSettings");
		// The root is kept inactive so no Awake or Start runs before every field is wired.
		root.SetActive(false);
		UIPuzzleSelection sel = Widget<UIPuzzleSelection>("Selection", root.transform);
		TestKit.SetField(sel, "m_Path", "Puzzle/Shapes");
		TestKit.SetField(sel, "m_Scrollbar", Widget<Scrollbar>("Scroll", root.transform));
		TestKit.SetField(sel, "m_Mat", new Material(Shader.Find("Sprites/Default")));
		TestKit.SetField(sel, "m_Selector", new GameObject("Selector"));
		UItoolBoxConf[] tbx = new UItoolBoxConf[2];
		for (int i = 0; i < 2; i++)
		{
			tbx[i] = Widget<UItoolBoxConf>("Tbx" + i, root.transform);
			// Toolbox 0 gets slider value 2 and toolbox 1 gets 1. The final check expects 2, so it
			// shows the first toolbox's value reaching the game.
			TestKit.SetField(tbx[i], "m_Namee", i == 0 ? "ToolBox" : "ToolBox2");
			TestKit.SetField(tbx[i], "m_IsActive", Toggle("Active", root.transform, true));
			TestKit.SetField(tbx[i], "m_IsRod", Toggle("Rod", root.transform, true));
			TestKit.SetField(tbx[i], "m_ForceValue", Slider("Value", root.transform, i == 0 ? 2 : 1));
		}
		ScPuzzleSettings set = root.AddComponent<ScPuzzleSettings>();
		set.m_Tbx1 = tbx[0];
		set.m_Tbx2 = tbx[1];
		set.m_WrittenNbrs = Slider("Written", root.transform, 0);
		set.m_ColoredNbrs = Slider("Colored", root.transform, 0);
		// With written and colored at 0 and face at 100, every piece is expected to show as a
		// face.
		set.m_FaceNbrs = Slider("Face", root.transform, 100);
		set.m_PtValue = Slider("PtValue", root.transform, 0);
		set.m_MaxSize = Slider("MaxSize", root.transform, 9);
		set.m_IsArea = Toggle("Area", root.transform, false);
		set.m_CamFit = Toggle("CamFit", root.transform, true);
		set.m_PzlSelec = sel;
		UITextSlider label = Widget<UITextSlider>("MaxSizeLabel", root.transform);
		TestKit.SetField(label, "m_Slider", set.m_MaxSize);
		Text text = Widget<Text>("Text", root.transform);
		TestKit.SetField(label, "m_Text", text);
		TestKit.SetField(label, "m_Sufix", " max");
		// The label refreshes on every change, so setting 2 shows "2" plus the suffix " max".
		set.m_MaxSize.onValueChanged.AddListener(v => label.Refresh());
		Button load = Widget<Button>("Load", root.transform);
		load.onClick.AddListener(set.LoadPuzzle);
		root.SetActive(true);
		EngineHost.RunFrames(3);

		// The player picks the Line picture (a row of 4) and sets the largest piece to 2.
		Renderer line = System.Array.Find(sel.GetComponentsInChildren<Renderer>(), r => r.material.mainTexture.name == "Line");
		TestKit.Click(line.transform.position);
		Assert.Equal("Line", sel.m_Currenttext.name);
		set.m_MaxSize.value = 2;
		Assert.Equal("2 max", text.text);
		load.onClick.Invoke();
		// The loop stops at 600 frames. If the puzzle never appears, the test fails with a null
		// reference below rather than an assertion.
		for (int i = 0; i < 600 && (game == null || game.Game.m_Pzl == null); i++) EngineHost.Frame();
		EngineHost.RunFrames(3);

		// ScPuzzle builds the picked picture with the editor's settings: pieces of at most 2,
		// all shown as faces, the first toolbox giving 2s.
		Puzzle pzl = game.Game.m_Pzl;
		Assert.Equal("Line", pzl.name);
		// A row of 4 with a maximum piece of 2 splits into 2 + 2.
		Assert.Equal(new[] { 2, 2 }, pzl.LPieces.ConvertAll(p => p.Value).ToArray());
		Assert.All(pzl.LPieces, p => Assert.Equal(PuzzlePiece.DisplayType.Face, p.GetDisplayType()));
		Assert.Equal(2, TestKit.GetField<int>(game.Game.m_Tlbx, "m_ForcedValue"));
		TestKit.NoExceptions(errors);
	}
}
