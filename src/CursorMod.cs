using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Reads the TextMesh's own text as an integer and colours the digit with SWF_Ball.getColor for
/// that number. The text must be a plain whole number, or int.Parse throws. Alpha is then forced to
/// 1, so the digit is fully opaque whatever alpha the lookup returns.
/// </summary>
public class FontNbrColorSetter : MonoBehaviour
{
	void Start ()
	{
		TextMesh tm = this.gameObject.GetComponent<TextMesh>();
		string s = tm.text;
		Color col = SWF_Ball.getColor(int.Parse(s));
		col.a = 1;
		tm.color = col;
	}
}
///////////////////////////////////////////////////////////////////////////

public class FontNbrSetter : MonoBehaviour 
{

	/// <summary>
	/// Start overwrites these public fields with fonts from Resources, so values set in the
	/// inspector do not last. Each named asset must exist in a Resources folder.
	/// </summary>
	public Font m_FRFont;
	public Font m_USFont;
    public Font m_NWFont;
    public Font m_FIFont;
	// Use this for initialization
	void Start () 
	{
		m_FRFont =  (Font)Resources.Load("Numbers-France");
		m_USFont = (Font)Resources.Load("Numbers-America");
        m_NWFont = (Font)Resources.Load("Numbers-Norway");
        m_FIFont = (Font)Resources.Load("Numbers-Finnish");
		// Must run after the four loads, because GetFont picks from these fields.
		ApplyFont();
	}
		
	/// <summary>
	/// Does nothing on objects without a TextMesh. The renderer's material is replaced with the
	/// chosen font's material because TextMesh draws glyphs from that font's texture. Keeping the
	/// old material would show the previous font's glyph sheet.
	/// </summary>
	private void ApplyFont()
	{
		TextMesh tm = transform.GetComponent<TextMesh>();
		if(tm != null)
		{
			Font f = GetFont();
			tm.font = f;
			GetComponent<Renderer>().material = tm.font.material;
		}
	}
	
	/// <summary>
	/// Folds languages into the four number-font families. French, Finnish and Norwegian map to
	/// themselves, and Danish and Swedish share the Norwegian font. Every other language falls back
	/// to English. For example, Swedish returns Norwegian, and GetFont then picks m_NWFont.
	/// </summary>
	public static TextMgr.Language GetFontCorrespondingToLanguage(TextMgr.Language _Lang)
	{
		TextMgr.Language Lang = TextMgr.Language.English;
		
		if(_Lang == TextMgr.Language.French){ return TextMgr.Language.French; }
        if (_Lang == TextMgr.Language.Norwegian || _Lang == TextMgr.Language.Danish || _Lang == TextMgr.Language.Swedish) { return TextMgr.Language.Norwegian; }
        if (_Lang == TextMgr.Language.Finnish) { return TextMgr.Language.Finnish; }
		
		return TextMgr.Language.English;
	}
	
	
	private Font GetFont()
	{
		TextMgr.Language lang = GetFontCorrespondingToLanguage(PrefMgr.GetCurrentLanguage());
		// Starts from the American font, so any language that matches none of the checks below
		// keeps it.
		Font FontRes = m_USFont;
		if(lang == TextMgr.Language.French){ FontRes = m_FRFont; }
		

        if (lang == TextMgr.Language.Norwegian)
        {
            FontRes = m_NWFont;
        }
        if (lang == TextMgr.Language.Finnish)
        {
            FontRes = m_FIFont;
        }
		return FontRes;
	}
}
///////////////////////////////////////////////////////////////////////////

public class BT_ConfirmRestart : Touchable
{

	[SerializeField] private GameObject m_ConfirmPannel;
	[SerializeField] private bool m_IsYes;
	
	public override void OnTouchUp()
	{
		base.OnTouchUp();
		
		// The same script serves both buttons of the confirmation panel, and the flag tells them
		// apart. Only the yes button restarts the slot and marks BT_RestartPlayer.Instance, which
		// BT_OKProfil later checks. Both buttons close the panel.
		if(m_IsYes)
		{
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_Restart();
			
			// To avoid a unity bug !
			BT_RestartPlayer.Instance.m_hasBeenDestroyed = true;
		}
		
		m_ConfirmPannel.SetActive(false);
	}
	
}///////////////////////////////////////////////////////////////////////////


