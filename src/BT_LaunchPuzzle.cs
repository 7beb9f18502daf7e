/*
 * A touchable tile in a puzzle or level selection list. RefreshTexture fills its thumbnail and
 * loads the puzzle textures by name, and RefreshFromStatus shows the price badge, shine and
 * turn-page marker from a level's status. OnTouchDown either launches the level or plays a refusal
 * bounce with price feedback. Launching goes to ScPuzzle, GooseBoard or RunnerLevelGenerator,
 * whichever is found first in that order. Animations are queued on a private ActionMgr that is
 * started in Start and stepped in ManualUpdate, so ManualUpdate must run each frame for bounces
 * and coin flights to play.
 */
using System;
using UnityEngine;

public class BT_LaunchPuzzle : Touchable
{
	public string m_PuzzleName = string.Empty;

	public Texture2D m_PuzzleTexture;

	public Texture2D m_PuzzleTextureReal;

	/// <summary>
	/// Holds this tile's queued animations; OnTouchDown adds a new refusal bounce only while it
	/// holds no ActionBase.
	/// </summary>
	private ActionMgr m_ActMgr = new ActionMgr();

	[SerializeField]
	private ScPuzzle m_ScPzl;

	[SerializeField]
	private BT_Tirette m_Tirette;

	[SerializeField]
	private BT_ParseCategories m_ParseCategorie;

	[SerializeField]
	private SpriteRenderer m_Vignette;

	public BT_ListPuzzle m_ListPuzzle;

	public GameObject m_PinkRoot;

	public TextMesh m_TxtPrice;

	public GameObject m_Coin;

	public GameObject m_TurnPage;

	public GameObject m_ShinePrefab;

	[SerializeField]
	private GameObject m_CoinPrefab;

	private Vector3 OriScale = Vector3.zero;

	/// <summary>
	/// -1 means Launch has not run yet, which makes the first ManualUpdate record the start time.
	/// </summary>
	private float StartTime = -1f;

	private float m_Duration = 0.6f;

	public Vector3 m_PositionAsPicture = Vector3.zero;

	public Vector3 m_PositionAsLevel = Vector3.zero;

	/// <summary>
	/// Static, so it is shared by every tile. It flips on each refused touch of an unlocked tile
	/// whose price is still full; when it was true before the flip, the price number is spoken
	/// instead of the word clip, so those touches alternate between the two.
	/// </summary>
	private static bool m_RandomChoiceOfWorldForPuzzleLock;

	/// <summary>
	/// Set to the puzzle name when a level is launched from any tile.
	/// </summary>
	public static string CurrentLevel = string.Empty;

	private void Start()
	{
		m_PositionAsLevel = base.transform.localPosition;
		m_ActMgr.Start();
	}

	public override void ManualUpdate()
	{
		base.ManualUpdate();
		m_ActMgr.Update();
		// Only the first call passes this test, because Launch replaces -1 with the current time.
		if (StartTime == -1f)
		{
			OriScale = base.transform.localRotation.eulerAngles;
			Launch();
		}
	}

	public void Launch()
	{
		StartTime = Time.time;
	}

