/*
 * Animates an arrow that flies toward the on-screen arrow of the same side and then hands over to
 * it. The flight starts once its animator reaches the "FlecheIdle" state. Start locates the target
 * BT_ArrowCamera and destroys this object if none matches, while Update feeds the ActionMgr and
 * queues the flight a single time. Configure and GetConfig carry position and side through
 * FlecheAnimConfig.
 */
using UnityEngine;

public class FlecheAnim : MonoBehaviour, IConfigurable
{
    [SerializeField]
    private Animator m_Anim;

    [SerializeField]
    private GameObject m_Fleche;

    public bool m_IsRight = false;

    GameObject m_ArrowToGo = null;
    ActionMgr m_ActMgr = new ActionMgr();
    bool m_ActionComputed = false;

    /// <summary>
    /// When several arrows share the side, the last one found wins.
    /// </summary>
    void ComputeArrow()
    {
        var LArrows = FindObjectsOfType<BT_ArrowCamera>();
        for (int i = 0; i < LArrows.Length; ++i ) {
            if (LArrows[i].m_IsRightArrow == m_IsRight) {
                m_ArrowToGo = LArrows[i].gameObject;
            }
        } 
    }

	// Use this for initialization
	void Start () {

        if (m_IsRight) {
            // Mirrors the right-side arrow horizontally.
            transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }

        m_ActMgr.Start();
        ComputeArrow();
        m_ActionComputed = false;
        if (m_ArrowToGo == null) {
            Debug.Log("Arrow not found");
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
        m_ActMgr.Update();

        if (!m_ActionComputed) {
            // The animator is disabled before the flight is queued; m_ActionComputed, set inside
            // ComputeActionToGo, keeps it from being queued twice.
            if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("FlecheIdle")) {
                m_Anim.enabled = false;
                m_ActMgr.Add(ComputeActionToGo());
            }
        }
	}

    /// <summary>
    /// The series is a 0.75 s quadratic ease-out move in x and y, with z held at the start depth.
    /// It is followed by a delegate that opens the matching screen, reveals the target arrow's
    /// renderer and destroys this object.
    /// </summary>
    ActionBase ComputeActionToGo()
    {
        m_ActionComputed = true;
        ActionSerie AS = new ActionSerie();

        Vector3 PosStart = m_Fleche.transform.position;
        Vector3 PosEnd = m_ArrowToGo.transform.position;
        ActionInterpolateVec ActIntV = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseOut, new Vector2(PosStart.x, PosStart.y), new Vector2(PosEnd.x, PosEnd.y), 0.75f);
        ActIntV.m_UpdateValue += () =>
        {
            Vector2 v2 = ActIntV.GetValue();
            m_Fleche.transform.position = new Vector3(v2.x, v2.y, PosStart.z);
        };

        ActionDelegate ActDG = new ActionDelegate();
        ActDG.StartActionEvent += () =>
        {
            BT_ArrowCamera.OpenOneScreen(m_IsRight);
            m_ArrowToGo.GetComponent<Renderer>().enabled = true;
            Destroy(gameObject);
        };
       
        AS.AddAction(ActIntV);
        AS.AddAction(ActDG);
        return AS;
    }


    public bool CanConfig(IConfig _conf)
    {
        bool result = _conf is FlecheAnimConfig;
        return result;
    }

    public void Configure(IConfig _config)
    {
        FlecheAnimConfig conf = _config as FlecheAnimConfig;
        transform.position = conf.Position;
        m_IsRight = conf.IsRight;

    }

    public IConfig GetConfig()
    {
        return new FlecheAnimConfig()
        {
            Position = transform.position,
            IsRight = m_IsRight
        };
    }
}