public class BT_EditPlayer : Touchable
{
	public OnePlayerChoice m_PlayerChoice;

	public override void OnTouchUp()
	{
		base.OnTouchUp();
		// Always passes true, so the profile editor opens even for a slot that already has a
		// player, unlike OnePlayerChoice.OnTouchUp.
		m_PlayerChoice.GoOut(true);
	}
	
}///////////////////////////////////////////////////////////////////////////

public class BT_LeProf : Touchable
{
	[SerializeField] private TextMesh m_TextMesh;
	[SerializeField] private GameObject m_PannelChangePlayer;
	[SerializeField] private AgeGatePopUp m_AgeGatePopup;
	[SerializeField] private Pn_ParentZone m_ParentZone;
	
	private string m_CurrentName = string.Empty;
	private bool m_IsOpen;
	
	private Vector3 m_PositionOpen;
	private Vector3 m_PositionClose;
	private Vector3 m_PositionTarget;
	
	private float m_TimeLastChange = -1f;
	/// <summary>
	/// Timing of the periodic slide, in seconds: the button stays shown for 7, hidden for 5, and
	/// hidden for only 2 at first.
	/// </summary>
	private float m_TimeOpen = 7f;
	private float m_TimeClosed = 5f;
	private float m_TimeClosedFirst = 2f;
	private bool m_ParentZoneWasOpen = false;
	
	virtual public void Start()
	{
		
		Vector3 pos = transform.parent.localPosition;
		// Scales the layout on tall screens. For a 1080 by 1920 screen, multiply is 1920/1080*3/4
		// ≈ 1.33, so the position grows by a third and the closed offset becomes about 2.67. A
		// landscape 1920 by 1080 screen gives 0.42, which is clamped to 1 and leaves the position
		// as it is.
		float multiply = (float)Screen.height/(float)Screen.width*3/4;
		multiply = Mathf.Max(1,multiply);
		if(multiply > 1)
		{
			pos *= multiply;
		}
		
		
		m_PositionOpen = pos;
		m_PositionClose = pos + new Vector3(0,2*multiply,0);
		
		transform.parent.localPosition = m_PositionTarget = m_PositionClose;
		
		
		// Back-dates the last change so the first opening comes after m_TimeClosedFirst instead of
		// m_TimeClosed. FixedUpdate opens once fixedTime > last + 5, and last is now fixedTime − 5
		// + 2, so the first slide happens 2 seconds after Start.
		m_TimeLastChange = Time.fixedTime - m_TimeClosed + m_TimeClosedFirst;
	}
	
	/// <summary>
	/// FixedUpdate may open the button, but while an account ID exists or slot 0 has no name, every
	/// frame snaps it back to the closed position. In those cases the button stays hidden.
	/// </summary>
	public virtual void Update()
	{

		string id = GameMgr.m_Instance.m_AppInfoMgr.CurrentUserID;

		// If there is an ID, player already has an account. No need to show him anything on the menu.
		if(id != null && id != string.Empty)
		{
			m_IsOpen = false;
			transform.parent.localPosition = m_PositionTarget = m_PositionClose;
			return;
		}
		
		// this is a preschool player
		string name = GameMgr.m_Instance.m_SlotMgr.GetSlotPlayerName(0);
		if(name == null || name == string.Empty)
		{
			m_IsOpen = false;
			transform.parent.localPosition = m_PositionTarget = m_PositionClose;
			return;
		}
	}
	
	
	public virtual void FixedUpdate()
	{
		Vector3 v = transform.parent.localPosition;
		// Moves 5% of the remaining distance toward the target on each fixed step. A gap of 2
		// units becomes 1.9 after one step, which gives an easing slide with no timer.
		transform.parent.localPosition = v*0.95f + m_PositionTarget*0.05f;
		
		bool enable = true;
		// The open and close cycle only advances once the current slot has played a puzzle and the
		// change-player panel is not shown. Otherwise the button keeps its current state and
		// target.
		if(! GameMgr.m_Instance.m_SlotMgr.CurrentSlot_HasPlayPuzzle())
		{
			enable =false;
		}
		if(m_PannelChangePlayer && m_PannelChangePlayer.activeInHierarchy)
		{
			enable = false;
		}
		
		if(enable)
		{
			if(! m_IsOpen)
			{
				bool mustOpen = Time.fixedTime > m_TimeLastChange + m_TimeClosed;
				// Also opens at once on the step where the parent zone becomes active. This works
				// because m_ParentZoneWasOpen holds the previous step's state.
				mustOpen |= m_ParentZone.gameObject.activeSelf && !m_ParentZoneWasOpen;
				
				
				if(mustOpen)
				{
					m_IsOpen = true;
					m_PositionTarget = m_PositionOpen;
					m_TimeLastChange = Time.fixedTime;
				}
			}
			else
			{
				if(Time.fixedTime > m_TimeLastChange + m_TimeOpen)
				{
					m_IsOpen = false;
					m_PositionTarget = m_PositionClose;
					m_TimeLastChange = Time.fixedTime;	
				}
			}
		}
		
		// Updated on every step, even when disabled, so a parent zone that opened while the button
		// was disabled does not later count as a fresh opening.
		m_ParentZoneWasOpen = m_ParentZone.gameObject.activeSelf;
	}
	
	
	/// <summary>
	/// Callback given to the age gate, run once the gate is passed.
	/// </summary>
	private void OpenWithAgeGate()
	{
		ScLoading.LoadLevel("ScIntroMarket");
	}
	