	public override void OnTouchDown()
	{
		// The abort and refund run on every touch, even on touches that are rejected just below.
		m_ListPuzzle.AbortActMgr();
		m_ListPuzzle.Refound(m_ListPuzzle.m_CurrentCategorie);
		// A touch is ignored while a coin is being dragged or the category list is still moving.
		if (BT_Coin.m_ACoinIsInMouse > 0 || m_ParseCategorie.IsMoving())
		{
			return;
		}
		BT_ListPuzzle.LevelStatus status = m_ListPuzzle.GetStatus(m_PuzzleName);
		BT_ListPuzzle.LevelPto pto = m_ListPuzzle.GetPto(m_PuzzleName);
		BT_ListPuzzle.LevelStatus.State state = status.m_State;
		if (state == BT_ListPuzzle.LevelStatus.State.Closed)
		{
			return;
		}
		// While a picture is zoomed, a touch only unzooms it and launches nothing.
		if ((bool)BT_ShowPicture.Instance && BT_ShowPicture.Instance.IsZoomed)
		{
			BT_ShowPicture.Instance.Action(false, true);
			return;
		}
		// A level is playable only when it is not Locked and nothing is left to pay. For example,
		// Virgin at price 0 launches, while Virgin at price 3 takes the refusal path.
		bool flag = status.m_State != BT_ListPuzzle.LevelStatus.State.Locked;
		flag &= (status.m_CurrentPrice == 0);
		if (flag)
		{
			m_ListPuzzle.AbortActMgr();
			CurrentLevel = m_PuzzleName;
			Resources.UnloadUnusedAssets();
			// Only one loader is used, the first one present in this order.
			if ((bool)m_ScPzl)
			{
				ScPuzzle.m_EditorMode = false;
				ScPuzzle.PuzzleName = m_PuzzleName;
				ScPuzzle.m_PuzzleToCompute = m_PuzzleTexture;
				ScPuzzle.m_PuzzleReal = m_PuzzleTextureReal;
				m_ScPzl.LoadPuzzle();
			}
			else if ((bool)GooseBoard.Instance)
			{
				GooseBoard.Instance.LoadCSV(pto, status);
			}
			else if ((bool)RunnerLevelGenerator.Instance)
			{
				RunnerLevelGenerator.Instance.LoadCSV(pto, status);
			}
			m_Tirette.SetState(BT_Tirette.State.Up);
			SoundMgr.PlaySoundOnCam("Sound/MENU_Button_Puzzle", 0.4f, false);
		}
		else if (m_ActMgr.GetLActFromType<ActionBase>().Count == 0)
		{
			// The refusal path runs only when no bounce is queued, so repeated taps do not stack
			// animations. A Locked tile skips the price logic and plays this default clip.
			string snd = "Sound/boung10";
			bool play = false;
			if (status.m_State != BT_ListPuzzle.LevelStatus.State.Locked)
			{
				if (m_RandomChoiceOfWorldForPuzzleLock)
				{
					play = true;
				}
				m_RandomChoiceOfWorldForPuzzleLock = !m_RandomChoiceOfWorldForPuzzleLock;
				// At full price, the player hears whether the purse covers the price, and a
				// how-to-pay tutorial starts when it does.
				if (pto.m_Price == status.m_CurrentPrice)
				{
					if (status.m_CurrentPrice <= m_ListPuzzle.m_Purse.m_NumberCoin)
					{
						snd = "Sound/Numbers/" + NbrSoundMgr.GetPrimaryLang(PrefMgr.GetCurrentLanguage()) + "/WORDS/TRADE COINS FOR THIS PRIZE";
						m_ListPuzzle.CreateActTutoHowToPay(base.transform.position);
					}
					else
					{
						snd = "Sound/Numbers/" + NbrSoundMgr.GetPrimaryLang(PrefMgr.GetCurrentLanguage()) + "/WORDS/YOU NEED MORE COINS TO SELECT THIS PRIZE";
						GameMgr.m_Instance.m_AnalyticsMgr.UseAButton("PuzzleIsExpensive:" + m_PuzzleName);
					}
				}
				else
				{
					// A partly paid price is restored to full. For example, with a full price of 5
					// and a current price of 2, 3 coins are animated at the tile, the status goes
					// back to 5, the badge is refreshed, and the number is spoken.
					int num = pto.m_Price - status.m_CurrentPrice;
					BT_CoinAnim.Inst.CreateAnimCoins(num, base.transform.position, false);
					status.m_CurrentPrice = pto.m_Price;
					RefreshFromStatus(status, pto);
					play = true;
				}
			}
			ActionSerie actionSerie = new ActionSerie();
			actionSerie.AddAction(ComputeActWrong());
			m_ActMgr.Add(actionSerie);
			if (play)
			{
				NbrSoundMgr.PlayNumber(status.m_CurrentPrice, NbrSoundMgr.Option.BASE);
			}
			else
			{
				SoundMgr.PlaySoundOnCam(snd, 1f, false);
			}
		}
	}

