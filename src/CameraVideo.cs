/*
 * Plays a full-screen movie through Handheld when the accessory is clicked and released. The movie
 * name comes from, and is saved to, its configuration.
 */
using UnityEngine;

public class CameraVideo : AccessoireBase
{
    [SerializeField]
    private string m_MovieName;

    [SerializeField]
    private GameObject m_Screen;

    bool m_IsPlaying;

    private bool m_HandheldMode;

    protected override void Init()
    {
        base.Init();

        m_HandheldMode = true;
        if (m_HandheldMode)
        {
            InitMobile();
        }
        else
        {
            InitPc();
        }
    }

    private void InitPc()
    {
    }

    private void InitMobile()
    {
        m_DgbItm.m_ClickedUp += () =>
        {
            PlayOnMobile();
        };
    }

    private void PlayOnMobile()
    {
        // Uses a black background and full playback controls, and passes the stored name
        // unchanged.
        Handheld.PlayFullScreenMovie(m_MovieName, Color.black, FullScreenMovieControlMode.Full);
    }

    private void ToogleScreen(bool _value)
    {
    }

    private void Update()
    {

    }

    #region Configurable

    protected override bool CanConfig_LL(IConfig _conf)
    {
        return _conf is CameraVideoConfig;
    }

    protected override void Configure_LL(IConfig _config)
    {
        base.Configure_LL(_config);

        CameraVideoConfig conf = _config as CameraVideoConfig;

        // Overrides any movie name set in the inspector.
        m_MovieName = conf.VideoName;
    }

    protected override IConfig GetConfig_LL()
    {
        IConfig parentConfig = base.GetConfig_LL();
        // Copies the parent's settings into a new CameraVideoConfig through Merge, then adds the
        // movie name.
        CameraVideoConfig config = new CameraVideoConfig().Merge(parentConfig) as CameraVideoConfig;

        config.VideoName = m_MovieName;

        return config;
    }
    #endregion
}

public class CameraVideoConfig : AccessoireBaseConfig
{
    public string VideoName { get; set; }
}