	public override void OnTouchUp()
	{
		base.OnTouchUp();

		// Set before both paths, so the flag is already in place whichever way the market scene is
		// reached.
		MenuMarketMgr.m_SpecialOpening_CreateAccount = true;
		// When the parent zone is already showing, the age gate is skipped.
		if(m_ParentZone.gameObject.activeSelf)
		{
			ScLoading.LoadLevel("ScIntroMarket");
		}
		else
		{
			m_AgeGatePopup.Open(OpenWithAgeGate, string.Empty);
		}
	}
}///////////////////////////////////////////////////////////////////////////


public class BT_OKProfil : Touchable
{

	[SerializeField] private Pn_ModifProfil m_PannelProfil;

	public override void OnTouchDown()
	{
		base.OnTouchDown();
		
		
		// Neither load returns early, so DoOK still runs after LoadLevel is called. DoOK opens the
		// current slot and saves the profile in either case.
		if(! GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsOpen())
		{
			// Too possible, one of the 4 slot is open !
			ScLoading.LoadLevel("ScIntroPuzzle");
		}
	    if(BT_RestartPlayer.Instance != null && BT_RestartPlayer.Instance.m_hasBeenDestroyed ){
			ScLoading.LoadLevel("ScIntroPuzzle");
		}
		m_PannelProfil.DoOK();
	}


	/// <summary>
	/// The Escape key, which is the back button on Android, confirms the profile just like a press.
	/// </summary>
	void Update(){		
		if( Input.GetKeyDown(KeyCode.Escape) ){
			OnTouchDown();
		}
	}
	

}///////////////////////////////////////////////////////////////////////////

public class BT_RestartPlayer : Touchable
{

	[SerializeField] private GameObject m_ConfirmPannel;
	public bool m_hasBeenDestroyed = false;
	/// <summary>
	/// Set in Start, so the instance started last wins. BT_ConfirmRestart and BT_OKProfil reach the
	/// button through it.
	/// </summary>
	public static BT_RestartPlayer Instance = null;

	
	private void Start(){
		Instance = this;
	}
	
	private void OnEnable(){
		// Clears the restart flag each time the button is enabled again, so one restart only
		// redirects the next profile confirmation.
		m_hasBeenDestroyed = false;
	}
	
	public override void OnTouchUp()
	{
		base.OnTouchUp();
		m_ConfirmPannel.SetActive(true);
	}
	
}///////////////////////////////////////////////////////////////////////////


/// <summary>
/// A draggable menu bubble. Dragging moves it, and on release it springs back to where Init
/// recorded it. Non-root bubbles draw a stretched link to their root bubble. A tap, meaning a
/// release without real movement, loads a scene or opens windows, sometimes through the age gate.
/// </summary>
public class BubbleChild : MonoBehaviour
{
	[SerializeField] private Touchable m_Tch;
	[SerializeField] private GameObject m_LinkPrefab;
	private GameObject m_Link;
	
	public MenuBubble m_MB;
	public BubbleChild m_BubbleRoot;
	public List<BubbleChild> m_LBubbleChild;