	public void RefreshTexture(Texture2D Tex, Color _col, string _direc, string _file)
	{
		m_Vignette.GetComponent<Renderer>().enabled = true;
		Rect rect = new Rect(0f, 0f, Tex.width, Tex.height);
		float num = 0.94921875f;
		m_Vignette.sprite = Sprite.Create(Tex, rect, new Vector2(0.5f, 0.5f));
		m_Vignette.transform.localScale = Vector3.one * num;
		m_Vignette.sprite.name = _file + "_sprite";
		m_Vignette.material.mainTexture = Tex;
		m_Vignette.material.shader = Shader.Find("Sprites/Default");
		m_Vignette.material.color = _col;
		m_PuzzleName = _file;
		string text = "Puzzle/" + _direc + "/" + _file;
		m_PuzzleTexture = (Texture2D)Resources.Load(text);
		m_PuzzleTextureReal = (Texture2D)Resources.Load(text + "Real");
	}

	public void RefreshFromStatus(BT_ListPuzzle.LevelStatus _status, BT_ListPuzzle.LevelPto _pto)
	{
		// In runner mode, the marker shows only on the tile whose file matches the generator's
		// current one, and it is hidden while the win animation plays. Elsewhere it follows
		// m_IsWIP.
		if ((bool)RunnerLevelGenerator.Instance)
		{
			if (RunnerLevelGenerator.Instance.m_CurrentPto != null && RunnerLevelGenerator.Instance.m_CurrentPto.m_Filename == _pto.m_Filename)
			{
				m_TurnPage.GetComponent<Renderer>().enabled = true;
			}
			else
			{
				m_TurnPage.GetComponent<Renderer>().enabled = false;
			}
			if (RunnerWinAnim.Instance.isPlaying)
			{
				m_TurnPage.GetComponent<Renderer>().enabled = false;
			}
		}
		else
		{
			m_TurnPage.GetComponent<Renderer>().enabled = _status.m_IsWIP;
		}
		int lockLevel = _pto.m_LockLevel;
		// A Locked level opens (on the shared status) once the player has won as many different
		// levels of this game as its lock level asks.
		if (_status.m_State == BT_ListPuzzle.LevelStatus.State.Locked && BT_ListPuzzle.GetNbDifferentPuzzleAlreadyWon(_status.m_GameType) >= lockLevel)
		{
			_status.m_State = BT_ListPuzzle.LevelStatus.State.Virgin;
		}
		// When a Done level's picture is zoomed, the shine is left in whatever state it already
		// had.
		if (_status.m_State == BT_ListPuzzle.LevelStatus.State.Done)
		{
			bool flag = true;
			if ((bool)BT_ShowPicture.Instance && BT_ShowPicture.Instance.IsZoomed)
			{
				flag = false;
			}
			if (flag)
			{
				m_ShinePrefab.GetComponent<AnimationScript>().Play();
				m_ShinePrefab.GetComponent<Renderer>().enabled = true;
			}
		}
		else
		{
			m_ShinePrefab.GetComponent<AnimationScript>().Stop();
			m_ShinePrefab.GetComponent<Renderer>().enabled = false;
		}
		// The badge is only ever shown here, never hidden; Reset is what hides it again.
		if (_status.m_State != BT_ListPuzzle.LevelStatus.State.Closed && _status.m_CurrentPrice > 0)
		{
			m_PinkRoot.SetActive(true);
			m_TxtPrice.text = _status.m_CurrentPrice.ToString();
			m_Coin.SetActive(true);
		}
	}

	/// <summary>
	/// A quicker bounce of 0.15 s each way. At its peak, the label switches to the new value,
	/// floored at 0 so that -1 shows 0, and a flying coin animation is inserted at the same time.
	/// </summary>
	public ActionBase ComputePayAct(int _newvalue)
	{
		ActionParallel actionParallel = new ActionParallel();
		ActionDelegate actionDelegate = new ActionDelegate();
		actionDelegate.StartActionEvent += delegate
		{
			m_TxtPrice.text = Mathf.Max(0, _newvalue).ToString();
		};
		actionParallel.AddAction(actionDelegate);
		actionParallel.AddAction(new ActionInsertAction(ComputeActPayCoin));
		return ComputeActWrong(actionParallel, 0.15f, 0.15f);
	}

