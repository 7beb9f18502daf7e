/*
 * Runs a timed bomb. Awake starts a looping fuse sound and an action sequence of nine scale pulses
 * that get faster and larger. The bomb then explodes and reloads the active scene 0.6 seconds
 * later. Clicking and releasing the bomb destroys it, which also removes the fuse sound. Update
 * drives the action manager.
 */
using UnityEngine;

public class Bombe : Props
{
    [SerializeField]
    private float m_Timer;

    [SerializeField]
    private Dragable_Item m_DgbItm;

    [SerializeField]
    private ParticleSystem m_ParticlesBase;

    private ActionMgr m_ActMgr;

    private AudioSource m_MecheSound;

    void Awake()
    {
        m_MecheSound = SoundMgr.PlaySoundOnCam("Sound/mecheBomb", 0.3f, true);

        m_ActMgr = new ActionMgr();
        m_ActMgr.Start();

        m_DgbItm.m_ClickedUp += () =>
        {
            Destroy(gameObject);
        };

        ActionSerie aSer = new ActionSerie();
        // Pulse i lasts m_Timer/(2(i+1)) and peaks at 1 + 0.2i. So i = 1 gives m_Timer/4 at 1.2x,
        // and i = 9 gives m_Timer/20 at 2.8x. Pulses 8 and 9 skip the shrink back, so the bomb
        // stays swollen before the blast.
        for (float i = 1; i < 10; i++)
        {
            aSer.AddAction(GetActionBatement(m_Timer / (2 * (i + 1)), 1 + (2 * i / 10), (i + 2) < 10));
        }
        ActionDelegate des = new ActionDelegate();
        des.StartActionEvent += () =>
        {
            BOOOOOM();
        };

        ActionDelegate res = new ActionDelegate();
        res.StartActionEvent += () =>
        {
            Application.LoadLevel(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        };

        aSer.AddAction(des);
        aSer.AddAction(new ActionWait(0.6f));
        aSer.AddAction(res);

        m_ActMgr.Add(aSer);

    }

    // Update is called once per frame
    void Update()
    {
        m_ActMgr.Update();
    }

    /// <summary>
    /// Removes the fuse sound's object. It runs both at the explosion and when the bomb is
    /// destroyed.
    /// </summary>
    void Destroy()
    {
        if (m_MecheSound != null)
        {
            Destroy(m_MecheSound.gameObject);
        }
    }

    void OnDestroy()
    {
        Destroy();
    }

    void BOOOOOM()
    {
        SoundMgr.PlaySoundOnCam("Sound/explosionSourde");
        Instantiate(m_ParticlesBase, transform.position + new Vector3(-3, 5, 0), Quaternion.identity);
        Instantiate(m_ParticlesBase, transform.position + new Vector3(-3, -5, 0), Quaternion.identity);
        Instantiate(m_ParticlesBase, transform.position + new Vector3(3, -5, 0), Quaternion.identity);
        Instantiate(m_ParticlesBase, transform.position + new Vector3(3, 5, 0), Quaternion.identity);
        // The bomb is hidden, not destroyed, so its action manager keeps running the wait and the
        // reload.
        GetComponent<Renderer>().enabled = false;
        Destroy();
    }

    /// <summary>
    /// One pulse bounces from 1 to _factor over 40% of _time. If _reset is set, it bounces back to
    /// 1 over the remaining 60%. Only x and y are scaled.
    /// </summary>
    private ActionBase GetActionBatement(float _time, float _factor, bool _reset = true)
    {
        ActionSerie aSer = new ActionSerie();
        ActionInterpolate ActInt = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, 1, _factor, _time * 0.4f, null);
        ActInt.m_UpdateValue += () =>
        {
            float val = ActInt.GetValue();
            transform.localScale = new Vector3(val, val, 1);
        };

        ActionInterpolate ActInt2 = new ActionInterpolate(InterpolateFct.Equations.BounceEaseOut, _factor, 1, _time * 0.6f, null);
        ActInt2.m_UpdateValue += () =>
        {
            float val = ActInt2.GetValue();
            transform.localScale = new Vector3(val, val, 1);
        };


        aSer.AddAction(ActInt);
        if (_reset)
        {
            aSer.AddAction(ActInt2);
        }
        return aSer;
    }

    static ActionDelegate.VoidDelegate ri;
}
