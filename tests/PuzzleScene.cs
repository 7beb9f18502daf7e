/*
 * Builds the puzzle level menu for tests: the curtain, purse, coins, category strip, arrow, reward
 * picture and nine tiles, all wired to each other and to BT_ListPuzzle through their fields. Boot
 * first boots the game, starts collecting logged exceptions and runs an optional hook, then builds
 * the scene and runs three frames. Place only builds, with no boot, no exception watch and no
 * frames. Build adds objects to m_ToActivate as it makes them and switches them all on in one
 * final loop. The optional game part is handed to the static GameBuilder hook before that loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static TestKit;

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
	/// <summary>
	/// Boot replaces this with the list that WatchExceptions returns. After Place it stays this
	/// empty list.
	/// </summary>
	public List<string> Errors = new List<string>();
	// The menu stands behind the puzzle game's plane (z 0), as its own camera layer would keep it.
	const float MenuZ = 20f;
	/// <summary>
	/// Holds every object made through Obj, plus the camera. Build's last loop activates them in
	/// the order they were added.
	/// </summary>
	readonly List<GameObject> m_ToActivate = new List<GameObject>();

	// An inactive object of the scene, activated with the others at the end of the build.
	public GameObject Obj(string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = TestKit.Place(name, pos, parent);
		m_ToActivate.Add(go);
		return go;
	}

	/// <summary>
	/// The collider gives taps something to hit. Size is in the object's local units.
	/// </summary>
	static BoxCollider Box(GameObject go, Vector3 size)
	{
		BoxCollider bc = go.AddComponent<BoxCollider>();
		bc.size = size;
		return bc;
	}

	/// <summary>
	/// The TextMesh sits on a new child with its own MeshRenderer, so the text can be drawn.
	/// </summary>
	static TextMesh Text(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	/// <summary>
	/// Registers a coin prefab at path, with a shadow child, sprite renderer, Rigidbody, unit box,
	/// CamOrthoSync, Touchable and Coin. The Coin's non-public fields are then set by name to those
	/// same components.
	/// </summary>
	public static GameObject CoinPrefab(string path)
	{
		GameObject prefab = EngineHost.CreatePrefab(path);
		GameObject shadow = Child(prefab, "Shadow");
		Shadow sh = shadow.AddComponent<Shadow>();
		SetField(sh, "m_SprtRdr", shadow.AddComponent<SpriteRenderer>());
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<Rigidbody>();
		BoxCollider bc = Box(prefab, Vector3.one);
		prefab.AddComponent<CamOrthoSync>();
		Touchable tch = prefab.AddComponent<Touchable>();
		Coin coin = prefab.AddComponent<Coin>();
		// A single 4x4 sprite is enough to keep the coin's sprite list from being empty.
		SetField(coin, "m_LCoinSprite", new List<Sprite> { Sprite.Create(new Texture2D(4, 4, TextureFormat.RGBA32, false), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)) });
		SetField(coin, "m_SptRnd", prefab.GetComponent<SpriteRenderer>());
		SetField(coin, "m_BxCollider", bc);
		SetField(coin, "m_Shadow", sh);
		coin.m_TchBle = tch;
		return prefab;
	}

	// The game booted, then the puzzle scene placed; exceptions the scripts log are kept in Errors.
	public static PuzzleScene Boot(bool withGame = false, Action<GameMgr> beforeScene = null)
	{
		GameMgr mgr = TestRun.Boot();
		PuzzleScene s = new PuzzleScene();
		s.Errors = WatchExceptions();
		// The hook runs after boot but before any scene component exists, so a test can change the
		// GameMgr before the scene's scripts first read it.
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
		Cam = MainCamera(new Vector3(0, 0, -10), 10, false);
		// The camera was not made through Obj, so it has to be queued for activation by hand.
		m_ToActivate.Add(Cam.gameObject);
		Obj("Directory", Vector3.zero).AddComponent<NumSceneDirectoryServices>();

		// The prefabs are registered before the menu objects that hold references to them.
		SoundPrefab();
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
		SetField(Tirette, "m_Root", Child(tiretteGo, "Root", new Vector3(0, -13.5f, 0)));
		SetField(Tirette, "m_OmbreTirette", Child(tiretteGo, "Ombre").AddComponent<SpriteRenderer>());
		Tirette.m_BTLP = List;
		Tirette.m_CacheInput = Child(tiretteGo, "CacheInput");
		Tirette.m_CacheRunnerWinAlpha = Child(tiretteGo, "CacheRunner");
		Tirette.m_RootTirette = Child(tiretteGo, "RootTirette").transform;

		// The purse: one coin sprite and one text per power of ten.
		GameObject purseGo = Obj("BT_Purse", new Vector3(6, -8, MenuZ));
		Purse = purseGo.AddComponent<BT_Purse>();
		// Slot i stands for 10^i. For example, stacks[3] becomes m_LCoin1000.
		List<GameObject>[] stacks = new List<GameObject>[6];
		for (int i = 0; i < 6; i++)
		{
			// Each pile sits one unit further left per power of ten: pile 0 at x 0, pile 5 at x
			// -5.
			GameObject pile = Child(purseGo, "Purse" + i, new Vector3(-i, 0, 0));
			Purse.m_APurse[i] = pile;
			Purse.m_AText[i] = Text(pile, "Text");
			stacks[i] = new List<GameObject> { Child(pile, "Coin") };
		}
		Purse.m_LCoin1 = stacks[0]; Purse.m_LCoin10 = stacks[1]; Purse.m_LCoin100 = stacks[2];
		Purse.m_LCoin1000 = stacks[3]; Purse.m_LCoin10000 = stacks[4]; Purse.m_LCoin100000 = stacks[5];

		GameObject animGo = Obj("BT_CoinAnim", Vector3.zero);
		CoinAnim = animGo.AddComponent<BT_CoinAnim>();
		CoinAnim.m_Purse = Purse;
		CoinAnim.m_Dir = Child(animGo, "Dir");
		// The coin animation gets six coin sprites, one per power of ten.
		for (int i = 0; i < 6; i++) CoinAnim.Coins[i] = Child(animGo, "Coin" + i).AddComponent<SpriteRenderer>();

		// The 1 and 10 coins sit left of the curtain on the menu plane, at x -6 and x -3.
		Coin1 = MakeCoin(1, new Vector3(-6, -8, MenuZ));
		Coin10 = MakeCoin(10, new Vector3(-3, -8, MenuZ));

		GameObject menuGo = Obj("MenuP", Vector3.zero);
		Menu = menuGo.AddComponent<MenuP>();
		Menu.m_Tirette = Tirette;
		Menu.m_Purse = Purse;
		SetField(Menu, "m_MenuPuzzle", Obj("MenuPuzzle", Vector3.zero).AddComponent<MenuPuzzle>().gameObject);

		// The category strip: one sprite with its label per category, 20 units apart.
		GameObject stripParent = Obj("Strip", new Vector3(0, 9, MenuZ));
		// The strip is parented under "Strip" at the same position.
		GameObject stripGo = Obj("BT_ParseCategories", new Vector3(0, 9, MenuZ), stripParent.transform);
		Box(stripGo, new Vector3(2, 1, 1));
		Cats = stripGo.AddComponent<BT_ParseCategories>();
		SetField(Cats, "m_ListPuzzle", List);
		for (int i = 0; i < 3; i++)
		{
			// Categories sit at local x 0, 20 and 40. Only the first is red, so the current
			// category can be told apart.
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
		Picture.m_Cadre = Child(picGo, "Cadre");
		Picture.m_Medaille = Child(picGo, "Medaille");

		// Nine tiles in three rows, each with its pink price badge.
		for (int i = 0; i < 9; i++)
		{
			// For i = 5, x = (2 - 1) * 6 = 6 and y = 5 - 1 * 5 = 0. Across all nine tiles, columns
			// fall at x -6, 0 and 6, and rows at y 5, 0 and -5.
			GameObject t = Obj("Tile" + i, new Vector3((i % 3 - 1) * 6, 5 - (i / 3) * 5, MenuZ));
			Box(t, new Vector3(3, 3, 1));
			BT_LaunchPuzzle tile = t.AddComponent<BT_LaunchPuzzle>();
			SetField(tile, "m_Tirette", Tirette);
			SetField(tile, "m_ParseCategorie", Cats);
			SetField(tile, "m_Vignette", Child(t, "Vignette").AddComponent<SpriteRenderer>());
			SetField(tile, "m_CoinPrefab", menuCoin);
			tile.m_ListPuzzle = List;
			// The badge is offset down-right and 0.5 nearer the camera (which sits at z -10), with
			// its own collider so it can be hit apart from the tile.
			tile.m_PinkRoot = Child(t, "Pink", new Vector3(1.2f, -1.2f, -0.5f));
			Box(tile.m_PinkRoot, new Vector3(0.5f, 0.5f, 1));
			tile.m_TxtPrice = Text(tile.m_PinkRoot, "Price");
			tile.m_Coin = Child(tile.m_PinkRoot, "Coin");
			tile.m_TurnPage = Child(t, "TurnPage");
			tile.m_TurnPage.AddComponent<MeshRenderer>();
			tile.m_ShinePrefab = Child(t, "Shine");
			tile.m_ShinePrefab.AddComponent<MeshRenderer>();
			// The shine holds one 1x1 texture and does not start playing by itself.
			AnimationScript shine = tile.m_ShinePrefab.AddComponent<AnimationScript>();
			shine.LTexture.Add(new Texture2D(1, 1, TextureFormat.RGBA32, false));
			shine.AutoPlay = false;
			Tiles[i] = tile;
		}

		// The list is wired last because it takes the finished tiles, coins and strip.
		SetField(List, "m_MP", Menu);
		List.m_Tirette = Tirette;
		List.m_Purse = Purse;
		SetField(List, "m_TutoHand", Obj("TutoHand", Vector3.zero).AddComponent<Animator>());
		SetField(List, "m_TutoCoin", Obj("TutoCoin", Vector3.zero).AddComponent<SpriteRenderer>());
		SetField(List, "m_Coin1", Coin1.GetComponent<SpriteRenderer>());
		SetField(List, "m_CoinPrefab", menuCoin);
		SetField(List, "m_StarPrefab", star);
		SetField(List, "m_StarRoot", Obj("Stars", Vector3.zero));
		SetField(List, "m_ParseCat", Cats);
		// The list's tile order matches Tiles, index 0 to 8.
		List.m_LBTLaunchPzl.AddRange(Tiles);
		SetField(List, "m_ParticlePuzzleBought", bought);
		List<SpriteRenderer> lh = new List<SpriteRenderer>(), lv = new List<SpriteRenderer>();
		for (int i = 0; i < 3; i++)
		{
			lh.Add(Obj("LinkH" + i, Vector3.zero).AddComponent<SpriteRenderer>());
			lv.Add(Obj("LinkV" + i, Vector3.zero).AddComponent<SpriteRenderer>());
		}
		SetField(List, "m_PZLLinkH", lh);
		SetField(List, "m_PZLLinkV", lv);

		// The game part is built before the activation loop, so any objects it adds through Obj
		// are switched on with the menu's.
		if (withGame) BuildGame();

		foreach (GameObject go in m_ToActivate) go.SetActive(true);
	}

	/// <summary>
	/// The coin is named "Coin" plus its value and is linked to the purse and the list built before
	/// it.
	/// </summary>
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

	/// <summary>
	/// GameBuilder is called with no null check, so it must be set before Build runs with withGame.
	/// Because it is static, it stays set for every later PuzzleScene.
	/// </summary>
	void BuildGame()
	{
		GameBuilder(this);
	}

	public void NoErrors()
	{
		NoExceptions(Errors);
	}
}
