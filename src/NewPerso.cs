/*
 * Drives the runner character. Each frame it reads a finger count from touches or from a value set
 * for the keyboard. Each fixed step, a state machine over Start, Run, Jump, Fall, GoBack and Win
 * moves the character, and a jump aims at the ground height at takeoff plus the finger count.
 * Raycasts find the ground, the ceiling and what lies ahead, while trigger callbacks either set an
 * impact flag or collect stars, coins and breakables. An impact pushes the character back before
 * it resumes. Passing the level's flag x scores stars from collected bonuses, saves the slot and
 * reports goals reached for the first time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewPerso : MonoBehaviour {

	/// <summary>
	/// Static handle set in Start; ShowJumpAnim reads the input style through it.
	/// </summary>
	public static NewPerso Instance;

	public enum State {Start, Run, Jump, Fall, GoBack, Win}
	public enum InputStyle {MultiTouch, HeadKeyboard, NumberKeyboard }
	/// <summary>
	/// Current state; DeclareStateToUnityAnimator compares it with m_LastState so animator bools
	/// change only when it changes.
	/// </summary>
	public State m_State;
	private State m_LastState;
	/// <summary>
	/// While true, FixedUpdate and both trigger callbacks return at once, and Update turns the
	/// low-pass filter off.
	/// </summary>
	private bool m_Pause=false;
	private bool m_GoBack_NoFinger=false;
    private bool m_DoBack_End = false;

	//	-- Effect ------------------------------

	[SerializeField] private ParticleSystem ChocEffect;
	[SerializeField] private ParticleSystem GroundEffectL;
	[SerializeField] private ParticleSystem GroundEffectR;
	[SerializeField] private ParticleSystem FireWorks;

	//	-- Component ------------------------------
	[SerializeField] private GameObject m_Shadow;
    [SerializeField] private SoundAmbiance m_ambiance;
	[SerializeField] private GameObject m_Crown;

	//	-- Phylactere to Show H -------------------

	[SerializeField] private GameObject m_Phylact;

	private TextMesh m_TxtShowTarget;
	private Vector3 m_TxtShowTargetInitialPos;

	private GameObject m_Phylact256;
	private GameObject m_Phylact256_Quad;
	private GameObject m_Phylact256_Patt;
	private GameObject m_Phylact128;
	private GameObject m_Phylact128_Patt;

	//	-- Perso -----------------------------------

	[SerializeField] public int m_StartingPV=100;
    /// <summary>
    /// Base forward speed; GetFinalSpeed multiplies it and DoFallY also scales gravity by it, and
    /// the intro sequence sets it to 0.
    /// </summary>
    [SerializeField] public float m_SpeedX = 4f;    // Vitesse Actuelle
    /// <summary>
    /// Cap on the downward distance DoFallY moves per fixed step.
    /// </summary>
    [SerializeField] private float m_SpeedYMax = 3f;
    [SerializeField] private float m_AccY = 0.5f;

	/// <summary>
	/// Weight of the current y in JumpToTargetY: with 1, each step moves halfway to the target, and
	/// larger values approach more slowly.
	/// </summary>
	[SerializeField] private float m_DelayToTargetY = 1f;           // detemine a quelle vitesse il rejoin le bon niveau au dessus

	/// <summary>
	/// How far back along x an impact pushes the character before GoBack may end.
	/// </summary>
	[SerializeField] private float GoBack_Distance = 3f;
	[SerializeField] private float Delay_Pause = 0.5f;
    [SerializeField] private float Delay_Cloud = 0.5f;

    private float m_Delay_GoBack_Mvt = 0.5f;

	/// <summary>
	/// Set to m_StartingPV by Restart and read through GetPV.
	/// </summary>
	private int m_PV;		// 100 = PV Initial. Energy à 0 = je meurt
	/// <summary>
	/// Stars picked up this run; GetNbStarWin compares it with the level's maximum.
	/// </summary>
	private int m_Bonus;

	//	- Vitesse ------------------------------
	private float m_SpeedY = 0;
	private bool m_CanJumpY = true;


	//	- Impact Obstacle ---------------------

    private bool ImpactEnCours = true;
	/// <summary>
	/// Set by OnTriggerEnter for any collider that is not a star, coin, height marker or breakable.
	/// Impact reads and clears it, and FixedUpdate clears it at its end. ImpactEnCours is set
	/// alongside it and lets GoBack tell whether a new hit came during the last step.
	/// </summary>
	private bool m_ImpactTriggered = false;

	//	-- Sol ------------------------------

	private float m_GroundHeight;

	//	- Saut -------------------------------
	private int m_NbFingerUpdate=0;
	/// <summary>
	/// Finger count seen by the state machine, copied from m_NbFingerUpdate at the start of each
	/// FixedUpdate so a change is handled once per step.
	/// </summary>
	private int m_NbFinger=0;
	/// <summary>
	/// Jump target of the previous step; JumpToTargetY plays a sound when the current target is
	/// higher.
	/// </summary>
	private float m_LastJumpHeight;

	/// <summary>
	/// Ground height the current jump counts from; GetTarget adds the finger count to it, and
	/// values above 1 show the cloud.
	/// </summary>
	private float m_StartingJump_GroundHeight;
	private bool GoBackCanStop;
	private float Moment_Stop;
	/// <summary>
	/// x where the last impact happened; GoBack ends once x has dropped GoBack_Distance below it.
	/// </summary>
	private float OldPosition_GoBack;

    private float TimeCloud;

	private bool m_HasTouchedGroundOnce=false; // flag pour ne voir les annotations que quand l'utilisateur a vraiement commencé
	/// <summary>
	/// True only on the step a jump starts, so stars are not collected on that first step.
	/// </summary>
	private bool m_hasJustJumped = false;
	private float m_DurationOfANewJump = 0;

	//	- Cloud ------------------------------

	private GameObject m_Cloud;
	private TextMesh m_CloudTxt;
	private TextMesh m_CloudInterTxt;
    private AudioLowPassFilter m_AudioFilter;

    /// <summary>
    /// ShowImpactOnGround spawns dust only when a landing is more than 0.95 below this value, and
    /// the high initial value makes the first landing do so.
    /// </summary>
    private float StartFallY=1000f; // Point de départ de la prochaine chute.
	private float Old_TargetY = 0f;              // Valeur pour test de détection de saut sur cauchemar


	// -- Style d'input clavier ---------------

	public InputStyle m_InputStyle = InputStyle.NumberKeyboard;

	//	-  Input ------------------------------------

	public bool isCeilLocked = false;
	/// <summary>
	/// Set by JumpToTargetY when the ceiling or floor stops the character short of its target, and
	/// both are cleared in DoFallY.
	/// </summary>
	public bool isFloorLocked = false;
    public AnimationScript m_TuyauAnim;
	public GameObject m_FakeOne;
	public GameObject m_PrefabShowValue;
    private Animator m_Animator;

    /// <summary>
    /// A mouse click count returns to 0 once the button has been up longer than this many seconds.
    /// </summary>
    private float m_Mouse_DelayForZero = 0.2f;
	/// <summary>
	/// Input-mode buttons indexed by the saved input mode; Start selects one and needs index 1 to
	/// exist.
	/// </summary>
	public List<BT_ChangeInputFinger> m_BTInput=new List<BT_ChangeInputFinger>();

	/// <summary>
	/// Single reused record that drives the stepped jump markers in ShowJumpAnim.
	/// </summary>
	private JumpAnim m_JumpAnim = new JumpAnim();

    private Vector3 OldPosition;
	public List<Material> m_MatLine = new List<Material>();
	private Vector3 CloudPosition;
	/// <summary>
	/// Target multiplier chosen from what lies ahead: 8 for a flag, 2.5 for a bonus or coin, 1.2
	/// otherwise; the smoothed value follows it by 0.02 per fixed step.
	/// </summary>
	public float m_ForwardSpeedCoeff = 1f;
    public float m_ForwardSpeedCoeffSmoothed = 1f;

    /// <summary>
    /// Set through SetLevel; while null, the win check and GetPosFlag are skipped, but GetMaxBonus
    /// needs it.
    /// </summary>
    private RN_Level m_Level=null;
	public bool m_IntroAnimIsPlaying=false;

	private int m_Mouse_NbFinger=0;
	private float m_Mouse_LastTime=0;
	public int m_Keyboard_NbFinger = 0;

    /// <summary>
    /// Exponentially smoothed level top and floor, kept across steps by AutoZoom.
    /// </summary>
    public float smoothedHeight;
    public float smoothedFloor;

	/// <summary>
	/// Bonus ratios a win must exceed for 1 and 2 stars; collecting every bonus gives 3.
	/// </summary>
	public static float Threshold1=  0.75f;
	public static float Threshold2 = 0.85f;
	//===================================================

	void Start() {
		Instance = this;
		m_Animator = GetComponentInChildren<Animator>();

		// A non-empty level name from the slot loads that level's data through the generator and
		// leaves it waiting to start; an empty name skips loading.
		string l_LevelPlay=GameMgr.m_Instance.m_SlotMgr.CurrentSlot_LastRunnerPlayed();
        if (l_LevelPlay != string.Empty)
        {
            BT_ListPuzzle.LevelStatus sta = BT_ListPuzzle.Inst.GetStatus(l_LevelPlay);
            BT_ListPuzzle.LevelPto pto = BT_ListPuzzle.Inst.GetPto(l_LevelPlay);
            RunnerLevelGenerator.Instance.LoadCSV(pto, sta);
            RunnerLevelGenerator.Instance.WaitingforStart = true;

        }

		// The speech bubble parts are looked up by child name, so a missing child makes the
		// .gameObject access throw here.
		m_TxtShowTarget 		= m_Phylact.transform.FindChild("TxtShowTarget").gameObject.GetComponent<TextMesh>();

		m_Phylact256 			= m_Phylact.transform.FindChild("Phylact256").gameObject;
		m_Phylact128 			= m_Phylact.transform.FindChild("Phylact128").gameObject;

		m_Phylact256_Quad 		= m_Phylact256.transform.FindChild("Phylact").gameObject;
		m_Phylact256_Patt 		= m_Phylact256.transform.FindChild("Patt").gameObject;
		m_Phylact128_Patt	 	= m_Phylact128.transform.FindChild("Patt").gameObject;

		// The bubble text's local position as it was at start.
		m_TxtShowTargetInitialPos = m_TxtShowTarget.transform.localPosition;
        m_HasTouchedGroundOnce = false;

		m_Cloud					= this.transform.FindChild("CloudTest").gameObject;
		m_CloudTxt 				= m_Cloud.transform.FindChild("CloudTxt").GetComponent<TextMesh>();
		m_CloudInterTxt 		= m_Cloud.transform.FindChild("CloudInterTxt").GetComponent<TextMesh>();

        // The main camera must carry an AudioLowPassFilter, because Update writes to it every
        // frame.
        m_AudioFilter = Camera.main.gameObject.GetComponent<AudioLowPassFilter>();

		// The saved input mode picks a button whose OnTouchUp is called as if pressed; if that
		// button is not active, the button at index 1 is used instead.
		int l_inputmode=GameMgr.m_Instance.m_SlotMgr.CurrentSlot_Runner_CurrentInputMode();
		if(m_BTInput[l_inputmode].isActiveAndEnabled)
		{
			m_BTInput[l_inputmode].OnTouchUp();
		}
		else
		{
			m_BTInput[1].OnTouchUp();
		}



		// Popups are allowed only after the initial selection above has run.
		for(int i=0;i<m_BTInput.Count;i++) m_BTInput[i].m_AllowPopup=true;

		SelectDifficulty.InitDifficulty();
	}

	/// <summary>
	/// Stores the level that supplies the flag position and the maximum bonus count.
	/// </summary>
	public void SetLevel(RN_Level rld)
	{
		m_Level=rld;
	}

	/// <summary>
	/// Resets the run. The jump base is set one above the floor at x 0, and the character is placed
	/// at (-3.5, 4) in Start so it first falls onto the ground. Health, bonus and vertical speed
	/// are reset, and the crown shows only on difficulty 3.
	/// </summary>
	public void Restart()
	{
		m_StartingJump_GroundHeight=RunnerLevelGenerator.Instance.GetFloor(0)+1;
		transform.position=new Vector3(-3.5f,4f,0);
		m_State=State.Start;
		m_PV=m_StartingPV;
		Old_TargetY = 0f;
		m_Bonus=0;
		m_SpeedY=0;

		if(SelectDifficulty.m_DifficultyLevel==3)
			m_Crown.SetActive(true);
		else
			m_Crown.SetActive(false);

        m_ambiance.Restart();

		ActionBase l_seqstart=PersoStartRun();

        // Clearing before adding drops any queued action, such as an earlier intro, so only the
        // new sequence runs.
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Clear();
		NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(l_seqstart);
	}


	// ----------------------------------------------------
	private ActionBase PersoStartRun()
	{

		// Builds the intro in three actions. The first freezes forward speed and flags the intro
		// as playing. The second is an eased interpolation whose value is written into x on each
		// update. The last clears the flag, so FixedUpdate resumes refreshing the bubble.
		ActionSerie l_seq=new ActionSerie();

		ActionDelegate l_act1=new ActionDelegate();
		l_act1.StartActionEvent+=()=>
		{
			m_IntroAnimIsPlaying=true;
            m_SpeedX = 0;
		};

		ActionInterpolate ActDSMoveHorizontally = new ActionInterpolate(InterpolateFct.Equations.SineEaseIn,-5.5f,3.7f,2.5f);
		ActDSMoveHorizontally.m_UpdateValue+=()=>
		{
			transform.position=new Vector3(ActDSMoveHorizontally.GetValue(),transform.position.y,transform.position.z);
        };

		ActionDelegate l_act2=new ActionDelegate();
		l_act2.StartActionEvent+=()=>m_IntroAnimIsPlaying=false;
        
		l_seq.AddAction(l_act1);
		l_seq.AddAction(ActDSMoveHorizontally);
		l_seq.AddAction(l_act2);

        return l_seq;
	}


	// ----------------------------------------------------
	//
	//  ██╗   ██╗██████╗ ██████╗  █████╗ ████████╗███████╗
	//  ██║   ██║██╔══██╗██╔══██╗██╔══██╗╚══██╔══╝██╔════╝
	//  ██║   ██║██████╔╝██║  ██║███████║   ██║   █████╗  
	//  ██║   ██║██╔═══╝ ██║  ██║██╔══██║   ██║   ██╔══╝  
	//  ╚██████╔╝██║     ██████╔╝██║  ██║   ██║   ███████╗
	//   ╚═════╝ ╚═╝     ╚═════╝ ╚═╝  ╚═╝   ╚═╝   ╚══════╝
	//
	//-----------------------------------------------------
    private void Update()
    {
		// Sampled each frame and consumed in FixedUpdate, so the physics steps see the latest
		// count.
		m_NbFingerUpdate=CountFinger();
		if(m_NbFingerUpdate>10) m_NbFingerUpdate=10;

		// ----------------------
		// Update Size Reflection
		// ----------------------

		Vector3 plScale =  m_Shadow.transform.position;

		// The shadow fades with height, with alpha 1 - y/20: y 5 gives 0.75, and y 20 or more
		// gives 0 or less. Its y is pinned at 0.5.
		Color color = m_Shadow.GetComponent<SpriteRenderer>().color;
		color.a = 1-(transform.position.y / 20f);
		m_Shadow.GetComponent<SpriteRenderer>().color	= color;
		plScale.y = 0.5f;
		m_Shadow.transform.position 			 	    = plScale;


		if(!m_Pause)
		{
			// The cutoff rises linearly with the smoothed forward multiplier: 1.2 gives about
			// 1447, 2.5 about 10847 and 8 about 50616.
			m_AudioFilter.enabled=true; m_AudioFilter.cutoffFrequency = -7230 +  7230.7695f * m_ForwardSpeedCoeffSmoothed; }
		else
		{
			m_AudioFilter.enabled=false;
		}
    }


	// ----------------------------------------------------
	//
	//   ██████╗ ███████╗████████╗████████╗███████╗██████╗ 
	//  ██╔════╝ ██╔════╝╚══██╔══╝╚══██╔══╝██╔════╝██╔══██╗
	//  ██║  ███╗█████╗     ██║      ██║   █████╗  ██████╔╝
	//  ██║   ██║██╔══╝     ██║      ██║   ██╔══╝  ██╔══██╗
	//  ╚██████╔╝███████╗   ██║      ██║   ███████╗██║  ██║
	//   ╚═════╝ ╚══════╝   ╚═╝      ╚═╝   ╚══════╝╚═╝  ╚═╝
	//
	//-----------------------------------------------------

	#region Getter

	public int GetPV()
	{
		return m_PV;
	}

	public int GetBonus()
	{
		return m_Bonus;
	}

	public int GetMaxBonus()
	{
		// Needs SetLevel to have been called; unlike GetPosFlag, it does not check for null.
		return m_Level.GetMaxBonus();
	}

	public Vector2 GetPosFlag()
	{
		if(m_Level==null) return Vector2.zero;
		return m_Level.m_PosFlag;
	}

	#endregion


	/// <summary>
	/// Refreshes the bubble that shows the next height: sets its text, scales it with the camera
	/// zoom, picks the short or wide bubble, and slides it down so it stays below the top of the
	/// view.
	/// </summary>
	private void UpdatePhylactere()
	{
		//	Changement de texte

		string l_HeightTarget=PrintGraduation_GetText();		// hauteur du palier suivant
		m_TxtShowTarget.text=l_HeightTarget;

		// Changement de taille avec la camera

		float l_scaleNum=1.25f*Mathf.Sqrt(Camera.main.orthographicSize/5f);
		// Scale is 1.25 * sqrt(orthographicSize / 5): a size of 5 gives 1.25, and a size of 20
		// gives 2.5.
		m_Phylact.transform.localScale=new Vector3(l_scaleNum,l_scaleNum,1f);


		//	----------------------------------
		//	Erreur : Lancement trop tot du jeux

		if(m_State==State.Run)
		{
			// Once the character has been in Run, the bubble may show; before that it stays
			// hidden.
			m_HasTouchedGroundOnce=true;
		}

		//	------------------
		//	Flag Hauteur debut

		bool l_show=(l_HeightTarget!="0" )&& m_HasTouchedGroundOnce;

		// Texts longer than two characters, such as "3+4", use the wide bubble.
		bool l_showlong=true;
		if(l_HeightTarget.Length<=2) l_showlong=false;

		m_TxtShowTarget.gameObject.SetActive(l_show);
		m_Phylact128.SetActive(l_show&&l_showlong==false);
		m_Phylact256.SetActive(l_show&&l_showlong);

		// Si le phylacter est long on adapte la taille
		if(l_showlong) 
		{
			Vector3 l_ScaleQuad=m_Phylact256_Quad.transform.localScale;
			// Width grows with text length: "3+4" has length 3, so the x scale is about 1.71 and
			// the quad's x becomes about -1.51.
			l_ScaleQuad.x=(l_HeightTarget.Length)/1.75f;
			m_Phylact256_Quad.transform.localScale=l_ScaleQuad;

			Vector3 l_PosQuad=m_Phylact256_Quad.transform.localPosition;
			l_PosQuad.x=((l_ScaleQuad.x-1.5f)*(-0.3f))-1.45f;
			m_Phylact256_Quad.transform.localPosition=l_PosQuad;
		}

		/*
-1.45 +((scale-1.5)*-0.3)

3*3
-->Pos=-1.45
-->Scale=1.5

4*4
-->Pos=-1.45-0.3=-1.75
-->Scale=2

5*5
-->Pos=-1.45-0.3-0.3=-2.05
-->Scale=2.5
*/

		//	--------------------------
		//	Phylactère suis le regard

		float l_TopCamera=Camera.main.transform.position.y+Camera.main.orthographicSize;
		float l_PersoHeight=this.transform.position.y;

		float l_BackTop=1f*Mathf.Sqrt(Camera.main.orthographicSize/5f);
		// How far the bubble must drop to stay below the top of the view; it is clamped to 0 or
		// less, so the bubble only moves down.
		float l_OffLine=l_TopCamera - 2.5f*l_BackTop - l_PersoHeight ;
		if(l_OffLine>0) l_OffLine=0;

		GameObject l_PhyParent=m_Phylact128.transform.parent.gameObject;

		Vector3 l_PPos=l_PhyParent.transform.localPosition;
		l_PPos.y=l_OffLine;
		l_PhyParent.transform.localPosition=l_PPos;
		

		// The tail rises by a quarter of the drop and turns 20 degrees per unit, using a drop
		// limited to 2: a drop of 1 puts the tail at y 0.93 and 20 degrees.
		if(l_OffLine<-2f) l_OffLine=-2f;
		l_PPos=m_Phylact256_Patt.transform.localPosition;
		l_PPos.y=0.68f-l_OffLine/4f;
		m_Phylact256_Patt.transform.localPosition=l_PPos;

		float l_PattAng=-l_OffLine*20f;
		if(l_PattAng>90f) l_PattAng=90f;
		m_Phylact256_Patt.transform.eulerAngles=new Vector3(0f,0f,l_PattAng);

		l_PPos=m_Phylact128_Patt.transform.localPosition;
		l_PPos.y=0.68f-l_OffLine/4f;
		m_Phylact128_Patt.transform.localPosition=l_PPos;

		m_Phylact128_Patt.transform.eulerAngles=new Vector3(0f,0f,l_PattAng);
	}

	// -------------------------------------------------
	//
	//  ██╗   ██╗██████╗ ██████╗  █████╗ ████████╗███████╗
	//  ██║   ██║██╔══██╗██╔══██╗██╔══██╗╚══██╔══╝██╔════╝
	//  ██║   ██║██████╔╝██║  ██║███████║   ██║   █████╗  
	//  ██║   ██║██╔═══╝ ██║  ██║██╔══██║   ██║   ██╔══╝  
	//  ╚██████╔╝██║     ██████╔╝██║  ██║   ██║   ███████╗
	//   ╚═════╝ ╚═╝     ╚═════╝ ╚═╝  ╚═╝   ╚═╝   ╚══════╝
	//
	//-------------------------------------------------


	void FixedUpdate()
	{
		// While paused, there is no movement, input change or state change this step.
		if(m_Pause) return;

		//test si modif nbr doigt
		if(m_NbFinger!=m_NbFingerUpdate)
		{
			// Any change in finger count marks the running jump animation as no longer alive.
			m_JumpAnim.m_IsAlive=false; // reset des animation finit
		}

		//	ici Modification du nbr doigt

		if((m_NbFinger!=m_NbFingerUpdate) && m_NbFingerUpdate!=0)
		{
			// The sound plays only when the new count is non-zero, so lifting every finger is
			// silent.
			SoundMgr.PlaySoundOnCam("Sound/TouchUp",0.4f,false);
		}

		m_NbFinger=m_NbFingerUpdate;

		//-----------------------

		m_GroundHeight=DetectGround();

		//-----------------------

		//Smoothing Zoom
		AutoZoom(59f);
		//-----------------------------------
		GameObject l_Forward=DetectForward();
		if(l_Forward!=null && l_Forward.name.Contains("Flag"))
		{
			m_ForwardSpeedCoeff=8f;
		}
		else if(l_Forward!=null && (l_Forward.name.Contains("Bonus") || l_Forward.name.Contains("Coin")))
		{
			m_ForwardSpeedCoeff=2.5f;

			float l_dist=l_Forward.transform.position.x-this.transform.position.x;
			if(l_dist<5) // on tire sur la cible
			{
				LineRenderer m_Line = this.GetComponent<LineRenderer>();
				m_Line.enabled=true;
				m_Line.SetPosition(0,this.transform.position);
				m_Line.SetPosition(1,l_Forward.transform.position+Vector3.left/2);

				// Cycles through the first three materials at 12 changes per second, so the list
				// needs at least three entries.
				m_Line.material=m_MatLine[((int)(Time.time*12))%3];
			}
		}
		else
		{
			m_ForwardSpeedCoeff=1.2f;
			LineRenderer m_Line = this.GetComponent<LineRenderer>();
			m_Line.enabled=false;
		}

		// The smoothed multiplier moves 0.02 per fixed step toward the target, so going from 1.2
		// to 2.5 takes 65 steps.
		float l_smooth=0.02f;

		if(m_ForwardSpeedCoeffSmoothed < m_ForwardSpeedCoeff) m_ForwardSpeedCoeffSmoothed+=l_smooth;
		if(m_ForwardSpeedCoeffSmoothed > m_ForwardSpeedCoeff) m_ForwardSpeedCoeffSmoothed-=l_smooth;

		//-----------------------------------

		switch(m_State)
		{
		case State.Start:
			DoFallY();
			if(FallTouchGround()) 
			{
				ShowImpactOnGround();
				StartState_Run();
			}
			break;
			
		case State.Run:

			// An impact takes priority over input. With fingers down, a jump starts from the
			// current ground with markers. With none, the character falls once it is more than 0.1
			// above the ground.
			ShowJumpAnim();
			//	Pour les doigts de nums -------------------------------
			DoAdvanceX();
			//	Y ------------------------------
			if(Impact()) 
			{
				EffectOfImpact();
			}
			else
				if(m_NbFinger>0)
				{
					m_StartingJump_GroundHeight=m_GroundHeight;
					StartState_Jump(true);
				}
				else if(NoGroundUnderMe())
				{
					StartState_Fall();
				}
			
			break;
			
		case State.Jump:

			//	Pour les doigts de nums -------------------------------
			DoAdvanceX();
			ShowJumpAnim();
			//	X ------------------------------
		
		
			m_hasJustJumped = false;

			// 0 means no jump is being timed; the timer is reset when a jump or the fall starts.
			if(m_DurationOfANewJump==0) 
				m_DurationOfANewJump=Time.time;

			if(Impact()) 
			{
				EffectOfImpact(); 
			} 
			else if(m_NbFinger==0) 
			{
				// After the fingers are lifted, the character holds its height for 0.1 s when
				// UseSousTirette is true, or 1.3 s otherwise, before falling.
				float l_Time;
				if(BT_ListPuzzle.Inst.UseSousTirette()==true)
				{
					l_Time=0.1f;
				}
				else
				{
					l_Time=1.3f;
				}
				if((Time.time - m_DurationOfANewJump) > l_Time)
				{
					StartState_Fall(); m_DurationOfANewJump=0;
				}
			}
			else 
			{
				// While fingers are still held, the character keeps easing toward the target
				// height.
				JumpToTargetY();
            }
			break;
			
		case State.Fall:

			//	Pour les doigts de nums -------------------------------
			ShowJumpAnim();
			//	X ------------------------------
			DoAdvanceX();
			
			//	Y --------------------------------
			DoFallY();
			// Falling more than 0.8 below the jump base moves the base down to the current ground,
			// so the next jump counts from the lower level.
			if(transform.position.y<(m_StartingJump_GroundHeight-0.8f))
			{
				m_StartingJump_GroundHeight=m_GroundHeight;
			}
			if(FallTouchGround()) 
			{
				ShowImpactOnGround();
				m_StartingJump_GroundHeight=m_GroundHeight;
				StartState_Run();
			}
			else if (Impact()) 
			{
				EffectOfImpact(); 
			}
			else if(m_NbFinger>0)
			{
				// Fingers during a fall start a jump from the existing base, without the stepped
				// markers.
				StartState_Jump(false);
			}

			break;
			
		case State.GoBack:
						
				// GoBack may end only after a step with no new obstacle entry; until then it keeps
				// moving back.
				if (ImpactEnCours==false)
					GoBackCanStop = true;
			//	 ---------------------------------
				
				if(m_NbFinger==0) 
				{
				//	Pour les doigts de nums -------------------------------
					DoFallY();
					if(FallTouchGround())
					{
						m_StartingJump_GroundHeight=m_GroundHeight;
					}
				}
				else 
				{
					
					JumpToTargetY();
				}
				
				// Once the push-back distance is covered, fingers lead to Jump; with none, the
				// character runs if grounded and falls otherwise.
				if(Continue_DoBackX() == false && GoBackCanStop == true)
				{
					if(m_NbFinger == 0) 
					{
						if(FallTouchGround())
						{
							StartState_Run(); 
						}
						else 	StartState_Fall();	
					}
					else StartState_Jump(false);
					
					Moment_Stop = Time.time;
				}
				
				break;
			
			case State.Win:
                // In Win the character only settles onto the ground.
                Vector3 l_win=this.transform.position;
                DoFallY();
                if(FallTouchGround()) { m_SpeedY=0; l_win.y=m_GroundHeight; this.transform.position=l_win; }
				break;
		}
		//		-------------------------------
		//		Phylactère qui indique la cible
		//		-------------------------------
		
		if(m_IntroAnimIsPlaying==false)
		{
			// During the intro, the bubble is left as it is.
			UpdatePhylactere();
		}

		//	-------------------------------
		//	Update d'Unity Animation
		//	-------------------------------

		DeclareStateToUnityAnimator();


		// Trigger callbacks from the physics step that follows set these flags again, for the next
		// FixedUpdate to read.
		m_ImpactTriggered=false;
		m_GroundHeight=DetectGround();
		// Stored so JumpToTargetY can tell on the next step whether the target rose.
		m_LastJumpHeight=m_NbFinger+m_StartingJump_GroundHeight;
        ImpactEnCours = false;

		Vector3 l_pos=this.transform.position;

		if(m_Level!=null)
		{
            
			Vector2 l_PosFlag=m_Level.m_PosFlag;
			// Passing the flag's x starts the win; the state check keeps it from running twice.
			if(l_pos.x>l_PosFlag.x && m_State!=State.Win)
			{
				StartStateWIn();
			}
		}

		// The cloud marks the jump base when it is above the lowest level. For example, base 4
		// shows "3", and holding 2 fingers while more than 1 unit above the cloud adds "+2"
		// halfway between the two.
		if (m_StartingJump_GroundHeight>1)
		{
			m_Cloud.SetActive (true);
			// A cloud still at the origin is first moved to the character.
			if(Vector3.Distance(m_Cloud.transform.position,Vector3.zero)<0.1f)
			{
				m_Cloud.transform.position=this.transform.position;
			}
			float l_tgtpos=m_StartingJump_GroundHeight-0.9f;
			// In Run the cloud moves halfway to its target each step instead of jumping there.
			if(m_State==State.Run) l_tgtpos=(m_Cloud.transform.position.y+l_tgtpos)/2f;
			m_Cloud.transform.position = new Vector3(m_Cloud.transform.position.x,l_tgtpos,m_Cloud.transform.position.z);

			m_CloudTxt.text = (m_StartingJump_GroundHeight-1f).ToString();
			if(m_NbFinger>0)
			{
				if (this.transform.position.y> m_Cloud.transform.position.y+1)
				{
					m_CloudInterTxt.gameObject.SetActive(true);
					m_CloudInterTxt.transform.position = new Vector3(m_Cloud.transform.position.x+0.35f,(m_Cloud.transform.position.y+this.transform.position.y)/2,m_CloudInterTxt.transform.position.z);
					m_CloudInterTxt.text = "+"+m_NbFinger;
				}
				else
				{
					m_CloudInterTxt.gameObject.SetActive(false);
				}
			}
			else
			{
				m_CloudInterTxt.gameObject.SetActive(false);
			}
			LineRenderer m_Line = m_Cloud.GetComponent<LineRenderer>();
			m_Line.SetPosition(0,m_Cloud.transform.position+Vector3.up/5);
			m_Line.SetPosition(1,this.transform.position+Vector3.down/2);
		}
		else
		{
			m_Cloud.SetActive (false);
			m_Cloud.transform.position = new Vector3(m_Cloud.transform.position.x,-2f,m_Cloud.transform.position.z);
		}

	}


	/// <summary>
	/// Ends the run. It snapshots which goals the level had reached, plays effects, records the win
	/// and stars, unlocks levels, hides the character and starts the win animation. It then reports
	/// goals reached for the first time, so the snapshot must come before the status is marked
	/// Done.
	/// </summary>
	private void StartStateWIn()
	{



        BT_ListPuzzle.LevelStatus l_levelplayed = RunnerLevelGenerator.Instance.m_CurrentStatus;

		BT_ListPuzzle.LevelStatus.State l_hasbeenplayed=BT_ListPuzzle.Inst.GetStatus(l_levelplayed.m_Filename).m_State;
		bool l_hasplayed_asrunner_normal =BT_ListPuzzle.Inst.IsCompete(l_levelplayed.m_Filename,true,false,false);
		bool l_hasplayed_asrunner_nitro  =BT_ListPuzzle.Inst.IsCompete(l_levelplayed.m_Filename,false,true,false);
		bool l_hasplayed_asrunner_mistake=BT_ListPuzzle.Inst.IsCompete(l_levelplayed.m_Filename,false,false,true);


		SoundMgr.PlaySoundOnCam("Sound/tuyauOk",0.4f,false);

		AnimNoomWin.Instance.ComputeEndAction();

        m_State = State.Win;

		Vector3 l_posfw=transform.position;
		l_posfw.x+=3;
		l_posfw.y+=2;
		l_posfw.z-=5;

		// Fireworks spawn 3 units right, 2 up and 5 toward the camera, but never below y 7.
		if(l_posfw.y<=7) l_posfw.y=7;

        ParticleSystem l_win = GameObject.Instantiate(FireWorks, l_posfw, Quaternion.identity) as ParticleSystem;
        GameObject.Destroy(l_win.gameObject, 10);


        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_WinRunner(SelectDifficulty.m_DifficultyLevel,(int)m_InputStyle);

		// GameAnalytics
		BT_ListPuzzle.GameAnalytics_DeclareWin(BT_ListPuzzle.LevelStatus.GameType.Runner);


        GameMgr.m_Instance.m_SlotMgr.SaveDataCurrentSlot();

		// --------------------------------------------------
		// Sauvegarde de l'état de la grille de computation
		// --------------------------------------------------

		bool l_alldone=BT_ShowPicture.IsAllPuzzleDone(-1);
		// l_alldone was read before this line marks the level Done, so a second read later shows
		// whether this win completed everything.
		RunnerLevelGenerator.Instance.m_CurrentStatus.m_State=BT_ListPuzzle.LevelStatus.State.Done;
		int l_NbNewNbrStar = GetNbStarWin();
		int l_rnnstarbeforewin=RunnerLevelGenerator.Instance.m_CurrentStatus.m_NbrStars;
		int l_nbstarbeforewin=GetNbrStarFromStarCode(l_rnnstarbeforewin, SelectDifficulty.m_DifficultyLevel);
		// Stars are stored only when they beat the stored count for this difficulty. For example,
		// code 9919 at difficulty 2 holds 1, so a 2-star win writes 9929.
		if(l_NbNewNbrStar>l_nbstarbeforewin)
		{
			int l_rnnstarafterwin=SetNbrStarToStarCode(l_rnnstarbeforewin,SelectDifficulty.m_DifficultyLevel,l_NbNewNbrStar);
			RunnerLevelGenerator.Instance.m_CurrentStatus.m_NbrStars = l_rnnstarafterwin;
		}


		// At least one star unlocks the number of following levels given by m_GainLevel.
		if(l_NbNewNbrStar>=1)
		{
			BT_ListPuzzle.Inst.UnlockXNextLevel(RunnerLevelGenerator.Instance.m_CurrentPto.m_Filename,RunnerLevelGenerator.Instance.m_CurrentPto.m_GainLevel);
		}




		// ----------------------------------------
		// anim !
		// ----------------------------------------

		this.gameObject.SetActive(false);
		RunnerWinAnim.Instance.Begin();


		BT_ListPuzzle l_list=BT_ListPuzzle.Inst;

		// Each flag is true only if the goal was not met before the win and is met now.
		bool l_newtotalbeloonwin=l_hasbeenplayed!=BT_ListPuzzle.LevelStatus.State.Done;
		bool l_newbeloonnormalwin=l_hasplayed_asrunner_normal==false && l_list.IsCompete(l_levelplayed.m_Filename,true,false,false);
		bool l_newbeloonnitrowin=l_hasplayed_asrunner_nitro==false && l_list.IsCompete(l_levelplayed.m_Filename,false,true,false);
		bool l_newbeloonmistakewin=l_hasplayed_asrunner_mistake==false && l_list.IsCompete(l_levelplayed.m_Filename,false,false,true);

		bool l_newPictureUnlocked=false;
		bool l_newCategorieUnlocked=false;
		
		// Si le dernier puzzle n'etait pas complet une photo sera débloquée
		if(l_alldone==false)
		{
			// True here, after a false first read, means this win finished the last puzzle, which
			// unlocks a picture and, in category 0, a category.
			bool l_lastpuzzleisnotalldone=BT_ShowPicture.IsAllPuzzleDone(-1);
			if(l_lastpuzzleisnotalldone==true)
			{
				l_newPictureUnlocked=true;
				
				if(l_list.m_CurrentCategorie==0)
					l_newCategorieUnlocked=true;
			}
			
		}


		l_list.PuzzleIsDone(l_levelplayed.m_Filename,l_newtotalbeloonwin,
		                    (l_newbeloonnormalwin==true),
		                    (l_newbeloonnitrowin==true),
		                    (l_newbeloonmistakewin==true),
		                    l_newPictureUnlocked,l_newCategorieUnlocked);
    }

	#region Threshold
	/// <summary>
	/// Star codes hold one digit per difficulty in a four-digit int, with 9 meaning none. A code of
	/// any other length is read as 9999, 9 reads as 0, and the digit at the difficulty index is
	/// returned, so code 1923 at difficulty 1 gives 0. The index must be 0 to 3, and a code whose
	/// first digit is 0 loses it in the int and reads as 9999.
	/// </summary>
	public static int GetNbrStarFromStarCode(int NbStarCode, int _diffask)
	{
		string l_rnnstarbeforewin=NbStarCode.ToString();
		if(l_rnnstarbeforewin.Length!=4) l_rnnstarbeforewin="9999";

		l_rnnstarbeforewin=l_rnnstarbeforewin.Replace("9","0");

		return int.Parse(l_rnnstarbeforewin[_diffask].ToString());
	}

	/// <summary>
	/// Writes the first digit of nbstar at the difficulty index, starting from 9999 when the code
	/// is not four digits: 9999 at difficulty 0 with 3 stars gives 3999. Untouched slots keep their
	/// 9.
	/// </summary>
	public static int SetNbrStarToStarCode(int NbStarCode, int _diffask, int nbstar)
	{
		string l_rnnstarbeforewin=NbStarCode.ToString();
		if(l_rnnstarbeforewin.Length!=4) l_rnnstarbeforewin="9999";

		char[] l_CharNbStarCode=l_rnnstarbeforewin.ToCharArray();
		l_CharNbStarCode[_diffask]=nbstar.ToString().ToCharArray()[0];

		return int.Parse(new string(l_CharNbStarCode));
	}

	/// <summary>
	/// 9 of 10 bonuses is 0.9, above 0.85, giving 2 stars; 8 of 10 is 0.8, giving 1. A level with 0
	/// bonuses counts as all collected and gives 3.
	/// </summary>
	private int GetNbStarWin()
	{
		float l_valreached=((float)GetBonus())/((float)GetMaxBonus());
		if(GetBonus()==GetMaxBonus()) return 3;
		if(l_valreached>Threshold2) return 2;
		if(l_valreached>Threshold1) return 1;
		return 0;
	}
	#endregion
	
	public void TogglePause()
	{
		m_Pause=!m_Pause;
	}

	public void SetPause(bool b)
	{
        m_Pause=b;
	}

	#region DefStart

    /// <summary>
    /// Starts falling from rest and records the start height for the landing dust check.
    /// </summary>
    private void StartState_Fall()
    {
        m_State = State.Fall;
        m_SpeedY = 0;
        Old_TargetY = 0f;
        StartFallY = (float)this.transform.position.y;
    }

	/// <summary>
	/// Dust appears only after a drop of more than 0.95; the bounce sound plays on every landing.
	/// </summary>
	private void ShowImpactOnGround()
    { 
        
        if (this.transform.position.y + 0.95f<StartFallY)
        {
            Vector3 l_pose = this.transform.position;
            l_pose.x += 0.2f;
            l_pose.y -= 0.4f;
            l_pose.z -= 10;

            ParticleSystem l_DeadFly = GameObject.Instantiate(GroundEffectL, l_pose, Quaternion.identity) as ParticleSystem;
            GameObject.Destroy(l_DeadFly.gameObject, 10);
        }
        SoundMgr.PlaySoundOnCam("Sound/INTNUM_rebondv2_02",0.1f,false);
    }

	/// <summary>
	/// Snaps y to the ground and stops vertical speed.
	/// </summary>
	private void StartState_Run()
	{
		m_State = State.Run;
		m_SpeedY = 0;
		Vector3 pos=this.transform.position;
		pos.y=m_GroundHeight;
		this.transform.position=pos;
	}
	
	/// <summary>
	/// Starts a jump; with _DoJumpAnim the markers are primed. Their delay is 0.4 / n², so this
	/// branch needs at least one finger: 2 fingers give 0.1 and 4 give 0.025.
	/// </summary>
	private void StartState_Jump(bool _DoJumpAnim=false)
	{
		m_State = State.Jump;
		m_hasJustJumped = true;
		m_DurationOfANewJump = 0;
		if(_DoJumpAnim)
		{
			m_JumpAnim.m_IsAlive=true;
			m_JumpAnim.m_TimeStart=Time.time;
			m_JumpAnim.m_TimeDelay=m_JumpAnim.m_TimeDelayRef/(m_NbFinger*m_NbFinger);
			m_JumpAnim.m_HeightStart=m_StartingJump_GroundHeight;
			m_JumpAnim.m_NbFingerJump=m_NbFinger;
			m_JumpAnim.m_NbFingerCurrent=0;
		}
	}

	#endregion


	/// <summary>
	/// Gravity is applied per fixed step. With the defaults and a 0.02 s step, speed grows by 0.5 *
	/// 0.02 * 4 * 0.5 = 0.02 each step, capped at 3, and is subtracted straight from y. Landing is
	/// clamped 0.001 above the ground, and both lock flags are cleared.
	/// </summary>
	void DoFallY()
	{
		isCeilLocked = false;
		isFloorLocked = false;
		Vector3 pos=transform.position;
		m_SpeedY += m_AccY*Time.fixedDeltaTime*m_SpeedX*0.5f;
        if (m_SpeedY > m_SpeedYMax) m_SpeedY = m_SpeedYMax;

		pos.y = pos.y - m_SpeedY;

		if(m_GroundHeight+0.001f>pos.y)
			pos.y=m_GroundHeight+0.001f;

		transform.position=pos;
	}

	/// <summary>
	/// Grounded means within 0.05 of the ground, while NoGroundUnderMe needs more than 0.1, so in
	/// between neither a fall nor a landing starts.
	/// </summary>
	bool FallTouchGround()
	{
		if(transform.position.y<m_GroundHeight+0.05f)  return true;
		return false;
	}

	bool NoGroundUnderMe()
	{
		if (transform.position.y - m_GroundHeight > 0.1f) 
			return true;
	//	--------------------
		return false;
	}

	void DoAdvanceX()
	{
		Vector3 pos=transform.position;

		pos.x=pos.x+GetFinalSpeed()*Time.fixedDeltaTime;
		transform.position=pos;

	}

	// retour à cause obstacle
	bool Continue_DoBackX()
	{
		// Returns false at once if a new impact came in. Otherwise it moves back at the full
		// forward speed until x is GoBack_Distance behind the impact point: from x 10 with
		// distance 3, it stops at or below 7.
		if(m_ImpactTriggered) return false;

		Vector3 pos=transform.position;

		pos.x=pos.x-GetFinalSpeed()*Time.fixedDeltaTime;
		transform.position=pos;

		// On continue le back ou on arrete
		return !(pos.x <= OldPosition_GoBack - GoBack_Distance);
	}

	float GetFinalSpeed()
	{
        // For example, 4 * 1.2 * a booster coefficient of 1 gives 4.8 units per second.
        return m_SpeedX * m_ForwardSpeedCoeffSmoothed * RunnerBooster.Instance.m_Coeff;
	}

	/// <summary>
	/// Reads and clears the impact flag, so only the first check in a step sees it.
	/// </summary>
	bool Impact()
	{
		if(m_ImpactTriggered)
		{
			m_ImpactTriggered=false;// flag use once

			return true;
		}

		return false;

	}

	/// <summary>
	/// Picks a particle prefab by random value: number 4 for 30% of draws, 1 for 40%, 2 for 20% and
	/// 3 for 10%, spawned 5 units toward the camera.
	/// </summary>
	public void FXStar(Vector3 pos)
	{
		int l_nbr=0;
		float l_val=Random.value;
		if(l_val>0.7f) l_nbr=4;
		else if(l_val>0.3f) l_nbr=1;
		else if(l_val>0.1f) l_nbr=2;
		else l_nbr=3;

		GameObject l_Go =(GameObject)Resources.Load("Particles/Particule_"+l_nbr);
		GameObject l_Output = (GameObject)Instantiate(l_Go, pos+new Vector3(0,0,-5), Quaternion.identity);

	}

    private void EffectOfDeath()
    {
        Restart(); RunnerLevelGenerator.Instance.ReLoad();
    }

    /// <summary>
    /// Waits 0.4 s after the sound before resetting, while the GoBack started by the impact plays.
    /// </summary>
    IEnumerator DelayedDeath()
    {
        SoundMgr.PlaySoundOnCam("Sound/pouetdblok",0.05f,false);
        yield return new WaitForSeconds(0.4f);
        EffectOfDeath();
    }

	/// <summary>
	/// Handles any non-collectible hit. On difficulty 3 a restart follows 0.4 s later. In every
	/// case the character enters GoBack from the current x with a crash effect, and GoBack cannot
	/// stop until a step without a new impact.
	/// </summary>
	private void EffectOfImpact()
    {
        
        if(SelectDifficulty.m_DifficultyLevel == 3)
            StartCoroutine(DelayedDeath());
        
		m_State=State.GoBack;
		m_JumpAnim.m_IsAlive=false;
		OldPosition_GoBack=transform.position.x;
		Vector3 l_pos=this.transform.position;
		l_pos.z-=10;

		ParticleSystem l_crash = GameObject.Instantiate(ChocEffect, l_pos, Quaternion.identity) as ParticleSystem;
		GameObject.Destroy(l_crash.gameObject, 10);
		
		m_State=State.GoBack;
		GoBackCanStop = false;

        SoundMgr.PlaySoundOnCam("Sound/GamePlay/ploink", 0.1f, false);
	}

	/// <summary>
	/// Base ground height plus finger count: base 3 with 4 fingers gives 7.
	/// </summary>
	public float GetTarget()
	{
		return m_StartingJump_GroundHeight+m_NbFinger;
	}

	/// <summary>
	/// Spawns marker k at start + delay * k², so the gaps widen: with 2 fingers and a delay of 0.1,
	/// markers appear at 0 s and 0.1 s. It stops once as many markers as the jump's finger count
	/// have been shown.
	/// </summary>
	public void ShowJumpAnim()
	{
		if(m_JumpAnim.m_NbFingerCurrent>=m_JumpAnim.m_NbFingerJump) return;


		float l_TimeAnimExepected=m_JumpAnim.m_TimeStart+m_JumpAnim.m_TimeDelay*(m_JumpAnim.m_NbFingerCurrent*m_JumpAnim.m_NbFingerCurrent);
		if(Time.time>l_TimeAnimExepected)
		{
			Vector3 l_pos=transform.position;
			l_pos.y=m_JumpAnim.m_HeightStart+m_JumpAnim.m_NbFingerCurrent;
			l_pos.z+=1.1f;

			m_JumpAnim.m_NbFingerCurrent++;

			if (Instance.m_InputStyle == InputStyle.HeadKeyboard)
			{
				GameObject o = (GameObject)Instantiate(m_PrefabShowValue, l_pos + (new Vector3(0, 0, -1)), Quaternion.identity);
				o.GetComponent<SpriteSelecter>().SetValue(m_NbFinger,1);
			}
			// With the number keyboard, the value shows once, at the marker that passes half the
			// count: for 5 fingers, 5/2 is 2, so it shows at the third marker.
			if (m_JumpAnim.m_NbFingerCurrent > m_NbFinger / 2 && (m_JumpAnim.m_NbFingerCurrent - 1) <= m_NbFinger / 2 &&  Instance.m_InputStyle == InputStyle.NumberKeyboard)
			{
				GameObject o = (GameObject) Instantiate(m_PrefabShowValue, l_pos + (new Vector3(0, 0, -1)), Quaternion.identity);
				o.GetComponent<SpriteSelecter>().SetValue(m_NbFinger, 0);
			}
			GameObject OneFaked = (GameObject) Instantiate(m_FakeOne, l_pos, Quaternion.identity);
			OneFaked.GetComponent<FakeOneAnimJump>().m_Color= SWF_Ball.getColor(m_NbFinger);
		}
	}

	/// <summary>
	/// Coroutine that spawns one marker per integer height from the floor to the target, capped at
	/// the ceiling. Each marker is a little further right, 0.05 s after the last, and colored by
	/// the height gained.
	/// </summary>
	public IEnumerator AnimJump() {
		int floor = (int)DetectGround();
		int ceil = (int)DetectCeiling();
		int target = (int)GetTarget();
		Vector3 Pos = transform.position;
		float valX = m_SpeedX*0.05f;
		float Xoffset = 0;
		if (target > ceil)
			target = ceil;
		int v = target - floor;
		for(int i = floor; i <= target; i++)
		{
			Xoffset += valX;
			GameObject OneFaked = (GameObject) Instantiate(m_FakeOne, new Vector3(Pos.x + Xoffset, (float) i, Pos.z), Quaternion.identity);
			OneFaked.GetComponent<FakeOneAnimJump>().m_Color= SWF_Ball.getColor(v);
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// With a smoothness of 59, each step moves the smoothed top and floor 1/60 of the way toward
	/// the level's values at this x. The camera zoom is half their gap, and the camera aims 5 units
	/// ahead.
	/// </summary>
	public void AutoZoom(float _Smoothness)
	{
		float posX = transform.position.x;
		float topF = RunnerLevelGenerator.Instance.GetHeight((int)posX) - 1;
		float floorF = RunnerLevelGenerator.Instance.GetFloor((int)posX);

		topF = (smoothedHeight * _Smoothness + topF) / (_Smoothness + 1f);
		floorF = (smoothedFloor * _Smoothness + floorF) / (_Smoothness + 1f);

		smoothedHeight = topF;
		smoothedFloor = floorF;

		float value = (topF - floorF) / 2;

		CamFollow pl = ScRunner.Instance.GetComponent<CamFollow>();

		pl.ZoomState  = value;
		pl.PosX = posX + 5f;
	}

	/// <summary>
	/// Eases y toward the target: with m_DelayToTargetY at 1, y 2 with target 5 gives 3.5. y is
	/// then kept between floor and ceiling, and the lock flags record when either stops the
	/// character more than 0.002 short of the target.
	/// </summary>
	void JumpToTargetY()
	{
		//Smooth
        float l_ceil = DetectCeiling();

		float l_floor = DetectGround();
		Vector3 pos=transform.position;
		float l_target = GetTarget();

		pos.y=(pos.y*m_DelayToTargetY+l_target) / (m_DelayToTargetY+1f) ;		// Smooth vers le bas
		
		//Verif haut
        if (pos.y > l_ceil) pos.y = l_ceil;
		if(pos.y<l_floor) pos.y=l_floor+0.001f;

		transform.position=pos;

		if(pos.y == l_ceil && l_ceil < l_target - 0.002f)
		{
			isCeilLocked = true;
		}
		else
		{
			isCeilLocked = false;
		}
		if(Mathf.Abs(pos.y - l_floor) < 0.002f && l_floor > l_target + 0.002f) 
		{
			isFloorLocked=true;
		}
		else
		{
			isFloorLocked=false;
		}
		// Near or below the target, fall speed is dropped so a later fall starts from rest.
		if(JumpFinish() || (pos.y < GetTarget()))
		{
			m_SpeedY=0;
			Old_TargetY = l_target;
		}

		if(m_LastJumpHeight<(m_NbFinger+m_StartingJump_GroundHeight))
		{
			SoundMgr.PlaySoundOnCam("Sound/ploinc",0.05f,false);
		}

	}

	/// <summary>
	/// Within 0.2 of the target counts as arrived.
	/// </summary>
	bool JumpFinish()
	{
		return Mathf.Abs(transform.position.y-GetTarget())<=0.2f;
	}



	

	/// <summary>
	/// Runs only on a state change: it clears the old state's bool and sets the new one. Start
	/// shares the StateJump bool, and Win has no bool, so entering Win only clears the previous
	/// one.
	/// </summary>
	void DeclareStateToUnityAnimator()
	{
		if(m_LastState==m_State) return;

		switch(m_LastState)
		{
			case State.Run: m_Animator.SetBool("StateRun",false);break;
			case State.Jump: m_Animator.SetBool("StateJump",false);break;
			case State.Fall: m_Animator.SetBool("StateFall",false);break;
			case State.Start: m_Animator.SetBool("StateJump",false);break;
			case State.GoBack: m_Animator.SetBool("StateGoBack",false);break;
		}

		switch(m_State)
		{
			case State.Run: m_Animator.SetBool("StateRun",true);break;
			case State.Jump: m_Animator.SetBool("StateJump",true);break;
			case State.Fall: m_Animator.SetBool("StateFall",true);break;
			case State.Start: m_Animator.SetBool("StateJump",true);break;
			case State.GoBack: m_Animator.SetBool("StateGoBack",true);break;
		}

		m_LastState=m_State;
	}


	/// <summary>
	/// Casts 100 units along +x, ignoring the Perso layer, and returns the first hit only if it is
	/// closer than 10; otherwise it returns null.
	/// </summary>
	public GameObject DetectForward()
	{
		GameObject l_objet=null;
		GameObject l_objet2=null;
		
		RaycastHit hit = new RaycastHit();
		
		Vector3 posLanceur=transform.position; posLanceur.y+=0;
		
		int layerMask = 1 << LayerMask.NameToLayer("Perso");
		layerMask = ~layerMask;
		
		if (Physics.Raycast(posLanceur, new Vector3(1,0,0), out hit,100f,layerMask))
		{
			if(hit.distance<10)
				l_objet2=hit.collider.gameObject;
		}
		
		l_objet=l_objet2;
		
		return l_objet;
	}
	
	//-----------------------------------
	//
	
	public float DetectGround()
	{
		// Two downward rays start 0.5 above the character, 0.3 ahead and 0.45 behind, ignoring the
		// Perso and Bonus layers. Each hit gives its y + 0.5 and the higher one wins, so standing
		// half over a ledge counts as standing on it. With no hit the result is -10000.
		RaycastHit hit = new RaycastHit();
		RaycastHit hit2 = new RaycastHit();
		
		float l_hdown=-10000;
		float l_hdown2=-10000;
		
		// Dist décalée et collé au sol
		
		Vector3 posLanceur=transform.position; posLanceur.y+=0.5f;posLanceur.x+=0.3f;
		Vector3 posLanceur2=transform.position; posLanceur2.y+=0.5f;posLanceur2.x-=0.45f;
		
		int l_MaskPerso=1 << LayerMask.NameToLayer("Perso");
		int l_MaskBonus=1 << LayerMask.NameToLayer("Bonus");
		int layerMask = l_MaskPerso | l_MaskBonus;
		layerMask = ~layerMask;
		
		if (Physics.Raycast(posLanceur, new Vector3(0,-1,0), out hit,100f,layerMask))
		{
			l_hdown=hit.point.y+0.5f;
		}
		
		if (Physics.Raycast(posLanceur2, new Vector3(0,-1,0), out hit2,100f,layerMask))
		{
			l_hdown2=hit2.point.y+0.5f;
		}
		
		//Contacte d'un objet avec le joueur :
		//lance un rayon vers le bas à +1 au dessus du point le plus bas du joueur
		
		float l_hdow;
		
		if(l_hdown2>l_hdown)
			l_hdow=l_hdown2;
		else
			l_hdow=l_hdown;
		
		return l_hdow;
		
	}
	
	
	//Vise vers le haut
	public float DetectCeiling()
	{
		// Upward rays start 0.45 ahead and behind. Each hit gives its y - 0.5 and the lower one
		// wins; with no hit the result is 10000.
		RaycastHit hit = new RaycastHit();
		RaycastHit hit2 = new RaycastHit();
		
		
		
		float l_hUp=10000;
		float l_hUp2=10000;
		
		// Dist décalée et collé au sol
		
		Vector3 posLanceur=transform.position; posLanceur.x+=0.45f;
		Vector3 posLanceur2=transform.position; posLanceur2.x-=0.45f;
		
		
		int l_MaskPerso=1 << LayerMask.NameToLayer("Perso");
		int l_MaskBonus=1 << LayerMask.NameToLayer("Bonus");
		int layerMask = l_MaskPerso | l_MaskBonus;
		layerMask = ~layerMask;

		if (Physics.Raycast(posLanceur, new Vector3(0,1,0), out hit,100f,layerMask))
		{
			l_hUp=hit.point.y-0.5f;
		}
		
		if (Physics.Raycast(posLanceur2, new Vector3(0,1,0), out hit2,100f,layerMask))
		{
			l_hUp2=hit2.point.y-0.5f;
		}
		
		float l_hup;
		
		if(l_hUp2<l_hUp)
			l_hup=l_hUp2;
		else
			l_hup=l_hUp;
		
		return l_hup;
		
	}

	//-----------------------------------
	//
	void OnTriggerEnter(Collider c) 
	{
		if(m_Pause) return;
		
		// Collectibles and height markers are handled in OnTriggerStay; any other collider counts
		// as an obstacle.
		if( c.gameObject.IsTypeOf<RN_Stars>() 
		   || c.gameObject.IsTypeOf<RN_Coin>()
		   || c.gameObject.IsTypeOf<RN_Height>()
		   || c.gameObject.IsTypeOf<RN_Breakable>()) return;
		
		m_ImpactTriggered=true;
        ImpactEnCours = true;
	}

	void OnTriggerStay(Collider c) 
	{
		//	Les boules de critaux
		if(m_Pause) return;

		// Stars are taken only while running or after the first step of a jump, and m_IsAlive
		// keeps a star from counting twice over repeated Stay calls.
		if( m_State==State.Run  
            		|| (m_State==State.Jump  && m_hasJustJumped == false) )
		{
			if( c.gameObject.IsTypeOf<RN_Stars>()) 
                {

				RN_Stars c_star=c.gameObject.GetComponent<RN_Stars>();
				if(c_star.m_IsAlive)
				{
					c_star.m_IsAlive=false;
					c_star.Explose();
					// The integer Random.Range excludes its upper bound, so one of three sounds is
					// chosen.
					string l_son ="ping"+Random.Range(1,4);
					SoundMgr.PlaySoundOnCam("Sound/"+l_son,0.02f,false);
					m_Bonus++;
					FXStar(c_star.transform.position);
				}
				return;
			}
		}
		
		
		
		// Coins are taken in any state, one added to BT_Purse per coin.
		if(c.gameObject.IsTypeOf<RN_Coin>()) 
		{
			RN_Coin c_coin=c.gameObject.GetComponent<RN_Coin>();
			if(c_coin.m_IsAlive)
			{
				c_coin.m_IsAlive=false;
				c_coin.Explose();
                SoundMgr.PlaySoundOnCam("Sound/ting4Ok",0.05f,false);

				BT_Purse.Instance.AddCoin(1,false); // sans délay

			}
			return;
		}
		
		
		if(c.gameObject.IsTypeOf<RN_Height>())
		{
			return;
		}
		
		if(c.gameObject.IsTypeOf<RN_Breakable>())
		{
			RN_Breakable c_grid=c.gameObject.GetComponent<RN_Breakable>();
			if(c_grid.m_IsAlive)
			{
				c_grid.m_IsAlive=false;
				c_grid.Explose();
                SoundMgr.PlaySoundOnCam("Sound/goutte",0.7f,false);

			}
			return;
		}


	}

	//-----------------------------------
	private int CountFinger()
	{
		// The input style picks the source, and the result is clamped to 0..10, which also absorbs
		// the -1 that CountFingerTouch can return.
		int l_NbFinger=0;

		switch (m_InputStyle)
		{
			case InputStyle.MultiTouch:
				l_NbFinger=CountFingerTouch();
				break;
			case InputStyle.HeadKeyboard:
			case InputStyle.NumberKeyboard:
				l_NbFinger = m_Keyboard_NbFinger;
			break;
		}

		if(l_NbFinger<0)
		{
			l_NbFinger=0;
		}
		else if(l_NbFinger>10)
		{
			l_NbFinger=10;
		}

		return l_NbFinger;
	}


	/// <summary>
	/// Counts only stationary or moving touches, so a touch in its first frame is not counted yet;
	/// one is removed while the booster is held.
	/// </summary>
	private int CountFingerTouch()
	{
		int l_NbFinger = 0;

		Touch[] myTouches = Input.touches; 
		for(int i = 0; i < myTouches.Length; i++)
		 { 
			if(myTouches[i].phase==TouchPhase.Stationary || myTouches[i].phase==TouchPhase.Moved)
				 l_NbFinger++;
		 }

		if(RunnerBooster.Instance.isHold==true)
		{
			l_NbFinger--;
		}

		return l_NbFinger;
	}

	/// <summary>
	/// Each press adds one, and after the button has been up longer than m_Mouse_DelayForZero the
	/// count returns to 0, so quick taps build up a number.
	/// </summary>
	private int CountFingerMouse()
	{
		if(Input.GetMouseButtonDown(0)) 
		{
			m_Mouse_NbFinger++;
		}

		if(Input.GetMouseButton(0)) 
		{
			m_Mouse_LastTime=Time.time;
		}
		else
		{
			if(Time.time-m_Mouse_LastTime>m_Mouse_DelayForZero) m_Mouse_NbFinger=0;
		}
		return m_Mouse_NbFinger;
	}




	/// <summary>
	/// In Run and Fall this is the current ground height minus 1; otherwise it is the jump target
	/// minus 1, rounded down.
	/// </summary>
	public int PrintGraduation_GetHeight()
	{
		if(m_State==State.Run || m_State==State.Fall)
		{
			return Mathf.FloorToInt(m_GroundHeight-1f);
		}
		return Mathf.FloorToInt(GetTarget()-1f);
	}

	/// <summary>
	/// Base 4 with 3 fingers gives "3+3", base 1 with 3 fingers gives "3", and no fingers gives
	/// just the base height. The bubble hides when the text is "0".
	/// </summary>
	public string PrintGraduation_GetText()
	{
		if(m_State==State.Run || m_State==State.Fall)
		{
			return Mathf.RoundToInt(m_GroundHeight-1f).ToString();
		}
		
		int l_Height=Mathf.RoundToInt((float)m_StartingJump_GroundHeight-1f);

		int l_Addition=m_NbFinger;

		if(l_Height==0) return l_Addition.ToString();
		if(l_Addition==0) return l_Height.ToString();

		return l_Height.ToString()+"+"+l_Addition.ToString();
	}

	#region JumpStructure
	/// <summary>
	/// Timing state for the stepped jump markers; m_TimeDelayRef is divided by the squared finger
	/// count when a jump starts.
	/// </summary>
	public class JumpAnim
	{
		public bool m_IsAlive=false;

		public float m_TimeStart=0;
		public float m_HeightStart=0;
		public int m_NbFingerJump=0;
		public int m_NbFingerCurrent=0;
		public float m_TimeDelay=0.005f;
		public float m_TimeDelayRef=0.4f;
	}
	#endregion
	
}
