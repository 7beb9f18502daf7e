/*
 * Saves and restores the preschool scene's view state through a config object. GetConfig snapshots
 * the zoom, BT_ArrowCamera's static screen counts and current screen, and the dragon's tutorial
 * step into a PreSchoolConfig. Configure applies such a snapshot back, repositioning camera and
 * dragon. Awake runs the base setup and starts looping background music.
 */
using UnityEngine;

public class PreSchoolConfig : IConfig
{
    public PreSchoolConfig()
    {
        PrefabName = string.Empty;
        RootObject = string.Empty;
        Position = Vector3.zero;
        NbrLeftScreen = 0;
        NbrRightScreen = 0;
		// -1 makes Configure leave the dragon's request untouched.
		CurrentStep = -1;
	}

	public string PrefabName { get; set; }
	public string RootObject { get; set; }
	public Vector3 Position { get; set; }

    public int NbrRightScreen { get; set; }   
    public int NbrLeftScreen { get; set; }
    public int CurrentScreen { get; set; }
    public int Zoom { get; set; }

	public int CurrentStep { get; set; }
}

public partial class ScPreSchool : ScBase, IConfigurable
{
    private PreSchoolDirectoryServices m_PSDS;

    [SerializeField]
    private GameObject m_DragonGO;

    [SerializeField]
    private Dragon m_Dragon;

    [SerializeField]
    private Camera m_Camera;

    [SerializeField]
    private int m_ZoomState = 0;

    
    public static int m_DebugZoom = 0;

    public AudioSource m_BgMusic;
    
    #region Unity Callback

    void Awake()
    {
        m_PSDS = FindObjectOfType<PreSchoolDirectoryServices>();

		BaseStart();
        
        m_BgMusic = SoundMgr.PlaySoundOnCam("Sound/Ambiance/bensound-ukulele2", 0.4f, true);
    }

    void Update()
    {
        BaseUpdate();
    }
    
    void FixedUpdate()
    {
        BaseFixedUpdate();
    }
    #endregion

    #region IConfigurable Implementation
    public bool CanConfig(IConfig _conf)
    {
        return _conf is PreSchoolConfig;
    }

    public void Configure(IConfig _config)
    {
        // Assumes a PreSchoolConfig; any other IConfig gives null here and the next line throws,
        // so CanConfig accepts only a PreSchoolConfig.
        var pConfig = (_config as PreSchoolConfig);
        m_ZoomState = pConfig.Zoom;
        SetZoom(m_ZoomState);

        BT_ArrowCamera.m_CurrentScreenPos = pConfig.CurrentScreen;
        var campPos = Camera.main.transform.position;
        // Only the x coordinate changes; y and z keep the main camera's current values.
        campPos.x = BT_ArrowCamera.ComputeCamPos(BT_ArrowCamera.m_CurrentScreenPos);
        Camera.main.transform.position = campPos;

        BT_ArrowCamera.m_NumberScreenOnLeft = pConfig.NbrLeftScreen;
        BT_ArrowCamera.m_NumberScreenOnRight = pConfig.NbrRightScreen;
        // Must run after both screen counts are assigned, since the limits depend on them.
        BT_ArrowCamera.SetMinAndMaxPosition();
		if(pConfig.CurrentStep != -1)
		{
			m_Dragon.SetCurrentRequest(pConfig.CurrentStep);
		}
    }

    public IConfig GetConfig()
    {
        // The step is saved one lower and clamped to zero (tutor step 3 saves 2, step 0 saves 0),
        // so it is never -1 and restoring always sets a dragon request.
        return new PreSchoolConfig() { 
            Zoom = m_ZoomState,
            NbrLeftScreen = BT_ArrowCamera.m_NumberScreenOnLeft,
            NbrRightScreen = BT_ArrowCamera.m_NumberScreenOnRight,
            CurrentScreen = BT_ArrowCamera.m_CurrentScreenPos,
			CurrentStep = Mathf.Max(0,m_Dragon.GetCurrentTutorStep() - 1)
        };
    }

    #endregion
    void SetZoom(int _state)
    {
		m_ZoomState = _state;
		// Static copy, so every instance sees the latest zoom.
		m_DebugZoom = _state;
        float size = 0.0f;
        Vector3 camPos = Vector3.zero;
        Vector3 gdPos = Vector3.zero;
        ComputeZoomInfo(_state, out gdPos, out size, out camPos);

        // The dragon moves only when assigned; the camera is always moved.
        if (m_DragonGO != null)
        {
            m_DragonGO.transform.position = gdPos;
        }

        m_Camera.transform.position = camPos;
        m_Camera.orthographicSize = size;
    }
}
