/*
 * Builds and holds the app's managers, exposed to other scripts through the static m_Instance.
 * Start creates them in dependency order: storage and preferences, touch input, store and config
 * services, account backend, slot and app-info managers, analytics, crash reporting, knowledge
 * backend and level data. Update drives touch input and app info each frame, and FixedUpdate
 * drives the slot manager. Pause and resume events are forwarded to analytics and app info.
 */
using UnityEngine;

using VALROVIA.Store;
using VALROVIA.Persistence;
using VALROVIA.Server.KnowledgeAPI;
using VALROVIA.Server.BackendAPI;

public class GameMgr : MonoBehaviour
{
	public static GameMgr m_Instance = null;

	public VALROVIA.Server.BackendAPI.AccountBackend m_RealAccountBackend;
	VALROVIA.Server.BackendAPI.FakeAccountBackend m_FakeAccountBackend;
	public VALROVIA.Server.KnowledgeAPI.KnowledgeBackend m_RealKnowledgeBackend;
    public VALROVIA.Server.KnowledgeAPI.FakeKnowledgeBackend m_FakeKnowledgeBackend;

    public VALROVIA.Persistence.DataPersistence m_DataStorer;
	public SlotMgr m_SlotMgr;
	public AppInfoMgr m_AppInfoMgr;
    public PuzzleDataMgr m_PDtMgr;

	public VALROVIA.Server.BackendAPI.IAccountBackend m_AccountBkdMgr;

    VALROVIA.Server.KnowledgeAPI.IKnowledgeBackend m_KnowledgeBkdMgr;

    public AnalyticsMgr m_AnalyticsMgr;
    public KnowledgeDataSender m_KnowledgeDataSender;

    public RateApp m_RateApp;
    VALROVIA.Store.IStoreService m_StoreService;
    public VALROVIA.Store.IAppConfigService m_AppConfService;

	public MultiTouchMgr2 m_TouchMgr;
	public TextMgr m_TextMgr;

	public FtpMgr m_FtpMgr;
	public RN_LevelBk m_LvlBk;

	// Use this for initialization
	void Start () 
	{
		// Published first; other scripts read managers through this static, such as
		// TouchableRetention reading m_TouchMgr.
		m_Instance = this;
        
		m_DataStorer = new VALROVIA.Persistence.DataPersistence("VALROVIA_DATA/");
        
        // Preferences are loaded before the language values passed to NbrSoundMgr at the end of
        // Start are read.
        PrefMgr.LoadData();

        m_TextMgr = TextMgr.m_Inst;

		m_FtpMgr = this.gameObject.AddComponent<FtpMgr>();
		m_FtpMgr.ComputeIsLocal();

        m_TouchMgr = new MultiTouchMgr2 ();
        // ManualStart sets MultiTouchMgr2.Instance and its registry list; Touchable components can
        // register only after this.
        m_TouchMgr.ManualStart();

        m_StoreService = new StoreService();
        m_AppConfService = new VALROVIA.Store.AppConfigService();
        
        m_RateApp = new RateApp( m_StoreService, m_AppConfService);
        
        m_FakeAccountBackend = new VALROVIA.Server.BackendAPI.FakeAccountBackend(this);
		
		// The inspector-assigned real backend becomes the active account backend.
		m_AccountBkdMgr = m_RealAccountBackend;
       
		m_SlotMgr = new SlotMgr(m_DataStorer);
		// AppInfoMgr takes the slot manager, so SlotMgr must be built first.
		m_AppInfoMgr = new AppInfoMgr(m_DataStorer, m_SlotMgr);
		m_AnalyticsMgr = new AnalyticsMgr();

		// Exceptions logged from here on are reported with the game, version and user id.
		VALROVIA.CrashLog.ErrorReporterInit.Init(new VALROVIA.CrashLog.GameInfoService(), new JsonSerializor());


        
        m_FakeKnowledgeBackend = new VALROVIA.Server.KnowledgeAPI.FakeKnowledgeBackend(this);
        
		m_KnowledgeBkdMgr = m_RealKnowledgeBackend;
        
		
        // The sender receives whichever backend was selected just above, so that selection must
        // come first.
        m_KnowledgeDataSender = new KnowledgeDataSender(this, m_KnowledgeBkdMgr);

		m_Instance.m_LvlBk = new RN_LevelBk();
        m_Instance.m_LvlBk.LoadData();

        NbrSoundMgr.StartLanguage(PrefMgr.GetCurrentLanguage(), PrefMgr.GetCurrentSubLanguage());

    }
	
	// Update is called once per frame
	void Update () 
	{
        m_TouchMgr.ManualUpdate();
		m_AppInfoMgr.Update();
	}
	
    void FixedUpdate()
    {
        m_SlotMgr.FixedUpdate();
    }

	void OnApplicationPause(bool _IsOnPause)
	{
        // Pause callbacks can arrive before Start has built the managers, and this guard returns
        // in that case.
        if (m_AnalyticsMgr == null) // cause this happens before...
		    return;
		
        if(_IsOnPause)
        {
		   m_AnalyticsMgr.Pause();
        }
		else
		{
			// On resume, app info is notified before analytics.
			m_AppInfoMgr.UnPause();
			m_AnalyticsMgr.UnPause();
		}
		
	}
}