    [SerializeField] private GameObject m_Cache;
	[SerializeField] private GameObject m_WinToOpen1;
	[SerializeField] private GameObject m_WinToOpen2;
    [SerializeField] private GameObject m_HideWhenOpen;
    [SerializeField] private GameObject m_GameObjectToHide;
	
	/// <summary>
	/// Runs the spring-back and scale animations from Update. TouchDown clears it, so a new press
	/// cancels any animation still playing.
	/// </summary>
	private ActionMgr m_ActMgr = new ActionMgr();
	
	private Vector3 m_DecalDrag = Vector3.zero;
	private Vector3 m_StartPos = Vector3.zero;
    private Vector3 m_StartLocalPos = Vector3.zero;
    private Vector3 m_StartScl = Vector3.zero;

	private float m_StartPosZ;
	private bool m_Dragged;
	
    private Vector3 m_MovementDrag = Vector3.zero;
    private bool m_MovementDetected = false;
    
    public bool UseAgeGate;
	
	public string m_SceneToLoad = string.Empty;
	
	private bool m_IsActive = true;

	/// <summary>
	/// An inactive bubble still reacts to touch, playing the negative sound and the scale bounce,
	/// but Clicked returns early. m_Cache is shown exactly while the bubble is inactive.
	/// </summary>
	public void Active(bool _value)
	{
		m_IsActive = _value;
		m_Cache.SetActive(! _value);
	}
	
    void Start()
	{
		m_ActMgr.Start();
		
		m_Tch.m_Dragged += Drag;
		m_Tch.m_DraggedStart += ComputeDecalDrag;
		m_Tch.m_TouchUp += DragUp;
		m_Tch.m_TouchDown += TouchDown;

		// DragUp runs Clicked on a release that moved no more than 0.5; on gated bubbles it opens
		// the age gate and passes Clicked as its callback.
		
		ComputeLink();
		UpdateLink();
	}


    /// <summary>
    /// Called by MenuBubble.Start and must run before the first touch. Otherwise m_StartScl stays
    /// zero, a press scales the bubble to nothing, and the scale animation restores it to zero.
    /// </summary>
    public void Init()
    {
        // si, si, it's really needed...
        m_StartPos = transform.position;
        m_StartPosZ = m_StartPos.z;
        m_StartLocalPos = transform.localPosition;
		m_StartScl = transform.localScale;
    }
	
	
	void Update()
	{
		m_ActMgr.Update();
		
		UpdateLink();

        // Checked every frame, so m_GameObjectToHide is visible exactly while m_HideWhenOpen is
        // inactive in the hierarchy.
        if (m_HideWhenOpen)
        {
            if (m_HideWhenOpen.activeInHierarchy)
            {
                m_GameObjectToHide.SetActive(false);
            }
            else
            {
                m_GameObjectToHide.SetActive(true);
            }
        }
	}
	
	private void ComputeLink()
	{
        if (m_BubbleRoot != null)
        {
            // Only bubbles with a root get a link. It is parented to this bubble, so it inherits
            // the bubble's scale.
            m_Link = Instantiate(m_LinkPrefab) as GameObject;
            m_Link.transform.parent = this.transform;
            m_Link.transform.localPosition = Vector3.zero;
            m_Link.transform.localScale= Vector3.one;
        }
	}
	
	private void UpdateLink()
	{
		if(m_BubbleRoot != null)
		{
			Vector3 posRoot = m_BubbleRoot.transform.position;
			
			Vector3 pos = transform.position;
			
			float distance = Vector3.Distance(posRoot,pos);
			
			// The length is divided by the bubble's world x scale to undo the scale inherited from
			// the parent. With a distance of 2 and a lossy scale of 0.5, the local x is 6 and the
			// world length is 3. The 0.1 floor prevents a division by zero while the menu grows
			// from zero scale.
			m_Link.transform.localScale = new Vector3(distance*1.5f*(1/Mathf.Max(0.1f,transform.lossyScale.x)),0.5f,1);

			Vector3 posCenter = (posRoot+pos)/2;
			// Placed at the midpoint of the two bubbles, one unit further along z than this
			// bubble's starting depth.
			posCenter.z = m_StartPosZ+1;
			m_Link.transform.position = posCenter;
			
			// The angle from this bubble toward the root turns the link around z. A root straight
			// above gives 90 degrees.
			float angle = Mathf.Atan2((posRoot.y - pos.y),(posRoot.x - pos.x));
			m_Link.transform.rotation = Quaternion.Euler(new Vector3(0,0,Mathf.Rad2Deg*angle));
		}
		
	}
	
	
	/// <summary>
	/// Stores the offset from the touch point to the bubble's centre when a drag starts. Drag adds
	/// it back, so the bubble keeps its grip point instead of jumping under the finger.
	/// </summary>
	private void ComputeDecalDrag()
	{
		Vector3 v = m_Tch.GetMyTouchPosition();
		v = Camera.main.ScreenToWorldPoint(v);
		v.z = this.transform.position.z;
		m_DecalDrag = this.transform.position - v;
	}