	/// <summary>
	/// Scales the pink badge uniformly from its current x scale to double and back. For example, x
	/// = 1 grows to 2 over _in seconds, runs _act if one is given, then shrinks back to 1 over _out
	/// seconds.
	/// </summary>
	private ActionBase ComputeActWrong(ActionBase _act = null, float _in = 0.5f, float _out = 0.25f)
	{
		ActionSerie actionSerie = new ActionSerie();
		float x = m_PinkRoot.transform.localScale.x;
		float num = x * 2f;
		ActionInterpolate ActInt = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, x, num, _in);
		// The closures read the interpolators captured above, so each frame applies that action's
		// current value.
		ActInt.m_UpdateValue += delegate
		{
			m_PinkRoot.transform.localScale = Vector3.one * ActInt.GetValue();
		};
		ActionInterpolate ActInt2 = new ActionInterpolate(InterpolateFct.Equations.QuadEaseOut, num, x, _out);
		ActInt2.m_UpdateValue += delegate
		{
			m_PinkRoot.transform.localScale = Vector3.one * ActInt2.GetValue();
		};
		actionSerie.AddAction(ActInt);
		if (_act != null)
		{
			actionSerie.AddAction(_act);
		}
		actionSerie.AddAction(ActInt2);
		return actionSerie;
	}

	/// <summary>
	/// A copy of the coin is placed on the badge coin with its gravity and camera sync turned off.
	/// The copy and all its children are moved to the Front layer.
	/// </summary>
	private ActionBase ComputeActPayCoin()
	{
		ActionSerie actionSerie = new ActionSerie();
		GameObject CoinGo = UnityEngine.Object.Instantiate(m_CoinPrefab);
		CoinGo.transform.position = m_Coin.transform.position;
		CoinGo.transform.localScale = m_Coin.transform.lossyScale;
		CoinGo.GetComponent<Rigidbody>().useGravity = false;
		CoinGo.GetComponent<CamOrthoSync>().enabled = false;
		CoinGo.layer = LayerMask.NameToLayer("Front");
		Transform[] componentsInChildren = CoinGo.GetComponentsInChildren<Transform>(true);
		foreach (Transform transform in componentsInChildren)
		{
			transform.gameObject.layer = LayerMask.NameToLayer("Front");
		}
		ActionInterpolateVec ActIntScl = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn, m_Coin.transform.lossyScale, m_Coin.transform.lossyScale * 2f, 0.5f);
		ActIntScl.m_UpdateValue += delegate
		{
			CoinGo.transform.localScale = ActIntScl.GetValue();
		};
		// Rises by one coin width with a bounce, while z is forced to -2 on each update.
		ActionInterpolateVec ActIntPos = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, m_Coin.transform.position, m_Coin.transform.position + new Vector3(0f, 1f * m_Coin.transform.lossyScale.x, 0f), 0.5f);
		ActIntPos.m_UpdateValue += delegate
		{
			Vector3 value = ActIntPos.GetValue();
			value.z = -2f;
			CoinGo.transform.position = value;
		};
		ActionInterpolate ActIntRot = new ActionInterpolate(InterpolateFct.Equations.QuadEaseIn, 0f, 360f, 0.25f);
		ActIntRot.m_UpdateValue += delegate
		{
			CoinGo.transform.rotation = Quaternion.Euler(0f, ActIntRot.GetValue(), 0f);
		};
		ActionParallel actionParallel = new ActionParallel();
		actionParallel.AddAction(ActIntPos);
		actionParallel.AddAction(ActIntScl);
		actionParallel.AddAction(ActIntRot);
		ActionDelegate actionDelegate = new ActionDelegate();
		actionDelegate.StartActionEvent += delegate
		{
			// The coin copy is destroyed only after the parallel move, scale and spin step has
			// ended.
			UnityEngine.Object.DestroyImmediate(CoinGo);
		};
		actionSerie.AddAction(actionParallel);
		actionSerie.AddAction(actionDelegate);
		return actionSerie;
	}

	/// <summary>
	/// Returns the tile to its unpriced, unmarked look; RefreshFromStatus must run again to show
	/// the price badge.
	/// </summary>
	public void Reset()
	{
		base.transform.localScale = Vector3.one;
		m_PinkRoot.transform.localScale = Vector3.one;
		m_PinkRoot.SetActive(false);
		m_TxtPrice.text = string.Empty;
		m_Coin.SetActive(false);
		m_TurnPage.GetComponent<Renderer>().enabled = false;
	}
}
