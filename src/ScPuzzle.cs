/*
 * Runs one puzzle scene. On start it picks a level name from settings handed in by another scene,
 * from the slot's last played level, or from the current category's first puzzle. It builds the
 * puzzle from a prefab and its JSON config, or else from a pattern texture, restores any saved
 * progress, and lays out the camera, arrows, walls and shadow around it. Update watches for the
 * puzzle finishing and queues the win sequence once on m_ActMgr: zoom, burst effect, coin rewards
 * and status updates. Progress is saved as JSON under the player's path and deleted once the
 * puzzle is complete. Static fields carry the level name, textures and settings into the scene and
 * are cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using VALROVIA.Persistence;

public class ScPuzzle : MonoBehaviour, IConfigurable
{
	/// <summary>
	/// Static handle to the running scene, assigned at the start of Start.
	/// </summary>
	public static ScPuzzle Inst;
	[SerializeField]
	BonusMgr m_BonusMgr;
	[SerializeField]
	WriteLetterMgr m_WtLMgr;
	[SerializeField]
	KoLetterAreaDraw m_DrawLetter;
	[SerializeField]
	GameObject m_WallLeft;
	[SerializeField]
	GameObject m_WallRight;

	[SerializeField]
	FlechePuzzle m_FlecheUP;
	[SerializeField]
	FlechePuzzle m_FlecheDOWN;
	[SerializeField]
	FlechePuzzle m_FlecheLEFT;
	[SerializeField]
	FlechePuzzle m_FlecheRIGHT;

	[SerializeField]
	PuzzleCreator m_PzlCreator;

	[SerializeField]
	MenuP m_MenuPzl;

	[SerializeField]
	GUIAnchor m_NumLeft;
	[SerializeField]
	GUIAnchor m_NumRight;

	#region PuzzleCount
	/// <summary>
	/// GetConfig copies these counters into a config, but Configure reads its fractions from the
	/// config it is given, not from these properties.
	/// </summary>
	public float WrittenNbr { get; set; }
	public float ColoredNbr { get; set; }
	public float FaceNbr { get; set; }
	public float PtValueNbr { get; set; }
	public float FishNbr { get; set; }

	#endregion

	/// <summary>
	/// Finds every BT_Generic_Item in the scene and calls DestroyAllChain on each. It runs before a
	/// level loads and when a level is won, so no loose items carry over.
	/// </summary>
	public void DestroyAllNums()
	{
		BT_Generic_Item[] array = FindObjectsOfType<BT_Generic_Item>();
		foreach (BT_Generic_Item item in array)
			item.DestroyAllChain();
	}

	//PATRON AS A PUZZLE!
	public static string PuzzleName = string.Empty;
	/// <summary>
	/// Pattern texture used when no prefab exists for the level name or editor mode is on.
	/// LoadPuzzle builds the puzzle from it only when it is not null.
	/// </summary>
	public static Texture2D m_PuzzleToCompute;
	public static Texture2D m_PuzzleReal;

	[SerializeField]
	Shadow m_ShadowPzl;
	[SerializeField]
	GameObject m_ParticleBonus;

	/// <summary>
	/// Settings handed in before the scene starts. When set, Start skips the slot lookup.
	/// InitFromPuzzleTexture consumes it and sets it back to null, so it applies to one build only.
	/// </summary>
	public static ScPuzzleConfig m_PuzzleConf;
	/// <summary>
	/// When true, LoadPuzzle skips the prefab lookup and builds straight from m_PuzzleToCompute.
	/// </summary>
	public static bool m_EditorMode = false;
	public Camera m_Cam;
	public Puzzle m_Pzl;

	public ToolBox m_Tlbx;
	public ToolBox m_Tlbx2;

	private bool m_AutoFit = false;

	/// <summary>
	/// Queue of timed actions that drives the win sequence; it is started in Start and advanced at
	/// the end of every Update.
	/// </summary>
	private ActionMgr m_ActMgr = new ActionMgr();

	public GameObject m_Wineffect;
	/// <summary>
	/// Keeps the win block in Update to a single run per finished puzzle; LoadPuzzle resets it for
	/// the next level.
	/// </summary>
	private bool m_WinEffectStarted = false;

	public bool m_CamFit = false;

	DataPersistence m_DataSerializor;

	[SerializeField]
	BT_ListPuzzle m_BTLP;

	SlotMgr m_SlotMgr;

	/// <summary>
	/// An empty saved name falls back to the current category's first puzzle. Both textures are
	/// then looked up by that name.
	/// </summary>
	void LoadLastPuzzlePlayed ()
	{
		PuzzleName = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_LastPuzzlePlayed ();
		if (PuzzleName == string.Empty)
		{
			PuzzleName = m_BTLP.GetCurrentCatFirstPuzzle();
		}
		m_PuzzleToCompute = m_BTLP.GetPtoTex(PuzzleName);
		m_PuzzleReal = m_BTLP.GetPtoTexReal(PuzzleName);
	}

	[SerializeField]
	GameObject m_CoinPrefab;
	public CoinManager m_CoinManager;
	/// <summary>
	/// Time after which Update may switch the menu tirette to Down. Zero means disarmed. A win sets
	/// it to one second after the win.
	/// </summary>
	public float canShowLevelListAt=0f;

	void Start()
	{
		MenuMarketMgr.m_NeedAgeGate = true;

		// Assigned before anything else, so code run from LoadPuzzle can already reach the scene
		// through Inst.
		Inst = this;
		// The settings editor hands over its picture and settings; otherwise the slot's last level.
		if (m_PuzzleConf == null)
			LoadLastPuzzlePlayed();
		// These two must be fetched before LoadPuzzle, which saves and restores progress through
		// them.
		m_DataSerializor = GameMgr.m_Instance.m_DataStorer;
		m_SlotMgr = GameMgr.m_Instance.m_SlotMgr;


		m_ActMgr.Start();
		

		// A puzzle placed in the scene only supplies the level name; it is destroyed so LoadPuzzle
		// builds the level itself.
		if (m_Pzl != null)
		{
			PuzzleName = m_Pzl.gameObject.name;
			Destroy(m_Pzl.gameObject);
		}

		// Tool boxes stay hidden until LoadPuzzle has actually built a puzzle and reactivates
		// them.
		ActiveToolBox(false);
		LoadPuzzle();

		KoLetterDraw ltr = new KoLetterDraw();
		ltr.m_Name = "5";
		ltr.LoadLPnt();
		m_DrawLetter.SetLetter(ltr, int.MaxValue);
		m_DrawLetter.StartTutor();

		// LoadPuzzle above already created a manager through its own null check, and this line
		// replaces it.
		m_CoinManager = new CoinManager(m_CoinPrefab, m_MenuPzl);


		GameMgr.m_Instance.m_AppInfoMgr.OpenTheScenePuzzle();
		
	}

	/// <summary>
	/// Camera half-height cap passed to FitToPuzzle: 50 when camera fit is on, 8.5 otherwise.
	/// </summary>
	float m_MaxCamSize = 50;

	#region Methodes tutoriels
	/// <summary>
	/// Shows the slice tutorial only if at least 300 seconds have passed since the last slice, the
	/// slot's Slice knowledge is 100 or less, and no TutoSlice exists yet. It uses the first
	/// specific tool box whose forced value is not 1, blocks puzzle input, and hands the spawned
	/// rod to the tutorial with value minus one. It returns after one tutorial.
	/// </summary>
	public void LoadTutoSlice ()
	{
		float timeLastSlice = SliceManager.m_LastTimeSlice;
		float m_time = Time.time;
		int sliceValue = ((KnowledgeValueI)GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge ("Slice")).m_Value;

		if ((m_time - timeLastSlice) < 300 || sliceValue > 100)
			return;

		TutoSlice[]	lTutoSlice = FindObjectsOfType<TutoSlice>();
		if (lTutoSlice.Length > 0)
			return;

		BT_ToolBox_Specific[] lTlbx = FindObjectsOfType<BT_ToolBox_Specific>();
		for (int i = 0; i < lTlbx.Length; ++i)
		{
			int value = lTlbx[i].m_ForcedValue;
			if (value==1)
				continue;
			
			m_Pzl.PiecesInputResponsive(false);
			GameObject prefab = (GameObject)Resources.Load("Prefab/TutoSlice");
			GameObject obj = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
			BT_TetriBlock_Item num = lTlbx[i].Create(value) as BT_TetriBlock_Item;
			// Places the rod two half-heights above the camera centre. For example, with size 8
			// and camera y 8 it spawns at y 24, well above the top edge at 16.
			num.transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y + 2 * Camera.main.orthographicSize);
			num.InitRules();
			obj.GetComponentInChildren<TutoSlice>().SetNum (num, value-1);
			return;
		}

	}
	#endregion

	#region GestionPuzzle
	/// <summary>
	/// Saves the slot even when no puzzle is given. Per puzzle, the key is the player path plus
	/// "Puzzle/" plus the puzzle name. A complete puzzle has its key deleted, so the next load
	/// starts fresh; otherwise the puzzle's config is stored as JSON.
	/// </summary>
	void SavePuzzleProgression(Puzzle _pzl, bool _refreshMenu = true)
	{
		GameMgr.m_Instance.m_SlotMgr.SaveDataCurrentSlot();

		if (_pzl != null)
		{
			string path = m_SlotMgr.GetCurrentPlayerPath () + "Puzzle/" + _pzl.name;
			if (_pzl.IsComplete ())
			{
				if (m_DataSerializor.HasKey (path))
					m_DataSerializor.DeleteKey (path);
			} else
			{
				JsonSerializor js = new JsonSerializor();
				m_DataSerializor.SetString (path, js.Serialize (_pzl.GetConfig()));
			}

			if (_refreshMenu)
			{
				m_BTLP.ComputeStatus (_pzl);
				m_BTLP.RefreshCurrentCat ();
			}
		}
	}

	/// <summary>
	/// Saves without refreshing the menu and clears the hand-over statics, so the next scene load
	/// falls back to the slot's last played puzzle.
	/// </summary>
	void OnDestroy()
	{
		SavePuzzleProgression(m_Pzl, false);

		PuzzleName = string.Empty;
		m_PuzzleToCompute = null;
		m_PuzzleConf = null;
	 }
	#endregion

	/// <summary>
	/// Can be called again to switch levels. It first clears coins, loose items and the win
	/// animation, then saves and destroys the current puzzle before building the next one.
	/// </summary>
	public void LoadPuzzle()
	{

		if (m_CoinManager == null)
		{
			m_CoinManager = new CoinManager (m_CoinPrefab, m_MenuPzl);
		}
		m_CoinManager.DestroyAllCoins ();
		DestroyAllNums();
			canShowLevelListAt = 0f;

		if (AnimNoomWin.Instance)
			AnimNoomWin.Instance.CleatAnim();

		if (m_Pzl != null)
		{
			SavePuzzleProgression(m_Pzl);
			Destroy(m_Pzl.gameObject);
		}


		//Io avant la puzzle config de mes grands morts, le patron sur lequel on jouait était
		//stocké dans la scène sous forme de puzzle
		//Donc on créait la scene/charge la scene pour utiliser le patron comme puzzle!		
		bool inited = false;
		// Tries the prefab path first. The texture path runs only if no prefab matched the
		// config's puzzle name.
		if (!m_EditorMode)
		{
			inited = InitFromPuzzleName(PuzzleName);
		}
		if (!inited && m_PuzzleToCompute != null)
		{
			InitFromPuzzleTexture(m_PuzzleToCompute);
		}

		//Init
		if (m_Pzl != null)
		{

			// Records this level in the slot before analytics, so a restart returns to it.
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetLastPuzzlePlayed (PuzzleName);
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetPuzzleMenu_CurrentCategory (m_BTLP.GetCatIndex (PuzzleName));
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_StartPuzzle ();
			GameMgr.m_Instance.m_AnalyticsMgr.EnterALevel("Puzzle", BT_ListPuzzle.GetCurrentCategorieName(), m_Pzl.name);
			int index_Select_Level = BT_ListPuzzle.Inst.GetIndex(PuzzleName);
			int index_Select_Categorie = BT_ListPuzzle.Inst.m_CurrentCategorie;
			int maxMoneyEver = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetMaxMoneyEver();
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetMaxMoneyAtStartLevel("MaxMoneyAtFirstLevel_Puzzle", index_Select_Categorie,
			                                                                 index_Select_Level, maxMoneyEver);

			m_Wineffect.SetActive(false);
			m_WinEffectStarted = false;
			ActiveToolBox(true);
			
			m_CamFit = true;//AutoFit on!
			// Because m_CamFit is set true on the line above, this always yields 50, overriding
			// the value Configure derived from the config.
			m_MaxCamSize = m_CamFit ? 50 : 8.5f;
			// Layout runs before saved progress is applied, so positions are computed from the
			// freshly built puzzle.
			Setup();

			// Same key that SavePuzzleProgression writes. Its presence means an unfinished game
			// whose config is reapplied here.
			string path = m_SlotMgr.GetCurrentPlayerPath () + "Puzzle/" + m_Pzl.name;
			if (m_DataSerializor.HasKey (path))
			{
				JsonSerializor js = new JsonSerializor();
				PuzzleConfig conf = js.Deserialize<PuzzleConfig>(m_DataSerializor.GetString (path, string.Empty));
				
				m_Pzl.Configure(conf);
			}

			m_BonusMgr.SetPuzzle(m_Pzl);
			m_WtLMgr.SetPuzzle(m_Pzl);
			// The shadow spans 80% of the puzzle width and sits at the camera's x, at y 1 and
			// depth 40.
			m_ShadowPzl.SetWidth(m_Pzl.ComputeBoundPuzzle().size.x * 0.8f);
			Vector3 pos = m_Cam.transform.position;
			pos.z = 40;
			pos.y = 1f;
			m_ShadowPzl.transform.position = pos;
			m_ShadowPzl.SetHauteurBase(1.2f);
			m_ShadowPzl.SetAlpha(0.8f);
		}
		
	}

	public void ActiveToolBox (bool _value)
	{
		m_Tlbx.gameObject.SetActive(_value);
		m_Tlbx2.gameObject.SetActive(_value);
	}

	/// <summary>
	/// Uses the handed-over settings, or otherwise the stored config for the name. It overwrites
	/// the name, tool box anchors and start position, and builds per area when the config asks for
	/// it or a real texture exists, otherwise from the pattern.
	/// </summary>
	private void InitFromPuzzleTexture (Texture2D _tex)
	{
		ScPuzzleConfig prp = m_PuzzleConf ?? GameMgr.m_Instance.m_PDtMgr.GetPuzzleConfig (PuzzleName);
		prp.PuzzleName = PuzzleName;
		prp.Tlbx.GUIAnchor = new Vector3 (0.92f, 1, 10);
		prp.Tlbx2.GUIAnchor = new Vector3 (0.78f, 1, 10);
		prp.PuzzlePos = new Vector3(-10, 1, 0);

		m_PzlCreator.m_Patron = m_PuzzleToCompute;	
		m_PzlCreator.m_PatronReal = m_PuzzleReal;
		MaxSlotSize = prp.MaxSize;
		// MaxSize is truncated to an int here; Configure then recomputes the rod size with a
		// fallback of 19 when MaxSize is 0 or less.
		m_PzlCreator.m_MaxRodSize = (int)prp.MaxSize;
		if (prp.Tlbx != null)
			m_PzlCreator.m_Pipe1Value = prp.Tlbx.ForcedValue;
		if (prp.Tlbx2 != null)
			m_PzlCreator.m_Pipe2Value = prp.Tlbx2.ForcedValue;

		if (prp.Area || m_PzlCreator.m_PatronReal != null)
		{	
			m_Pzl = m_PzlCreator.ComputeNumberPerArea();
		}
		else
		{
			m_Pzl = m_PzlCreator.ComputePatron();
		}
		Configure(prp);
		m_PuzzleConf = null;
	}

	/// <summary>
	/// Without a config asset it defaults to two tool boxes, each with a RodFaceUSpecific tool and
	/// forced values 1 and 5. It returns false when no prefab carries the config's puzzle name,
	/// which sends LoadPuzzle to the texture path.
	/// </summary>
	private bool InitFromPuzzleName (string _name)
	{
		TextAsset config = Resources.Load<TextAsset>("PuzzleConfig/" + PuzzleName);
		ScPuzzleConfig conf = new ScPuzzleConfig();
		//Selected is built in!
		if (config == null)
		{
			conf.PuzzleName = PuzzleName;
			conf.PuzzlePos = new Vector3(-10, 1, 0);
			conf.Tlbx.LTool.Add (ToolBox.ToolBoxType.RodFaceUSpecific.ToString());
			conf.Tlbx.ForcedValue = 1;

			conf.Tlbx2.LTool.Add (ToolBox.ToolBoxType.RodFaceUSpecific.ToString());
			conf.Tlbx2.ForcedValue = 5;
		}
		else
		{
			JsonSerializor js = new JsonSerializor(); 
			conf = js.Deserialize<ScPuzzleConfig>(config.text);	
		}
		

		GameObject puzzle = Resources.Load<GameObject>("PuzzlePrefab/" + conf.PuzzleName);
		if (puzzle == null)
			return (false);

		GameObject pieces = (GameObject)Instantiate(puzzle, conf.PuzzlePos, Quaternion.identity);
		m_Pzl = pieces.GetComponent<Puzzle>();
		Configure(conf);
		return (true);
	}

	/// <summary>
	/// Order matters: walls and arrows read the camera size and position that FitToPuzzle has just
	/// set. With camera fit on, the puzzle's origin is then placed half its height below the camera
	/// centre.
	/// </summary>
	private void Setup()
	{
		ComputePuzzleStartPos();
		FitToPuzzle(m_MaxCamSize);
		Bounds bound = m_Pzl.ComputeBoundPuzzle();
		// Example: bounds 20 by 10 with aspect 2 give max(10, 10) / 2 + 1.5 = 6.5 as the win
		// effect scale.
		float	winsize = Mathf.Max(5, Mathf.Max(bound.size.x / m_Cam.aspect, bound.size.y) / 2 + 1.5f);
		m_Wineffect.transform.localScale = Vector3.one * winsize;
		ComputeWallPos();
		SetupFleche();
		if (m_CamFit)
		{
			bound = m_Pzl.ComputeBoundPuzzle();
		Vector3 piecePos = m_Pzl.transform.position;
			piecePos.y = m_Cam.transform.position.y - (bound.size.y / 2);
			m_Pzl.transform.position = piecePos;
		}
	}

	/// <summary>
	/// Keeps the offset between the pivot and the bottom of the bounds, so the bottom lands at y 2.
	/// For example, pivot y 5 and bottom 3 give a new y of 4.
	/// </summary>
	private void ComputePuzzleStartPos()
	{
		Bounds bound = m_Pzl.ComputeBoundPuzzle();
		m_Pzl.transform.position = new Vector3(
			0,
			2 + (m_Pzl.transform.position.y - bound.min.y),
			0);
		
	}

	/// <summary>
	/// The half-height is max(6.5, max(width / aspect, height) / 2 + 1.5), capped by _maxSize when
	/// positive. Camera y equals the size, so the view's bottom sits at world y 0. For example,
	/// width 40, height 10 and aspect 1.5 give about 14.83, and the puzzle is centred because 26.7
	/// &lt; 29.7. With a cap of 8.5, camera x becomes min.x + 7.5.
	/// </summary>
	private void FitToPuzzle(float _maxSize)
	{

		Bounds bound = m_Pzl.ComputeBoundPuzzle();
		float	ForcedSize = Mathf.Max(6.5f, Mathf.Max(bound.size.x / m_Cam.aspect, bound.size.y) / 2 + 1.5f);
		if (_maxSize > 0)
			ForcedSize = Mathf.Min(ForcedSize, _maxSize);

		float pX = bound.min.x + (ForcedSize - 1);
		if (bound.size.x / m_Cam.aspect < ForcedSize * 2)
			pX = bound.center.x;
		m_Cam.orthographicSize = ForcedSize;
		m_Cam.transform.position = new Vector3(pX, ForcedSize, -10);
	}

	/// <summary>
	/// Over one second, it eases the camera size and position together with cubic easing toward the
	/// centre of the puzzle bounds. It uses a floor of 5 and no cap.
	/// </summary>
	private ActionBase ActionFitToPuzzle()
	{
		float timeAct = 1f;
		Bounds bound = m_Pzl.ComputeBoundPuzzle();
		float	ForcedSize = Mathf.Max(5, Mathf.Max(bound.size.x / m_Cam.aspect, bound.size.y) / 2 + 1.5f);
		
		ActionParallel actPara = new ActionParallel();
		ActionInterpolate ActISize = new ActionInterpolate(InterpolateFct.Equations.CubicEaseIn, 
		                                                  m_Cam.orthographicSize, ForcedSize, timeAct);
		ActISize.m_UpdateValue += () => {
			m_Cam.orthographicSize = ActISize.GetValue();		
		};

		ActionInterpolateVec ActIPos = new ActionInterpolateVec(InterpolateFct.Equations.CubicEaseIn, m_Cam.transform.position, new Vector3 (bound.center.x, bound.center.y, -10), timeAct);
		ActIPos.m_UpdateValue += () => {
			Vector3 pos = ActIPos.GetValue();
			pos.z = -10;
			m_Cam.transform.position = pos;		
		};
		
		actPara.AddAction(ActISize);
		actPara.AddAction(ActIPos);
		return actPara;
	}

	/// <summary>
	/// The arrow step is (size − 1) × 2 on both axes; size 14.83 gives 27.66. Only the up and right
	/// arrows can show at first: up when height + 2 reaches the screen height, right when width /
	/// aspect reaches it.
	/// </summary>
	private void SetupFleche()
	{
		m_FlecheUP.SetPzl(m_Pzl);
		m_FlecheDOWN.SetPzl(m_Pzl);
		m_FlecheRIGHT.SetPzl(m_Pzl);
		m_FlecheLEFT.SetPzl(m_Pzl);
		Vector2 newStep = Vector2.one * (m_Cam.orthographicSize - 1) * 2;
		m_FlecheUP.m_Step = newStep;
		m_FlecheDOWN.m_Step = newStep;
		m_FlecheRIGHT.m_Step = newStep;
		m_FlecheLEFT.m_Step = newStep;

		Bounds bound = m_Pzl.ComputeBoundPuzzle();
		bool	largHigh = !(bound.size.x / m_Cam.aspect < m_Cam.orthographicSize * 2);
		bool	hightHight = !(bound.size.y + 2 < m_Cam.orthographicSize * 2);

		m_FlecheUP.gameObject.SetActive(hightHight);
		m_FlecheDOWN.gameObject.SetActive(false);
		m_FlecheRIGHT.gameObject.SetActive(largHigh);
		m_FlecheLEFT.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Moves each wall 2.5 units beyond the main camera's left or right viewport edge, keeping its
	/// y and z.
	/// </summary>
	private void ComputeWallPos()
	{
		Vector3 WalPos = m_WallLeft.transform.position;
		WalPos.x = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).x - 2.5f;
		m_WallLeft.transform.position = WalPos;

		WalPos = m_WallRight.transform.position;
		WalPos.x = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).x + 2.5f;
		m_WallRight.transform.position = WalPos;
	}

	/// <summary>
	/// The win block captures the old status and line, column and page completion before anything
	/// changes, so the delayed reward callback can tell what this win newly completed.
	/// </summary>
	void Update()
	{	
		if (m_Pzl != null && m_Pzl.Finished)
		{
			if (!m_WinEffectStarted)
			{
				bool apidold = BT_ShowPicture.IsAllPuzzleDone (-1);

				GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetHasPlayPuzzle (true);

				GameMgr.m_Instance.m_AnalyticsMgr.WinCurrentLevel ();

				BT_ListPuzzle.GameAnalytics_DeclareWin (BT_ListPuzzle.LevelStatus.GameType.Puzzle);
				GameMgr.m_Instance.m_SlotMgr.CurrentSlot_WinPuzzle ();
				canShowLevelListAt = Time.time + 1f;

				BT_ListPuzzle.LevelStatus.State StPz = m_BTLP.GetStatus (m_Pzl.gameObject.name).m_State;
				bool LineComplete = m_BTLP.IsCompete (m_Pzl.gameObject.name, true, false, false);
				bool ColonneComplete = m_BTLP.IsCompete (m_Pzl.gameObject.name, false, true, false);
				bool PageComplete = m_BTLP.IsCompete (m_Pzl.gameObject.name, false, false, true);


				//Update Score!
				m_BTLP.GetStatus (m_Pzl.gameObject.name).m_NbrStars++;
				
				DestroyAllNums();
				ActiveToolBox(false);
				//Cache toutes les fleches!
				m_FlecheUP.gameObject.SetActive(false);
				m_FlecheDOWN.gameObject.SetActive(false);
				m_FlecheLEFT.gameObject.SetActive(false);
				m_FlecheRIGHT.gameObject.SetActive(false);

				SavePuzzleProgression (m_Pzl);
				ActionSerie actSer = new ActionSerie();

				Bounds bound = m_Pzl.ComputeBoundPuzzle();
				float maxSize = Mathf.Max(bound.size.x, bound.size.y);
				


				ActionInterpolateVec ActI = new ActionInterpolateVec (InterpolateFct.Equations.CircEaseIn, m_Pzl.transform.position, 
				                                                      new Vector2 (m_Cam.transform.position.x - (bound.size.x/2), 2),0.25f);
				ActI.m_UpdateValue += () => {
					Vector3 v = m_Pzl.transform.position;
					v = ActI.GetValue ();
					m_Pzl.transform.position = v;
				};

				// Slides the puzzle and refits the camera only when the puzzle's larger side
				// exceeds the screen height.
				if (maxSize > m_Cam.orthographicSize * 2)
				{
					actSer.AddAction(ActI);
					actSer.AddAction(new ActionInsertAction(ActionFitToPuzzle));
				}

				m_Wineffect.SetActive(true);
				m_WinEffectStarted = true;
				// Alpha is set to 0 here and scale to zero further down. ComputeActionWin, called
				// before the scale reset, has already read the scale Setup gave, so the effect
				// grows back to that size.
				Color c = ((SpriteRenderer)m_Wineffect.transform.GetComponent<Renderer>()).color;
				c.a = 0;
				((SpriteRenderer)m_Wineffect.transform.GetComponent<Renderer>()).color = c;
				
				ActionParallel actPar = new ActionParallel ();
				actPar.AddAction (ComputeActionWin());
				ActionDelegate unLockNext = new ActionDelegate ();
				unLockNext.StartActionEvent += () => {
					
					m_Pzl.ComputeEndAction();
				};
				actPar.AddAction (unLockNext);

				{
					int stars = m_BTLP.GetStatus(m_Pzl.gameObject.name).m_NbrStars;
					int gain = m_BTLP.GetPtoGain(m_Pzl.gameObject.name);
					int price = m_BTLP.GetPtoPrice(m_Pzl.gameObject.name);
					// Stars were just incremented, so a first win has 1 star. For example, gain 30
					// and price 10 give 30 coins on the first win and 20 on later wins. Negative
					// rewards are clamped to 0 when the coins drop.
					int Bonus = gain - price;
					int CoinReward = 0;
					if (stars == 1)
					{
						CoinReward = gain;
					}
					if (stars >= 2)
					{
						CoinReward = Bonus;
					}
					ActionSerie actMoney = new ActionSerie ();
					ActionDelegate moneyCall = new ActionDelegate (); 
					Vector3 CoinPos = m_Cam.transform.position;
					CoinPos.z = m_Pzl.transform.position.z +1f;
					moneyCall.StartActionEvent += () => {
						bool apidnew = BT_ShowPicture.IsAllPuzzleDone (-1);
						m_CoinManager.PlopCoin (Mathf.Max(0, CoinReward), CoinPos);

						bool done = (StPz != BT_ListPuzzle.LevelStatus.State.Done);
						bool linedone = !LineComplete && m_BTLP.IsCompete (m_Pzl.gameObject.name, true, false, false);
						bool columndone = !ColonneComplete && m_BTLP.IsCompete (m_Pzl.gameObject.name, false, true, false);
						bool pagedone = !PageComplete && m_BTLP.IsCompete (m_Pzl.gameObject.name, false, false, true);
						bool frame = false;
						bool allpuzz = false;

						// allpuzz is true only when the all-done check turned from false to true
						// during this win and the current category index is 0.
						if (!apidold && apidnew && BT_ListPuzzle.Inst.m_CurrentCategorie == 0)
							allpuzz = true;
						

						m_BTLP.PuzzleIsDone (m_Pzl.gameObject.name, done, linedone, columndone, pagedone, frame, allpuzz);
					};
					actMoney.AddAction (moneyCall);
					
					// Random.Range with ints excludes 3, so the 3.5 second bonus drop happens with
					// a one in three chance.
					if (Random.Range (0, 3) == 2)
					{
						actMoney.AddAction (new ActionWait (3.5f));
						ActionDelegate moneyAdd = new ActionDelegate (); 
						moneyAdd.StartActionEvent += () => {
							m_CoinManager.PlopCoin (Mathf.Max(0,Bonus), CoinPos);
							GameObject.Instantiate(m_ParticleBonus, m_Cam.transform.position + new Vector3 (0, 0, 20), m_ParticleBonus.transform.rotation);
						};
						actMoney.AddAction (moneyAdd);
					}
						 

					actPar.AddAction (actMoney);
				}


				actSer.AddAction (new ActionWait (0.6f));
				actSer.AddAction (actPar);

				m_Wineffect.transform.localScale = Vector3.zero;
				m_ActMgr.Add(actSer);
			}
			
			// Spins the effect 3 degrees per second for as long as the puzzle stays finished.
			m_Wineffect.transform.RotateAround(m_Wineffect.transform.position, new Vector3 (0, 0, 1), Time.deltaTime * 3);
			
			if (m_Pzl != null && m_Pzl.IsComplete () && m_CoinManager.m_LCoins.Count > 0 
			    && m_MenuPzl.m_Tirette.m_State == BT_Tirette.State.Up)
				m_CoinManager.GetAll ();

			// Fires once the one-second delay has passed, no coins remain, the tirette is Up and
			// the puzzle's own action queue is empty; it then disarms itself.
			if (canShowLevelListAt != 0f && canShowLevelListAt < Time.time && m_CoinManager.m_LCoins.Count == 0
			    && m_MenuPzl.m_Tirette.m_State == BT_Tirette.State.Up)
			    {
			    	if (m_Pzl == null || m_Pzl.m_ActMgr.GetNbAction () == 0)
					{
						m_MenuPzl.m_Tirette.SetState (BT_Tirette.State.Down);
						canShowLevelListAt = 0;
					}
			    }
		}
		// Advances queued actions every frame, whether or not the puzzle is finished.
		m_ActMgr.Update();
	}

	/// <summary>
	/// Sets the global input block and unsubscribes itself, so each subscription triggers it only
	/// once.
	/// </summary>
	private void BlockInput ()
	{
		GameMgr.m_Instance.m_TouchMgr.m_BlockInput = true;
		m_BTLP.m_Tirette.m_TouchUp -= BlockInput;
	}

	/// <summary>
	/// In parallel, scales the effect from 0 to its current scale over 2 seconds with a bounce
	/// ease, and fades alpha from 0 to 1 over 0.2 seconds.
	/// </summary>
	private ActionBase ComputeActionWin()
	{
		float	winSize = m_Wineffect.transform.localScale.x;
		ActionParallel actPara = new ActionParallel();
		ActionInterpolate ActI = new ActionInterpolate (InterpolateFct.Equations.BounceEaseOut, 0, winSize, 2);
		ActI.m_UpdateValue += () => {
			m_Wineffect.transform.localScale = (Vector3.one * ActI.GetValue());
		};
		ActionInterpolate ActI2 = new ActionInterpolate (InterpolateFct.Equations.BounceEaseOut, 0, 1, 0.2f);
		ActI2.m_UpdateValue += () => {
			Color C = ((SpriteRenderer)m_Wineffect.transform.GetComponent<Renderer>()).color;
			C.a = ActI2.GetValue();
			((SpriteRenderer)m_Wineffect.transform.GetComponent<Renderer>()).color = C;
		};
		actPara.AddAction(ActI);
		actPara.AddAction(ActI2);
		ActionSerie actSer = new ActionSerie ();
		actSer.AddAction(actPara);

		

		return (actSer);
	}

	#region IConfigurable
	public bool CanConfig(IConfig _conf)
	{
		return (_conf is ScPuzzleConfig);
	}

	/// <summary>
	/// Each count is ceil(pieces × fraction), capped at the piece count; 10 pieces at 0.25 give 3.
	/// Types are assigned in order: Value, Face, ValueColor, PtValue, Fish, PtFace. Each piece is
	/// drawn at random from those not yet assigned, so a piece gets at most one type and later
	/// types shrink when pieces run out. Pieces not drawn keep their type.
	/// </summary>
	public void Configure(IConfig _config)
	{
		ScPuzzleConfig conf = _config as ScPuzzleConfig;

		m_Cam.orthographicSize = conf.CamSize;
		m_Cam.transform.position = conf.CamPos;
		m_Tlbx.Configure(conf.Tlbx);
		m_Tlbx2.Configure(conf.Tlbx2);
		int nbrPieces = m_Pzl.LPieces.Count;
		int nbrWrit = Mathf.Min(nbrPieces, Mathf.CeilToInt(nbrPieces * conf.WrittenNmbr));
		int nbrColor = Mathf.Min(nbrPieces, Mathf.CeilToInt(nbrPieces * conf.ColoredNmbr));
		int nbrFace = Mathf.Min(nbrPieces, Mathf.CeilToInt(nbrPieces * conf.FaceNmbr));
		int nbrPt = Mathf.Min(nbrPieces, Mathf.CeilToInt(nbrPieces * conf.PtNmbr));
		int nbrFish = Mathf.Min(nbrPieces, Mathf.CeilToInt(nbrPieces * conf.FishNmbr));
		int nbrPtFace = Mathf.Min(nbrPieces, Mathf.CeilToInt(nbrPieces * conf.PtFace));

		List<PuzzlePiece> lPiece = new List<PuzzlePiece>();
		lPiece.AddRange(m_Pzl.LPieces);
		for (int i = 0; i < nbrWrit; ++i)
		{
			int index = Random.Range(0, lPiece.Count);
			lPiece[index].SetDisplayType(PuzzlePiece.DisplayType.Value);
			lPiece.RemoveAt(index);
		}

		nbrFace = System.Math.Min(nbrFace, lPiece.Count);
		for (int i = 0; i < nbrFace; ++i)
		{
			int index = Random.Range(0, lPiece.Count);
			lPiece[index].SetDisplayType(PuzzlePiece.DisplayType.Face);
			lPiece.RemoveAt(index);
		}

		nbrColor = System.Math.Min(nbrColor, lPiece.Count);
		for (int i = 0; i < nbrColor; ++i)
		{
			int index = Random.Range(0, lPiece.Count);
			lPiece[index].SetDisplayType(PuzzlePiece.DisplayType.ValueColor);
			lPiece.RemoveAt(index);
		}

		nbrPt = System.Math.Min(nbrPt, lPiece.Count);
		for (int i = 0; i < nbrPt; ++i)
		{
			int index = Random.Range(0, lPiece.Count);
			lPiece[index].SetDisplayType(PuzzlePiece.DisplayType.PtValue);
			lPiece.RemoveAt(index);
		}

		nbrFish = System.Math.Min(nbrFish, lPiece.Count);
		for (int i = 0; i < nbrFish; ++i)
		{
			int index = Random.Range(0, lPiece.Count);
			lPiece[index].SetDisplayType(PuzzlePiece.DisplayType.Fish);
			lPiece.RemoveAt(index);
		}

		nbrPtFace = System.Math.Min(nbrPtFace, lPiece.Count);
		for (int i = 0; i < nbrPtFace; ++i)
		{
			int index = Random.Range(0, lPiece.Count);
			lPiece[index].SetDisplayType(PuzzlePiece.DisplayType.PtFace);
			lPiece.RemoveAt(index);
		}

		m_MaxCamSize = conf.CamFit ? 50 : 8.5f;

		// A MaxSize of 0 or less falls back to a rod size of 19.
		m_PzlCreator.m_MaxRodSize = (int)(conf.MaxSize > 0 ? conf.MaxSize : 19);
		MaxSlotSize = conf.MaxSize;
	}

	/// <summary>
	/// Snapshots the camera, the puzzle position and name, the tool box configs and the counters
	/// into a new config.
	/// </summary>
	public IConfig GetConfig()
	{
		ScPuzzleConfig conf = new ScPuzzleConfig();
		conf.CamPos = m_Cam.transform.position;
		conf.CamSize = m_Cam.orthographicSize;
		conf.PuzzlePos = m_Pzl.transform.position;
		conf.PuzzleName = m_Pzl.gameObject.name;
		conf.Tlbx = m_Tlbx.GetConfig() as ToolBoxConfig;
		conf.Tlbx2 = m_Tlbx2.GetConfig() as ToolBoxConfig;
		conf.CamFit = m_CamFit;
		conf.WrittenNmbr = WrittenNbr;
		conf.FaceNmbr = FaceNbr;
		conf.ColoredNmbr = ColoredNbr;
		conf.PtNmbr = PtValueNbr;
		conf.MaxSize = MaxSlotSize;
		conf.FishNmbr = FishNbr;

		return (conf);
	}
	#endregion

	/// <summary>
	/// Set from the config's MaxSize by InitFromPuzzleTexture and Configure, and written back by
	/// GetConfig.
	/// </summary>
	public float MaxSlotSize { get; set; }
}