	private void Drag()
	{
		m_Dragged = true;

		Vector3 v = m_Tch.GetMyTouchPosition();
		v = Camera.main.ScreenToWorldPoint(v);
		v.z = this.transform.position.z;
		this.transform.position = v + m_DecalDrag;

        // Measures movement from the world point recorded at TouchDown, not from the bubble. Once
        // movement passes 0.5 units, the flag stays set until DragUp, so a drag that wanders back
        // still is not treated as a tap.
        m_MovementDrag = Camera.main.ScreenToWorldPoint(m_Tch.GetMyTouchPosition()) - m_StartPos;
        if (m_MovementDrag.magnitude > 0.5f)
        {
            m_MovementDetected = true;
        }

	}

	private void DragUp()
	{

		// Springs back only after a real drag. The scale bounce and the sound always play, before
		// the code decides whether the release counts as a click.
		if(m_Dragged)
		{
			m_Dragged = false;
	
			m_ActMgr.Add(ComputeActBack());
		}
		
		m_ActMgr.Add(ComputeClickUp());
		
		if( m_IsActive )
		{
			SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_open");
		}
		else
		{
			SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_negative");
		}

		// A release after movement only consumes the flag and does not click. A tap on a gated
		// bubble opens the age gate only when the bubble is active.
		if (m_MovementDetected == true)
		{
			m_MovementDetected = false;
		}
		else if (UseAgeGate)
		{
			if(m_IsActive)
			{
				// Takes whichever AgeGatePopUp is in the scene, so gated bubbles need one to
				// exist.
				AgeGatePopUp ageGate = FindObjectOfType<AgeGatePopUp>();
				ageGate.Open( Clicked, "ParentsCorner");
			}
		}
        else
        {
            Clicked();
        }
	}

	private void TouchDown()
	{
		m_ActMgr.Clear();
		
		// The press shrinks the bubble to 75% of its recorded scale, and ComputeClickUp bounces it
		// back on release.
		this.transform.localScale = m_StartScl*0.75f;
		
		m_StartPos = Camera.main.ScreenToWorldPoint(m_Tch.GetMyTouchPosition());
	}

	private void Clicked()
	{
		if(! m_IsActive)
		{
			return;
		}
		
		// A scene is loaded only when Unity reports it can be loaded, and the windows below still
		// open either way.
		if(Application.CanStreamedLevelBeLoaded(m_SceneToLoad))
		{
			ScLoading.LoadLevel(m_SceneToLoad);
		}
		
		if(m_WinToOpen1 != null)
		{
			m_WinToOpen1.SetActive(true);
			if(m_WinToOpen2 == null)
			{
				// Analytics records a single page per click: the second window's name when one is
				// set, otherwise the first window's.
				GameMgr.m_Instance.m_AnalyticsMgr.EnterMenuPage(m_WinToOpen1.name, false);
			}
		}
		if(m_WinToOpen2 != null)
		{
			m_WinToOpen2.SetActive(true);
			GameMgr.m_Instance.m_AnalyticsMgr.EnterMenuPage(m_WinToOpen2.name, false);
		}
	}
	
	
	private ActionBase ComputeActBack()
	{
		ActionSerie actSer = new ActionSerie();
		
		// The duration works out to 2.5 / max(0.1, d). A drag of distance 1 springs back in 2.5 s
		// and one of 5 in 0.5 s, while anything at or under 0.1 takes 25 s.
		float time = 1/(Mathf.Max(0.1f,Vector3.Distance(this.transform.localPosition,m_StartLocalPos))*0.5f)*1.25f;
		// Interpolates x and y only, through the Vector2 casts. The update restores the starting z
		// so depth order is kept.
		ActionInterpolateVec ActIntV = new ActionInterpolateVec(InterpolateFct.Equations.ElasticEaseOut,(Vector2)transform.localPosition,(Vector2)m_StartLocalPos,time);
		ActIntV.m_UpdateValue+= delegate{
			Vector3 v = (Vector3)ActIntV.GetValue();
			v.z = m_StartLocalPos.z;
			this.transform.localPosition = v;
		};
		actSer.AddAction(ActIntV);
		
		return actSer;
	}
	
