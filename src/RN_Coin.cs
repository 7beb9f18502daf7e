/*
 * A coin ticks its ActionMgr each frame, rescales its round sprite and label with the main
 * camera's orthographic size, and flips its root's width back and forth. Explose queues two
 * sequences. One is a 2 s flight to the purse that ends by destroying the object. The other is the
 * break effect, which hides the root, spawns particles, bounces and fades the sprite, then
 * destroys the object. Configure positions the coin and sets its height label.
 */
using UnityEngine;

public class RN_Coin : MonoBehaviour, IConfigurable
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
    float m_MaxDanceScale = -4.4f;
    float m_GrowScale = 3.0f;
    float m_AnimDuration = 1.0f;
    public bool m_IsAlive = true;
    // Use this for initialization

    void Start()
    {
        m_IsExplising = false;
        // A random offset of 0 to 4 s gives each coin its own phase in the width animation.
        m_StartAnimTime = Time.time + Random.Range(0f, 4f);
    }

    // Update is called once per frame
    void Update()
    {
        m_ActMgr.Update();

        // Sprite scale grows with the square root of the zoom: 1.25 at orthographic size 5 and 2.5
        // at size 20.
        float tmp = 1.25f * Mathf.Sqrt(Camera.main.orthographicSize / 5f);
        m_RdSprt.transform.localScale = new Vector3(tmp, tmp, tmp);

        if (!m_IsExplising)
        {
            Rotate();
        }

        // Label size scales linearly with the zoom: 0.18 at size 5 and 0.36 at size 10.
        m_Txt.characterSize = 0.18f * Camera.main.orthographicSize / 5f;
    }

    void Breath()
    {
        float diff = Time.time - m_StartAnimTime;

        float ping = Mathf.PingPong(diff, m_AnimDuration);
        float tmp = m_MaxDanceScale - 1.0f;

        float dScale = InterpolateFct.Interpol(InterpolateFct.Equations.QuadEaseInOut, ping, 0, tmp, m_AnimDuration);

        float xScl = m_GrowScale + dScale;
        float yScl = m_GrowScale - dScale;

        m_RootB.transform.localScale = new Vector3(xScl, yScl, 1);
    }


    void Rotate()
    {
        float diff = Time.time - m_StartAnimTime;

        float ping = Mathf.PingPong(diff, m_AnimDuration);
        // With m_MaxDanceScale at -4.4, the offset eases from 0 to -5.9 and back every 2 s. So x
        // goes from 3 to -2.9, passing zero and mirroring the root, while y stays at 3.
        float tmp = m_MaxDanceScale - 1.5f;

        float dScale = InterpolateFct.Interpol(InterpolateFct.Equations.QuadEaseInOut, ping, 0, tmp, m_AnimDuration);

        float xScl = m_GrowScale + dScale; 
        float yScl = m_GrowScale;

        m_RootB.transform.localScale = new Vector3(xScl, yScl, 1);
    }


    public void Explose()
    {
        // Both sequences are added to the same manager, and each ends by destroying the object.
        m_ActMgr.Add(ComputeCoinAnim());
        ActionBase AcExpl = ComputExplosion();

        m_ActMgr.Add(AcExpl);
    }
	
	ActionBase ComputeCoinAnim()
	{
		ActionSerie AcSer = new ActionSerie();

		// Start and target positions are read when Explose runs, so the flight does not follow a
		// purse that moves afterwards.
		ActionInterpolateVec3 ActIntScl = new ActionInterpolateVec3(InterpolateFct.Equations.BounceEaseOut, transform.position, BT_Purse.Instance.transform.position, 2.0f);
		ActIntScl.m_UpdateValue += () => {
			transform.position = ActIntScl.GetValue();
		};
		AcSer.AddAction(ActIntScl);
		
		ActionDelegate ActDel2 = new ActionDelegate();
		ActDel2.StartActionEvent += () => {
			Destroy(gameObject);
		};      
		AcSer.AddAction(ActDel2);
		
		return AcSer;

	}

    ActionBase ComputExplosion()
    {
        ActionSerie AcSer = new ActionSerie();

        // The height is captured when Explose builds the sequence, then bounced to 1 over 0.5 s.
        float YScl = m_RdSprt.transform.localScale.y;

        ActionDelegate ActDel = new ActionDelegate();
        ActDel.StartActionEvent += () =>
        {
            // Detaching the sprite before m_RootB is deactivated keeps the deactivation from
            // taking the sprite with it.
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

        // Color is a struct, so the alpha lambda edits this captured copy and keeps the RGB from
        // build time.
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
        // Configure's as-cast gives null for other config types, so this check must pass first.
        return _conf as RN_CoinConfig != null;
    }

    public void Configure(IConfig _config)
    {
        RN_CoinConfig Conf = _config as RN_CoinConfig;

        // The coin sits one unit above the configured cell while the label shows the unshifted
        // value: m_PosY 3 sits at y 4 and reads 3.
        transform.position = new Vector3(Conf.m_PosX, Conf.m_PosY + 1, 0.1f);
        m_Txt.GetComponent<Renderer>().enabled = Conf.m_ShowHeight;
        m_Txt.text = Conf.m_PosY.ToString();
    }

    public IConfig GetConfig()
    {
        RN_CoinConfig Conf = new RN_CoinConfig();

        return Conf;
    }

    #endregion
}

public class RN_CoinConfig : RN_ItmConfig
{
    public RN_CoinConfig()
    {
        PrefabName = "RN_Coin";
        RootObject = string.Empty;

        Position = Vector3.zero;
        m_PosX = 0;
        m_PosY = 0;
    }
}
