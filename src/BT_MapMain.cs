/*
 * Shows a map overlay whose child BT_MapLoadScene buttons each lead to a scene, and keeps their
 * locked states in a dictionary keyed by each button's GameObject name. That dictionary moves in
 * and out through the IConfigurable methods: Configure replaces it, GetConfig refreshes it from
 * the buttons, and SetLockState pushes it back onto the buttons. StartMap reveals and scales the
 * overlay. CloseMap arms a timer that Update turns, a quarter second later, into either loading
 * the chosen scene through ScLoading or just hiding the overlay. The static m_ForceOpenMap flag
 * lets other code ask the next Start to open the map at once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class BT_MapMain : MonoBehaviour, IConfigurable
{
    float m_TimeClose;
    float m_ScaleTarget = 1.0f;
    float m_ScaleOpen = 1.0f;
    bool m_IsClosing;

    string m_SceneToLaunch;
    BT_MapLoadScene[] m_TheButtons;
    Texture2D m_Map;

    /// <summary>
    /// Maps each button name to its locked flag; false means unlocked, as UnlockMap shows. The same
    /// dictionary instance is passed to and from MainMapConfig rather than copied.
    /// </summary>
    Dictionary<string, bool> m_LLockState = new Dictionary<string, bool>();

    [SerializeField]
    GameObject m_BlackBackGround;
    [SerializeField]
    GameObject m_BackGround;
    [SerializeField]
    GameObject m_ButtonRoot;

    public static bool m_ForceOpenMap = false;
    // Use this for initialization
    void Start ()
    {
        SpriteRenderer SR = m_BackGround.GetComponent<SpriteRenderer>();
        m_Map = SR.sprite.texture;

        Vector3 P = this.gameObject.transform.localPosition;
        P.y = 0;
        this.gameObject.transform.localPosition = P;

        m_TheButtons = this.GetComponentsInChildren<BT_MapLoadScene>();

        // Applies any states Configure supplied before Start; an empty dictionary leaves the
        // buttons' own states unchanged.
        SetLockState();

        m_BlackBackGround.SetActive(false);
        m_BackGround.SetActive(false);
        m_ButtonRoot.SetActive(false);

        if (m_ForceOpenMap)
        {
            StartMap();
            m_ForceOpenMap = false;
        }
    }


    void GetLockState ()
    {
        // Rebuilds the dictionary from the buttons; Dictionary.Add throws if two buttons share a
        // name.
        m_LLockState.Clear();
        for ( int i=0; i<m_TheButtons.Length; i++)
        {
            m_LLockState.Add(m_TheButtons[i].gameObject.name, m_TheButtons[i].IsLocked);
        }
    }


    void SetLockState()
    {
        // Keys with no matching button are ignored, and when names repeat, only the first matching
        // button is updated.
        foreach (string Key in m_LLockState.Keys)
        {
            for (int i = 0; i < m_TheButtons.Length; i++)
            {
                if (m_TheButtons[i].gameObject.name == Key)
                {
                    m_TheButtons[i].SetockState(m_LLockState[Key]);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Returns the first button whose GameObject name equals _name, or null; MapUnlocker uses the
    /// null to detect an unknown map.
    /// </summary>
    public BT_MapLoadScene GetBT (string _name)
    {
        BT_MapLoadScene BTRes = null;

        for ( int i=0; i<m_TheButtons.Length; i++)
        {
            if (m_TheButtons[i].gameObject.name == _name)
            {
                BTRes = m_TheButtons[i];
                break;
            }
        }
        return BTRes;
    }

    public void UnlockDebug ( bool _value)
    {
        // true locks every button, then restores the states last saved in the dictionary; false
        // first saves the current states, then unlocks every button. Either way the "dragon"
        // button ends unlocked.
        if ( _value)
        {
            for (int i = 0; i < m_TheButtons.Length; i++)
            {
                m_TheButtons[i].SetockState(_value);
            }

            SetLockState();
        }
        else
        {
            GetLockState();
            for (int i = 0; i < m_TheButtons.Length; i++)
            {
                m_TheButtons[i].SetockState(_value);
            }
        }

       UnlockMap("dragon");
    }

    public void UnlockMap ( string _name)
    {
        // Unlocks every button with this name, not just the first; an unknown name does nothing.
        for (int i = 0; i < m_TheButtons.Length; i++)
        {
            if (m_TheButtons[i].gameObject.name == _name)
            {
                m_TheButtons[i].SetockState(false);
            }
        }
    }

    public void StartMap ()
    {
        m_BlackBackGround.SetActive(true);
        m_BackGround.SetActive(true);
        m_ButtonRoot.SetActive(true);

        for ( int i=0; i <m_TheButtons.Length; i++)
        {
            m_TheButtons[i].StartMap();
        }
        
        // The scale follows the camera's orthographic size: a size of 6.4 gives 1.0, and a size of
        // 7 gives 1.09375.
        m_ScaleOpen = Camera.main.orthographicSize * 5 / 32;//réduire ou augmenter le 32 pour diminuer le zoom de la carte. 
        m_ScaleTarget = m_ScaleOpen;
        m_IsClosing = false;
        this.transform.localScale = new Vector3(m_ScaleOpen, m_ScaleOpen, m_ScaleOpen);

    }

    public void CloseMap (string _SceneToLaunch)
    {
        m_ScaleTarget = 0.01f;
        // Update reads this time and the target scene, and calls DoClose once 0.25 s have passed.
        m_TimeClose = Time.time;
        m_IsClosing = true;
        m_SceneToLaunch = _SceneToLaunch;
    }

    private void Update()
    {
        if (m_IsClosing)
        {
            if (Time.time > (m_TimeClose + 0.25f))
            {
                DoClose();
            }
        }
    }

    public void Close ()
    {
        m_BlackBackGround.SetActive(false);
        m_BackGround.SetActive(false);
        m_ButtonRoot.SetActive(false);
    }

    void DoClose ()
    {
        // Cleared first so Update triggers this only once per CloseMap.
        m_IsClosing = false;
        // Closing onto the scene that is already active just hides the overlay instead of
        // reloading it.
        if (SceneManager.GetActiveScene().name != m_SceneToLaunch)
        {
            ScLoading.LoadLevel(m_SceneToLaunch);
        }
        else
        {
            Close();
        }
    }


    void AnimateOpeningClosing()
    {
        float CurrentScale = this.transform.localScale.x;

        if (CurrentScale == m_ScaleTarget)
        {
            return;
        }

        float deltTarget = m_ScaleTarget - CurrentScale;

        if (Mathf.Abs(deltTarget) <= 0.001f)
        {
            if (SceneManager.GetActiveScene().name != m_SceneToLaunch)
            {
                ScLoading.LoadLevel(m_SceneToLaunch);
            }
            else
            if (m_ScaleTarget < 0.2f)
            {
                m_BlackBackGround.SetActive(false);
                m_BackGround.SetActive(false);
                m_ButtonRoot.SetActive(false);
            }

            this.transform.localScale = new Vector3(m_ScaleTarget, m_ScaleTarget, m_ScaleTarget);

            SetPosMap(this.transform.localScale.x);
        }
        else
        {
            float val = CurrentScale + (Mathf.Max(1, Time.deltaTime * 3) * deltTarget);
            this.transform.localScale = new Vector3(val, val, val);

            SetPosMap(this.transform.localScale.x);
        }
        
        
    }


    void SetPosMap ( float Scale)
    {
        float val = -((float)m_Map.width / 100.0f) * 0.5f * (m_ScaleOpen - Scale);
        float valy = ((float)m_Map.height / 100.0f) * 0.5f * (m_ScaleOpen - Scale);
        Vector3 P = this.transform.localPosition;
        this.transform.localPosition = new Vector3 (val, valy, P.z);
    }


    #region COOC Interface
    public bool CanConfig(IConfig _conf)
    {
        // Only a MainMapConfig is accepted, which is the type Configure casts to.
        return _conf is MainMapConfig;
    }

    public void Configure(IConfig _config)
    {
        MainMapConfig Conf = _config as MainMapConfig;

        // Takes the supplied dictionary itself; it reaches the buttons only when SetLockState
        // runs, in Start or UnlockDebug(true).
        m_LLockState = Conf.LockStates;
    }

    public IConfig GetConfig()
    {
        MainMapConfig Conf = new MainMapConfig();
        GetLockState();
        Conf.LockStates = m_LLockState;

        return Conf;
    }
    #endregion
}


public class MainMapConfig : IConfig
{
    /// <summary>
    /// Starts with empty strings and an empty LockStates, so a fresh config has no null members.
    /// </summary>
    public MainMapConfig()
    {
        PrefabName = string.Empty;
        RootObject = string.Empty;
        Position = Vector3.zero;
        LockStates = new Dictionary<string, bool>();
    }

    public string PrefabName { get; set; }
    public string RootObject { get; set; }
    public Vector3 Position { get; set; }
    public Dictionary<string, bool> LockStates { get; set; }
}