	private ActionBase ComputeClickUp()
	{
		ActionSerie actSer = new ActionSerie();
		// Bounces the scale from its pressed size back to the recorded scale over 0.5 s, with z
		// scale fixed at 1.
		ActionInterpolateVec ActIntScl = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut,(Vector2)transform.localScale,(Vector2)m_StartScl,0.5f);
		ActIntScl.m_UpdateValue+= delegate{
			Vector3 v = (Vector3)ActIntScl.GetValue();
			v.z = 1;
			this.transform.localScale = v;
		};
		actSer.AddAction(ActIntScl);
		
		return actSer;
	}
	
}///////////////////////////////////////////////////////////////////////////


public class MenuBubble : MonoBehaviour
{
	[SerializeField] private BubbleChild m_BblPuzzle;
    [SerializeField] private BubbleChild m_BblBiggerZ;
	[SerializeField] private BubbleChild m_BblProfil;
	[SerializeField] private BubbleChild m_BblParents;
	[SerializeField] private BubbleChild m_BblRunner;
	[SerializeField] private BubbleChild m_BblGoose;
    [SerializeField] private TextMesh m_PlayerName;
    [SerializeField] private GameObject m_EditText;
    [SerializeField] private GameObject m_EditIcone;
    private SlotMgr m_SlotMgr;

    private ActionMgr m_ActMgr = new ActionMgr();
	
	public List<BubbleChild> m_LBubble = new List<BubbleChild>();
	
	
	
	void Start()
	{
        m_SlotMgr = GameMgr.m_Instance.m_SlotMgr;

		// Each child records its layout in Init before this menu shrinks itself to zero and starts
		// the pop-in animation.
		for(int i=0;i<m_LBubble.Count;i++)
		{
			m_LBubble[i].Init();
		}
		
		transform.localScale = Vector3.zero;
		
		m_ActMgr.Start();
		
		m_ActMgr.Add(ComputeActApparition());

		SoundMgr.PlaySoundOnCam("Sound/GamePlay/INTNUM_rebondcopain_01");
		
		Refresh();
	}

	/// <summary>
	/// Matches the bubbles to the current slot. Puzzle and parents need an open slot, while
	/// BiggerZ, Goose and Runner need a played puzzle. Profile needs a played puzzle or a closed
	/// slot, so an open slot that has not played yet greys out profile.
	/// </summary>
	public void Refresh()
	{
        bool isOpen = m_SlotMgr.CurrentSlot_IsOpen();
        m_EditText.SetActive(isOpen);
        m_EditIcone.SetActive(isOpen);

		m_BblBiggerZ.Active(m_SlotMgr.CurrentSlot_HasPlayPuzzle());
		m_BblGoose.Active(m_SlotMgr.CurrentSlot_HasPlayPuzzle());
		m_BblRunner.Active(m_SlotMgr.CurrentSlot_HasPlayPuzzle());
        m_BblPuzzle.Active(isOpen);
        m_BblProfil.Active(m_SlotMgr.CurrentSlot_HasPlayPuzzle() || !isOpen);
		m_BblParents.Active(isOpen);

        if (m_SlotMgr.CurrentSlot_IsOpen())
        {
            ResetPlayerName();
        }
        else
        {
            m_PlayerName.text = TextMgr.Get("Profile.Name");
        }
	}
	
	private ActionBase ComputeActApparition()
	{
		ActionSerie actSer = new ActionSerie();
		
		// Scales the whole menu from 0 to 1 over 0.5 s with a bounce.
		ActionInterpolate ActInt = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut,0f,1f,0.5f);
		ActInt.m_UpdateValue+= delegate{
			this.transform.localScale = Vector3.one * ActInt.GetValue();
		};

