using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static TestKit;

// What the runner and goose scenes hold (objects, inspector fields, prefabs), placed as the scene would
// place them: built inactive, wired, then activated in the order their Start calls rely on.
public static class RunnerGooseKit
{
	// An inspector field by name, public or [SerializeField], in the class or a base class.
	public static T F<T>(this T o, string field, object value)
	{
		SetField(o, field, value);
		return o;
	}

	public static GameObject Go(string name, GameObject parent = null, Vector3 local = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null, Vector3 local = default(Vector3)) where T : Component
	{
		return Go(name, parent, local).AddComponent<T>();
	}

	// A TextMesh comes with its MeshRenderer, as in the editor.
	public static TextMesh Text(string name, GameObject parent)
	{
		TextMesh t = Add<TextMesh>(name, parent);
		t.gameObject.AddComponent<MeshRenderer>();
		return t;
	}

	public static SpriteRenderer Sprite(string name, GameObject parent) { return Add<SpriteRenderer>(name, parent); }

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	// Activates the roots in order (Awake now, Start in that order), then every inactive child under them.
	public static void Activate(params GameObject[] roots)
	{
		HashSet<GameObject> set = new HashSet<GameObject>(roots);
		foreach (GameObject r in roots)
		{
			foreach (Transform t in r.GetComponentsInChildren<Transform>(true))
			{
				bool own = true;
				for (Transform a = t; a != r.transform; a = a.parent) if (set.Contains(a.gameObject)) own = false;
				if (own && t != r.transform) t.gameObject.SetActive(true);
			}
			r.SetActive(true);
		}
	}

	public static GameObject Prefab(string path, Action<GameObject> build)
	{
		GameObject p = EngineHost.CreatePrefab(path);
		build(p);
		foreach (Transform t in p.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(true);
		return p;
	}

	public static List<T> List<T>(int n, Func<int, T> make)
	{
		List<T> l = new List<T>();
		for (int i = 0; i < n; i++) l.Add(make(i));
		return l;
	}

	public static void Frames(int n) { EngineHost.RunFrames(n); }

	// A tap at a world point as the main camera sees it: press, a frame, hold more frames, release.
	public static void Tap(Vector3 world, int holdFrames = 1)
	{
		Click(world, 1 + holdFrames);
	}

	// ---- the level menu both games share: curtain, purse, category strip, 3 x 3 grid ----

	public class Menu
	{
		public GameObject Root;
		public BT_Tirette Tirette;
		public BT_ListPuzzle List;
		public BT_Purse Purse;
		public MenuP MenuP;
		public BT_ParseCategories Cats;
		public List<BT_LaunchPuzzle> Tiles;
		public BT_ShowPicture Picture;
		public GameObject CoinPrefab;
	}

	public static GameObject CoinPrefab()
	{
		return Prefab("Test/Coin", p =>
		{
			SpriteRenderer sr = p.AddComponent<SpriteRenderer>();
			BoxCollider box = Box(p, Vector3.one);
			p.AddComponent<Rigidbody>();
			p.AddComponent<CamOrthoSync>().enabled = false;
			Touchable t = p.AddComponent<Touchable>();
			GameObject shadow = Go("Shadow", p);
			Shadow sh = shadow.AddComponent<Shadow>().F("m_SprtRdr", shadow.AddComponent<SpriteRenderer>()).F("m_Root", p);
			p.AddComponent<Coin>().F("m_LCoinSprite", List(4, i => UnityEngine.Sprite.Create(new Texture2D(64, 64, TextureFormat.RGBA32, false), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f)))).F("m_SptRnd", sr)
				.F("m_BxCollider", box).F("m_Shadow", sh).m_TchBle = t;
		});
	}

