/*
 * Animates a collectible star: Configure places it one unit above the configured point and sets
 * its rod value and height label. Each frame it aims the arrival effect at itself, runs queued
 * actions and, unless exploding, makes the star breathe. Explose queues a sequence that turns the
 * star into a fading rod and then destroys the object.
 */
#region

using UnityEngine;

#endregion

public class RN_Stars : MonoBehaviour, IConfigurable
{
    #region IConfigurable implementation

    public bool CanConfig(IConfig _conf)
    {
        return _conf is RN_StarsConfig;
    }

    public void Configure(IConfig _config)
    {
        var starsConfig = _config as RN_StarsConfig;
        // z 0.1 sets the depth; y is raised one unit so the star sits above the configured cell.
        transform.position = new Vector3(starsConfig.m_PosX, starsConfig.m_PosY + 1.0f, 0.1f);
        // The cast truncates, so a height of 3.7 gives a rod value of 3, while the label shows the
        // full 3.7.
        m_RdSprt.Value = (int) starsConfig.m_PosY;
        m_Txt.text = starsConfig.m_PosY.ToString();
        m_Txt.GetComponent<Renderer>().enabled = starsConfig.m_ShowHeight;
    }

    public IConfig GetConfig()
    {
        var data = new RN_StarsConfig();
        return data;
    }

    #endregion

    [SerializeField] private GameObject m_RootB;
    [SerializeField] private TextMesh m_Txt;
    [SerializeField] private RodSprite m_RdSprt;
    [SerializeField] private GameObject m_Particle;
    [SerializeField] private StB_Arrival m_Arr;
    private float m_StartAnimTime;

    private ActionMgr m_ActMgr = new ActionMgr();
    private float m_MaxDanceScale = 1.2f;
    private float m_GrowScale = 1.9f;
    private float m_AnimDuration = 0.6f;

    public bool m_IsAlive = true;
    private bool m_IsExplising;

    // Use this for initialization
    private void Start()
    {
        m_IsExplising = false;
        // Offsets the phase by x position so neighbouring stars don't pulse together: a star at x
        // 6 starts its cycle one second earlier.
        m_StartAnimTime = Time.time - transform.position.x/6;
    }

    // Update is called once per frame
    private void Update()
    {
        // Keeps the arrival effect pointed at the star's current position.
        m_Arr.m_Target = transform.position;
        // Runs the actions queued by Explose; without this the explosion never plays.
        m_ActMgr.Update();

        if (!m_IsExplising)
        {
            Breath();
        }

        // Keeps the label the same size on screen: 0.18 at orthographic size 5, 0.36 at size 10.
        m_Txt.characterSize = 0.18f*(Camera.main.orthographicSize/5f);
    }

    /// <summary>
    /// Squash-and-stretch loop. The time goes back and forth over 0.6 s and is eased from 0 to 0.2,
    /// so X scale runs from 1.9 to 2.1 while Y runs from 1.9 to 1.7.
    /// </summary>
    private void Breath()
    {
        // Get PingPong value
        var t1 = Time.time - m_StartAnimTime;
        var t2 = Mathf.PingPong(t1, m_AnimDuration);

        var dir1 = m_MaxDanceScale - 1;
        var val = InterpolateFct.Interpol(InterpolateFct.Equations.QuadEaseInOut, t2, 0, dir1, m_AnimDuration);
        var newSclX = m_GrowScale + val;
        var newSclY = m_GrowScale - val;
        m_RootB.transform.localScale = new Vector3(newSclX, newSclY, 1.0f);
    }

    public void Explose()
    {
        m_ActMgr.Add(ComputExplosion());
    }

    /// <summary>
    /// Builds a three-step series: swap the star for the rod, then scale and fade the rod at the
    /// same time, then destroy the object.
    /// </summary>
    private ActionBase ComputExplosion()
    {
        // Initialize
        // Anim after
        var anim1 = new ActionSerie();

        // The rod's Y scale is read now, when the series is built, and used as the starting value
        // for both the reset and the bounce.
        var YScl = m_RdSprt.transform.localScale.y;

        // StretchRod
        var actSquare = new ActionDelegate();
        actSquare.StartActionEvent += () =>
        {
            // Parents the rod to the star and centres it, so the star root can be hidden without
            // hiding the rod.
            m_RdSprt.transform.parent = transform;
            m_RdSprt.transform.localPosition = Vector3.zero;
            m_RdSprt.SquareHead = false;
            m_RdSprt.transform.localScale = new Vector3(1, YScl, 1.0f);
            m_RootB.SetActive(false);
            Instantiate(m_Particle, transform.position, Quaternion.identity);
            return;
        };

        // EndAnim1
        var ActIntScl = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, YScl, 1f, 0.5f, null);
        // Each tick writes the interpolated value into the rod's Y scale, bouncing from its old
        // height back to 1 over 0.5 s.
        ActIntScl.m_UpdateValue += () =>
        {
            m_RdSprt.transform.localScale = new Vector3(1, ActIntScl.GetValue(), 1.0f);
            return;
        };

        var ActIntAlpha = new ActionInterpolate(InterpolateFct.Equations.BackEaseIn, 1f, 0f, 0.5f, null);
        ActIntAlpha.m_UpdateValue += () =>
        {
            m_RdSprt.Alpha = ActIntAlpha.GetValue();
            return;
        };

        // Runs the scale and alpha tweens together, so the series moves on only when both finish.
        var pllA = new ActionParallel();

        pllA.AddAction(ActIntScl);
        pllA.AddAction(ActIntAlpha);

        var destroy = new ActionDelegate();
        destroy.StartActionEvent += () =>
        {
            // Runs last, so the object survives until both tweens complete.
            Destroy(gameObject);
            return;
        };

        anim1.AddAction(actSquare);
        anim1.AddAction(pllA);
        anim1.AddAction(destroy);

        return anim1;
    }
}