		actSer.AddAction(ActInt);
		
		return actSer;
	}
	
	void Update()
	{
		m_ActMgr.Update();	
	}





    public void ResetPlayerName()
    {
        m_PlayerName.text = m_SlotMgr.CurrentSlot_GetPlayerName();
    }

}///////////////////////////////////////////////////////////////////////////


public class OnePlayerChoice : Touchable
{
    [SerializeField] private GameObject m_CreatePlayer;
    [SerializeField] private GameObject m_ExistingPlayer;
	[SerializeField] private TextMesh m_PlayerName;
	[SerializeField] private int m_NumSlot;
	
	
	[SerializeField] private TextMesh m_TextMeshNameInBubble;
	private bool m_IsExisting = false;
	
	[SerializeField] private GameObject m_WinToClose1;
	[SerializeField] private GameObject m_WinToClose2;
	[SerializeField] private GameObject m_WinToOpen1;
	[SerializeField] private MenuBubble m_MenuB;
	


    public void ShowPlayer(string _Name)
	{
        m_PlayerName.text = _Name;
        m_ExistingPlayer.SetActive(true);
        m_CreatePlayer.SetActive(false);
		m_IsExisting = true;
	}

    public void ShowCreatePlayer()
    {
        m_ExistingPlayer.SetActive(false);
        m_CreatePlayer.SetActive(true);
        m_IsExisting = false;
    }
	



	/// <summary>
	/// An empty slot goes straight to the editor, while an existing player is only selected.
	/// </summary>
	public override void OnTouchUp()
	{
		base.OnTouchUp();
		GoOut(! m_IsExisting);
	}
	
	public void GoOut(bool _GoToEdit)
	{
		m_WinToClose1.SetActive(false);
		m_WinToClose2.SetActive(false);
	
		// The slot must be made current before the name is read and before Refresh, since both
		// read the current slot.
		GameMgr.m_Instance.m_SlotMgr.SetCurrentSlot(m_NumSlot);
		m_TextMeshNameInBubble.text = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerName();
		
		if(_GoToEdit)
		{
			m_WinToOpen1.SetActive(true);
		}
		
		
		m_MenuB.Refresh();
	}
	
}///////////////////////////////////////////////////////////////////////////


public class Pn_AccountLogin : MonoBehaviour
{
    public InputField m_TextName;
    public InputField m_TextPass;

}///////////////////////////////////////////////////////////////////////////


public class Pn_ModifProfil : MonoBehaviour
{
	[SerializeField] private TextMesh m_TextMeshNameInBubble;
	[SerializeField] private InputField  m_TextName;
	[SerializeField] private TextMesh m_TextYear;
    [SerializeField] private Text m_Placeholder;
    private string[] m_AMonth = new string[12] {"January","February","March","April","May","June","July","August","September","October","November","December"};
    

    private void OnEnable()
    {
		if (GameMgr.m_Instance == null)
        {
            return;
        }

        SlotMgr sm = GameMgr.m_Instance.m_SlotMgr;
		if(sm != null)
		{
			if(sm.CurrentSlot_IsOpen())
			{
				m_TextName.text = sm.CurrentSlot_GetPlayerName();

                // Birth years act as sentinels: 1999 or less is shown with the skip label and 2000
                // with the before label. These match the values that SetYear stores for −2 and −1.
                if (sm.CurrentSlot_GetPlayerBirthYear() <= 1999)
                {
                    m_TextYear.text = TextMgr.Get("Market.Account.Skip");
                }
				else if(sm.CurrentSlot_GetPlayerBirthYear() == 2000)
				{
					m_TextYear.text = TextMgr.Get ("Age.Before");
				}
                else
                {
                    m_TextYear.text = sm.CurrentSlot_GetPlayerBirthYear().ToString();
                }
			}
			else
			{
				Reset();
			}
		}
    }

	void Update()
    {
	
    }