	// Placed under the camera (as the menu camera carries it), so taps reach the curtain wherever
	// the game camera is.
	public static Menu BuildMenu(GameObject cam)
	{
		Menu m = new Menu();
		m.Root = Go("Menu", cam, new Vector3(0, 0, 5));
		m.CoinPrefab = CoinPrefab();

		m.Purse = Add<BT_Purse>("Purse", m.Root, new Vector3(-6, 3, 0));
		List<GameObject>[] stacks = new List<GameObject>[6];
		for (int i = 0; i < 6; i++) stacks[i] = new List<GameObject> { Sprite("Coin" + i, m.Purse.gameObject).gameObject };
		m.Purse.m_LCoin1 = stacks[0]; m.Purse.m_LCoin10 = stacks[1]; m.Purse.m_LCoin100 = stacks[2];
		m.Purse.m_LCoin1000 = stacks[3]; m.Purse.m_LCoin10000 = stacks[4]; m.Purse.m_LCoin100000 = stacks[5];
		for (int i = 0; i < 6; i++)
		{
			m.Purse.m_APurse[i] = Go("Stack" + i, m.Purse.gameObject);
			m.Purse.m_AText[i] = Text("Count" + i, m.Purse.gameObject);
		}

		m.Tirette = Add<BT_Tirette>("Tirette", m.Root, new Vector3(6, 3, 0));
		Box(m.Tirette.gameObject, new Vector3(1, 1, 1));
		// The curtain's root carries the level grid: in view when down (y -13.5), above it when up (-4.5).
		GameObject tirRoot = Go("TiretteRoot", m.Root, new Vector3(0, -13.5f, 0));
		m.Tirette.F("m_Root", tirRoot).F("m_OmbreTirette", Sprite("Ombre", m.Root));
		m.Tirette.m_BottomScreen = Go("BottomScreen", m.Root);
		m.Tirette.m_CacheInput = Go("CacheInput", m.Root);
		m.Tirette.m_CacheRunnerWinAlpha = Go("CacheRunnerWinAlpha", m.Root);
		m.Tirette.m_RootTirette = Go("RootTirette", m.Root).transform;

		m.MenuP = Add<MenuP>("MenuP", m.Root);
		m.MenuP.m_Tirette = m.Tirette;
		m.MenuP.m_Purse = m.Purse;

		m.List = Add<BT_ListPuzzle>("ListPuzzle", m.Root);
		m.Cats = Add<BT_ParseCategories>("Categories", m.Root, new Vector3(0, 5, 0));
		m.Cats.F("m_ListPuzzle", m.List);
		m.Cats.m_LSprite = List(2, i => Sprite("Cat" + i, m.Cats.gameObject));
		m.Cats.m_LSprite[1].transform.localPosition = new Vector3(4, 0, 0);

		GameObject star = Prefab("Test/MenuStar", p => { p.AddComponent<SpriteRenderer>(); p.AddComponent<CamOrthoSync>(); });
		m.Tiles = List(9, i =>
		{
			BT_LaunchPuzzle t = Add<BT_LaunchPuzzle>("Tile" + i, tirRoot, new Vector3(-2 + 2 * (i % 3), 15.5f - 2 * (i / 3), 0));
			Box(t.gameObject, new Vector3(1.5f, 1.5f, 0.2f));
			t.m_ListPuzzle = m.List;
			t.m_PinkRoot = Go("Pink", t.gameObject);
			Box(t.m_PinkRoot, new Vector3(0.5f, 0.5f, 0.2f));
			t.m_TxtPrice = Text("Price", t.gameObject);
			t.m_Coin = Go("Coin", t.gameObject);
			t.m_TurnPage = Sprite("TurnPage", t.gameObject).gameObject;
			t.m_ShinePrefab = Sprite("Shine", t.gameObject).gameObject;
			t.m_ShinePrefab.AddComponent<AnimationScript>().LTexture.Add(Resources.Load<Texture2D>("Test/Shine"));
			t.F("m_Vignette", Sprite("Vignette", t.gameObject)).F("m_Tirette", m.Tirette).F("m_ParseCategorie", m.Cats).F("m_CoinPrefab", m.CoinPrefab);
			return t;
		});

		m.List.m_Tirette = m.Tirette;
		m.List.m_Purse = m.Purse;
		m.List.m_LBTLaunchPzl = m.Tiles;
		m.List.F("m_MP", m.MenuP).F("m_TutoHand", Add<Animator>("Hand", m.Root)).F("m_TutoCoin", Sprite("TutoCoin", m.Root))
			.F("m_Coin1", Sprite("Coin1", m.Root)).F("m_CoinPrefab", m.CoinPrefab).F("m_StarPrefab", star)
			.F("m_StarRoot", Go("Stars", m.Root)).F("m_ParseCat", m.Cats).F("m_ParticlePuzzleBought", Go("Bought", m.Root))
			.F("m_PZLLinkH", List(3, i => Sprite("LinkH" + i, m.Root))).F("m_PZLLinkV", List(3, i => Sprite("LinkV" + i, m.Root)));
		m.Tirette.m_BTLP = m.List;

		// The category's reward picture, and the hint hand that points at the next chapter.
		m.Picture = Add<BT_ShowPicture>("ShowPicture", tirRoot, new Vector3(0, 9.5f, 0));
		m.Picture.gameObject.AddComponent<SpriteRenderer>();
		Box(m.Picture.gameObject, Vector3.one);
		m.Picture.m_BTCategories = m.Cats;
		m.Picture.m_Cadre = Go("Cadre", m.Root);
		m.Picture.m_Medaille = Go("Medaille", m.Root);
		TutoClicNextChapter tuto = Add<TutoClicNextChapter>("TutoNextChapter", m.Root);
		tuto.m_Hand = Go("Hand", tuto.gameObject);
		tuto.m_Hand.AddComponent<GUIAnchor>().m_Cam = cam.GetComponent<Camera>();
		tuto.m_Hand.AddComponent<Animator>();
		tuto.m_TargetHead = m.Cats.gameObject;
		return m;
	}

	// The main camera of a game scene: orthographic, tagged, with the low-pass filter the runner drives.
	public static GameObject MainCamera()
	{
		GameObject cam = TestKit.MainCamera(new Vector3(0, 4, -50), 6f, false).gameObject;
		cam.AddComponent<AudioLowPassFilter>();
		return cam;
	}
}
