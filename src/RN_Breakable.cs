/*
 * A breakable item pulses with a squash-and-stretch until Explose queues a break sequence on its
 * own ActionMgr, which Update ticks every frame. The sequence detaches and centres the round
 * sprite, hides the root, spawns the particle prefab, bounces and fades the sprite, then destroys
 * the object. Configure places it from an RN_BreakableConfig.
 */
using UnityEngine;

public class RN_Breakable : MonoBehaviour, IConfigurable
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
    float m_GrowScale = 1.5f;
    float m_AnimDuration = 0.6f;
    public bool m_IsAlive = true;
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
    }

    void Breath()
    {
        float diff = Time.time - m_StartAnimTime;

        // PingPong runs from 0 to 0.6 s and back, and the eased offset goes from 0 to 0.12, so at
        // the peak x = 1.62 and y = 1.38.
        float ping = Mathf.PingPong(diff, m_AnimDuration);
        float tmp = m_MaxDanceScale - 1.0f;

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
            // The sprite is detached to this object before m_RootB is deactivated, so deactivating
            // the root does not take the sprite with it.
            m_RdSprt.transform.parent = transform;
            m_RdSprt.transform.localPosition = Vector3.zero;
            m_RdSprt.transform.localScale = new Vector3(1, YScl, 1);

            m_RootB.SetActive(false);

            Instantiate(m_Particle, transform.position, Quaternion.identity);
        };

        ActionInterpolate ActIntScl = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, YScl, 1, 0.5f);
        ActIntScl.m_UpdateValue += () =>
        {
            m_RdSprt.transform.localScale = new Vector3(1, ActIntScl.GetValue(), 1);
        };

        // Color is a struct, so the alpha lambda edits this captured copy. RGB stays as read here
        // while alpha eases from 1 to 0 over 0.5 s.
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
        // Configure's as-cast yields null for any other config type, so Configure relies on this
        // check passing first.
        return _conf as RN_BreakableConfig != null;
    }

    public void Configure(IConfig _config)
    {
        RN_BreakableConfig Conf = _config as RN_BreakableConfig;

        // Sits one unit above the configured cell, at z 0.1; m_PosY 3 gives y 4.
        transform.position = new Vector3(Conf.m_PosX, Conf.m_PosY + 1, 0.1f);
    }

    public IConfig GetConfig()
    {
        // Returns a fresh default config; the object's position is not read back.
        RN_BreakableConfig Conf = new RN_BreakableConfig();

        return Conf;
    }

    #endregion
    }

    public class RN_BreakableConfig : RN_ItmConfig
    {
        public RN_BreakableConfig() 
        {
            PrefabName = "RN_Breakable";
            RootObject = string.Empty;

            Position = Vector3.zero;
            m_PosX = 0;
            m_PosY = 0;
        }
}