    private void Reset()
    {
        // Name
        if (m_TextName != null && m_TextName.text != null)
        {
            m_TextName.text = string.Empty;
        }
        if (m_Placeholder != null && m_Placeholder.text != null)
        {
            m_Placeholder.text = TextMgr.Get("Profile.Name");
        }

        // Year
        if (m_TextYear != null && m_TextYear.text != null)
        {
			// In SaveData, "2000" parses to 2000, the same value that the before choice stores.
			m_TextYear.text = "2000";
        }
    }

 
    public void SaveData()
    {
        SlotMgr sm = GameMgr.m_Instance.m_SlotMgr;
        sm.CurrentSlot_SetOpen(true);

        sm.CurrentSlot_SetPlayerName(m_TextName.text);
	
		// The month is always saved as 1 from here. Only the year comes from the field.
		int month = 1;
		int year = 0;
		if(m_TextYear.text == TextMgr.Get ("Age.Year"))
		{
			year = 1999;
		}
		else if(m_TextYear.text == "Before" || m_TextYear.text == TextMgr.Get ("Age.Before"))
		{
			year = 2000;
		}
		else
		{
			int newYear;
			// Any other text that is not a number is saved as 1999. This includes the skip label
			// shown in OnEnable, which becomes 1999 again.
			if(int.TryParse(m_TextYear.text, out newYear))
			{
				year = newYear;
			}
			else
			{
				year =1999;
			}
		}
		sm.CurrentSlot_SetPlayerBirth(month,year);
    }

    public void DoOK()
    {
        if (m_TextName.text.Length == 0)
        {
			// Gives an empty name a default numbered from one. Player index 0 becomes "Player1".
			m_TextName.text = "Player" + (GameMgr.m_Instance.m_SlotMgr.GetCurrentPlayerIndex()+1);
        }

        SaveData();

		// Hide
        transform.parent.gameObject.SetActive(false);
		
		
		if(m_TextMeshNameInBubble)
		{
			m_TextMeshNameInBubble.text = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerName();
		}


		// Send analytic
		// We give it as "Year_Month"
		string answer = string.Empty;
        answer += GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerBirthYear().ToString();
		answer += "_";
		answer += GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerBirthMonth().ToString();
        // Sends the birth year and month as one event, joined by an underscore.
        GameMgr.m_Instance.m_AnalyticsMgr.SendEvent("PlayerBirth:" + answer);
    }

    public void SetMonth(int i)
    {
    }

    public void SetYear(int i)
    {
        RectTransform rtFocusable = m_TextName.GetComponent<RectTransform>();

        SlotMgr sm = GameMgr.m_Instance.m_SlotMgr;
        int month = sm.CurrentSlot_GetPlayerBirthMonth();
		// The argument is −2 for the year choice and −1 for before, and any other value counts
		// back from the current year. An argument of 4 stores the current year minus 4. The saved
		// month is kept.
		if(i == -2)
		{
			i = 1999;
			m_TextYear.text = TextMgr.Get ("Age.Year");
		}
		else if(i == -1)
		{
			i = 2000;
			m_TextYear.text = TextMgr.Get ("Age.Before");
		}
        else
		{
			i = System.DateTime.Now.Year - i;
			m_TextYear.text = i.ToString();
		}
        sm.CurrentSlot_SetPlayerBirth(month, i);
    }

}///////////////////////////////////////////////////////////////////////////


public class Pn_PlayerChoice : MonoBehaviour
{
	
    [SerializeField] private OnePlayerChoice[] m_APlayerChoice = new OnePlayerChoice[4];

    void OnEnable()
	{
		// Fills exactly four tiles, so m_APlayerChoice needs four entries in slot order.
		for(int i=0;i<4;i++)
		{
			bool b = GameMgr.m_Instance.m_SlotMgr.IsSlotOpen(i);
			if(b)
			{
				m_APlayerChoice[i].ShowPlayer(GameMgr.m_Instance.m_SlotMgr.GetSlotPlayerName(i));
			}
			else
			{
				m_APlayerChoice[i].ShowCreatePlayer();	
			}
		}
	}
	
}///////////////////////////////////////////////////////////////////////////

public class PreSchoolDirectoryServices : MonoBehaviour {
	
	public RewardBk	m_RwdBk;
	public FactoryRegister<IConfigurable> m_Factory;
	
	/// <summary>
	/// Builds these in Awake, so they exist before any Start in the scene uses them.
	/// </summary>
	void Awake(){
		m_RwdBk = new RewardBk(new DragonCfMatcher() );
		m_Factory = new FactoryRPS();

		new RewardGenerator(m_RwdBk);
	}
}
