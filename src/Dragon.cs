/*
 * Drives a dragon character that shows a request for number items and eats the ones the player
 * drags into its mouth. The mouth collider's trigger events reach Dragon through DragonMouth.
 * TriggerEnter decides whether the item may be eaten, TriggerStay eats or rejects it once it is
 * released, and TriggerExit resets the mouth. Most reactions go through DragonIdle, which clears
 * the animator flags and restarts the sleep timer. DragonRequest lays out the request in the
 * mouth, and DragonCfMatcher compares configs. When the win state is set, UpdateCurrentNumbAnim
 * waits for the win presentation to end, and StartNewRequest queues a delayed new request on the
 * action manager.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Comportement du dragon
/// </summary>
public class Dragon : MonoBehaviour
{
    public BT_MapMain m_MainMap; // BT_MapMain c'est le code des GaldaRio

    /// <summary>
    /// Chooses how PlayNumbAnim and UpdateCurrentNumbAnim present a win. As an enum field it starts
    /// at AnimDisplayNumber.
    /// </summary>
    private WinDragonChoice m_WinDragonChoice;
    /// <summary>
    /// When this is DragonWin, UpdateCurrentNumbAnim checks every frame whether the win
    /// presentation has finished.
    /// </summary>
    private GameState m_GameState;

    /// <summary>
    /// Lets ComputeNumTest accept a number item that is currently retained here even when it is not
    /// held.
    /// </summary>
    [SerializeField]
    private TouchableRetention m_TchRt;

    /// <summary>
    /// Config of the last number eaten, taken from its chain root. PukeNumber re-creates the item
    /// from it, and it is cleared after the number animation ends.
    /// </summary>
    private IConfig m_NumConfig;
    [SerializeField]
    private GameObject m_World;

    [SerializeField]
    private TextMesh m_DebugInfo;

    [SerializeField]
    private GameObject m_GueuleSpot;

    [SerializeField]
    private Shaker m_Shaker;

    [SerializeField]
    private GameObject m_Cam;

    [SerializeField]
    private GameObject m_BubbleSpot;

    private PreSchoolDirectoryServices m_PSDS;

    [SerializeField]
    private Touchable m_Tchbl;

    [SerializeField]
    private Animator m_Animator;

    [SerializeField]
    private AnimDisplayValue m_PrefabAnimNum;

    [SerializeField]
    private KoLetterAreaDraw m_LetterDrawArea;

    /// <summary>
    /// Set in TriggerEnter. TriggerStay uses it to decide whether releasing the tracked item eats
    /// it or pushes it away. It is reset on exit and after eating.
    /// </summary>
    private bool m_EatEnable = false;
    private ActionMgr m_ActMgr;

    /// <summary>
    /// Only ComputeNumTest and ComputeTouchableTest set this, when their test passes. While it is
    /// set, TriggerEnter ignores every other collider.
    /// </summary>
    private Touchable m_CurrentTouchable; // The touchable under the current mouth

    private AnimDisplayValue m_CurrentAnim; // The current displayed anim is we win

    /// <summary>
    /// Time of the last DragonIdle call. Any reaction therefore postpones sleep. With m_DodoTimer
    /// at 30 and the last reaction at t=100, the dragon falls asleep just after t=130.
    /// </summary>
    private float m_DodoStartTime;

    [SerializeField]
    private float m_DodoTimer;


    private AudioSource m_Ronflement; // This is the source when the dragon is a dodo
    private AudioSource m_Crying; // This is the source when the dragon is not happy

    private AudioSource m_EatSound;


    /// <summary>
    /// Configs of the current request as returned by the displayer. ActiveSpot sizes the mouth
    /// collider from its Count, and Update sums their FullValue.
    /// </summary>
    private List<IConfig> m_CurrentRequest;
    private ConfigRequestDisplayer m_RequestDsiplayer;
    private DragonTutor m_Tutor;
    private IConfigRequester m_CurrentRequester;

    /// <summary>
    /// The same matcher instance is passed to every request displayer created here.
    /// </summary>
    private ConfigMatcher m_CfMatch = new DragonCfMatcher();

    [SerializeField]
	private BoxCollider m_MouthCollider;
    [SerializeField]
	private DragonMouth m_DGMouth;
	[SerializeField]
    // The list of the sport for the pop bubble in the mouth of the dragon
	private List<GameObject > m_LMouthSpot = new List<GameObject>();
	
    public ConfigRequestDisplayer RequestDsiplayer
    {
        get { return m_RequestDsiplayer; }
    }

	/// <summary>
	/// Replaced in Update by the FullValue sum of a completed request. PlayRequestNumbAnim shows
	/// this value.
	/// </summary>
	private int m_RequestValue = 88;
	
	/// <summary>
	/// Set by GetMouthSize. It feeds the animator's TailleBouche, grows by one while an acceptable
	/// item is in the mouth, and gives the spot index as m_MouthSize-1.
	/// </summary>
	private int m_MouthSize = 1;

    /// <summary>
    /// Cleared when a request is completed. While it is false nothing can be eaten and no tutor
    /// request or bubble is built. StartNewRequest's delayed action sets it back to true.
    /// </summary>
    private bool m_IsHungry = true;

    /// <summary>
    /// Latch that makes Update reopen the mouth only once for each stay in the Idle state.
    /// </summary>
    private bool m_IdleMouthOpened = false;

    /// <summary>
    /// Seconds StartNewRequest waits before checking the bounce animation and creating the next
    /// request.
    /// </summary>
    [SerializeField]
    private float m_HungryTime = 10;


    // Use this for initialization
    void Awake () 
	{
		// A PreSchoolDirectoryServices must exist in the scene. Its reward book feeds the tutor,
		// and its factory is used by CreateBox, PukeNumber and CreateInitialCondition.
		m_PSDS = GameObject.FindObjectOfType<PreSchoolDirectoryServices>(); 
		// The manager is ticked in Update. The bubble scale tween and the delayed next request
		// both run on it.
		m_ActMgr = new ActionMgr();
		m_ActMgr.Start();
		
		m_DodoStartTime = Time.time;

		// The tutor is made active before CreateRequest, because CreateRequest builds a request
		// only when the tutor is active.
		m_Tutor = new DragonTutor(m_PSDS.m_RwdBk, this);
		m_Tutor.Active(true);

		CreateRequest();

		m_Tchbl.m_TouchDown += ()=>
		{
			SoundMgr.PlaySoundOnCam("Sound/TouchUp", 0.65f);
		};
		// A touch held still while the request is unfinished puts the dragon in the Toucher state
		// and hides the request.
		m_Tchbl.m_Staionnary += ()=>
		{
            if( m_RequestDsiplayer != null && !m_RequestDsiplayer.IsComplete() )
            {
			    DragonTouched();
            }		
		};
        // Releasing the touch undoes the touched pose only if Toucher is still set, so a reaction
        // that already reset the flags is left alone.
        m_Tchbl.m_TouchUp += ()=>
		{
            if( m_Animator.GetBool("Toucher") == true && m_RequestDsiplayer != null && !m_RequestDsiplayer.IsComplete() )
            {
			    DragonIdle();
			    m_Animator.SetBool("BoucheOuverte", false);
            }
		};
		// The drawing area stays hidden until a DrawLetter win shows it.
		m_LetterDrawArea.gameObject.SetActive(false);
        m_GameState = GameState.DragonIsWaiting;
	}

    private void DisplayRequest(bool _value)
    {
        // The displayer is destroyed when a request completes, so calls made between requests are
        // ignored.
        if( m_RequestDsiplayer != null )
        {
            m_RequestDsiplayer.Display(_value);
        }
    }

	public int GetCurrentTutorStep()
	{
		return m_Tutor.CurrentStep;
	}

	/// <summary>
	/// Jumps the tutor to the given step and rebuilds the request at once, replacing the current
	/// displayer.
	/// </summary>
	public void SetCurrentRequest(int _step)
	{
		m_Tutor.SetCurrentStep(_step);
		CreateDragonTutorRequest();
	}

	// Update is called once per frame
	void Update () 
	{
		// Order per frame: tutor, debug text, queued actions, win presentation, sleep check, mouth
		// state, then request completion.
		m_Tutor.Update();
		m_DebugInfo.text = m_Tutor.ToString();
		m_ActMgr.Update();


		UpdateCurrentNumbAnim();

		// Once asleep, Fatigue is true and stops retriggering. DragonDodo also resets the timer
		// through DragonIdle.
		if( Time.time-m_DodoStartTime > m_DodoTimer && m_Animator.GetBool("Fatigue") == false )
		{
			DragonDodo();
		}

		// Reaching OuvrirBouche1 marks the mouth as open, so a later DragonOpenMouth does not
		// replay the bubble pop.
		if( m_Animator.GetCurrentAnimatorStateInfo(0).IsName("OuvrirBouche1") == true && m_Animator.GetBool("BoucheOuverte") == false )
		{
			m_Animator.SetBool("BoucheOuverte", true);
		}
		if( m_Animator.GetBool("Fatigue") == false )
		{
			// While awake and idle with an unfinished request, the mouth is forced open again once
			// each time Idle is entered. Clearing BoucheOuverte first makes DragonOpenMouth replay the bubble pop.
			if( m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") == true && m_IdleMouthOpened == false && m_RequestDsiplayer != null && m_RequestDsiplayer.IsComplete() == false )
			{
				m_Animator.SetBool("BoucheOuverte", false);
				DragonOpenMouth(m_MouthSize);
				m_IdleMouthOpened = true;
			}
		}
		// Leaving Idle re-arms the once-per-Idle mouth reopening above.
		if( m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") == false )
		{
			m_IdleMouthOpened = false;
		}

        // Destroying the displayer makes it compare equal to null on later frames, so this block
        // runs once per completed request. Configs without FullValue add nothing. Two configs with
        // FullValue 3 and 5 give m_RequestValue 8.
        if( m_RequestDsiplayer != null && m_RequestDsiplayer.IsComplete() )
        {
            Destroy(m_RequestDsiplayer.gameObject);
            m_RequestValue = 0;
            foreach(var r in m_CurrentRequest)
            {
                if( r.GetAttribute("FullValue") != null )
                {
					m_RequestValue += r.GetAttribute<int>("FullValue");
                }
            }
        }

	}

    /// <summary>
    /// Contacts with this object's own trigger do nothing. Mouth contacts arrive through
    /// TriggerEnter, TriggerStay and TriggerExit, called by DragonMouth.
    /// </summary>
    void OnTriggerEnter(Collider _col)
    {
    }


    /// <summary>
    /// Decides whether the entering item may be eaten, and widens the mouth if so.
    /// </summary>
    public void TriggerEnter(Collider _col)
    {

        // Only one item is tracked at a time. Until TriggerExit clears it, new entries are
        // ignored.
        if( m_CurrentTouchable != null )
        {
            return;
        }

        // Number items pass when held or retained, other touchables only when held. Either test
        // records the item as m_CurrentTouchable.
        if( _col.gameObject.IsTypeOf<BT_Generic_Item>() )
        {
            m_EatEnable = ComputeNumTest( _col.GetComponent<BT_Generic_Item>() );
        }
        else if( _col.gameObject.IsTypeOf<Touchable>() )
        {
            m_EatEnable = ComputeTouchableTest( _col.GetComponent<Touchable>() );
        }

        m_EatEnable &= m_IsHungry;

        if( m_RequestDsiplayer != null )
        {
            // The item's config must also match the request. Without a displayer nothing can be
            // eaten.
            m_EatEnable &= m_RequestDsiplayer.Match(_col.gameObject.GetConfig());
        }
        else
        {
            m_EatEnable = false;
        }

        if( m_EatEnable == true )
        {

            // Widens the mouth by one step. With m_MouthSize 4, TailleBouche becomes 5 while the
            // item is inside.
            DragonOpenMouth(m_MouthSize+1);
        }
    }

    void OnTriggerStay(Collider _col)
    {
    }

    /// <summary>
    /// Runs each physics step while a collider is in the mouth, and acts on the tracked item
    /// depending on whether it is still held and was accepted.
    /// </summary>
    public void TriggerStay(Collider _col)
    {
        Touchable l_tch = _col.GetComponent<Touchable>();
        if( l_tch != null && l_tch == m_CurrentTouchable  )
        {
            // The growl is started once and kept until the item is eaten or leaves.
            if( m_EatEnable == true && m_EatSound == null )
            {
                m_EatSound = SoundMgr.PlaySoundOnCam("Sound/maleGrowl", 0.6f);
            }
            // Holding an unacceptable item in the mouth shows the tongue and reports a wrong input
            // to the tutor on every stay callback.
            if( l_tch.IsHold == true && m_EatEnable == false )
            {
                DragonTireLangue();
				m_Tutor.ReceiveWrongInput();
            }

            // Releasing an accepted item eats it. Releasing a refused one pushes it away.
            if( l_tch.IsHold == false && m_EatEnable == true )
            {
                EatCurrentItem(l_tch);
            }
            if( l_tch.IsHold == false && m_EatEnable == false )
            {
                Reject(l_tch);
            }

        }
        else
        {
            // Colliders other than the tracked item are pushed out. Reject ignores objects without
            // a Touchable.
            Reject(l_tch);
        }
    }

    void OnTriggerExit(Collider _col)
    {

    }

    public void TriggerExit(Collider _col)
    {
        if( m_CurrentTouchable != null )
        {
            // Another piece leaving the mouth leaves the held one as it is.
            Touchable l_tch = _col.GetComponent<Touchable>();
            // A different item leaving the mouth leaves the tracked one as it is.
            if( l_tch != m_CurrentTouchable)
            {
                return;
            }
            m_CurrentTouchable = null;
        }

        // Stops the crying and growl sounds started while the item was inside.
        if( m_Crying != null )
        {
            Destroy(m_Crying.gameObject);
        }

        if( m_EatSound != null )
        {
            Destroy(m_EatSound.gameObject);
        }


        // Restores the mouth to the request size after the one-step widening from TriggerEnter.
        if( m_RequestDsiplayer != null )
        {
            DragonOpenMouth(m_MouthSize);
        }
        if( m_EatEnable == true )
        {
            DragonOpenMouth(m_MouthSize);
        }

        m_EatEnable = false;
    }


	private void SetMouthSize(int _size)
	{
		// Keeps the animator value in 0..11. A size of 14 is sent as 11.
		m_Animator.SetInteger("TailleBouche", Mathf.Clamp(_size, 0, 11));
	}


    private void Reject(Touchable _tch)
    {
        if( _tch != null )
        {
            Rigidbody rg =_tch.GetComponent<Rigidbody>();
            if( rg != null )
            {
                // Pushes the item up and to the right with a fixed force.
                rg.AddForce(new Vector3(20, 20, 0));
            }


        }
    }

			

    public void DragonOpenMouth(int _size)
    {
        // The anim is in idle after the dragon doesn't learn anything
        DragonIdle();
		SetMouthSize(_size);
        m_Animator.SetBool("Nourrir", true);
        m_Animator.SetBool("envie", true);
        DisplayRequest(true);


        // The bubble pop runs only when the mouth is not already marked open, and it needs a
        // request displayer at that point. It scales the displayer from 0 to 1 over 0.6 s with
        // bounce easing. The tween re-checks for null because the displayer can be destroyed
        // before the tween ends.
        if( m_Animator.GetBool("BoucheOuverte") == false )
        {
			m_RequestDsiplayer.transform.localScale = Vector3.zero;
            ActionInterpolate ActI = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 0, 1, 0.6f);
            ActI.m_UpdateValue += ()=>
            {
                if( m_RequestDsiplayer != null )
                {
                    float value = ActI.GetValue();
                    m_RequestDsiplayer.transform.localScale = Vector3.one*value;
                }
            };
            m_ActMgr.Add(ActI);
        }
    }

    /// <summary>
    /// Touched pose: hides the request and closes the mouth. The touch-up handler in Awake returns
    /// to idle.
    /// </summary>
    public void DragonTouched()
    {
        DragonIdle();
        DisplayRequest(false);
        m_Animator.SetBool("Toucher", true);
        m_Animator.SetBool("BoucheOuverte", false);
    }

	public void DragonTaper()
	{
		DragonIdle();
		m_Animator.SetTrigger("Taper");
	}

	
    /// <summary>
    /// Swallow after completing a request. The mouth collider is disabled first so nothing else is
    /// taken in.
    /// </summary>
    public void DragonEat()
    {
		UnActiveSpots();
        DragonIdle();
		SoundMgr.PlaySoundOnCam("Sound/yeah", 0.65f);
		// Picks the swallow variant: below 0.05 gives 0 (5%), below 0.6 gives 1 (55%), otherwise 2
		// (40%). A roll of 0.3 gives 1.
		float rd = UnityEngine.Random.value;
		int iRd = 0;
		if( rd < 0.05f ) {
			iRd = 0;
		} else if( rd < 0.6f ) {
			iRd = 1;
		} else {
			iRd = 2;
		}
		m_Animator.SetInteger("RandomContent", iRd);
        m_Animator.SetBool("Avaler", true);
        m_Animator.SetBool("Nourrir", true);
        m_Animator.SetBool("envie", true);
        m_Animator.SetBool("BoucheOuverte", false);
    }

    private void PlayRot()
    {
        SoundMgr.PlaySoundOnCam("Sound/rot");
    }


    public void DragonChatouille()
    {
        DragonIdle();
        m_Animator.SetBool("Chatouiller", true);
        m_Animator.SetBool("BoucheOuverte", false);
    }

    public void DragonChatouilleQueue()
    {
        DragonIdle();
        m_Animator.SetBool("ChatouillerQueue", true);
        m_Animator.SetBool("BoucheOuverte", false);
    }

    /// <summary>
    /// DragonIdle first destroys any earlier snore source, then a looping snore starts. DragonIdle
    /// stops it on the next reaction.
    /// </summary>
    public void DragonDodo()
    {
        DragonIdle();
        m_Ronflement = SoundMgr.PlaySoundOnCam("Sound/ronflement", 1, true);
        m_Animator.SetBool("Fatigue", true);
        DisplayRequest(false);
        m_Animator.SetBool("BoucheOuverte", false);
    }
    public void DragonTireLangue()
    {
        // The crying loop is created once. TriggerExit destroys it when the item leaves.
        if( m_Crying == null )
        {
            m_Crying = SoundMgr.PlaySoundOnCam("Sound/cryingMan", 0.7f, true);
        }
        DragonIdle();
        m_Animator.SetBool("Nourrir", true);
        m_Animator.SetBool("envie", false);
        m_Animator.SetBool("BoucheOuverte", false);
    }

    /// <summary>
    /// Common reset used before every reaction. It clears the action flags but not BoucheOuverte or
    /// TailleBouche, restarts the sleep timer and hides the request.
    /// </summary>
    public void DragonIdle()
    {
        if( m_Ronflement != null )
        {
            Destroy(m_Ronflement.gameObject);
        }

        m_Animator.SetBool("Nourrir", false);
        m_Animator.SetBool("Fatigue", false);
        m_Animator.SetBool("Chatouiller", false);
        m_Animator.SetBool("ChatouillerQueue", false);
        m_Animator.SetBool("Avaler", false);
        m_Animator.SetBool("envie", false);
        m_Animator.SetBool("Toucher", false);
        m_DodoStartTime = Time.time;
        DisplayRequest(false);
    }

    /// <summary>
    /// Builds the tutor's next request in the mouth. It replaces any existing displayer, sizes the
    /// mouth, places the displayer on the matching spot and opens the mouth.
    /// </summary>
    private void CreateDragonTutorRequest()
    {
		if( m_IsHungry == false )
		{
			return ;
		}
        if( m_RequestDsiplayer != null )
        {
            Destroy(m_RequestDsiplayer.gameObject);
        }
        List<IConfig> request = m_Tutor.GetNextRequest();
        NumDisplayType tp = m_Tutor.GetCurrnetDisplyType();
        m_MouthSize = GetMouthSize(request, tp);
        m_RequestDsiplayer = DragonRequest.Create(this, tp, m_CfMatch, request.ToArray());
        // m_CurrentRequest must be set before ActiveSpot, which reads its Count.
        m_CurrentRequest = m_RequestDsiplayer.GetLConf();
		
		// Spot index is the mouth size minus one. FULLROD values 2 and 4 give size 5 and spot 4.
		// Other display types give size 3 and spot 2.
		ActiveSpot(m_MouthSize-1);
        m_RequestDsiplayer.transform.parent = GetSpot(m_MouthSize-1).transform;
		m_RequestDsiplayer.transform.localPosition = Vector3.zero;
		DragonOpenMouth(m_MouthSize);
    }

	private GameObject GetSpot(int _value)
	{
		// Clamps the index to the list. An index of 7 with 5 spots returns spot 4.
		int count = Mathf.Clamp(_value, 0, m_LMouthSpot.Count-1);
		return m_LMouthSpot[count];
	}

	private void ActiveSpot(int _value)
	{
		m_DGMouth.gameObject.SetActive(true);
		m_MouthCollider.enabled = true;
		// The collider is one unit wide per requested item, _value high and 4 deep. Its centre at
		// Count/2-0.5 covers the item positions 0..Count-1 that DragonRequest lays out. For 3
		// items the centre is 1 and the collider spans -0.5 to 2.5.
		m_MouthCollider.size = new Vector3((float)m_CurrentRequest.Count, _value, 4);
		m_MouthCollider.transform.parent = GetSpot(_value).transform;
		m_MouthCollider.transform.localPosition = new Vector3(m_CurrentRequest.Count/2.0f-0.5f, 0, 0);
	}

	private void UnActiveSpots()
	{
		m_DGMouth.gameObject.SetActive(false);
		m_MouthCollider.enabled = false;
	}

	/// <summary>
	/// For FULLROD the size is the largest Value plus one, so values 2 and 4 give 5 and an empty
	/// list gives 1. Every other display type uses 3.
	/// </summary>
	private int GetMouthSize(List<IConfig> _lConf, NumDisplayType _type)
	{
		int value = 0;
		if( _type == NumDisplayType.FULLROD ) {
			foreach(var num in _lConf )
			{
				value = Mathf.Max(value,num.GetAttribute<int>("Value"));
			}
			value++;
		} else {
			value = 3;
		}
		return value;
	}

    public void CreateRequest()
    {
        if( m_Tutor.IsActive )
        {
            CreateDragonTutorRequest();
        }
    }

    /// <summary>
    /// Shows the tutor's next request as a bubble at m_BubbleSpot. Unlike the mouth request, it
    /// sets no mouth size and does not open the mouth.
    /// </summary>
    public void CreateTutorBubble()
    {
		if( m_IsHungry == false )
		{
			return ;
		}
        CreateBubble(m_Tutor.GetCurrnetDisplyType(), m_Tutor.GetNextRequest().ToArray());
    }

    private void CreateBubble(NumDisplayType _type, params IConfig[] _request)
    {
        if( m_RequestDsiplayer != null )
        {
            Destroy(m_RequestDsiplayer.gameObject);
        }
        m_RequestDsiplayer = BubbleRequest.Create(_type, m_CfMatch, _request);
        m_RequestDsiplayer.transform.parent = m_BubbleSpot.transform;
		m_RequestDsiplayer.transform.localPosition = Vector3.zero;
        m_CurrentRequest = m_RequestDsiplayer.GetLConf();
    }

    private enum WinDragonChoice
    {
        AnimDisplayNumber,
        DrawLetter
    }

    private enum GameState
    {
        DragonIsWaiting,
        DragonWin
    }

    private void PlayRequestNumbAnim()
    {
        PlayNumbAnim(m_RequestValue); // We play sound here
    }

    /// <summary>
    /// Enters the win state. AnimDisplayNumber spawns the value animation 10 units ahead of the
    /// main camera on z and keeps it for UpdateCurrentNumbAnim. DrawLetter shows the drawing area
    /// and plays the number sound.
    /// </summary>
    private void PlayNumbAnim(int _value)
    {
        m_GameState = GameState.DragonWin;

        switch (m_WinDragonChoice)
        {
            case WinDragonChoice.AnimDisplayNumber:
                var drwValue = GameObject.Instantiate(m_PrefabAnimNum.gameObject);
                AnimDisplayValue adsValue = drwValue.GetComponent<AnimDisplayValue>();
                adsValue.transform.position = Camera.main.transform.position + new Vector3(0, 0, 10);
                adsValue.SetValue(_value);
                m_CurrentAnim = adsValue;
                break;
            case WinDragonChoice.DrawLetter:
                ShowLetterArea(true, _value);
                NbrSoundMgr.PlayNumber(_value, NbrSoundMgr.Option.WIN);
                break;
        }
    }

    private void ShowLetterArea(bool _show, int _value)
    {
        m_LetterDrawArea.gameObject.SetActive(_show);
        if( _show )
        {
            // Loads the letter for the value and starts its drawing tutor.
            KoLetterDraw lber = KoLetterDrawBk.GetLetter(_value);
            m_LetterDrawArea.SetLetter(lber);
            m_LetterDrawArea.StartTutor();
        }
    }

    private void EatNumber(BT_Generic_Item _Itm)
    {
        // The config is read from the chain root before the whole chain is destroyed.
        m_NumConfig = _Itm.GetGenericRoot().GetConfig();
        _Itm.DestroyAllChain();

        m_EatEnable = false;
        if (m_RequestDsiplayer != null)
        {
            m_RequestDsiplayer.Add(m_NumConfig);
        }
        if (m_RequestDsiplayer.IsComplete() == true)
        {
            // A completed request stops hunger until StartNewRequest's delayed action restores it.
            m_IsHungry = false;
        }
        if( m_CurrentAnim != null )
        {
            // We destroy the current displayed value of previous number wining
            // that way we can re-show the value if we wine two time in a rom
            Destroy(m_CurrentAnim.gameObject);
        }
    }


    private void EatTouchable(Touchable _tch)
    {
        // Non-number touchables are simply destroyed with a burp, and tracking is cleared.
        Destroy(_tch.gameObject);
        SoundMgr.PlaySoundOnCam("Sound/rot3");
        m_CurrentTouchable = null;
    }

    #region Test/compute/eat touchable
    private void CreateBox()
    {
        // The tutor returns a reward only when the answer is complete. The gift box then drops
        // from height 25 at a random whole x from -3 to 5.
        Reward rwd = m_Tutor.AnswerIsComplete();
        BoxCadeau bx = null;
        if( rwd != null )
        {
            DragonTaper();
            bx = BoxCadeau.CreateBox(rwd, m_PSDS.m_Factory);
            bx.transform.position = new Vector3(UnityEngine.Random.Range(-3, 6), 25, 0);
        }
    }


    private void PukeNumber()
    {
        BT_Generic_Item numGo = m_PSDS.m_Factory.FindOrInstantiate<BT_Generic_Item>(m_NumConfig);
        // Re-creates the last eaten number and throws it down. The sideways force is random in
        // -50..50 and the downward force is a whole value from 300 to 499.
        numGo.GetComponent<Rigidbody>().AddForce(new Vector3((UnityEngine.Random.value-0.5f)*100, -UnityEngine.Random.Range(300, 500), 0));
    }
    #endregion

    private bool ComputeNumTest(BT_Generic_Item _item)
    {
        BT_Generic_Item curr = m_TchRt.GetTouchableAs<BT_Generic_Item>();
        // A number item is accepted if it is held or is the item currently retained. On success it
        // becomes the tracked item.
        if (_item.IsHold == true || (curr != null && _item == curr) )
        {
            m_CurrentTouchable = _item;
            return true;
        }
        else
        {
            return false;
        }
    }

    private bool ComputeTouchableTest(Touchable _item)
    {
        if (_item.IsHold == true )
        {
            m_CurrentTouchable = _item;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Eats the released item. It then swallows if the request is complete, or otherwise reopens
    /// the mouth at the request size to undo the widening.
    /// </summary>
    private void EatCurrentItem(Touchable _tch)
    {
        if( m_EatSound != null )
        {
            Destroy(m_EatSound.gameObject);
        }
        if (_tch.gameObject.IsTypeOf<BT_Generic_Item>())
        {
            // If we select a number and eat it
            EatNumber(_tch.gameObject.GetComponent<BT_Generic_Item>());
        }
        else
        {
            EatTouchable(_tch);
        }

        if (m_RequestDsiplayer != null)
        {
            if (m_RequestDsiplayer.IsComplete() )
            {
                DragonEat();
            }
            else
            {
                DragonOpenMouth(m_MouthSize);
            }
        }
        m_EatEnable = false;

    }

    /// <summary>
    /// Gives the reward, then queues a series: wait m_HungryTime seconds, a step whose check
    /// reports whether the animator is in BounceBide, then become hungry and build the next
    /// request.
    /// </summary>
    private void StartNewRequest()
    {
        CreateBox();

        ActionSerie actSer = new ActionSerie();

        ActionDelegate actDelegate = new ActionDelegate();
        actDelegate.StartActionEvent += ()=>
        {
            m_IsHungry = true;
            CreateRequest();
        };

        ActionDelegate actBoucei = new ActionDelegate();
        actBoucei.DoActionEvent += ()=>
        {
            return m_Animator.GetCurrentAnimatorStateInfo(0).IsName("BounceBide");
        };

        actSer.AddAction(new ActionWait(m_HungryTime));
        actSer.AddAction(actBoucei);
        actSer.AddAction(actDelegate);

        m_ActMgr.Add(actSer);

        // Leaving the win state at once stops UpdateCurrentNumbAnim from calling this again on
        // later frames.
        m_GameState = GameState.DragonIsWaiting;
    }

    /// <summary>
    /// Only acts in the win state. It waits for the number animation to finish, or for the player
    /// to finish drawing, before starting a new request.
    /// </summary>
    private void UpdateCurrentNumbAnim()
    {
        if( m_GameState == GameState.DragonWin )
        {
            switch (m_WinDragonChoice)
            {
                case WinDragonChoice.AnimDisplayNumber:
                    {
                        if (m_CurrentAnim != null && m_CurrentAnim.AnimIsFinished())
                        {
                            Destroy(m_CurrentAnim.gameObject);
                            m_CurrentAnim = null;
                            m_NumConfig = null;
                            StartNewRequest();
                        }
                        break;
                    }
                case WinDragonChoice.DrawLetter:
                    {
                        m_LetterDrawArea.ManualUpdate();
                        if (m_LetterDrawArea.PlayerHasFinishedDrawing())
                        {
                            ShowLetterArea(false, 0);
                            StartNewRequest();
                        }
                        break;
                    }
            }
        }
    }



    private void ShakeCam()
    {
        m_Shaker.Skake(m_Cam);
        // Plays one of the boung sounds, chosen by a whole number from 10 to 12.
        SoundMgr.PlaySoundOnCam("Sound/boung" + UnityEngine.Random.Range(10,13).ToString());
    }


    /// <summary>
    /// Clears the numbers under m_World, then spawns each config at y 15 and a random whole x from
    /// -3 to 5. The Position of each passed config is overwritten.
    /// </summary>
    public void CreateInitialCondition(List<IConfig> _lConf)
    {
        RemoveAllNums();
        for( int count = 0; count < _lConf.Count; count ++ )
        {
            _lConf[count].Position = new Vector3(UnityEngine.Random.Range(-3, 6), 15, 0);
            m_PSDS.m_Factory.FindOrInstantiate(_lConf[count]);
        }
    }

    public void RemoveAllNums()
    {
        // Destroys every number chain found under m_World.
        BT_Generic_Item[] arrConf = m_World.GetComponentsInChildren<BT_Generic_Item>();
        for(int count = 0; count < arrConf.Length; count ++ )
        {
            arrConf[count].DestroyAllChain();
        }
    }

    public bool TutorIsActive()
    {
        return m_Tutor.IsActive;
    }
}

/// <summary>
/// Tail of the dragon. Dragging or touching it starts a looping laugh and the tail-tickle pose.
/// LateUpdate stops the laugh once ChatouillerQueue is cleared, for example by DragonIdle.
/// </summary>
public class DragonQueue : MonoBehaviour
{
    [SerializeField]
    private Dragon m_Dragon;

    [SerializeField]
    private Touchable m_Tchbl;

    [SerializeField]
    private Animator m_Animator;

    private AudioSource m_Rire;
    
    // Use this for initialization
    void Start()
    {
        m_Tchbl.m_Dragged += ()=>
        {
            // The laugh source is created only once, however many drag events arrive.
            if( m_Rire == null )
            {
                m_Rire = SoundMgr.PlaySoundOnCam("Sound/rireDragon", 1, true);
            }
            m_Dragon.DragonChatouilleQueue();
        };
        m_Tchbl.m_TouchDown += ()=>
        {
			SoundMgr.PlaySoundOnCam("Sound/TouchUp", 0.65f);
			
            if( m_Rire == null )
            {
                m_Rire = SoundMgr.PlaySoundOnCam("Sound/rireDragon", 1, true);
            }
            m_Dragon.DragonChatouilleQueue();

		};
		m_Tchbl.m_Staionnary += ()=>
		{

		};
        m_Tchbl.m_TouchUp += ()=>
        {

		};
    }

    private void LateUpdate()
    {
        if( m_Rire != null && m_Animator.GetBool("ChatouillerQueue") == false )
        {
            Destroy(m_Rire.gameObject);
        }
    }
}

/// <summary>
/// Sits on the mouth collider and forwards its trigger callbacks to the dragon's TriggerEnter,
/// TriggerStay and TriggerExit.
/// </summary>
public class DragonMouth : MonoBehaviour
{
    [SerializeField]
    private Dragon m_Dragon;
    void OnTriggerEnter(Collider _col)
    {
        m_Dragon.TriggerEnter(_col);
    }
    void OnTriggerStay(Collider _col)
    {
        m_Dragon.TriggerStay(_col);
    }
    void OnTriggerExit(Collider _col)
    {
        m_Dragon.TriggerExit(_col);
    }
}

#region DragonMatcher
public class DragonCfMatcher : ConfigMatcher
{
    public DragonCfMatcher() : base()
    {
        // Registers a rule pairing NumConfig with NumConfig on their FullValue attribute.
        AddMatchingRule(typeof(NumConfig), typeof(NumConfig), "FullValue");
    }

}
#endregion


/// <summary>
/// Request display placed in the dragon's mouth. It builds one object per requested config with the
/// factory for the chosen display type, and dims the entries already given.
/// </summary>
public class DragonRequest : ConfigRequestDisplayer
{
    [SerializeField]
    private GameObject m_Content;
    private Dragon m_Dragon;

    private NumDisplayType m_CurrentType;

    /// <summary>
    /// Filled by Init with one factory per display type. ComputeDisplay looks up the current type
    /// here.
    /// </summary>
    private Dictionary<NumDisplayType, FactoryRegister<GameObject>> m_DisplayType = new Dictionary<NumDisplayType, FactoryRegister<GameObject>>();

    protected override void Init()
    {
        m_DisplayType.Add(NumDisplayType.MINI, new FactoryRDisplayMini());
        m_DisplayType.Add(NumDisplayType.HEAD, new FactoryRDisplayHead());
        m_DisplayType.Add(NumDisplayType.WRITE, new FactoryRDisplayWrite());
        m_DisplayType.Add(NumDisplayType.FULLROD, new FactoryRDisplayFullRod());
        m_DisplayType.Add(NumDisplayType.OSMOSE, new FactoryRDisplayOsmose());
    }

    protected override void UpdateDisplay()
    {
        // Results are read by child order, so the children must stay in request order. A matched
        // entry turns translucent black.
        List<bool> match = m_CfRequester.GetResult();
        int count = 0;
        foreach (Transform go in m_Content.transform )
        {
            if( match[count] == true )
            {
				foreach( var render in go.GetComponentsInChildren<Renderer>() )
				{
					render.material.color = new Color(0, 0, 0, 0.5f);
       			}
                  
            }
            count ++;
        }
    }

    private void ComputeDisplay()
    {
        List<IConfig> lConf = m_CfRequester.GetRequest();
        for( int count = 0; count < lConf.Count; count ++ )
        {
            // Each config is built by the factory for m_CurrentType and reparented under m_Content
            // at unit scale.
            GameObject go = m_DisplayType[m_CurrentType].FindOrInstantiate(lConf[count]);
            go.transform.parent = m_Content.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

        }
        int nbrChild = m_Content.transform.childCount;
        int count2 = 0;
        // Lays the children out one unit apart on x, so 3 items sit at 0, 1 and 2, matching the
        // mouth collider width.
        foreach( Transform itm in m_Content.transform)
        {
            itm.transform.localPosition = new Vector3(count2*1, 0, 0);
            count2 ++;
        }

    }

    /// <summary>
    /// The type must be set before ComputeDisplay, and the requester too, because ComputeDisplay
    /// reads the request from it.
    /// </summary>
    public static DragonRequest Create(Dragon _drgn, NumDisplayType _displaytpe, IMatcherConfig _matcher, params IConfig[] _request )
    {
        GameObject goRqst = Resources.Load<GameObject>("Prefab/DragonRequest"); // We need the prefab of this dragon request
        GameObject instanceGoRqst = GameObject.Instantiate(goRqst);
        DragonRequest dRqst = instanceGoRqst.GetComponent<DragonRequest>();
        ConfigRequester cfRqst = new ConfigRequester(_matcher, _request);
		dRqst.m_CurrentType = _displaytpe;
        dRqst.SetRequester(cfRqst);
		dRqst.ComputeDisplay();
        dRqst.m_Dragon = _drgn;
        return dRqst;
    }


    /// <summary>
    /// Only the content is shown or hidden. The displayer object itself stays.
    /// </summary>
    public override void Display(bool _value)
    {
        m_Content.SetActive(_value);
    }

}
