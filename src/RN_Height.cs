/*
 * A height marker pulses with a squash-and-stretch around scale 1 and sizes its label with the
 * camera's zoom. Explose queues the break sequence on its ActionMgr: detach and centre the round
 * sprite, hide the root, spawn particles, bounce and fade the sprite, then destroy the object.
 * Configure places the marker and writes its height value into the label.
 */
using UnityEngine;

public class RN_Height : MonoBehaviour, IConfigurable
{
    [SerializeField]
    GameObject m_RootB;

    [SerializeField]
    TextMesh m_Txt;

    [SerializeField]
    GameObject m_RdSprt;

    [SerializeField]
    GameObject m_Particle;

    [SerializeField]
    StB_Arrival m_Arr;

    float m_StartAnimTime;
    bool m_IsExplising;

    ActionMgr m_ActMgr = new ActionMgr();
    float m_MaxDanceScale = 1.12f;
    float m_GrowScale = 1.0f;
    float m_AnimDuration = 0.6f;
    
    // Use this for initialization
    void Start()
    {
        m_IsExplising = false;
        m_StartAnimTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        m_ActMgr.Update();

        if (!m_IsExplising)
        {
            Breath();
        }

        // Label size follows the zoom: 0.18 at orthographic size 5 and 0.36 at size 10.
        m_Txt.characterSize = 0.18f * (Camera.main.orthographicSize / 5.0f);
    }

    void Breath()
    {
        float diff = Time.time - m_StartAnimTime;

        float ping = Mathf.PingPong(diff, m_AnimDuration);
        float tmp = m_MaxDanceScale - 1.0f;

        // The offset eases from 0 to 0.12 and back every 1.2 s; at the peak, x = 1.12 and y =
        // 0.88.
        float dScale = InterpolateFct.Interpol(InterpolateFct.Equations.QuadEaseInOut, ping, 0, tmp, m_AnimDuration);

        float xScl = m_GrowScale + dScale;
        float yScl = m_GrowScale - dScale;

        m_RootB.transform.localScale = new Vector3(xScl, yScl, 1);
    }

    public void Explose()
    {
        ActionBase AcExpl = ComputExplosion();

        m_ActMgr.Add(AcExpl);
    }

    ActionBase ComputExplosion()
    {
        ActionSerie AcSer = new ActionSerie();

        float YScl = m_RdSprt.transform.localScale.y;

        ActionDelegate ActDel = new ActionDelegate();
        ActDel.StartActionEvent += () =>
        {
            // Detaching the sprite to this object before m_RootB is deactivated keeps the
            // deactivation from taking the sprite with it.
            m_RdSprt.transform.parent = transform;
            m_RdSprt.transform.localPosition = Vector3.zero;
            m_RdSprt.transform.localScale = new Vector3(1, YScl, 1);

            m_RootB.SetActive(false);

            Instantiate(m_Particle,transform.position,Quaternion.identity);
        };

        ActionInterpolate ActIntScl = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, YScl, 1, 0.5f);
        ActIntScl.m_UpdateValue += () =>
        {
            m_RdSprt.transform.localScale = new Vector3(1, ActIntScl.GetValue(), 1);
        };

        // Color is a struct, so the alpha lambda edits this captured copy. RGB stays as read here
        // while alpha eases from 1 to 0.
        Color col = m_RdSprt.GetComponent<SpriteRenderer>().color;

        ActionInterpolate ActIntAlpha = new ActionInterpolate(InterpolateFct.Equations.BackEaseIn, 1, 0, 0.5f);
        ActIntAlpha.m_UpdateValue += () =>
        {
            col.a = ActIntAlpha.GetValue();
            m_RdSprt.GetComponent<SpriteRenderer>().color = col;
        };

        ActionParallel ActPar = new ActionParallel();
        ActPar.AddAction(ActIntScl);
        ActPar.AddAction(ActIntAlpha);

        ActionDelegate ActDel2 = new ActionDelegate();
        ActDel2.StartActionEvent += () =>
        {
            Destroy(gameObject);
        };

        AcSer.AddAction(ActDel); //1 - Parent refresh
        AcSer.AddAction(ActPar);
        AcSer.AddAction(ActDel2);

        return AcSer;
    }

    #region IConfigurable Members

    public bool CanConfig(IConfig _conf)
    {
        // Configure's as-cast yields null for other config types, so this check must pass first.
        return _conf as RN_HeightConfig != null;
    }

    public void Configure(IConfig _config)
    {
        RN_HeightConfig Conf = _config as RN_HeightConfig;

        // Sits one unit above the configured cell but labels the unshifted value: m_PosY 3 sits at
        // y 4 and reads 3.
        transform.position = new Vector3(Conf.m_PosX, Conf.m_PosY + 1, 0.1f);
        m_Txt.text = Conf.m_PosY.ToString();
    }

    public IConfig GetConfig()
    {
        RN_HeightConfig Conf = new RN_HeightConfig();

        return Conf;
    }

    #endregion
}

public class RN_HeightConfig : RN_ItmConfig
{
    public RN_HeightConfig()
    {
        PrefabName = "RN_Height";
        RootObject = string.Empty;

        Position = Vector3.zero;
        m_PosX = 0;
        m_PosY = 0;
    }
}
