/*
 * Plays a looping ambient clip that crossfades with other ambiances. On Start it begins silent on
 * the main camera, fades out and destroys every other SoundAmbiance, and fades itself in to
 * m_Volume. The fades run as actions in m_ActMgr, which Update ticks each frame. They only move
 * m_VolumeTmp, and Update applies that value times the global music volume to the source.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class SoundAmbiance : MonoBehaviour {

    [SerializeField]
    private AudioClip m_Sound;
    [SerializeField]
    private float m_Volume;

    public AudioSource m_Source;
	// Use this for initialization
	void Start () {
        m_ActMgr.Start();
        m_Source = SoundMgr.PlaySoundOnCam( m_Sound , 0f , true);
        // Reparenting makes the source part of this object, so the destroy step in FadeOut_LL
        // takes it along.
        m_Source.gameObject.transform.parent = gameObject.transform;
        Init();
	}

    void Init()
    {
        List< SoundAmbiance > LSoundAmbiance = FindObjectsOfType<SoundAmbiance>().ToList<SoundAmbiance>();
        LSoundAmbiance.Remove(this);
        for (int i = 0; i < LSoundAmbiance.Count; i++)
        {
            LSoundAmbiance[i].FadeOut( true );
        }

        FadeIn();

    }

	// Update is called once per frame
    private float m_VolumeTmp;
    private bool m_FadingOut = false;
    private ActionMgr m_ActMgr = new ActionMgr();
    void Update () {
        m_ActMgr.Update();

        if( m_Source )
        {
            // For example, m_VolumeTmp 0.5 and PrefMgr.m_MusicVolume 0.8 give a volume of 0.4.
            m_Source.volume = m_VolumeTmp * PrefMgr.m_MusicVolume;
        }
	}

    public void Restart()
    {
        m_Source.Stop();
        m_Source.Play();
    }

    public void FadeIn()
    {

        m_ActMgr.Add( FadeIn_LL() );

    }

    public void FadeOut( bool _destroy = true )
    {
        // m_FadingOut stops a second fade-out from being queued while one is running. The last
        // action of the serie clears it.
        if( m_FadingOut )
            return;

        m_FadingOut = true;
        m_ActMgr.Add( FadeOut_LL( _destroy ) );

    }

    ActionBase FadeIn_LL()
    {
        ActionSerie _serie = new ActionSerie();

        ActionInterpolate ActInt = new ActionInterpolate( InterpolateFct.Equations.Linear , 0f , m_Volume , 2f , null );
        ActInt.m_UpdateValue += () => { m_VolumeTmp = ActInt.GetValue(); };
        _serie.AddAction( ActInt );

        return _serie;
    }

    ActionBase FadeOut_LL( bool _destroy = true )
    {
        ActionSerie _serie = new ActionSerie();

        // Starts from the volume current when the fade is built, so cutting into a fade-in carries
        // on without a jump.
        ActionInterpolate ActInt = new ActionInterpolate( InterpolateFct.Equations.Linear , m_VolumeTmp , 0f , 2f , null );
        ActInt.m_UpdateValue += () => { m_VolumeTmp = ActInt.GetValue(); };
        _serie.AddAction( ActInt );

        if( _destroy )
        {
            ActionDelegate ActLast = new ActionDelegate();
            ActLast.StartActionEvent += () => {
                GameObject.Destroy( m_Source );
                GameObject.Destroy( gameObject );
            };
            _serie.AddAction( ActLast );
        }

        ActionDelegate ActEnd = new ActionDelegate();
        ActEnd.StartActionEvent += () => {
            m_FadingOut = false;
        };
        _serie.AddAction( ActEnd );

        return _serie;
    }
}
