using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The puzzle scene as the scene file would hold it: the level menu (list, nine tiles, curtain, purse,
// coins, category strip, reward picture) and, when asked, the puzzle game's objects; prefabs the
// scripts instantiate are registered here with the project's components on them.
public class PuzzleScene
{
	public Camera Cam;
	public BT_ListPuzzle List;
	public BT_LaunchPuzzle[] Tiles = new BT_LaunchPuzzle[9];
	public BT_Tirette Tirette;
	public MenuP Menu;
	public BT_Purse Purse;
	public BT_Coin Coin1, Coin10;
	public BT_CoinAnim CoinAnim;
	public BT_ParseCategories Cats;
	public BT_ShowPicture Picture;
	public BT_LevelMenuArrow Arrow;
	public ScPuzzle Game;
	public List<string> Errors = new List<string>();
	// The menu stands behind the puzzle game's plane (z 0), as its own camera layer would keep it.
	const float MenuZ = 20f;
	readonly List<GameObject> m_ToActivate = new List<GameObject>();

	// Inspector fields, private ones included, set as the scene file sets them.
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new ArgumentException(target.GetType().Name + "." + field);
	}

	public static T Get<T>(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(target);
		}
		throw new ArgumentException(target.GetType().Name + "." + field);
	}

	// An inactive object of the scene, activated with the others at the end of the build.
	public GameObject Obj(string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		m_ToActivate.Add(go);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, Vector3 local)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size)
	{
		BoxCollider bc = go.AddComponent<BoxCollider>();
		bc.size = size;
		return bc;
	}

	static TextMesh Text(GameObject parent, string name)
	{
		GameObject go = Child(parent, name, Vector3.zero);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	public static GameObject CoinPrefab(string path)
	{
		GameObject prefab = EngineHost.CreatePrefab(path);
		GameObject shadow = Child(prefab, "Shadow", Vector3.zero);
		Shadow sh = shadow.AddComponent<Shadow>();
		Set(sh, "m_SprtRdr", shadow.AddComponent<SpriteRenderer>());
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<Rigidbody>();
		BoxCollider bc = Box(prefab, Vector3.one);
		prefab.AddComponent<CamOrthoSync>();
		Touchable tch = prefab.AddComponent<Touchable>();
		Coin coin = prefab.AddComponent<Coin>();
		Set(coin, "m_LCoinSprite", new List<Sprite> { Sprite.Create(new Texture2D(4, 4, TextureFormat.RGBA32, false), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)) });
		Set(coin, "m_SptRnd", prefab.GetComponent<SpriteRenderer>());
		Set(coin, "m_BxCollider", bc);
		Set(coin, "m_Shadow", sh);
		coin.m_TchBle = tch;
		return prefab;
	}

	// The game booted, then the puzzle scene placed; exceptions the scripts log are kept in Errors.
	public static PuzzleScene Boot(bool withGame = false, Action<GameMgr> beforeScene = null)
	{
		GameMgr mgr = TestRun.Boot();
		PuzzleScene s = new PuzzleScene();
		Application.logMessageReceived += (msg, stack, type) =>
		{
			if (type == LogType.Exception) s.Errors.Add(msg + "\n" + stack);
		};
		if (beforeScene != null) beforeScene(mgr);
		s.Build(withGame);
		EngineHost.RunFrames(3);
		return s;
	}

	// The scene's objects alone (as a registered scene builds them).
	public static PuzzleScene Place(bool withGame)
	{
		PuzzleScene s = new PuzzleScene();
		s.Build(withGame);
		return s;
	}

	void Build(bool withGame)
	{
		GameObject camGo = Obj("Main Camera", new Vector3(0, 0, -10));
		camGo.tag = "MainCamera";
		Cam = camGo.AddComponent<Camera>();
		Cam.orthographic = true;
		Cam.orthographicSize = 10;
		Obj("Directory", Vector3.zero).AddComponent<NumSceneDirectoryServices>();

		GameObject sound = EngineHost.CreatePrefab("Prefab/Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<TimedAutodestroy>();
		GameObject star = EngineHost.CreatePrefab("Test/Star");
		star.AddComponent<SpriteRenderer>();
		star.AddComponent<CamOrthoSync>();
		GameObject menuCoin = CoinPrefab("Test/MenuCoin");
		GameObject bought = EngineHost.CreatePrefab("Test/Bought");

		GameObject listGo = Obj("BT_ListPuzzle", Vector3.zero);
		List = listGo.AddComponent<BT_ListPuzzle>();
		GameObject tiretteGo = Obj("BT_Tirette", new Vector3(0, -8, MenuZ));
		Box(tiretteGo, new Vector3(4, 2, 1));
		Tirette = tiretteGo.AddComponent<BT_Tirette>();
		Set(Tirette, "m_Root", Child(tiretteGo, "Root", new Vector3(0, -13.5f, 0)));
		Set(Tirette, "m_OmbreTirette", Child(tiretteGo, "Ombre", Vector3.zero).AddComponent<SpriteRenderer>());
		Tirette.m_BTLP = List;
		Tirette.m_CacheInput = Child(tiretteGo, "CacheInput", Vector3.zero);
		Tirette.m_CacheRunnerWinAlpha = Child(tiretteGo, "CacheRunner", Vector3.zero);
		Tirette.m_RootTirette = Child(tiretteGo, "RootTirette", Vector3.zero).transform;

		// The purse: one coin sprite and one text per power of ten.
		GameObject purseGo = Obj("BT_Purse", new Vector3(6, -8, MenuZ));
		Purse = purseGo.AddComponent<BT_Purse>();
		List<GameObject>[] stacks = new List<GameObject>[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject pile = Child(purseGo, "Purse" + i, new Vector3(-i, 0, 0));
			Purse.m_APurse[i] = pile;
			Purse.m_AText[i] = Text(pile, "Text");
			stacks[i] = new List<GameObject> { Child(pile, "Coin", Vector3.zero) };
		}
		Purse.m_LCoin1 = stacks[0]; Purse.m_LCoin10 = stacks[1]; Purse.m_LCoin100 = stacks[2];
		Purse.m_LCoin1000 = stacks[3]; Purse.m_LCoin10000 = stacks[4]; Purse.m_LCoin100000 = stacks[5];

		GameObject animGo = Obj("BT_CoinAnim", Vector3.zero);
		CoinAnim = animGo.AddComponent<BT_CoinAnim>();
		CoinAnim.m_Purse = Purse;
		CoinAnim.m_Dir = Child(animGo, "Dir", Vector3.zero);
		for (int i = 0; i < 6; i++) CoinAnim.Coins[i] = Child(animGo, "Coin" + i, Vector3.zero).AddComponent<SpriteRenderer>();

		Coin1 = MakeCoin(1, new Vector3(-6, -8, MenuZ));
		Coin10 = MakeCoin(10, new Vector3(-3, -8, MenuZ));

		GameObject menuGo = Obj("MenuP", Vector3.zero);
		Menu = menuGo.AddComponent<MenuP>();
		Menu.m_Tirette = Tirette;
		Menu.m_Purse = Purse;

		// The category strip: one sprite with its label per category, 20 units apart.
		GameObject stripParent = Obj("Strip", new Vector3(0, 9, MenuZ));
		GameObject stripGo = Obj("BT_ParseCategories", new Vector3(0, 9, MenuZ), stripParent.transform);
		Box(stripGo, new Vector3(2, 1, 1));
		Cats = stripGo.AddComponent<BT_ParseCategories>();
		Set(Cats, "m_ListPuzzle", List);
		for (int i = 0; i < 2; i++)
		{
			GameObject sp = Child(stripGo, "Cat" + i, new Vector3(i * 20, 0, 0));
			SpriteRenderer sr = sp.AddComponent<SpriteRenderer>();
			sr.color = i == 0 ? Color.red : Color.blue;
			Text(sp, "Label");
			Cats.m_LSprite.Add(sr);
		}

		GameObject arrowGo = Obj("Arrow", new Vector3(11, 9, MenuZ));
		arrowGo.AddComponent<MeshRenderer>();
		Box(arrowGo, Vector3.one);
		Arrow = arrowGo.AddComponent<BT_LevelMenuArrow>();
		Arrow.m_BTCategories = Cats;

		GameObject picGo = Obj("BT_ShowPicture", new Vector3(8, 8, MenuZ));
		picGo.AddComponent<MeshRenderer>();
		Box(picGo, Vector3.one);
		Picture = picGo.AddComponent<BT_ShowPicture>();
		Picture.m_BTCategories = Cats;
		Picture.m_Cadre = Child(picGo, "Cadre", Vector3.zero);
		Picture.m_Medaille = Child(picGo, "Medaille", Vector3.zero);

		// Nine tiles in three rows, each with its pink price badge.
		for (int i = 0; i < 9; i++)
		{
			GameObject t = Obj("Tile" + i, new Vector3((i % 3 - 1) * 6, 5 - (i / 3) * 5, MenuZ));
			Box(t, new Vector3(3, 3, 1));
			BT_LaunchPuzzle tile = t.AddComponent<BT_LaunchPuzzle>();
			Set(tile, "m_Tirette", Tirette);
			Set(tile, "m_ParseCategorie", Cats);
			Set(tile, "m_Vignette", Child(t, "Vignette", Vector3.zero).AddComponent<SpriteRenderer>());
			Set(tile, "m_CoinPrefab", menuCoin);
			tile.m_ListPuzzle = List;
			tile.m_PinkRoot = Child(t, "Pink", new Vector3(1.2f, -1.2f, -0.5f));
			Box(tile.m_PinkRoot, new Vector3(0.5f, 0.5f, 1));
			tile.m_TxtPrice = Text(tile.m_PinkRoot, "Price");
			tile.m_Coin = Child(tile.m_PinkRoot, "Coin", Vector3.zero);
			tile.m_TurnPage = Child(t, "TurnPage", Vector3.zero);
			tile.m_TurnPage.AddComponent<MeshRenderer>();
			tile.m_ShinePrefab = Child(t, "Shine", Vector3.zero);
			tile.m_ShinePrefab.AddComponent<MeshRenderer>();
			AnimationScript shine = tile.m_ShinePrefab.AddComponent<AnimationScript>();
			shine.LTexture.Add(new Texture2D(1, 1, TextureFormat.RGBA32, false));
			shine.AutoPlay = false;
			Tiles[i] = tile;
		}

		Set(List, "m_MP", Menu);
		List.m_Tirette = Tirette;
		List.m_Purse = Purse;
		Set(List, "m_TutoHand", Obj("TutoHand", Vector3.zero).AddComponent<Animator>());
		Set(List, "m_TutoCoin", Obj("TutoCoin", Vector3.zero).AddComponent<SpriteRenderer>());
		Set(List, "m_Coin1", Coin1.GetComponent<SpriteRenderer>());
		Set(List, "m_CoinPrefab", menuCoin);
		Set(List, "m_StarPrefab", star);
		Set(List, "m_StarRoot", Obj("Stars", Vector3.zero));
		Set(List, "m_ParseCat", Cats);
		List.m_LBTLaunchPzl.AddRange(Tiles);
		Set(List, "m_ParticlePuzzleBought", bought);
		List<SpriteRenderer> lh = new List<SpriteRenderer>(), lv = new List<SpriteRenderer>();
		for (int i = 0; i < 3; i++)
		{
			lh.Add(Obj("LinkH" + i, Vector3.zero).AddComponent<SpriteRenderer>());
			lv.Add(Obj("LinkV" + i, Vector3.zero).AddComponent<SpriteRenderer>());
		}
		Set(List, "m_PZLLinkH", lh);
		Set(List, "m_PZLLinkV", lv);

		if (withGame) BuildGame();

		foreach (GameObject go in m_ToActivate) go.SetActive(true);
	}

	BT_Coin MakeCoin(int value, Vector3 pos)
	{
		GameObject go = Obj("Coin" + value, pos);
		go.AddComponent<SpriteRenderer>();
		Box(go, new Vector3(1.5f, 1.5f, 1));
		BT_Coin c = go.AddComponent<BT_Coin>();
		c.value = value;
		c.m_Purse = Purse;
		c.m_ListPuzzle = List;
		return c;
	}

	// Filled in by the puzzle game's tests (PuzzleGameTests) when withGame is set.
	public static Action<PuzzleScene> GameBuilder;

	void BuildGame()
	{
		GameBuilder(this);
	}

	// ---- the player's input ----

	public Vector3 Screen(Vector3 world)
	{
		return Cam.WorldToScreenPoint(world);
	}

	// Press on a point of the world, hold a frame, release.
	public void Click(Vector3 world, int holdFrames = 1)
	{
		Input.SetMousePosition(Screen(world));
		Input.SetMouseButton(0, true);
		EngineHost.RunFrames(holdFrames);
		Input.SetMouseButton(0, false);
		EngineHost.Frame();
	}

	// Press at one point, move in steps to another, release there.
	public void Drag(Vector3 from, Vector3 to, int steps = 6)
	{
		Input.SetMousePosition(Screen(from));
		Input.SetMouseButton(0, true);
		EngineHost.Frame();
		for (int i = 1; i <= steps; i++)
		{
			Input.SetMousePosition(Screen(Vector3.Lerp(from, to, i / (float)steps)));
			EngineHost.Frame();
		}
		Input.SetMouseButton(0, false);
		EngineHost.Frame();
	}

	public void NoErrors()
	{
		Assert.True(Errors.Count == 0, string.Join("\n----\n", Errors));
	}
}
