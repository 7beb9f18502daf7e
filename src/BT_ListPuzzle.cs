/*
 * Drives the level-select grid shared by the puzzle, goose and runner scenes. It works out which
 * game is running from the objects in the scene, loads that game's per-level progress from the
 * player's storage, and adds any missing records. It then draws the current category as nine
 * buttons with thumbnails, stars and row and column link bars. Coins dropped on a button lower its
 * remaining price, and leaving a category refunds partial payments. Animations for buying and for
 * winning are queued in two ActionMgr queues that Update advances. Static helpers reach the live
 * object through Inst, which Awake sets.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using UnityEngine.SceneManagement;
using VALROVIA.Persistence;

public partial class BT_ListPuzzle : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. GetFirstOpenLevelName and GetCurrentCategorieName read through it;
	/// GetNbDifferentPuzzleAlreadyWon loads from storage instead when it is null.
	/// </summary>
	public static BT_ListPuzzle			Inst;

	/// <summary>
	/// Index into m_LShownCategorie. Each game type restores its own value from the current save
	/// slot in ReadCurrentCategorie.
	/// </summary>
	public int							m_CurrentCategorie = 0;
	public BT_Tirette					m_Tirette;

	[SerializeField] MenuP				m_MP;
	[SerializeField] ScPuzzle			m_Scp;

	public BT_Purse						m_Purse;

	[SerializeField] Animator			m_TutoHand;
	[SerializeField] SpriteRenderer		m_TutoCoin;
	[SerializeField] SpriteRenderer		m_Coin1;
	bool								m_TutoHandIsRunning = false;

	/// <summary>
	/// One-off sequences go here: pay animations, win celebrations and the tutorial hand.
	/// AbortActMgr ends them when the category changes.
	/// </summary>
	ActionMgr							m_ActMgr = new ActionMgr();
	/// <summary>
	/// Holds only the looping pulse of free, untouched levels. ComputeActVirginPuzzle rebuilds it
	/// on every redraw.
	/// </summary>
	ActionMgr							m_ActMgr2 = new ActionMgr();

	[SerializeField] GameObject			m_CoinPrefab;
	[SerializeField] GameObject			m_StarPrefab;
	[SerializeField] GameObject			m_StarRoot;

	/// <summary>
	/// Star objects shown on each button, indexed by button slot. SetCategorie destroys and
	/// rebuilds slots 0 to 8.
	/// </summary>
	public List<GameObject>[]			m_AStar = new List<GameObject>[10];

	[SerializeField] BT_ParseCategories m_ParseCat;

	public List<BT_LaunchPuzzle>		m_LBTLaunchPzl = new List<BT_LaunchPuzzle>();

	[SerializeField] GameObject			m_ParticlePuzzleBought;

	/// <summary>
	/// One bar per grid row; the row of slot n is n / 3.
	/// </summary>
	[SerializeField] List<SpriteRenderer>
										m_PZLLinkH;

	/// <summary>
	/// One bar per grid column; the column of slot n is n % 3.
	/// </summary>
	[SerializeField] List<SpriteRenderer>
										m_PZLLinkV;

	/// <summary>
	/// Filename that AddNewStar, GrowStars and PlopCoin use to find their slot.
	/// ComputeActPuzzleCoin swaps it temporarily while coins spawn.
	/// </summary>
	string m_LastLevelWon = string.Empty;

	[Serializable]
	public class LevelPto
	{
		public int		m_Price;
		public int		m_GainMoney;
		public int		m_GainLevel;
		public int		m_LockLevel;
		public string	m_Directory = string.Empty;
		public string	m_Filename	= string.Empty;
	}

	/// <summary>
	/// Per-player progress for one level, matched to its definition by m_Filename. WriteText and
	/// ReadText store it as seven fields in declaration order.
	/// </summary>
	[Serializable]
	public class LevelStatus
	{
		/// <summary>
		/// Stored as its integer value, so renumbering members would misread saved data.
		/// </summary>
		public enum State
		{
			Virgin = 0,
			Done = 1,
			Locked = 2,
			Closed = 3
		}

		/// <summary>
		/// Also stored as an integer and used as the storage key suffix through ToString, so
		/// neither values nor names can change without breaking saves.
		/// </summary>
		public enum GameType
		{
			Puzzle = 0,
			Goose = 1,
			Runner = 2
		}

		public State	m_State;
		public bool		m_IsWIP;
		/// <summary>
		/// Coins still owed; zero means the level is paid for. Refound and SetCategorie reset it to
		/// the full price.
		/// </summary>
		public int		m_CurrentPrice;
		/// <summary>
		/// In runner scenes this is a code that NewPerso.GetNbrStarFromStarCode turns into a star
		/// count for the selected difficulty.
		/// </summary>
		public int		m_NbrStars;
		public string	m_Filename	= string.Empty;
		/// <summary>
		/// Seconds played, accumulated in FixedUpdate.
		/// </summary>
		public float	m_TimeCount;
		public GameType	m_GameType;
	}

	/// <summary>
	/// One page of the grid. m_LOnePuzzle is indexed by button slot and may hold null for an empty
	/// slot; several methods read slots 0 to 8 directly, so a page needs at least nine entries.
	/// </summary>
	[Serializable]
	public class Categorie
	{
		public string				m_Name			= string.Empty;
		public List<LevelPto>		m_LOnePuzzle	= new List<LevelPto>();
	}

	/// <summary>
	/// Built by PuzzleDataMgr.ComputeLCategorie in Start. Every lookup below searches it.
	/// </summary>
	private List<Categorie>			m_LShownCategorie;

	/// <summary>
	/// Records for the current game type only; Start replaces this list with the loaded one.
	/// </summary>
	private List<LevelStatus>   	m_LStatus			= new List<LevelStatus>();

	public List<LevelStatus>   		GetStatus()			{ return m_LStatus; }

	/// <summary>
	/// Parallel to m_LBTLaunchPzl, so TryBuyPuzzle can hit-test slot i against both colliders.
	/// </summary>
	private List<BoxCollider>		m_LPinkButtonCollider = new List<BoxCollider>();

	public LevelStatus.GameType		m_CurrentGame;

	/// <summary>
	/// Checks the scene for a GooseBoard, then a RunnerLevelGenerator, then a ScPuzzle, and takes
	/// the first found. If none is present, m_CurrentGame keeps its previous value.
	/// </summary>
	public void						RefreshCurrentGame()
	{
		if (FindObjectOfType<GooseBoard>() != null)
		{
			m_CurrentGame = LevelStatus.GameType.Goose;
		}
		else if (FindObjectOfType<RunnerLevelGenerator>() != null)
		{
			m_CurrentGame = LevelStatus.GameType.Runner;
		}
		else if (FindObjectOfType<ScPuzzle>() != null)
		{
			m_CurrentGame = LevelStatus.GameType.Puzzle;
		}
	}

	private void Awake()
	{
		// Set in Awake so that any Start, including this object's own helpers, can rely on Inst.
		BT_ListPuzzle.Inst = this;
	}

	// Use this for initialization
	void Start()
	{
		// The order matters. The game type must be known before loading, because the storage key
		// ends with it. Statuses must be loaded and completed before SetCategorie, which
		// dereferences a status for every shown level.
		RefreshCurrentGame();
		GameMgr.m_Instance.m_PDtMgr = new PuzzleDataMgr();

		// Once the pull tab finishes going up, ResetCat jumps to the category of the puzzle loaded
		// in ScPuzzle.
		m_Tirette.m_ActOnUp += ResetCat;

		for (int i = 0; i < m_AStar.Length; ++i)
		{
			m_AStar[i] = new List<GameObject>();
		}

		m_ActMgr.Start();
		m_ActMgr2.Start();

		m_LShownCategorie = GameMgr.m_Instance.m_PDtMgr.ComputeLCategorie();
		m_LStatus = LoadStatus(m_CurrentGame);

		VerifyStatusList();

		// Only acts in goose or NewPerso scenes; it runs after VerifyStatusList so the records it
		// closes exist.
		InitGooseStatus();
		
		ReadCurrentCategorie();
		// The ScQuizz scene does not draw the grid. Passing the current index skips the refund in
		// SetCategorie.
		if (SceneManager.GetActiveScene().name != "ScQuizz")
		{
			SetCategorie(m_CurrentCategorie, true);
		}

		for (int i = 0; i < m_LBTLaunchPzl.Count; ++i)
		{
			m_LPinkButtonCollider.Add(m_LBTLaunchPzl[i].m_PinkRoot.GetComponent<BoxCollider>());
		}

		m_TutoHandIsRunning = false;
	}

	/// <summary>
	/// Each game type keeps its own saved category in the current slot. When no game object is
	/// found, the value stays unchanged.
	/// </summary>
	public void ReadCurrentCategorie()
	{
		RefreshCurrentGame();
		if (m_CurrentGame == LevelStatus.GameType.Puzzle)
			m_CurrentCategorie = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_PuzzleMenu_CurrentCategory();
		else if (m_CurrentGame == LevelStatus.GameType.Goose)
			m_CurrentCategorie = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GooseMenu_CurrentCategory();
		else if (m_CurrentGame == LevelStatus.GameType.Runner)
			m_CurrentCategorie = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_Runner_CurrentCategory();
	}

	/// <summary>
	/// Only stores the index in the save slot; it does not redraw the grid.
	/// </summary>
	public void SetCurrentCategorie(int _Cat)
	{
		RefreshCurrentGame();
		if (m_CurrentGame == LevelStatus.GameType.Puzzle)
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetPuzzleMenu_CurrentCategory(_Cat);
		else if (m_CurrentGame == LevelStatus.GameType.Goose)
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetGooseMenu_CurrentCategory(_Cat);
		else if (m_CurrentGame == LevelStatus.GameType.Runner)
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetRunnerMenu_CurrentCategory(_Cat);
	}

	/// <summary>
	/// Finds the category by matching the loaded puzzle's object name against level filenames. It
	/// redraws, and passes the index to m_ParseCat, only when that category differs from the shown
	/// one.
	/// </summary>
	private void ResetCat()
	{
		if (m_Scp)
		{
			if (m_Scp.m_Pzl != null)
			{
				int cat = GetCatIndex(m_Scp.m_Pzl.gameObject.name);

				if (cat != m_CurrentCategorie)
				{
					SetCategorie(cat);
					m_ParseCat.ChangeFond(cat);
					m_ParseCat.RefreshCat(cat);
				}
			}
		}
	}

	/// <summary>
	/// Linear search over every category; the first match wins. An unknown name gives 0, the same
	/// as a free level.
	/// </summary>
	public int GetPtoPrice(string _filename)
	{
		for (int i = 0; i < m_LShownCategorie.Count; ++i)
		{
			for (int j = 0; j < m_LShownCategorie[i].m_LOnePuzzle.Count; ++j)
			{
				if (m_LShownCategorie[i].m_LOnePuzzle[j] != null && m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename == _filename)
				{
					return m_LShownCategorie[i].m_LOnePuzzle[j].m_Price;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Same search as GetPtoPrice; an unknown name gives lock level 0.
	/// </summary>
	public int GetPtoLockLevel(string _filename)
	{
		for (int i = 0; i < m_LShownCategorie.Count; ++i)
		{
			for (int j = 0; j < m_LShownCategorie[i].m_LOnePuzzle.Count; ++j)
			{
				if (m_LShownCategorie[i].m_LOnePuzzle[j] != null && m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename == _filename)
				{
					return m_LShownCategorie[i].m_LOnePuzzle[j].m_LockLevel;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns an empty string when slot 0 of the current page is empty.
	/// </summary>
	public string GetCurrentCatFirstPuzzle()
	{
		if (m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[0] != null)
		{
			return m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[0].m_Filename;
		}
		return string.Empty;
	}

	public Texture2D GetPtoTex(string _filename)
	{
		LevelPto pto = GetPto(_filename);
		Texture2D tex = null;
		if (pto != null)
		{
			string dir = "Puzzle/" + pto.m_Directory + "/" + pto.m_Filename;
			tex = (Texture2D)Resources.Load(dir);
		}
		return tex;
	}

	/// <summary>
	/// Same path with "Real" appended: a level "Cat" in directory "Animals" loads
	/// "Puzzle/Animals/CatReal".
	/// </summary>
	public Texture2D GetPtoTexReal(string _filename)
	{
		LevelPto pto = GetPto(_filename);
		Texture2D tex = null;
		if (pto != null)
		{
			string dir = "Puzzle/" + pto.m_Directory + "/" + pto.m_Filename;
			tex = (Texture2D)Resources.Load(dir + "Real");
		}
		return tex;
	}

	/// <summary>
	/// Returns the shared definition object itself, so changes made through it change the category
	/// data.
	/// </summary>
	public LevelPto GetPto(string _filename)
	{
		for (int i = 0; i < m_LShownCategorie.Count; ++i)
		{
			for (int j = 0; j < m_LShownCategorie[i].m_LOnePuzzle.Count; ++j)
			{
				if (m_LShownCategorie[i].m_LOnePuzzle[j] != null && m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename == _filename)
				{
					return m_LShownCategorie[i].m_LOnePuzzle[j];
				}
			}
		}
		return null;
	}

	public int GetPtoGain(string _filename)
	{
		for (int i = 0; i < m_LShownCategorie.Count; ++i)
		{
			for (int j = 0; j < m_LShownCategorie[i].m_LOnePuzzle.Count; ++j)
			{
				if (m_LShownCategorie[i].m_LOnePuzzle[j] != null && m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename == _filename)
				{
					return m_LShownCategorie[i].m_LOnePuzzle[j].m_GainMoney;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Gives the slot within the level's own page, not the category, so levels on different pages
	/// share slot numbers. It returns -1 when no level matches. Callers use the result as an index
	/// into m_AStar and m_LBTLaunchPzl for the current page.
	/// </summary>
	public int GetIndex(string _filename)
	{
		for (int i = 0; i < m_LShownCategorie.Count; ++i)
		{
			for (int j = 0; j < m_LShownCategorie[i].m_LOnePuzzle.Count; ++j)
			{
				if (m_LShownCategorie[i].m_LOnePuzzle[j] != null && m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename == _filename)
				{
					return j;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Needs an existing status named after the puzzle object. Done is only ever set here, so a
	/// finished level stays Done. WIP means at least one piece is filled and the puzzle is not
	/// complete. The result is saved at once.
	/// </summary>
	public void ComputeStatus(Puzzle _Puzzle)
	{
		LevelStatus ls = GetStatus(_Puzzle.gameObject.name);
		if (_Puzzle.IsComplete())
		{
			ls.m_State = LevelStatus.State.Done;
		}

		bool isSomethingFilled = false;
		for (int i = 0; i < _Puzzle.LPieces.Count; ++i)
		{
			if (_Puzzle.LPieces[i].IsFilled)
			{
				isSomethingFilled = true;
				break;
			}
		}

		ls.m_IsWIP = false;
		if (isSomethingFilled && !_Puzzle.IsComplete())
		{
			ls.m_IsWIP = true;
		}

		SaveStatus();
	}

	/// <summary>
	/// Returns the base key without the game suffix. It prefers an existing "LevelStatus", then the
	/// older "PuzzleStatus", and defaults to "LevelStatus" when neither exists.
	/// </summary>
	static public string GetStatusFileName(int _playerID)
	{
		IDataStorage DS = GameMgr.m_Instance.m_DataStorer;
		string FileName = GameMgr.m_Instance.m_SlotMgr.GetPlayerPath(_playerID) + "/LevelStatus";
		if (DS.HasKey(FileName))
			return FileName;
		FileName = GameMgr.m_Instance.m_SlotMgr.GetPlayerPath(_playerID) + "/PuzzleStatus";
		if (DS.HasKey(FileName))
			return FileName;
		return GameMgr.m_Instance.m_SlotMgr.GetPlayerPath(_playerID) + "/LevelStatus";
	}

	/// <summary>
	/// Reads the old format: one JSON list holding every game type. It returns an empty list when
	/// the key is absent.
	/// </summary>
	static List<LevelStatus> LoadStatusVersionOld()
	{
		List<LevelStatus> LStatus = new List<LevelStatus>();

		IDataStorage DS = GameMgr.m_Instance.m_DataStorer;
		string FileName = GetStatusFileName(GameMgr.m_Instance.m_SlotMgr.GetCurrentPlayerIndex());
		if (DS.HasKey(FileName))
		{
			VALROVIA.Persistence.JsonSerializor JS = new VALROVIA.Persistence.JsonSerializor();
			String str = DS.GetString(FileName, string.Empty);
			LStatus = JS.Deserialize<List<LevelStatus>>(str);
		}
		return LStatus;
	}

	/// <summary>
	/// Reads the key "&lt;base&gt;_&lt;type&gt;", for example ".../LevelStatus_Goose". When that
	/// key is missing, the old combined list is split by m_GameType into three per-type keys, empty
	/// lists included. The old key is deleted so the next lookup stops falling back to it, and the
	/// method then reloads through itself.
	/// </summary>
	static List<LevelStatus> LoadStatus(LevelStatus.GameType _gtype)
	{
		List<LevelStatus> LStatus = new List<LevelStatus>();
		List<LevelStatus> LStatusFinal = new List<LevelStatus>();

		IDataStorage DS = GameMgr.m_Instance.m_DataStorer;
		string OldFileName = GetStatusFileName(GameMgr.m_Instance.m_SlotMgr.GetCurrentPlayerIndex());
		string FileName = OldFileName + "_" + _gtype.ToString();

		if (DS.HasKey(FileName))
		{
			String str = DS.GetString(FileName, string.Empty);
			ReadText(str, ref LStatusFinal);
		}
		else
		{
			LStatus = LoadStatusVersionOld();
			SaveStatusInputList(LevelStatus.GameType.Goose, LStatus);
			SaveStatusInputList(LevelStatus.GameType.Puzzle, LStatus);
			SaveStatusInputList(LevelStatus.GameType.Runner, LStatus);
			if (DS.HasKey(OldFileName))
			{
				DS.DeleteKey(OldFileName);
			}

			LStatusFinal = LoadStatus(_gtype);
		}
		return LStatusFinal;
	}

	public void SaveStatus()
	{
		// Always saves under the current game's key.
		SaveStatus(m_CurrentGame);
	}

	/// <summary>
	/// Writes the whole in-memory list under the chosen type's key, without filtering by each
	/// record's m_GameType.
	/// </summary>
	public void SaveStatus(LevelStatus.GameType _gtype)
	{
		VALROVIA.Persistence.IDataStorage DS = GameMgr.m_Instance.m_DataStorer;

		string path = GameMgr.m_Instance.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus" + "_" + _gtype.ToString();

		StringBuilder strb = new StringBuilder();
		WriteText(ref strb, m_LStatus);
		DS.SetString(path, strb.ToString());
	}

	/// <summary>
	/// Keeps only records of the given type; an empty result is still written, as "[]".
	/// </summary>
	public static void SaveStatusInputList(LevelStatus.GameType _gtype, List<LevelStatus> LStatus)
	{
		List<LevelStatus> LStatusType = new List<LevelStatus>();
		for (int i = 0; i < LStatus.Count; i++)
		{
			if (LStatus[i].m_GameType == _gtype)
			{
				LStatusType.Add(LStatus[i]);
			}
		}

		VALROVIA.Persistence.IDataStorage DS = GameMgr.m_Instance.m_DataStorer;

		string path = GameMgr.m_Instance.m_SlotMgr.GetCurrentPlayerPath() + "/LevelStatus" + "_" + _gtype.ToString();

		StringBuilder strb = new StringBuilder();
		WriteText(ref strb, LStatusType);
		DS.SetString(path, strb.ToString());
	}

	/// <summary>
	/// Writes one record as {file,state,wip,price,stars,time,type}, for example
	/// {Lvl1,1,0,0,3,12.5,0}. ReadText splits on commas, brackets and braces, so filenames must be
	/// non-empty and contain none of those characters, or the fields shift.
	/// </summary>
	static void WriteText(ref StringBuilder sb, LevelStatus ls)
	{
		sb.Append("{");
		sb.Append(ls.m_Filename);
		sb.Append(",");
		sb.Append((int)ls.m_State);
		sb.Append(",");
		sb.Append(ls.m_IsWIP ? 1 : 0);
		sb.Append(",");
		sb.Append(ls.m_CurrentPrice);
		sb.Append(",");
		sb.Append(ls.m_NbrStars);
		sb.Append(",");
		sb.Append(ls.m_TimeCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
		sb.Append(",");
		sb.Append((int)ls.m_GameType);
		sb.Append("}");
	}

	/// <summary>
	/// Writes records comma-separated inside square brackets; an empty list becomes "[]".
	/// </summary>
	static void WriteText(ref StringBuilder sb, List<LevelStatus> Lls)
	{
		sb.Append("[");
		for (int i = 0; i < Lls.Count; i++)
		{
			WriteText(ref sb, Lls[i]);
			if (i < Lls.Count - 1)
			{
				sb.Append(",");
			}
		}
		sb.Append("]");
	}

	/// <summary>
	/// Splits on every delimiter, drops the empty tokens, then reads groups of seven. For example,
	/// "[{A,0,0,5,0,0,1}]" yields one record: A, Virgin, not WIP, price 5, 0 stars, time 0, Goose.
	/// Leftover tokens short of seven are ignored by the integer division. The list passed by ref
	/// is replaced, not appended to.
	/// </summary>
	static public void ReadText(string sb, ref List<LevelStatus> Lls)
	{
		string[] TabRes = sb.Split(new char[] { '[', ']', ',', '{', '}' });
		var resultList = TabRes.ToList();
		resultList.RemoveAll(delegate (string x) { return x == string.Empty; });
		TabRes = resultList.ToArray();

		int imax = TabRes.Length / 7;
		Lls = new List<LevelStatus>(imax);
		int j = 0;
		for (int i = 0; i < imax; ++i)
		{
			LevelStatus Ls = new LevelStatus();
			Ls.m_Filename = TabRes[j++];
			Ls.m_State = (LevelStatus.State)(int.Parse(TabRes[j++]));
			Ls.m_IsWIP = TabRes[j++] == "1";
			Ls.m_CurrentPrice = int.Parse(TabRes[j++]);
			Ls.m_NbrStars = int.Parse(TabRes[j++]);
			// Written and read with the invariant culture, so a decimal comma never splits the
			// field.
			Ls.m_TimeCount = float.Parse(TabRes[j++], System.Globalization.CultureInfo.InvariantCulture);
			Ls.m_GameType = (LevelStatus.GameType)(int.Parse(TabRes[j++]));
			Lls.Add(Ls);
		}
	}

	/// <summary>
	/// Returns the first record with that filename, or null. Many callers dereference the result,
	/// so every shown level needs a record; VerifyStatusList ensures this.
	/// </summary>
	public LevelStatus GetStatus(string _FileName)
	{
		for (int i = 0; i < m_LStatus.Count; ++i)
		{
			if (m_LStatus[i].m_Filename == _FileName)
			{
				return m_LStatus[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Looks up by position in m_LStatus rather than by grid slot. It returns null past the end.
	/// </summary>
	public LevelStatus GetStatus2(int _Which)
	{
		if (_Which < m_LStatus.Count)
		{
			return m_LStatus[_Which];
		}
		return null;
	}

	/// <summary>
	/// Decides from the second level of the first page: false when that level is Closed or the
	/// scene is ScQuizz.
	/// </summary>
	public bool UseSousTirette()
	{
		string filename = m_LShownCategorie[0].m_LOnePuzzle[1].m_Filename;
		LevelStatus ls = GetStatus(filename);

		if (ls.m_State == LevelStatus.State.Closed)
		{
			return false;
		}

		if (SceneManager.GetActiveScene().name == "ScQuizz")
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Walks pages in order, skipping records of other game types, and returns the first level that
	/// is Virgin with nothing left to pay. Failing that, it returns the first level of that type
	/// seen, or an empty string. Every listed level must have a record, because the loop
	/// dereferences it.
	/// </summary>
	public static string		GetFirstOpenLevelName(LevelStatus.GameType gtype)
	{
		string			res = string.Empty;
		LevelStatus		ls = null;
		string			lastKnown = string.Empty;

		foreach (Categorie cat in Inst.m_LShownCategorie)
		{
			foreach (LevelPto pto in cat.m_LOnePuzzle)
			{
				ls = Inst.GetStatus(pto.m_Filename);

				if (ls.m_GameType != gtype)
				{
					continue;
				}

				/* Last known */
				if (lastKnown == string.Empty)
				{
					lastKnown = ls.m_Filename;
				}

				/* Target */
				if (ls.m_State == LevelStatus.State.Virgin &&
					ls.m_CurrentPrice == 0)
				{
					res = ls.m_Filename;
					return res;
				}
			}
		}

		return lastKnown;
	}

	/// <summary>
	/// Counts records of the given type with at least one star. Runner star codes are decoded only
	/// when the live object exists and is in runner mode; records loaded from storage without it
	/// are counted from the raw value.
	/// </summary>
	public static int		GetNbDifferentPuzzleAlreadyWon(LevelStatus.GameType _GameType)
	{
		List<LevelStatus> LStatus = new List<LevelStatus>();
		if (Inst == null)
		{
			LStatus = LoadStatus(_GameType);
		}
		else
		{
			LStatus = Inst.m_LStatus;
		}

		int Nb = 0;
		for (int i = 0; i < LStatus.Count; ++i)
		{
			int iNbrStar = LStatus[i].m_NbrStars;
			if (Inst != null && Inst.m_CurrentGame == LevelStatus.GameType.Runner)
			{
				iNbrStar = NewPerso.GetNbrStarFromStarCode(iNbrStar, SelectDifficulty.m_DifficultyLevel);
			}

			if (LStatus[i].m_GameType == _GameType && iNbrStar > 0)
			{
				Nb++;
			}
		}
		return Nb;
	}

	public static void		GameAnalytics_DeclareWin(LevelStatus.GameType _GameType)
	{
		GameMgr.m_Instance.m_AnalyticsMgr.WinCurrentLevel();
		// The event reads "NbDiffGameWon:<type>:<count>", for example "NbDiffGameWon:Puzzle:4".
		GameMgr.m_Instance.m_AnalyticsMgr.SendEvent("NbDiffGameWon:" + _GameType.ToString() + ":" + GetNbDifferentPuzzleAlreadyWon(_GameType));
	}

	/// <summary>
	/// Returns the filename at the given slot of the current page. It returns an empty string when
	/// the index is out of range or the slot is empty.
	/// </summary>
	public string GetFinaleName(int _index)
	{
		for (int i = 0; i < m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle.Count; ++i)
		{
			if (i == _index && m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[i] != null)
			{
				return m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[i].m_Filename;
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Reopens up to x Closed records that follow s in m_LStatus order, not grid order. If s sits
	/// at position 4 and x is 2, positions 5 and 6 are checked. Nothing happens, and nothing is
	/// saved, when s is not found.
	/// </summary>
	public void UnlockXNextLevel(string s, int x)
	{
		for (int i = 0; i < m_LStatus.Count; ++i)
		{
			if (m_LStatus[i].m_Filename == s)
			{
				for (int j = 0; j < x; ++j)
				{
					int nextPuzzleIdx = i + j + 1;
					if (nextPuzzleIdx < m_LStatus.Count && m_LStatus[nextPuzzleIdx].m_State == LevelStatus.State.Closed)
					{
						m_LStatus[nextPuzzleIdx].m_State = LevelStatus.State.Virgin;
					}
				}

				GameMgr.m_Instance.m_SlotMgr.SaveData();
				Inst.SaveStatus(m_CurrentGame);

				RefreshCurrentCat();
				return;
			}
		}
	}

	/// <summary>
	/// First-run setup: while the first level of the first page is still Virgin, every other level
	/// is set Closed. Nothing is saved here; the change persists with the next SaveStatus.
	/// </summary>
	public void		InitGooseStatus()
	{
		if (FindObjectOfType<GooseBoard>() == null &&
			FindObjectOfType<NewPerso>() == null)
		{
			return;
		}

		LevelStatus		firstLevelStatus = Inst.GetStatus(Inst.m_LShownCategorie[0].m_LOnePuzzle[0].m_Filename);

		if (firstLevelStatus.m_State != LevelStatus.State.Virgin)
		{
			return;
		}

		/* Second level to last. */
		for (int i = 0; i < Inst.m_LShownCategorie.Count; ++i)
		{
			for (int j = 0; j < Inst.m_LShownCategorie[i].m_LOnePuzzle.Count; ++j)
			{
				if (i == 0 && j == 0)
				{
					continue;
				}

				LevelStatus ls0 = Inst.GetStatus(Inst.m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename);
				ls0.m_State = LevelStatus.State.Closed;
			}
		}
	}

	/// <summary>
	/// Creates a status, with the level's full price, for each shown level that has none; in puzzle
	/// mode Closed levels are reopened as Virgin (Locked ones are left to their lock level).
	/// </summary>
	void VerifyStatusList()
	{
		bool IsSomethingChanged = false;

		// A new record takes its game type from the scene, in the same goose, runner, puzzle
		// priority as RefreshCurrentGame.
		bool isGoose	= FindObjectOfType<GooseBoard>() != null ? true : false;
		bool isRunner	= FindObjectOfType<RunnerLevelGenerator>() != null ? true : false;

		for (int i = 0; i < m_LShownCategorie.Count; ++i)
		{
			for (int j = 0; j < m_LShownCategorie[i].m_LOnePuzzle.Count; ++j)
			{
				if (m_LShownCategorie[i].m_LOnePuzzle[j] != null)
				{
					LevelStatus ls = GetStatus(m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename);
					
					if (Inst.m_CurrentGame == LevelStatus.GameType.Puzzle && ls != null)
					{
						if (ls.m_State == LevelStatus.State.Closed)
						{
							ls.m_State = LevelStatus.State.Virgin;
						}
					}

					if (ls == null)
					{
						ls = new LevelStatus();

						if (isGoose)
							ls.m_GameType = LevelStatus.GameType.Goose;
						else if (isRunner)
							ls.m_GameType = LevelStatus.GameType.Runner;
						else
							ls.m_GameType = LevelStatus.GameType.Puzzle;
						
						ls.m_CurrentPrice = m_LShownCategorie[i].m_LOnePuzzle[j].m_Price;
						ls.m_Filename = m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename;
						// Otherwise the state keeps its default, Virgin (0).
						if (m_LShownCategorie[i].m_LOnePuzzle[j].m_LockLevel > 0)
							ls.m_State = LevelStatus.State.Locked;

						m_LStatus.Add(ls);
						IsSomethingChanged = true;
					}
				}
			}
		}

		// Only added records trigger a save; reopening Closed records alone does not save here.
		if (IsSomethingChanged)
		{
			SaveStatus();
		}
	}

	/// <summary>
	/// Returns null when the resource is missing.
	/// </summary>
	static T TryLoadResource<T>(string str) where T : UnityEngine.Object
	{
		T pref = (T)Resources.Load(str);
		return (pref);
	}

	/// <summary>
	/// Throws with the path when the resource is missing, for assets that must always be present.
	/// </summary>
	static T LoadResource<T>(string str) where T : UnityEngine.Object
	{
		T pref = TryLoadResource<T>(str);
		if (pref == null)
		{
			throw new System.Exception("This resource '" + str + "' should always exist as fallback");
		}

		return (pref);
	}

	/// <summary>
	/// Redraws the same page without resetting partial prices; keeping the index also skips the
	/// refund.
	/// </summary>
	public void RefreshCurrentCat()
	{
		SetCategorie(m_CurrentCategorie, false);
	}

	/// <summary>
	/// The pulses are rebuilt from scratch on each redraw. Only levels that are Virgin, not started
	/// and fully paid get one, and slot i of the page drives button i.
	/// </summary>
	void ComputeActVirginPuzzle()
	{
		m_ActMgr2.ToTheEnd();
		m_ActMgr2.Clear();

		for (int i = 0; i < m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle.Count; ++i)
		{
			if (m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[i] == null)
				continue;
			LevelStatus ls = GetStatus(m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[i].m_Filename);

			if (ls.m_State == LevelStatus.State.Virgin && !ls.m_IsWIP && ls.m_CurrentPrice == 0)
			{
				m_ActMgr2.Add(ComputeActVirginPuzzle_LL(m_LBTLaunchPzl[i].gameObject));
			}
		}
	}

	/// <summary>
	/// Scales the button from 1.0 down to 0.75 and back, 0.4 s each way, and loops until cleared.
	/// </summary>
	ActionBase	ComputeActVirginPuzzle_LL(GameObject _Go)
	{
		ActionSerie ASIn = new ActionSerie();

		ActionInterpolate ActIntIn = new ActionInterpolate(InterpolateFct.Equations.SineEaseOut, 1.0f, 0.75f, 0.4f);
		ActIntIn.m_UpdateValue += () =>
		{
			float ftmp = ActIntIn.GetValue();
			_Go.transform.localScale = Vector3.one * ftmp;
		};

		ActionInterpolate ActIntOut = new ActionInterpolate(InterpolateFct.Equations.SineEaseOut, 0.75f, 1.0f, 0.4f);
		ActIntOut.m_UpdateValue += () =>
		{
			float ftmp = ActIntOut.GetValue();
			_Go.transform.localScale = Vector3.one * ftmp;
		};

		ASIn.AddAction(ActIntIn);
		ASIn.AddAction(ActIntOut);
		ASIn.m_IsLooping = true;

		return ASIn;
	}

	/// <summary>
	/// For each level on the page that still has a price owed, the amount already paid goes back to
	/// the purse and the price returns to full. For example, a price of 10 with 4 left refunds 6.
	/// Fully paid levels are not touched. Purse.Refound receives the new total, and the save
	/// happens only when something was refunded.
	/// </summary>
	public void Refound(int _cat)
	{
		int NbMoneyToAdd = 0;

		if (m_LShownCategorie == null || _cat >= m_LShownCategorie.Count)
		{
			return;
		}

		Categorie Cat = m_LShownCategorie[_cat];

		for (int i = 0; i < Cat.m_LOnePuzzle.Count; ++i)
		{
			if (Cat.m_LOnePuzzle[i] != null)
			{
				LevelStatus ls = GetStatus(Cat.m_LOnePuzzle[i].m_Filename);
				int IniPrice = GetPtoPrice(Cat.m_LOnePuzzle[i].m_Filename);
				int CurPrice = ls.m_CurrentPrice;
				int difPrice = 0;
				if (CurPrice > 0)
				{
					difPrice = IniPrice - CurPrice;
					NbMoneyToAdd = NbMoneyToAdd + difPrice;
					ls.m_CurrentPrice = IniPrice;
				}
			}
		}

		if (NbMoneyToAdd > 0)
		{
			m_Purse.Refound(m_Purse.m_NumberCoin + NbMoneyToAdd);
			SaveStatus();
		}
	}

	/// <summary>
	/// An index of -1 means the current page. Empty slots are skipped, so positions in the result
	/// need not match grid slots.
	/// </summary>
	public List<LevelStatus>   GetCurrentCatStatus(int _askCat = -1)
	{
		if (_askCat == -1)
		{
			_askCat = m_CurrentCategorie;
		}

		Categorie Cat = m_LShownCategorie[_askCat];

		List<LevelStatus> Lls = new List<LevelStatus>();
		for (int i = 0; i < 9; ++i)
		{
			if (Cat.m_LOnePuzzle[i] == null)
				continue;
			LevelStatus Ls = GetStatus(Cat.m_LOnePuzzle[i].m_Filename);
			Lls.Add(Ls);
		}

		return Lls;
	}

	/// <summary>
	/// When the page changes, running animations are ended and partial payments on the page being
	/// left are refunded before the index moves. Each of the nine slots then loses its old stars,
	/// is reset, and is either hidden or given its thumbnail, price, stars and status. Afterwards
	/// the pulses and link bars are rebuilt.
	/// </summary>
	public void SetCategorie(int which, bool _resetPrice = true)
	{
		if (which != m_CurrentCategorie)
		{
			AbortActMgr();
			Refound(m_CurrentCategorie);
		}

		m_CurrentCategorie = which;
		Categorie Cat = m_LShownCategorie[which];

		for (int i = 0; i < 9; ++i)
		{
			for (int j = 0; j < m_AStar[i].Count; ++j)
			{
				Destroy(m_AStar[i][j].gameObject);
			}

			m_AStar[i].Clear();

			BT_LaunchPuzzle btlp = m_LBTLaunchPzl[i];
			btlp.Reset();
			if (Cat.m_LOnePuzzle[i] != null)
			{
				m_LBTLaunchPzl[i].gameObject.SetActive(true);

				Color outColor = Color.white;

				Texture2D tex = GetVignette(ref outColor, Cat.m_LOnePuzzle[i].m_Directory, Cat.m_LOnePuzzle[i].m_Filename, which, i);
				if (tex != null)
				{
					btlp.RefreshTexture(tex, Color.white, Cat.m_LOnePuzzle[i].m_Directory, Cat.m_LOnePuzzle[i].m_Filename);
				}

				LevelStatus ls = GetStatus(Cat.m_LOnePuzzle[i].m_Filename);

				// A partly paid level on the shown page goes back to full price without a refund;
				// the refund for a page being left happens in Refound above.
				if (_resetPrice && ls.m_CurrentPrice > 0)
				{
					ls.m_CurrentPrice = GetPtoPrice(Cat.m_LOnePuzzle[i].m_Filename);
				}

				int iNbrStar = ls.m_NbrStars;
				if (FindObjectOfType<RunnerLevelGenerator>())
				{
					iNbrStar = NewPerso.GetNbrStarFromStarCode(ls.m_NbrStars, SelectDifficulty.m_DifficultyLevel);
				}

				// At most three stars are drawn, whatever the stored count.
				m_AStar[i].AddRange(ComputeStars(btlp.gameObject, Mathf.Min(3, iNbrStar)));

				btlp.RefreshFromStatus(ls, GetPto(Cat.m_LOnePuzzle[i].m_Filename));
			}
			else
			{
				m_LBTLaunchPzl[i].gameObject.SetActive(false);
			}
		}

		ComputeActVirginPuzzle();

		RefreshLink();
	}

	/// <summary>
	/// Column bar i shows when column i is fully Done, checked from its top slot i. Row bar i is
	/// checked from slot i*3. IsCompete ignores empty slots. Both bars are tinted with the category
	/// colour at half alpha.
	/// </summary>
	void RefreshLink()
	{
		for (int i = 0; i < 3; ++i)
		{
			string filename = GetFinaleName(i);
			m_PZLLinkV[i].GetComponent<Renderer>().enabled = filename != string.Empty && IsCompete(filename, false, true, false);

			Color c = m_ParseCat.GetCurrentColor();
			c.a = 0.5f;

			m_PZLLinkV[i].color = c;
		}

		for (int i = 0; i < 3; ++i)
		{
			string filename = GetFinaleName(i * 3);
			m_PZLLinkH[i].GetComponent<Renderer>().enabled = filename != string.Empty && IsCompete(filename, true, false, false);

			Color c = m_ParseCat.GetCurrentColor();
			c.a = 0.5f;

			m_PZLLinkH[i].color = c;
		}
	}

	/// <summary>
	/// Spaces stars evenly along the top edge of the button's collider. With a width of 3 and two
	/// stars, blocSize is 1, so the stars sit at -0.5 and +0.5 from the centre. Each star sits 0.1
	/// further forward in z so they overlap in order.
	/// </summary>
	List<GameObject> ComputeStars(GameObject _root, int _nbr)
	{
		List<GameObject> Res = new List<GameObject>();
		Bounds bd = _root.GetComponent<Collider>().bounds;
		float blocSize = bd.size.x / (_nbr + 1);

		for (int i = 0; i < _nbr; ++i)
		{
			GameObject Go = Instantiate(m_StarPrefab);
			Go.transform.parent = m_StarRoot.transform;
			if (FindObjectOfType<RunnerLevelGenerator>())
			{
				Go.GetComponent<SpriteRenderer>().sprite = RunnerLevelGenerator.Instance.m_LSpriteStar[SelectDifficulty.m_DifficultyLevel];
				Go.transform.localScale = Vector3.one * (_nbr >= 3 ? 1.0f : 0.75f);
			}
			else
			{
				Go.transform.localScale = Vector3.one * (_nbr >= 3 ? 1.7f : 1.3f);
			}

			Vector3 pos = _root.transform.position;
			pos.z -= 1.0f + i * 0.1f;
			pos.x += blocSize * (i + 1) - bd.size.x / 2;
			pos.y += bd.size.y / 2;

			Go.transform.position = pos;

			Res.Add(Go);
		}

		return Res;
	}

	/// <summary>
	/// Repeats the ComputeStars layout every frame so stars follow buttons that are scaling or
	/// moving. A star list at slot i needs a button at slot i.
	/// </summary>
	void UpdateStarPos()
	{
		for (int i = 0; i < m_AStar.Length; ++i)
		{
			for (int j = 0; j < m_AStar[i].Count; ++j)
			{
				Bounds bd = m_LBTLaunchPzl[i].GetComponent<Collider>().bounds;
				float blocSize = bd.size.x / (m_AStar[i].Count + 1);

				Vector3 pos = m_LBTLaunchPzl[i].transform.position;
				pos.z -= 1.0f + j * 0.1f;
				pos.x += blocSize * (j + 1) - bd.size.x / 2;
				pos.y += bd.size.y / 2;

				m_AStar[i][j].transform.position = pos;
			}
		}
	}

	static public string GetCurrentCategorieName()
	{
		if (Inst.m_LShownCategorie == null ||
			Inst.m_CurrentCategorie >= Inst.m_LShownCategorie.Count)
		{
			// Fallback name used when categories are not loaded yet or the index is out of range.
			return "Categorie";
		}

		return Inst.m_LShownCategorie[Inst.m_CurrentCategorie].m_Name;
	}

	/// <summary>
	/// Returns the page index holding the level, or -1.
	/// </summary>
	public int GetCatIndex(string _filename)
	{
		for (int i = 0; i < m_LShownCategorie.Count; ++i)
		{
			for (int j = 0; j < m_LShownCategorie[i].m_LOnePuzzle.Count; ++j)
			{
				if (m_LShownCategorie[i].m_LOnePuzzle[j] != null && m_LShownCategorie[i].m_LOnePuzzle[j].m_Filename == _filename)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Casts a ray along +z from z = -100 through the drop point against each filled slot's button
	/// and pink collider. Only Virgin levels, or any level when the slot has goose all-open set,
	/// with a price still owed accept coins. If more is dropped than owed, the price drops to 0 and
	/// the surplus goes back through HowMuchBack: price 3, drop 5 gives back 2. Otherwise the drop
	/// is subtracted: price 3, drop 3 leaves 0. It returns true after the first slot hit.
	/// </summary>
	public bool TryBuyPuzzle(ref int HowMuchBack, Vector3 _Pos, int HowMuch)
	{
		Categorie Cat = m_LShownCategorie[m_CurrentCategorie];

		string lvlname;

		Vector3 Cam = _Pos;
		Cam.z = -100.0f;

		Ray ray = new Ray(Cam, new Vector3(0, 0, 1));
		HowMuchBack = 0;
		for (int i = 0; i < 9; ++i)
		{
			BoxCollider bc = m_LBTLaunchPzl[i].transform.GetComponent<BoxCollider>();
			BoxCollider pc = m_LPinkButtonCollider[i];
			if (Cat.m_LOnePuzzle[i] != null)
			{
				RaycastHit hit;
				if ((bc.Raycast(ray, out hit, 1000.0f) || pc.Raycast(ray, out hit, 1000.0f)))
				{
					lvlname = Cat.m_LOnePuzzle[i].m_Filename;
					LevelStatus PS = GetStatus(lvlname);
					if (GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsGooseAllOpen() || PS.m_State == LevelStatus.State.Virgin) 
					{
						if (PS.m_CurrentPrice > 0)
						{
							if (HowMuch > PS.m_CurrentPrice)
							{
								HowMuchBack = HowMuch - PS.m_CurrentPrice;
								PS.m_CurrentPrice = 0;
							}
							else
							{
								PS.m_CurrentPrice -= HowMuch;
								SoundMgr.PlaySoundOnCam("Sound/MENU_Coin_on_puzzle");
							}


							if (PS.m_CurrentPrice >= 0) NbrSoundMgr.PlayNumber(PS.m_CurrentPrice, NbrSoundMgr.Option.BASE);

							ActionSerie AS = new ActionSerie();

							AS.AddAction(m_LBTLaunchPzl[i].ComputePayAct(PS.m_CurrentPrice));


							// Deferring the redraw and save to the end of the pay animation keeps
							// the button from changing mid-animation. The method returns right
							// after queuing, so the captured i still names this slot.
							ActionDelegate ADeleg1 = new ActionDelegate();
							ADeleg1.StartActionEvent += () =>
							{
								RefreshCurrentCat();
								SaveStatus();

								if (PS.m_CurrentPrice == 0)
								{
									SoundMgr.PlaySoundOnCam("Sound/INGAME_Complete");
									Instantiate(m_ParticlePuzzleBought, m_LBTLaunchPzl[i].gameObject.transform.position, m_ParticlePuzzleBought.transform.rotation);
								}
							};
							AS.AddAction(ADeleg1);

							m_ActMgr.Add(AS);
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Also clears MenuP's queue, so no animation from either object outlives a page change.
	/// </summary>
	public void AbortActMgr()
	{
		m_ActMgr.ToTheEnd();
		m_ActMgr.Clear();

		m_MP.m_ActMgr.ToTheEnd();
		m_MP.m_ActMgr.Clear();
	}

	void FixedUpdate()
	{
		// Play time counts only while the pull tab is up and a level is current. It is added to
		// the level and to the slot's totals for the game.
		if (m_Tirette.m_State == BT_Tirette.State.Up && BT_LaunchPuzzle.CurrentLevel != string.Empty)
		{
			LevelStatus LS = GetStatus(BT_LaunchPuzzle.CurrentLevel);

			// A missing record is reported once instead of throwing every physics step.
			if (LS == null) BugFix.ReportOnce("BT_ListPuzzle.FixedUpdate_NullStatus", "CurrentLevel " + BT_LaunchPuzzle.CurrentLevel);

			if (LS != null) LS.m_TimeCount += Time.fixedDeltaTime;

			switch (m_CurrentGame)
			{
				case LevelStatus.GameType.Goose:
					GameMgr.m_Instance.m_SlotMgr.CurrentSlot_AddPlayerInGameTime(Time.fixedDeltaTime);
					GameMgr.m_Instance.m_SlotMgr.CurrentSlot_AddGooseTime(Time.fixedDeltaTime);
					break;

				case LevelStatus.GameType.Puzzle:
					GameMgr.m_Instance.m_SlotMgr.CurrentSlot_AddPlayerInGameTime(Time.fixedDeltaTime);
					GameMgr.m_Instance.m_SlotMgr.CurrentSlot_AddPuzzleTime(Time.fixedDeltaTime);
					break;

				case LevelStatus.GameType.Runner:
					GameMgr.m_Instance.m_SlotMgr.CurrentSlot_AddPlayerInGameTime(Time.fixedDeltaTime);
					GameMgr.m_Instance.m_SlotMgr.CurrentSlot_AddRunnerTime(Time.fixedDeltaTime);
					break;

				default:
					break;
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		m_ActMgr.Update();
		m_ActMgr2.Update();
	}

	void LateUpdate()
	{
		// Runs after Update so stars use the button positions the animations just set.
		UpdateStarPos();
	}

	/// <summary>
	/// Hides the last star on the won slot. A large, transparent star is spawned in front of the
	/// camera and flies onto it in 0.75 s with a full spin and a fade-in; the real star is then
	/// shown and the flying one destroyed. The won slot needs at least one star.
	/// </summary>
	ActionBase AddNewStar()
	{
		int Idx = GetIndex(m_LastLevelWon);
		int Count = m_AStar[Idx].Count;

		Transform TR = m_AStar[Idx][Count - 1].transform;

		m_AStar[Idx][Count - 1].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);


		GameObject Star = Instantiate(m_StarPrefab);
		Destroy(Star.GetComponent<CamOrthoSync>());

		Star.transform.position = Camera.main.transform.position + new Vector3(0, 0, 1);
		Star.transform.localScale = Vector3.one * (Camera.main.orthographicSize * 5.0f);
		Star.layer = LayerMask.NameToLayer("Front");
		Star.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);

		ActionSerie AS = new ActionSerie();

		ActionInterpolateVec ActInScl = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, Star.transform.localScale, TR.transform.localScale, 0.75f);
		ActInScl.m_UpdateValue += () =>
		{
			Vector3 Go = ActInScl.GetValue();
			Star.transform.localScale = Go;
		};

		ActionInterpolateVec ActInPos = new ActionInterpolateVec(InterpolateFct.Equations.ExpoEaseOut, Star.transform.position, TR.transform.position, 0.75f);
		ActInPos.m_UpdateValue += () =>
		{
			Vector3 Go = ActInPos.GetValue();
			Go.z = -3.0f;
			Star.transform.position = Go;
		};

		ActionInterpolate ActInRot = new ActionInterpolate(InterpolateFct.Equations.QuadEaseIn, 0.0f, 360.0f, 0.75f);
		ActInRot.m_UpdateValue += () =>
		{
			Star.transform.rotation = Quaternion.Euler(0.0f, 0.0f, ActInRot.GetValue());
		};

		ActionInterpolate ActInAlpha = new ActionInterpolate(InterpolateFct.Equations.QuadEaseIn, 0.0f, 1.0f, 0.35f);
		ActInAlpha.m_UpdateValue += () =>
		{
			Star.GetComponent<Renderer>().material.color = new Color(1, 1, 1, ActInAlpha.GetValue());
		};

		ActionParallel AP = new ActionParallel();
		AP.AddAction(ActInScl);
		AP.AddAction(ActInPos);
		AP.AddAction(ActInAlpha);
		AP.AddAction(ActInRot);
		AP.AddAction(new ActionPlaySound("Sound/MENU_Add_Star"));

		ActionDelegate EndAct = new ActionDelegate();
		EndAct.StartActionEvent += () =>
		{
			m_AStar[Idx][Count - 1].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
			Destroy(Star);
		};

		AS.AddAction(AP);
		AS.AddAction(EndAct);

		return AS;
	}

	/// <summary>
	/// Every star on the won slot bounces to double size in 0.5 s and back in 0.3 s, all at the
	/// same time.
	/// </summary>
	ActionBase GrowStars()
	{
		int Idx = GetIndex(m_LastLevelWon);
		int Count = m_AStar[Idx].Count;
		List<GameObject>   LGO = m_AStar[Idx];
		ActionParallel AP = new ActionParallel();

		for (int i = 0; i < LGO.Count; ++i)
		{
			GameObject GOStr = LGO[i].gameObject;
			GOStr.GetComponent<CamOrthoSync>().enabled = false;
			Vector3 Scl = GOStr.transform.localScale;
			ActionSerie AStr = new ActionSerie();

			ActionInterpolateVec ActInt1 = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, Scl, Scl * 2.0f, 0.5f);

			ActInt1.m_UpdateValue += () =>
			{
				// A redraw can destroy the stars mid-animation, and Unity's null check catches
				// destroyed objects.
				if (GOStr == null)
					return;
				if (GOStr.transform == null)
					return;
				GOStr.transform.localScale = ActInt1.GetValue();
			};

			AStr.AddAction(ActInt1);

			ActionInterpolateVec ActInt2 = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn, Scl * 2.0f, Scl, 0.3f);

			ActInt2.m_UpdateValue += () =>
			{
				if (GOStr == null)
					return;
				if (GOStr.transform == null)
					return;
				GOStr.transform.localScale = ActInt2.GetValue();
			};

			AStr.AddAction(ActInt2);

			AP.AddAction(AStr);
		}
		return AP;
	}

	ActionBase ActAppearLink(SpriteRenderer _sprt)
	{
		// Fades to 0.5, the same alpha RefreshLink uses.
		ActionInterpolate ActInt = new ActionInterpolate(InterpolateFct.Equations.SineEaseIn, 0.0f, 0.5f, 0.3f);

		ActInt.m_UpdateValue += () =>
		{
			SetSpriteAlpha(_sprt, ActInt.GetValue());
		};

		return ActInt;
	}

	void SetSpriteAlpha(SpriteRenderer _sprt, float _a)
	{
		Color C = _sprt.color;
		C.a = _a;
		_sprt.color = C;
	}

	/// <summary>
	/// Builds one serial sequence. It holds an optional spin-in of the won button, the new-star
	/// step, row and column bonuses, the full-page star spin, and the page bonus. Then it adds a
	/// wait, an optional picture and an optional tutorial. Row and column come from the slot: slot
	/// 5 is row 1 (slots 3, 4, 5) and column 2 (slots 2, 5, 8). Only the middle button of a row or
	/// column drops coins.
	/// </summary>
	public void PuzzleIsDone(string _filename, bool _pzl, bool _line, bool _colonne, bool _page, bool eyeappear = false, bool showtuto = false)
	{
		ActionSerie	ActionToAdd = new ActionSerie();
		m_LastLevelWon = _filename;

		if (_pzl)
		{
			ActionToAdd.AddAction(ComputeActPuzzleDone(GetIndex(_filename)));
		}

		int Idx = GetIndex(m_LastLevelWon);
		int Count = m_AStar[Idx].Count;

		ActionDelegate ActWait = new ActionDelegate();
		ActWait.DoActionEvent += () =>
{
	return false;
};

		ActionToAdd.AddAction(ActWait);

		int iNbrStar = GetStatus(_filename).m_NbrStars;
		if (FindObjectOfType<RunnerLevelGenerator>())
		{
			iNbrStar = NewPerso.GetNbrStarFromStarCode(GetStatus(_filename).m_NbrStars, SelectDifficulty.m_DifficultyLevel);
		}
		if (iNbrStar <= 3)
		{
			List<GameObject> LGO = m_AStar[Idx];
			for (int i = 0; i < LGO.Count; ++i)
			{
				LGO[i].transform.localScale = Vector3.one * 1;
			}


			if (RunnerLevelGenerator.Instance == null)
			{
				// Hides the newest star so AddNewStar can reveal it; the slot must already have a
				// star.
				m_AStar[Idx][Count - 1].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
			}

			ActionDelegate ADeleg = new ActionDelegate();
			ADeleg.DoActionEvent += () =>
			{
				// Holds the sequence on the pull tab's IsFullDown state.
				return !m_Tirette.IsFullDown;
			};

			ActionToAdd.AddAction(ADeleg);


			if (RunnerLevelGenerator.Instance == null)
			{
				ActionToAdd.AddAction(new ActionInsertAction(AddNewStar));
			}


			// A third star also makes the whole set bounce.
			if (iNbrStar >= 3)
			{
				ActionToAdd.AddAction(new ActionInsertAction(GrowStars));
			}
		}

		if (_line)
		{
			// Idx / 3 is already integer division, so CeilToInt gets a whole number and the bar
			// index is the row.
			SetSpriteAlpha(m_PZLLinkH[Mathf.CeilToInt(Idx / 3)], 0.0f);

			ActionParallel BP = new ActionParallel();

			ActionDelegate ADeleg1 = new ActionDelegate();
			ADeleg1.StartActionEvent += () =>
			{
				SoundMgr.PlaySoundOnCam("Sound/MENU_Bonus_Line");
			};
			BP.AddAction(ADeleg1);

			List<int> I = GetBroIndex(_filename, true, false, false);
			// Picks the middle entry: (3 - 1) / 2 = 1 for a row, and (9 - 1) / 2 = 4 for a full
			// page.
			int Cpt = (int)((I.Count - 1) / 2.0f);
			for (int i = 0; i < I.Count; ++i)
			{
				if (m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[I[i]] != null)
				{
					BP.AddAction(ComputeActPuzzleCoin(I[i], i == Cpt, 2));
				}
			}

			ActionToAdd.AddAction(BP);
			ActionToAdd.AddAction(ActAppearLink(m_PZLLinkH[Mathf.CeilToInt(Idx / 3)]));
		}

		if (_colonne)
		{
			SetSpriteAlpha(m_PZLLinkV[Mathf.CeilToInt(Idx % 3)], 0.0f);
			ActionParallel CP = new ActionParallel();

			ActionDelegate ADeleg1 = new ActionDelegate();
			ADeleg1.StartActionEvent += () =>
			{
				SoundMgr.PlaySoundOnCam("Sound/MENU_Bonus_Line");
			};
			CP.AddAction(ADeleg1);

			List<int> I = GetBroIndex(_filename, false, true, false);
			int Cpt = (int)((I.Count - 1) / 2.0f);
			for (int i = 0; i < I.Count; ++i)
			{

				if (m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[I[i]] != null)
				{
					CP.AddAction(ComputeActPuzzleCoin(I[i], i == Cpt, 2));
				}
			}

			if (_line)
			{
				// When both a row and a column complete, a 0.5 s pause separates the two bonuses.
				ActionToAdd.AddAction(new ActionWait(0.5f));
			}

			ActionToAdd.AddAction(CP);
			ActionToAdd.AddAction(ActAppearLink(m_PZLLinkV[Mathf.CeilToInt(Idx % 3)]));
		}

		bool IsComplete = false;

		// The whole-grid bonus fires only when this level reaches exactly three stars and all
		// other levels of the page already have three.
		if (iNbrStar == 3)
		{
			IsComplete = true;
			for (int i = 0; i < 9; ++i)
			{
				if (GetFinaleName(i) == string.Empty)
					continue;
				int iNbrStarI = GetStatus(GetFinaleName(i)).m_NbrStars;
				if (FindObjectOfType<RunnerLevelGenerator>())
				{
					iNbrStarI = NewPerso.GetNbrStarFromStarCode(iNbrStarI, SelectDifficulty.m_DifficultyLevel);
				}

				// The won level is skipped because its own count was already checked above.
				if (Idx != i && iNbrStarI < 3)
				{
					IsComplete = false;
					break;
				}
			}
		}

		if (IsComplete)
		{
			ActionParallel DP = new ActionParallel();

			ActionDelegate ADeleg1 = new ActionDelegate();
			ADeleg1.StartActionEvent += () =>
			{
				SoundMgr.PlaySoundOnCam("Sound/MENU_Bonus_Line");
			};
			DP.AddAction(ADeleg1);

			for (int i = 0; i < m_AStar.Length; ++i)
			{
				for (int j = 0; j < m_AStar[i].Count; ++j)
				{
					GameObject Str = m_AStar[i][j];
					ActionInterpolate ActInt = new ActionInterpolate(InterpolateFct.Equations.QuadEaseIn, 0.0f, 360.0f, 0.5f);
					ActInt.m_UpdateValue += () =>
					{
						if (Str == null)
							return;
						Str.transform.rotation = Quaternion.Euler(0.0f, 0.0f, ActInt.GetValue());
					};
					DP.AddAction(ActInt);
				}
			}

			ActionToAdd.AddAction(DP);

			ActionSerie ASS = new ActionSerie();
			// Two rounds of six coins from the centre slot, 4, each after a 0.1 s pause.
			for (int i = 0; i < 2; ++i)
			{
				if (m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[4] != null)
				{
					ASS.AddAction(new ActionWait(0.1f));
					ASS.AddAction(ComputeActPuzzleCoin(4, true, 6));
				}
			}
			ActionToAdd.AddAction(ASS);
		}

		if (_page)
		{
			ActionParallel DP = new ActionParallel();


			ActionDelegate ADeleg1 = new ActionDelegate();
			ADeleg1.StartActionEvent += () =>
			{
				SoundMgr.PlaySoundOnCam("Sound/MENU_Bonus_Line");
			};
			DP.AddAction(ADeleg1);


			List<int> I = GetBroIndex(_filename, false, false, true);
			int Cpt = (int)((I.Count - 1) / 2.0f);
			for (int i = 0; i < I.Count; ++i)
			{
				if (m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[I[i]] != null)
				{
					bool C = i == Cpt;
					DP.AddAction(ComputeActPuzzleCoin(I[i], C, 3));
				}
			}

			if (_colonne)
			{
				ActionToAdd.AddAction(new ActionWait(0.5f));
			}

			ActionToAdd.AddAction(DP);
		}

		// Reassigning creates a new step; the first ActWait is already in the sequence.
		ActWait = new ActionDelegate();
		ActWait.DoActionEvent += () =>
		{
			return false;
		};

		ActionToAdd.AddAction(ActWait);

		if (eyeappear)
		{
			ActionToAdd.AddAction(BT_ShowPicture.Instance.OnAppear());
		}

		// Built every time but queued only when showtuto is set.
		ActionDelegate ActSeeTutoAnim = new ActionDelegate();
		ActSeeTutoAnim.StartActionEvent += () =>
		{
			TutoClicNextChapter.Instance.Go();
		};

		if (showtuto)
		{
			ActionToAdd.AddAction(ActSeeTutoAnim);
		}

		m_ActMgr.Add(ActionToAdd);
	}

	/// <summary>
	/// A row gives that row's three slots, a column gives its three slots, and a page gives all
	/// nine; combined flags are merged without duplicates. For slot 4 with both row and column, the
	/// result is 3, 4, 5, 1, 7.
	/// </summary>
	List<int> GetBroIndex(string _fileName, bool _Line, bool _Col, bool _Page)
	{
		List<int> Res = new List<int>();

		int Idx = GetIndex(_fileName);
		if (_Line)
		{
			int a = 0;
			if (Idx <= 2)
			{
				a = 0;
			}
			else if (Idx >= 6)
			{
				a = 6;
			}
			else
			{
				a = 3;
			}

			Res.Add(a);
			Res.Add(a + 1);
			Res.Add(a + 2);
		}
		if (_Col)
		{
			int a = (Idx % 3);

			Res.Add(a);
			Res.Add(a + 3);
			Res.Add(a + 6);
		}
		if (_Page)
		{
			for (int i = 0; i < 9; ++i)
			{
				Res.Add(i);
			}
		}

		return Res.Distinct().ToList();
	}

	/// <summary>
	/// True only when every filled sibling slot is Done; empty slots do not count against it.
	/// </summary>
	public bool IsCompete(string _file, bool _Line, bool _Col, bool _Page)
	{
		bool Res = true;
		List<int> LLS = GetBroIndex(_file, _Line, _Col, _Page);

		for (int i = 0; i < LLS.Count; ++i)
		{
			if (m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[LLS[i]] != null && GetStatus(m_LShownCategorie[m_CurrentCategorie].m_LOnePuzzle[LLS[i]].m_Filename).m_State != LevelStatus.State.Done)
			{
				Res = false;
			}
		}

		return Res;
	}

	/// <summary>
	/// Squashes the button to 15% in 0.4 s, then bounces it back in 0.15 s while z stays 1.
	/// Alongside, after 0.1 s and when _coin is set, it spawns _nbrCoin coins. m_LastLevelWon
	/// points at this slot during the spawning, then gets back the value it had when this action
	/// was built.
	/// </summary>
	ActionBase ComputeActPuzzleCoin(int _index, bool _coin = false, int _nbrCoin = 1)
	{
		GameObject Go = m_LBTLaunchPzl[_index].gameObject;
		Vector3 Scl = Go.transform.localScale;

		ActionSerie AS = new ActionSerie();

		ActionInterpolateVec ActInt = new ActionInterpolateVec(InterpolateFct.Equations.ExpoEaseOut, Scl, Scl * 0.15f, 0.4f);
		ActInt.m_UpdateValue += () =>
		{
			Vector3 S = ActInt.GetValue();
			S.z = 1.0f;
			Go.transform.localScale = S;
		};

		ActionInterpolateVec ActIntBack = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, Scl * 0.15f, Scl, 0.15f);
		ActIntBack.m_UpdateValue += () =>
		{
			Vector3 S = ActIntBack.GetValue();
			S.z = 1.0f;
			Go.transform.localScale = S;
		};
		ActionParallel AP = new ActionParallel();

		ActionSerie AS2 = new ActionSerie();
		AS2.AddAction(new ActionWait(0.1f));

		if (_coin)
		{
			string Tmp = m_LastLevelWon;
			ActionDelegate ADel = new ActionDelegate();
			ADel.StartActionEvent += () =>
			{
				m_LastLevelWon = GetFinaleName(_index);
			};

			ActionDelegate ADel2 = new ActionDelegate();
			ADel2.StartActionEvent += () =>
			{
				m_LastLevelWon = Tmp;
			};

			AS2.AddAction(ADel);
			for (int i = 0; i < _nbrCoin; ++i)
			{
				AS2.AddAction(new ActionInsertAction(PlopCoin));
			}
			AS2.AddAction(ADel2);
		}

		AP.AddAction(ActIntBack);
		AP.AddAction(AS2);

		AS.AddAction(ActInt);
		AS.AddAction(AP);

		return AS;
	}

	/// <summary>
	/// Reads m_LastLevelWon when called, which is why ComputeActPuzzleCoin wraps it in
	/// ActionInsertAction between the swap steps. The coin appears one unit in front of the button
	/// with gravity off and bounces in over 0.25 s. After 0.15 s it is handed to MenuP.AddCoin.
	/// </summary>
	ActionBase PlopCoin()
	{
		int Idx = GetIndex(m_LastLevelWon);
		GameObject CoinGo = Instantiate(m_CoinPrefab);

		Vector3 po = m_LBTLaunchPzl[Idx].transform.position;
		po.z--;
		CoinGo.transform.position = po;
		CoinGo.transform.localScale = Vector3.one;
		CoinGo.GetComponent<Rigidbody>().useGravity = false;
		CoinGo.GetComponent<CamOrthoSync>().enabled = false;
		ActionSerie AS = new ActionSerie();

		ActionInterpolateVec ActInt = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, Vector3.zero, Vector3.one, 0.25f);
		ActInt.m_UpdateValue += () =>
		{
			Vector3 V = ActInt.GetValue();
			V.z = 1.0f;
			CoinGo.transform.localScale = V;
		};

		ActionDelegate ADel = new ActionDelegate();
		ADel.StartActionEvent += () =>
		{
			m_MP.AddCoin(CoinGo.GetComponent<Coin>());
		};

		AS.AddAction(ActInt);
		AS.AddAction(new ActionWait(0.15f));
		AS.AddAction(ADel);

		return AS;
	}

	/// <summary>
	/// Collapses the button to zero and waits on the pull tab's Down state, then 0.25 s more. The
	/// button then grows back over 1 s while spinning 1080 degrees, three turns. Random.Range with
	/// int bounds excludes the maximum, so the sound suffix is 1, 2 or 3.
	/// </summary>
	ActionBase ComputeActPuzzleDone(int _index)
	{
		GameObject Go = m_LBTLaunchPzl[_index].gameObject;
		Vector3 Scl = Go.transform.localScale;

		ActionSerie ASIn = new ActionSerie();

		ActionDelegate ADel = new ActionDelegate();
		ADel.StartActionEvent += () =>
		{
			Go.transform.localScale = Vector3.zero;
		};

		ActionInterpolateVec ActInt = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, Vector3.zero, Scl, 1.0f);
		ActInt.m_UpdateValue += () =>
		{
			Vector3 sc = ActInt.GetValue();
			sc.z = 1.0f;
			Go.transform.localScale = sc;
		};

		ActionInterpolate ActIntRot = new ActionInterpolate(InterpolateFct.Equations.QuadEaseOut, 0.0f, 1080.0f, 1.0f);
		ActIntRot.m_UpdateValue += () =>
		{
			Go.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, ActIntRot.GetValue()));
		};

		ActionDelegate TotoDelegate = new ActionDelegate();
		TotoDelegate.DoActionEvent += () =>
		{
			return !(m_Tirette.m_State == BT_Tirette.State.Down);
		};

		ASIn.AddAction(ADel);
		ASIn.AddAction(TotoDelegate);
		ASIn.AddAction(new ActionWait(0.25f));


		ActionParallel AP = new ActionParallel();
		AP.AddAction(ActInt);
		AP.AddAction(ActIntRot);
		AP.AddAction(new ActionPlaySound("Sound/NOOM_REACTION_YEAH_0" + UnityEngine.Random.Range(1, 4)));
		ASIn.AddAction(AP);

		return ASIn;
	}

	/// <summary>
	/// Runs one demo at a time, and only when the purse holds coins. The hand appears 4 units in
	/// front of the first coin and, after 1.5 s, drags to _Pos in x and y over 1 s while keeping
	/// its z. It then disappears, and the running flag clears 0.5 s later.
	/// </summary>
	public void CreateActTutoHowToPay(Vector3 _Pos)
	{
		if (m_TutoHandIsRunning)
		{
			return;
		}

		if (m_Purse == null || m_Purse.m_NumberCoin == 0)
		{
			return;
		}

		m_TutoHandIsRunning = true;

		Vector3 Depart = m_Coin1.transform.position;
		Depart.z = m_Coin1.transform.position.z - 4;

		ActionSerie ASTotoToBuyPuzzle = new ActionSerie();

		ActionDelegate ADelApp = new ActionDelegate();
		ADelApp.StartActionEvent += () =>
		{
			m_TutoHand.transform.position = Depart;
			m_TutoHand.SetTrigger("Apparition");
			m_TutoCoin.enabled = true;
		};
		ASTotoToBuyPuzzle.AddAction(ADelApp);


		ASTotoToBuyPuzzle.AddAction(new ActionWait(1.5f));


		ActionDelegate ADelDrag = new ActionDelegate();
		ADelDrag.StartActionEvent += () =>
		{
			m_TutoHand.SetBool("Drag", true);
		};
		ASTotoToBuyPuzzle.AddAction(ADelDrag);


		ActionInterpolateVec AIV = new ActionInterpolateVec(InterpolateFct.Equations.CubicEaseIn, Depart, _Pos, 1.0f);
		AIV.m_UpdateValue += () =>
		{
			Vector3 Go = AIV.GetValue();
			Vector3 Res = m_TutoHand.transform.position;
			Res.x = Go.x;
			Res.y = Go.y;
			m_TutoHand.transform.position = Res;
		};
		ASTotoToBuyPuzzle.AddAction(AIV);


		ASTotoToBuyPuzzle.AddAction(new ActionWait(0.5f));


		ActionDelegate ADelDisp = new ActionDelegate();
		ADelDisp.StartActionEvent += () =>
		{
			m_TutoHand.SetTrigger("Disparition");
			m_TutoCoin.enabled = false;
		};
		ASTotoToBuyPuzzle.AddAction(ADelDisp);


		ASTotoToBuyPuzzle.AddAction(new ActionWait(0.5f));


		ActionDelegate ADelFin = new ActionDelegate();
		ADelFin.StartActionEvent += () =>
		{
			m_TutoHandIsRunning = false;
		};
		ASTotoToBuyPuzzle.AddAction(ADelFin);


		m_ActMgr.Add(ASTotoToBuyPuzzle);
	}
}
