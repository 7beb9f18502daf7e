/*
 * An on-screen row of keys. Touching or dragging picks the key under the finger by x position
 * alone, enlarges it, and sets NewPerso's finger count to its index + 1. Releasing sets that count
 * back to 0. Each FixedUpdate reads the current level's texture name and shows either 5 or 10
 * keys.
 */
using UnityEngine;

public class RN_Keyboard : Touchable
{
 	[SerializeField]
 	GameObject[] m_ATouche;

 	float [] m_AYTarget;

    int nbTouchesToShow = 10;
    int m_LastUpY = -1;

    static public RN_Keyboard Instance;

#region Visual_Keyboard

	void Start () 
	{
        Instance = this;

        m_AYTarget = new float[m_ATouche.Length];
    }

    void FixedUpdate()
    {
        CheckKeyboardStatus();
        UpdateKeyboardStatus();
    }


    void SendTouchY(int which, float _Y)
    {
        m_AYTarget[which] = _Y;
    }

    void SendAllTouchDown()
    {
        for (int i = 0; i < nbTouchesToShow; ++i)
        {
            SendTouchY(i, 0);
        }
    }


    int FindHeadUnderTouch()
    {
        Vector3 ClickPos = Camera.main.ScreenToWorldPoint(GetMyTouchPosition());

        Vector3 FirstPos = m_ATouche[0].transform.position;
        Vector3 LastPose = m_ATouche[nbTouchesToShow - 1].transform.position;

        float xFirst = FirstPos.x;
        float xLast = LastPose.x;

        float w = xLast - xFirst;
        // Keys are taken as evenly spaced from the first to the last shown key, and each key owns
        // a cell of that spacing centred on it. For ten keys from x 0 to 9: interv is 0.5, the
        // range is -0.5 to 9.5, and a click at x 3.2 maps to floor(3.7), which is key 3.
        float interv = w / ((nbTouchesToShow - 1) * 2);
        float xMin = xFirst - interv;
        float xMax = xLast + interv;

        int UdrClick = Mathf.FloorToInt(((ClickPos.x - xMin) / (xMax - xMin)) * nbTouchesToShow);

        // Clicks left or right of the shown keys give -1, which callers ignore.
        if (UdrClick < 0 || UdrClick >= nbTouchesToShow)
        {
            UdrClick = -1;
        }

        return UdrClick;
    }

    static public float m_LastClickTime = 0;

    public override void OnTouchDown()
    {
        base.OnTouchDown();

        int UdrClick = FindHeadUnderTouch();

        if (UdrClick != -1)
        {
            m_LastUpY = UdrClick;
            HighlightAllTouches(false);
            HighlightTouch(UdrClick);

            // Counts presses for the tutorial and stamps the static m_LastClickTime, which drags
            // over a key also refresh.
            TutoClicKeyboard.m_NbClic++;
			m_LastClickTime = Time.time;
            
            NewPerso.Instance.m_Keyboard_NbFinger = m_LastUpY + 1;
        }
    }

    public override void OnTouchUp()
    {
        base.OnTouchUp();

        KeyReleased();
    }

    private void KeyReleased()
    {
        // Setting -1 makes the finger count sent below 0.
        m_LastUpY = -1;
        HighlightAllTouches(false);
        NewPerso.Instance.m_Keyboard_NbFinger = m_LastUpY + 1;
    }

    public override void OnDrag()
    {
        base.OnDrag();

        int UdrClick = FindHeadUnderTouch();

        if (UdrClick != -1)
        {
			m_LastClickTime = Time.time;

            // The highlight is redone only when the finger moves onto a different key. Dragging
            // off the row leaves the last key and count in place.
            if (m_LastUpY != UdrClick)
            {
                m_LastUpY = UdrClick;
                HighlightAllTouches(false);
                HighlightTouch(UdrClick);
            }
            NewPerso.Instance.m_Keyboard_NbFinger = m_LastUpY + 1;
        }
    }

    void CheckKeyboardStatus()
    {
        // This is read every fixed step, so the key count follows level changes with no other
        // call.
        switch (RunnerLevelGenerator.Instance.m_Current.m_TexLevel.name)
        {
            case "RunnerLvl001":
            case "RunnerLvlTutoHoldJump":
            case "RunnerLvl002":
            case "RunnerLvlSimple03":
            case "RunnerLvl003":
                {
                    nbTouchesToShow = 5;
                    break;
                }
            default:
                {
                    nbTouchesToShow = 10;
                    break;
                }
        }
    }

    void UpdateKeyboardStatus()
    {
        if (nbTouchesToShow == 5)
        {
            // Key 5's active state stands for keys 5 to 9, so SetActive runs only when the state
            // changes. The array needs at least 10 keys.
            if (m_ATouche[5].activeSelf)
            {
                for (int i = 5; i < 10; ++i)
                {
                    m_ATouche[i].SetActive(false);
                }
            }
        }
        else if(nbTouchesToShow == 10)
        {
            if (!m_ATouche[5].activeSelf)
            {
                for (int i = 5; i < 10; ++i)
                {
                    m_ATouche[i].SetActive(true);
                }
            }
        }
    }

    void HighlightTouch(int which, bool active = true)
    {
        if (active)
        {
            m_ATouche[which].transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }
        else
        {
            m_ATouche[which].transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void HighlightAllTouches(bool active = true)
    {
        // Covers the whole array, hidden keys included.
        for (int i = 0; i < m_ATouche.Length; ++i)
        {
            HighlightTouch(i, active);
        }
    }
#endregion
}
