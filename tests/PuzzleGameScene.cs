/*
 * Builds the puzzle game's scene objects, and the prefabs its scripts load, for tests. Build
 * registers prefabs through EngineHost.CreatePrefab, then creates ScPuzzle and its helper objects
 * and links them with SetField. Last, it points the PuzzleScene's list, curtain and tiles at the
 * game. Fill gives each unset serialized field of a component a default: colour or sprite lists,
 * empty object lists, a material, or a child from Part carrying the field's component.
 * PiecePrefab, Build and Toolbox set their named fields before calling Fill, so Fill only
 * completes the rest.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static TestKit;

// The puzzle game's part of the puzzle scene and the prefabs its scripts load, with the project's
// components on them; unset inspector references get plain child objects of the asked kind.
public static class PuzzleGameScene
{
	/// <summary>
	/// DeclaredOnly makes each pass of Fill's loop see only one type's own fields; the loop climbs
	/// the base types itself, so no field is read twice.
	/// </summary>
	static readonly BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	// Every unset object field of the component (its own and its bases' up to MonoBehaviour).
	public static T Fill<T>(T c, int depth = 0) where T : Component
	{
		// A MonoBehaviour subclass stops before MonoBehaviour's own fields; any other component
		// climbs until BaseType is null.
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(Fields))
			{
				// Only fields the inspector could set are handled: public ones or those marked
				// SerializeField.
				if (f.IsPublic == false && f.GetCustomAttribute<SerializeField>() == null) continue;
				object v = f.GetValue(c);
				Type ft = f.FieldType;
				// Null or empty colour and sprite lists get ten entries each (the colour list
				// repeats red at its end); object lists and arrays only get an empty instance when
				// null.
				if (ft == typeof(List<Color>) && (v == null || ((List<Color>)v).Count == 0))
					f.SetValue(c, new List<Color> { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta, Color.white, Color.gray, Color.black, Color.red });
				else if (ft == typeof(List<Sprite>) && (v == null || ((List<Sprite>)v).Count == 0))
				{
					List<Sprite> sprites = new List<Sprite>();
					for (int i = 0; i < 10; i++) sprites.Add(Sprite.Create(new Texture2D(4, 4, TextureFormat.RGBA32, false), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)));
					f.SetValue(c, sprites);
				}
				else if (ft == typeof(List<GameObject>) && v == null)
					f.SetValue(c, new List<GameObject>());
				else if (ft == typeof(GameObject[]) && v == null)
					f.SetValue(c, new GameObject[0]);
				// v was read before any list was set. Lists are not engine objects, so they fall
				// through and match none of the branches below. Unity's overloaded != treats a
				// destroyed object as unset.
				if (v is UnityEngine.Object o && o != null) continue;
				if (ft == typeof(Material)) f.SetValue(c, new Material(Shader.Find("Sprites/Default")));
				else if (ft == typeof(GameObject)) f.SetValue(c, Part(c.gameObject, f.Name));
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(Transform)
					&& !typeof(Camera).IsAssignableFrom(ft) && (depth == 0 || !typeof(MonoBehaviour).IsAssignableFrom(ft)))
				{
					// Transform, Camera and abstract types are skipped. At depth 1, MonoBehaviour
					// fields are skipped too, so recursion stops after one level. A filled child's
					// own script references stay null.
					GameObject go = Part(c.gameObject, f.Name);
					// Part already added a MeshRenderer, BoxCollider and ParticleSystem; reusing
					// an existing one avoids adding the same kind twice.
					Component added = go.GetComponent(ft) ?? go.AddComponent(ft);
					if (added is MonoBehaviour) Fill(added, depth + 1);
					f.SetValue(c, added);
				}
			}
		}
		return c;
	}

	static GameObject Part(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		// Raycasts using the default layer mask skip this layer, so these children don't catch
		// clicks.
		go.layer = LayerMask.NameToLayer("Ignore Raycast");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<ParticleSystem>();
		return go;
	}

	static GameObject Prefab(string path, params Type[] comps)
	{
		GameObject p = EngineHost.CreatePrefab(path);
		foreach (Type t in comps) p.AddComponent(t);
		return p;
	}

	/// <summary>
	/// Builds a piece prefab on the Puzzle layer, with children named after the piece's fields. The
	/// named fields, the collider, text, rod and result display are set first, and Fill on the
	/// piece runs last.
	/// </summary>
	static GameObject PiecePrefab<T>(string path) where T : PuzzlePiece
	{
		GameObject p = EngineHost.CreatePrefab(path);
		p.layer = LayerMask.NameToLayer("Puzzle");
		foreach (string n in new[] { "m_Up", "m_Mid1", "m_Mid2", "m_Circle", "m_Down", "m_GoParticle" })
			Child(p, n).AddComponent<MeshRenderer>();
		GameObject text = Child(p, "Text");
		text.AddComponent<MeshRenderer>();
		GameObject rod = Child(p, "Rod");
		GameObject result = Child(p, "Result");
		result.AddComponent<MeshFilter>();
		result.AddComponent<MeshRenderer>();
		BoxCollider box = p.AddComponent<BoxCollider>();
		T piece = p.AddComponent<T>();
		// The children were named after the fields, so Find by the same string returns each one.
		foreach (string n in new[] { "m_Up", "m_Mid1", "m_Mid2", "m_Circle", "m_Down", "m_GoParticle" })
			SetField(piece, n, p.transform.Find(n).gameObject);
		SetField(piece, "m_Collider", box);
		SetField(piece, "m_TextValue", text.AddComponent<TextMesh>());
		SetField(piece, "m_RodSprt", Fill(rod.AddComponent<RodSprite>()));
		// Area pieces get an area displayer holding the result mesh; every other piece type gets a
		// colour displayer.
		ValueDisplayer vd = typeof(T) == typeof(PuzzlePieceArea) ? (ValueDisplayer)result.AddComponent<ValueDisplayerArea>() : result.AddComponent<ValueDisplayerColor>();
		if (vd is ValueDisplayerArea) SetField(vd, "m_TheMesh", result.GetComponent<MeshFilter>());
		SetField(piece, "m_ResultDisplay", Fill(vd));
		Fill(piece);
		return p;
	}

	public static void Build(PuzzleScene s)
	{
		Prefab("Prefab/PuzzleLink", typeof(MeshRenderer));
		Prefab("Prefab/CenterPicto", typeof(MeshRenderer));
		Prefab("Prefab/PuzzlePieceParticleRod", typeof(ParticleSystem));
		Prefab("Prefab/PuzzlePieceParticleFish", typeof(ParticleSystem));
		GameObject star = EngineHost.CreatePrefab("Test/BonusStar");
		Child(star, "Render").AddComponent<MeshRenderer>();
		BonusStar bs = star.AddComponent<BonusStar>();
		bs.m_Render = star.transform.Find("Render").gameObject;
		// Root and render are the same child.
		bs.m_RootRender = bs.m_Render;
		bs.m_ParticlePrefab = Prefab("Test/StarParticle");
		GameObject bonus = EngineHost.CreatePrefab("Test/PuzzleBonus");
		PuzzleBonus pb = bonus.AddComponent<PuzzleBonus>();
		SetField(pb, "m_BonusStarPrefab", bs);
		pb.m_DisplayerPrefabRod = Prefab("Test/BonusRod", typeof(MeshRenderer));
		pb.m_DisplayerPrefabFish = Prefab("Test/BonusFish", typeof(MeshRenderer));

		GameObject gameGo = s.Obj("ScPuzzle", Vector3.zero);
		ScPuzzle game = gameGo.AddComponent<ScPuzzle>();
		s.Game = game;
		game.m_Cam = s.Cam;
		SetField(game, "m_MenuPzl", s.Menu);
		SetField(game, "m_BTLP", s.List);
		SetField(game, "m_CoinPrefab", PuzzleScene.CoinPrefab("Test/GameCoin"));
		SetField(game, "m_ParticleBonus", Prefab("Test/ParticleBonus"));
		game.m_Wineffect = s.Obj("WinEffect", Vector3.zero);
		game.m_Wineffect.AddComponent<SpriteRenderer>();
		GameObject shadow = s.Obj("Shadow", Vector3.zero);
		SetField(game, "m_ShadowPzl", Fill(shadow.AddComponent<Shadow>()));
		SetField(game, "m_WallLeft", s.Obj("WallLeft", Vector3.zero));
		SetField(game, "m_WallRight", s.Obj("WallRight", Vector3.zero));
		foreach (string n in new[] { "m_FlecheUP", "m_FlecheDOWN", "m_FlecheLEFT", "m_FlecheRIGHT" })
		{
			// The four arrows sit at z 5.
			GameObject f = s.Obj(n, new Vector3(0, 0, 5));
			f.AddComponent<MeshRenderer>();
			SetField(game, n, Fill(f.AddComponent<FlechePuzzle>()));
		}
		game.m_Tlbx = Toolbox(s, "ToolBox");
		game.m_Tlbx2 = Toolbox(s, "ToolBox2");

		GameObject creatorGo = s.Obj("PuzzleCreator", Vector3.zero);
		PuzzleCreator creator = creatorGo.AddComponent<PuzzleCreator>();
		creator.m_PuzzlePiece = PiecePrefab<PuzzlePieceColor>("Test/PuzzlePieceColor").GetComponent<PuzzlePieceColor>();
		creator.m_PuzzlePieceArea = PiecePrefab<PuzzlePieceArea>("Test/PuzzlePieceArea").GetComponent<PuzzlePieceArea>();
		creator.m_ScPuzzleConf = game;
		SetField(game, "m_PzlCreator", creator);

		GameObject bonusGo = s.Obj("BonusMgr", Vector3.zero);
		BonusMgr bm = bonusGo.AddComponent<BonusMgr>();
		bm.m_PzlBonusPrefab = pb;
		SetField(game, "m_BonusMgr", bm);
		// The tracing area stays hidden until a trace is asked for.
		GameObject drawGo = new GameObject("KoLetterAreaDraw");
		drawGo.SetActive(false);
		drawGo.transform.position = new Vector3(0, 0, 10);
		drawGo.AddComponent<BoxCollider>();
		KoLetterAreaDraw draw = Fill(drawGo.AddComponent<KoLetterAreaDraw>());
		// After Fill these fields hold Part children, so the Animator and TimedAutodestroy go on
		// those children.
		GetField<GameObject>(draw, "m_HandTuto").AddComponent<Animator>();
		GetField<GameObject>(draw, "GOExplosion").AddComponent<TimedAutodestroy>();
		SetField(game, "m_DrawLetter", draw);
		GameObject writeGo = s.Obj("WriteLetterMgr", Vector3.zero);
		WriteLetterMgr wl = writeGo.AddComponent<WriteLetterMgr>();
		SetField(wl, "m_KLAD", draw);
		SetField(wl, "m_BonusMgr", bm);
		Fill(wl);
		SetField(game, "m_WtLMgr", wl);
		AnimNoomWin noom = s.Obj("AnimNoomWin", Vector3.zero).AddComponent<AnimNoomWin>();
		foreach (string n in new[] { "m_NumLeft", "m_NumRight" })
		{
			GUIAnchor a = s.Obj(n, Vector3.zero).AddComponent<GUIAnchor>();
			a.m_Cam = s.Cam;
			SetField(noom, n, a);
		}
		s.Obj("World", Vector3.zero);
		GameObject floor = s.Obj("Cube_Down", new Vector3(0, -1, 0));
		floor.AddComponent<BoxCollider>().size = new Vector3(60, 1, 4);
		Prefab("Prefab/FX/SmokeBlock");
		// pow runs 1, 10, 100, 1000 with values 1 to 10: forty prefabs, e.g. pow 10 and value 3
		// gives "Prefab/Block/10/Block3".
		for (int pow = 1; pow <= 1000; pow *= 10)
			for (int v = 1; v <= 10; v++) BlockPrefab(pow, v);

		// Runs last so the list, curtain and every tile receive the fully wired game.
		SetField(s.List, "m_Scp", game);
		s.Tirette.m_ScPzl = game;
		foreach (BT_LaunchPuzzle t in s.Tiles) SetField(t, "m_ScPzl", game);
	}

	// A number block of that value, as the block prefabs hold it.
	static void BlockPrefab(int pow, int value)
	{
		GameObject root = EngineHost.CreatePrefab("Prefab/Block/" + pow + "/Block" + value);
		GameObject p = Child(root, "Item");
		Child(p, "Shadow").AddComponent<MeshRenderer>();
		p.AddComponent<MeshRenderer>();
		// The collider is value units tall: a block of 5 is 1 by 5 by 1.
		p.AddComponent<BoxCollider>().size = new Vector3(1, value, 1);
		p.AddComponent<Rigidbody>();
		p.AddComponent<BT_TetriBlock_Item>().m_Value = value;
	}

	static ToolBox Toolbox(PuzzleScene s, string name)
	{
		// Both toolboxes sit at x 10.
		GameObject go = s.Obj(name, new Vector3(10, 0, 0));
		ToolBox tb = go.AddComponent<ToolBox>();
		SetField(tb, "m_ToolBoxName", name);
		Fill(tb);
		// Fill made m_Bouchons a Part child; four children Bouchon_0 to Bouchon_3 go under it.
		GameObject bouchons = GetField<GameObject>(tb, "m_Bouchons");
		for (int i = 0; i < 4; i++) Child(bouchons, "Bouchon_" + i);
		foreach (string n in new[] { "m_RodFaceUSpecific", "m_BallFaceUSpecific" })
		{
			GameObject tool = GetField<GameObject>(tb, n);
			BT_ToolBox_Specific spec = Fill(tool.AddComponent<BT_ToolBox_Specific>());
			// After Fill, the specific's m_TlbInfo gets its m_Warp pointed back at the specific.
			SetField(GetField<ToolBoxBlocInfo>(spec, "m_TlbInfo"), "m_Warp", spec);
		}
		return tb;
	}
}
