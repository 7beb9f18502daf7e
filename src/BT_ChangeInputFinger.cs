/*
 * Implements one input-style button (head keyboard, number keyboard or multitouch) among sibling
 * buttons. Touching it either selects its style directly or, for multitouch, first goes through an
 * age-gate popup until the current slot records that multitouch has been played. Selecting stores
 * the style on NewPerso and in the save slot, shows only this button's sprite among its siblings,
 * and shows the matching on-screen keyboard. Scale is set to 1.5 on touch and eased back toward 1
 * every FixedUpdate.
 */
using UnityEngine;

public class BT_ChangeInputFinger : Touchable
{
    [SerializeField]
    private GameObject m_HeadKeyboard;
    [SerializeField]
    private GameObject m_NumberKeyboard;
    [SerializeField]
    private NewPerso.InputStyle m_InputStyle;

    [SerializeField]
    private GameObject m_PopUpChooseInput;
    [SerializeField]
    private GameObject m_PopUpMultiTouch;
    [SerializeField]
    private GameObject m_PopUpMultiTouch2;

    /// <summary>
    /// Set once NewPerso exists and ShowKeyboard has run, so the keyboard is set up on the first
    /// physics step after the character appears.
    /// </summary>
    private bool m_KeyboardSetOnce = false;

    public bool m_AllowPopup = false;

    public GameObject m_OffVersion;

    // Use this for initialization
    void Start()
    {
        m_KeyboardSetOnce = false;
        // IsMultitouchControlEnabled returns false, so a MultiTouch button hides itself and its
        // m_OffVersion here.
        if (!IsMultitouchControlEnabled() && m_InputStyle == NewPerso.InputStyle.MultiTouch)
        {
            m_OffVersion.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    void ShowKeyboard()
    {
        // Both keyboards are hidden first so that at most one stays visible, and none if the style
        // is neither keyboard.
        m_HeadKeyboard.SetActive(false);
        m_NumberKeyboard.SetActive(false);
        if (NewPerso.Instance.m_InputStyle == NewPerso.InputStyle.HeadKeyboard)
            m_HeadKeyboard.SetActive(true);
        if (NewPerso.Instance.m_InputStyle == NewPerso.InputStyle.NumberKeyboard)
            m_NumberKeyboard.SetActive(true);
    }

    void FixedUpdate()
    {
        if(!m_KeyboardSetOnce && NewPerso.Instance)
        {
            ShowKeyboard();
            m_KeyboardSetOnce = true;
        }
        Vector3 vecTmp = transform.localScale;
        // Moves scale a tenth of the way toward one each step: 1.5 becomes (15 + 1) / 11 ≈ 1.4545,
        // then ≈ 1.4132, settling on 1.
        vecTmp = (vecTmp * 10 + Vector3.one) / (10 + 1);
        transform.localScale = vecTmp;
    }

    /// <summary>
    /// Used after the style is changed elsewhere; every button whose style equals instyle runs
    /// SelectMe.
    /// </summary>
    static public void RefreshAllSelected(NewPerso.InputStyle instyle)
    {
        BT_ChangeInputFinger[] LInput = GameObject.FindObjectsOfType<BT_ChangeInputFinger>();
        for(int i=0; i < LInput.Length; i++)
        {
            if (LInput[i].m_InputStyle == instyle)
                LInput[i].SelectMe();
        }
    }

    void SelectMe()
    {
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetRunner_CurrentInputMode((int)m_InputStyle);
        // This array also holds this button's own renderer, which is why it is re-enabled after
        // the loop.
        SpriteRenderer[] LsprR = transform.parent.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer SprR in LsprR)
            SprR.enabled = false;
        GetComponent<SpriteRenderer>().enabled = true;

        ShowKeyboard();
    }

    void Clicked()
    {
        m_PopUpMultiTouch.SetActive(true);
    }

    void Select()
    {
        NewPerso.Instance.m_InputStyle = m_InputStyle;
        SelectMe();
    }

    /// <summary>
    /// The pull element is raised only if the choice is valid, popups are allowed, and no win is
    /// playing or reached.
    /// </summary>
    public override void OnTouchUp()
    {
        transform.localScale = new Vector3(1.5f,1.5f,1.5f);
        bool multi = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_HasPlayMultitouchOnce();
        bool choosevalid = multi || (m_InputStyle != NewPerso.InputStyle.MultiTouch);
        if (choosevalid && m_AllowPopup && !RunnerWinAnim.Instance.isPlaying && NewPerso.Instance.m_State != NewPerso.State.Win)
            BT_Tirette.Instance.SetState(BT_Tirette.State.Up);

        if (NewPerso.Instance != null)
        {
            if(m_InputStyle == NewPerso.InputStyle.MultiTouch)
            {
                if (m_AllowPopup)
                {
                    // Before multitouch has been played once, the age gate opens and, once passed,
                    // Clicked shows the multitouch popup instead of selecting.
                    if (!multi)
                    {
                        AgeGatePopUp pagategpop = GameObject.FindObjectOfType<AgeGatePopUp>();
                        pagategpop.Open(new AgeGatePopUp.PassThroughAction(Clicked), "ParentsCorner");
                    }
                    if (multi)
                        Select();
                }
                else Select();
            }
            else Select();
        }

        // Recorded on every touch, whichever branch ran.
        RN_Keyboard.m_LastClickTime = Time.time;
    }

    public void OpenSecondView()
    {
        m_PopUpMultiTouch2.SetActive(true);
    }

    public bool IsMultitouchControlEnabled()
    {
        return false;
    }
}
