using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static LessonScene;
using static TestKit;

// The dragon pre-school, as its scene holds it, fed number rods with the mouse.
public class PreSchoolTests
{
	ScPreSchool m_School;
	Dragon m_Dragon;
	Animator m_Anim;
	Camera m_Cam;
	List<string> m_Logged;

	// The prefabs the dragon's requests and rewards use.
	static void Prefabs()
	{
		SoundPrefab();
		GameObject request = EngineHost.CreatePrefab("Prefab/DragonRequest");
		GameObject content = Part(request, "Content", Vector3.zero);
		SetField(request.AddComponent<DragonRequest>(), "m_Content", content);

		foreach (string name in new[] { "Rod", "RodSquare", "Osmose" })
		{
			GameObject rod = EngineHost.CreatePrefab("Prefab/" + name);
			RodSprite sprite = RodPicture(rod);
			SetField(sprite, "m_LPowSprite", new List<Sprite> { Sprite.Create(null, new Rect(), Vector2.zero), Sprite.Create(null, new Rect(), Vector2.zero), Sprite.Create(null, new Rect(), Vector2.zero) });
		}

		EngineHost.CreatePrefab("Prefab/Write").AddComponent<TextMesh>();

		GameObject anim = EngineHost.CreatePrefab("Prefab/AnimNum");
		anim.AddComponent<Animation>();
		AnimDisplayValue value = anim.AddComponent<AnimDisplayValue>();
		SetField(value, "m_Text", Part(anim, "Text", Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>());
		value.m_DisplayTime = 1f;

		for (int n = 1; n <= 10; n++)
		{
			GameObject root = EngineHost.CreatePrefab("Prefab/Block/1/Block" + n);
			GameObject body = Part(root, "Body", Vector3.zero, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody));
			body.GetComponent<Rigidbody>().useGravity = false;
			Part(body, "Shadow", Vector3.zero, typeof(MeshRenderer));
			SetField(body.AddComponent<BT_TetriBlock_Item>(), "m_Value", n);
		}

		EngineHost.CreatePrefab("Prefab/FX/SmokeGround").AddComponent<ParticleSystem>();
		GameObject suck = EngineHost.CreatePrefab("Prefab/TuyauV2/AspirationFxGros");
		suck.AddComponent<ParticleSystem>();
		suck.AddComponent<MeshRenderer>();

		GameObject unlock = EngineHost.CreatePrefab("Prefab/AnimUnlock");
		Part(unlock, "Cube", Vector3.zero, typeof(MeshRenderer));
		unlock.AddComponent<Props>();
		unlock.AddComponent<AnimUnlock>();

		// The shelf's first accessory, drawn by a sprite.
		GameObject helmet = EngineHost.CreatePrefab("AccessoiresNooms/CaskChevalier");
		Part(helmet, "Sprite", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite =
			Sprite.Create(new Texture2D(8, 4, TextureFormat.RGBA32, false), new Rect(0, 0, 8, 4), Vector2.zero);

		GameObject box = EngineHost.CreatePrefab("Prefab/Cadeau");
		box.AddComponent<BoxCollider>();
		SetField(box.AddComponent<BoxCadeau>(), "m_BoxExplosionFxPrefab", EngineHost.CreatePrefab("Prefab/CadeauFx"));
	}

	// The pre-school scene: camera, world, the school's services, the dragon with its mouth spots.
	void BuildScene()
	{
		TestRun.Boot();
		m_Logged = WatchExceptions();
		ScPreSchool.m_DebugZoom = 0;
		Prefabs();
		m_Cam = MainCamera(new Vector3(0f, 10f, -10f), 16f);
		GameObject world = Live("World", null, Vector3.zero);
		Live("Cube_Down", null, new Vector3(0f, -3f, 0f), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(40f, 1f, 4f);
		// The toolbox's destructor removes the rods that fall under the floor (in the stand-in,
		// which has no collision solver, dropped rods fall through it).
		Live("Destructor", null, new Vector3(-15f, -10f, 0f), typeof(BoxCollider), typeof(BT_ToolBox_Destructor));
		Live("Services", null, Vector3.zero, typeof(PreSchoolDirectoryServices), typeof(NumSceneDirectoryServices));

		GameObject dragonGo = Obj("Dragon", world.transform, new Vector3(6f, 0f, 0f), typeof(Animator), typeof(BoxCollider), typeof(TouchableRetention));
		m_Dragon = dragonGo.AddComponent<Dragon>();
		m_Anim = dragonGo.GetComponent<Animator>();
		SetField(m_Dragon, "m_TchRt", dragonGo.GetComponent<TouchableRetention>());
		SetField(m_Dragon, "m_World", world);
		SetField(m_Dragon, "m_DebugInfo", Live("DebugInfo", dragonGo.transform, Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>());
		GameObject shaker = Obj("Shaker", dragonGo.transform, Vector3.zero, typeof(Animator));
		SetField(shaker.AddComponent<Shaker>(), "m_Animator", shaker.GetComponent<Animator>());
		shaker.SetActive(true);
		SetField(m_Dragon, "m_Shaker", shaker.GetComponent<Shaker>());
		SetField(m_Dragon, "m_Cam", m_Cam.gameObject);
		SetField(m_Dragon, "m_BubbleSpot", Live("BubbleSpot", dragonGo.transform, new Vector3(6f, 6f, 0f)));
		SetField(m_Dragon, "m_Tchbl", dragonGo.AddComponent<Touchable>());
		SetField(m_Dragon, "m_Animator", m_Anim);
		SetField(m_Dragon, "m_PrefabAnimNum", Resources.Load<GameObject>("Prefab/AnimNum").GetComponent<AnimDisplayValue>());
		GameObject letter = Live("LetterArea", null, new Vector3(0f, 3f, 1f), typeof(BoxCollider));
		SetField(m_Dragon, "m_LetterDrawArea", letter.AddComponent<KoLetterAreaDraw>());
		GameObject mouth = Live("Mouth", dragonGo.transform, new Vector3(4f, 2f, 0f), typeof(BoxCollider), typeof(Rigidbody));
		mouth.GetComponent<BoxCollider>().isTrigger = true;
		mouth.GetComponent<Rigidbody>().isKinematic = true;
		DragonMouth dgMouth = mouth.AddComponent<DragonMouth>();
		SetField(dgMouth, "m_Dragon", m_Dragon);
		SetField(m_Dragon, "m_MouthCollider", mouth.GetComponent<BoxCollider>());
		SetField(m_Dragon, "m_DGMouth", dgMouth);
		List<GameObject> spots = new List<GameObject>();
		for (int i = 0; i < 10; i++) spots.Add(Live("Spot" + i, dragonGo.transform, new Vector3(4f, 2f, 0f)));
		SetField(m_Dragon, "m_LMouthSpot", spots);
		SetField(m_Dragon, "m_HungryTime", 2f);
		SetField(m_Dragon, "m_DodoTimer", 60f);

		GameObject map = Obj("MainMap", null, Vector3.zero);
		BT_MapMain mainMap = map.AddComponent<BT_MapMain>();
		GameObject mapBack = Live("Back", map.transform, Vector3.zero, typeof(SpriteRenderer));
		mapBack.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(4, 4, TextureFormat.RGBA32, false), new Rect(0, 0, 4, 4), Vector2.zero);
		SetField(mainMap, "m_BackGround", mapBack);
		SetField(mainMap, "m_BlackBackGround", Live("Black", map.transform, Vector3.zero));
		SetField(mainMap, "m_ButtonRoot", Live("Buttons", map.transform, Vector3.zero));
		map.SetActive(true);
		m_Dragon.m_MainMap = mainMap;

		GameObject itemPrefab = EngineHost.CreatePrefab("Prefab/ProgressionItem");
		itemPrefab.AddComponent<BT_Inventory_Item>().m_ItemRender = Part(itemPrefab, "Render", Vector3.zero, typeof(MeshRenderer));
		GameObject shelf = Obj("Progression", null, new Vector3(0f, -20f, 0f));
		shelf.AddComponent<ProgressionDisplayer>().m_Item_Prefab = itemPrefab;
		shelf.SetActive(true);

		Live("BT_Progression", null, new Vector3(-8f, 20f, 0f));
		Live("Min", null, new Vector3(-10f, 0f, 0f));
		Live("Max", null, new Vector3(10f, 0f, 0f));
		Live("ArrowRight", null, new Vector3(14f, 10f, 0f), typeof(MeshRenderer), typeof(BoxCollider), typeof(BT_ArrowCamera));

		GameObject school = Obj("ScPreSchool", null, Vector3.zero);
		m_School = school.AddComponent<ScPreSchool>();
		SetField(m_School, "m_DragonGO", dragonGo);
		SetField(m_School, "m_Dragon", m_Dragon);
		SetField(m_School, "m_Camera", m_Cam);
		dragonGo.SetActive(true);
		school.SetActive(true);
		EngineHost.RunFrames(2);
	}

	// A number rod placed in the world, from the rods' prefab.
	static BT_TetriBlock_Item Rod(int value, Vector3 pos)
	{
		GameObject root = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Block/1/Block" + value), pos, Quaternion.identity);
		root.transform.parent = GameObject.Find("World").transform;
		return root.GetComponentInChildren<BT_TetriBlock_Item>();
	}

	// Holds the rod with the mouse, carries it into the dragon's mouth and lets it go there.
	void Feed(BT_TetriBlock_Item rod, bool release = true)
	{
		MouseDown(rod.transform.position);
		MouseMove(rod.transform.position + new Vector3(1f, 1f, 0f), 2);
		MouseMove(Mouth, 15);
		if (release) { MouseUp(); EngineHost.RunFrames(2); }
	}

	Vector3 Mouth { get { return GetField<BoxCollider>(m_Dragon, "m_MouthCollider").bounds.center; } }

	ConfigRequestDisplayer Request { get { return m_Dragon.RequestDsiplayer; } }

	[Fact]
	public void DragonPreSchoolEatsTheRequestedRodAndGivesARewardBox()
	{
		BuildScene();
		// The tutor's first request: one rod of 1, shown as a full rod, the mouth open to size 2.
		Assert.NotNull(Request);
		Assert.Equal(new[] { 1 }, Request.GetLConf().ConvertAll(c => ((NumConfig)c).FullValue).ToArray());
		RodSprite shown = Assert.Single(GetField<GameObject>(Request, "m_Content").GetComponentsInChildren<RodSprite>());
		Assert.Equal(1, shown.Value);
		Assert.Same(GetField<List<Sprite>>(shown, "m_LRodSprite2")[0], GetField<SpriteRenderer>(shown, "m_RodSpriteRenderer").sprite);
		Assert.Equal(2, GetField<int>(m_Dragon, "m_MouthSize"));
		Assert.True(m_Anim.GetBool("Nourrir"));
		Assert.Equal(0, m_Dragon.GetCurrentTutorStep());

		// A rod of 2 held in the mouth: the dragon pulls a face, and let go it is not eaten.
		BT_TetriBlock_Item two = Rod(2, new Vector3(-3f, 0f, 0f));
		EngineHost.RunFrames(2);
		Feed(two, false);
		Assert.False(m_Anim.GetBool("envie"));
		Assert.False(GetField<bool>(m_Dragon, "m_EatEnable"));
		MouseUp();
		EngineHost.RunFrames(2);
		Assert.True(two != null);
		Assert.False(Request.IsComplete());
		two.transform.parent.position = new Vector3(-6f, 0f, 0f);
		EngineHost.RunFrames(3);

		// The rod of 1 widens the mouth, and let go it is eaten: the request is complete.
		BT_TetriBlock_Item one = Rod(1, new Vector3(-3f, 0f, 0f));
		EngineHost.RunFrames(2);
		Feed(one, false);
		Assert.True(GetField<bool>(m_Dragon, "m_EatEnable"));
		MouseUp();
		EngineHost.RunFrames(2);
		Assert.True(one == null, string.Join("\n", m_Logged));
		Assert.True(m_Anim.GetBool("Avaler"));
		Assert.True(Request == null);

		// The swallow clip's event shows the number eaten; when it is over, the tutor counts the
		// answer and, once the dragon is hungry again, asks anew.
		m_Dragon.gameObject.SendMessage("PlayRequestNumbAnim");
		EngineHost.Frame();
		AnimDisplayValue shownValue = UnityEngine.Object.FindObjectOfType<AnimDisplayValue>();
		Assert.Equal("1", GetField<TextMesh>(shownValue, "m_Text").text);
		m_Anim.SetState("BounceBide");
		Assert.True(RunUntil(() => shownValue == null, 200));

		// The step starts again with the rod of 1 it gives; the player catches it as it drops.
		BT_TetriBlock_Item given = Assert.Single(UnityEngine.Object.FindObjectsOfType<BT_TetriBlock_Item>());
		Assert.Equal(1, given.m_Value);
		MouseDown(given.transform.position);
		MouseMove(given.transform.position + new Vector3(1f, -1f, 0f), 2);

		// The next request waits the hungry time, and the belly bounce to be over.
		EngineHost.RunSeconds(2.5f);
		Assert.True(Request == null);
		m_Anim.SetState("Idle");
		EngineHost.RunFrames(2);
		Assert.NotNull(Request);
		Assert.Equal(0, m_Dragon.GetCurrentTutorStep());
		// Staying in Idle, the request bubble pops up to full size once.
		EngineHost.RunSeconds(1f);
		Assert.Equal(Vector3.one, Request.transform.localScale);

		// Fed again, the dragon has had two rounds: a gift box drops with the reward.
		MouseMove(Mouth, 15);
		MouseUp();
		EngineHost.RunFrames(2);
		Assert.True(given == null);
		m_Dragon.gameObject.SendMessage("PlayRequestNumbAnim");
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<AnimDisplayValue>() == null, 200));
		BoxCadeau box = UnityEngine.Object.FindObjectOfType<BoxCadeau>();
		Assert.NotNull(box);
		Assert.Equal(1, m_Dragon.GetCurrentTutorStep());
		Assert.True(ProgressionDisplayer.m_LSlot[0].m_IsLocked);

		// Opening it unlocks the first accessory of the shelf.
		EngineHost.Frame();
		Click(box.transform.position);
		Assert.True(box == null);
		Assert.False(ProgressionDisplayer.m_LSlot[0].m_IsLocked);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<AnimUnlock>());
		NoExceptions(m_Logged);
	}

	[Fact]
	public void PreSchoolRestoresItsSavedStateAndTheRulesOfRequests()
	{
		BuildScene();
		PreSchoolDirectoryServices services = UnityEngine.Object.FindObjectOfType<PreSchoolDirectoryServices>();

		// A saved state, zoomed out once, on the second of four screens, at the tutor's third step.
		services.m_Factory.FindOrInstantiate(new PreSchoolConfig { Zoom = 1, NbrLeftScreen = 1, NbrRightScreen = 2, CurrentScreen = 1, CurrentStep = 2 });
		Assert.Equal(32f, m_Cam.orthographicSize);
		Assert.Equal(26f, m_Cam.transform.position.y);
		Assert.Equal(BT_ArrowCamera.ComputeCamPos(1), m_Cam.transform.position.x);
		Assert.Equal(12f, m_Dragon.transform.position.x);
		Assert.Equal(-10f - 1 * 32f * 2f * Screen.width / Screen.height, GameObject.Find("Min").transform.localPosition.x, 3);
		Assert.Equal(2, m_Dragon.GetCurrentTutorStep());
		// The step's rods (3 and 4) are given and the dragon asks for the first.
		EngineHost.Frame();
		List<int> given = new List<int>();
		foreach (BT_TetriBlock_Item rod in UnityEngine.Object.FindObjectsOfType<BT_TetriBlock_Item>()) given.Add(rod.m_Value);
		given.Sort();
		Assert.Equal(new List<int> { 3, 4 }, given);
		Assert.Equal(3, ((NumConfig)Assert.Single(Request.GetLConf())).FullValue);
		PreSchoolConfig saved = (PreSchoolConfig)m_School.GetConfig();
		Assert.Equal(new[] { 1, 1, 2, 1 }, new[] { saved.Zoom, saved.NbrLeftScreen, saved.NbrRightScreen, saved.CurrentScreen });

		// Later steps ask in other displays: a written number, a rod head with its ten power.
		services.m_Factory.FindOrInstantiate(new PreSchoolConfig { CurrentStep = 19 });
		EngineHost.Frame();
		int asked = ((NumConfig)Assert.Single(Request.GetLConf())).FullValue;
		Assert.Equal(asked.ToString(), GetField<GameObject>(Request, "m_Content").GetComponentInChildren<TextMesh>().text);
		Assert.Equal(3, GetField<int>(m_Dragon, "m_MouthSize"));
		services.m_Factory.FindOrInstantiate(new PreSchoolConfig { CurrentStep = 20 });
		EngineHost.Frame();
		Assert.Equal(10, ((NumConfig)Assert.Single(Request.GetLConf())).FullValue);
		RodSprite head = GetField<GameObject>(Request, "m_Content").GetComponentInChildren<RodSprite>();
		Assert.Equal(new[] { 1, 1 }, new[] { head.Value, head.TenPow });
		Assert.Equal("RodSquare(Clone)", head.name);

		// Back at zoom 0 the scene's own layout returns.
		services.m_Factory.FindOrInstantiate(new PreSchoolConfig());
		Assert.Equal(16f, m_Cam.orthographicSize);
		Assert.Equal(new Vector3(6f, 0f, 0f), m_Dragon.transform.position);

		// Requests match on the full value, in any order; a number not asked for is refused.
		ConfigRequester request = new ConfigRequester(new DragonCfMatcher(),
			new NumConfig().SetAttributes("Value", 3, "FullValue", 3), new NumConfig().SetAttributes("Value", 5, "FullValue", 50));
		Assert.False(request.Add(new NumConfig().SetAttributes("Value", 5, "FullValue", 5)));
		Assert.True(request.Add(new NumConfig().SetAttributes("Value", 5, "FullValue", 50)));
		Assert.False(request.RequestComplete());
		Assert.Equal(new List<bool> { false, true }, request.GetResult());
		Assert.True(request.Add(new NumConfig().SetAttributes("Value", 3, "FullValue", 3)));
		Assert.True(request.RequestComplete());

		// The reward book gives what a number earns: 1, 2 and 5 have rewards, 3 has none.
		foreach (int v in new[] { 1, 2, 5 })
			Assert.NotEmpty(services.m_RwdBk.GetReward(new List<IConfig> { new NumConfig().SetAttributes("FullValue", v) }).LRewards);
		Assert.Null(services.m_RwdBk.GetReward(new List<IConfig> { new NumConfig().SetAttributes("FullValue", 3) }));

		// The shelf's state is saved and restored through its config.
		Assert.Equal(40, ProgressionDisplayer.m_LSlot.Count);
		Assert.True(ProgressionDisplayer.Instance.Unlock(0));
		Assert.False(ProgressionDisplayer.Instance.Unlock(0));
		ProgressionDisplayerConfig shelf = (ProgressionDisplayerConfig)ProgressionDisplayer.Instance.GetConfig();
		Assert.False(shelf.LState[0].m_IsLocked);
		Assert.True(shelf.LState[1].m_IsLocked);
		List<ProgressionSlot> state = new List<ProgressionSlot> { new ProgressionSlot("AccessoiresNooms/CaskChevalier", false), new ProgressionSlot("AccessoiresNooms/Epee", true) };
		services.m_Factory.FindOrInstantiate(new ProgressionDisplayerConfig { LState = state });
		Assert.Same(state, ((ProgressionDisplayerConfig)ProgressionDisplayer.Instance.GetConfig()).LState);
		Assert.Equal(2, ProgressionDisplayer.Instance.m_LBTProgression.Count);
		// The shelf shows only the restored items, the old ones are gone.
		EngineHost.Frame();
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<BT_Inventory_Item>().Length);
		NoExceptions(m_Logged);
	}
}
