/*
 * Switches two speed particle systems each frame, based on the main camera's zoom and the
 * character's forward speed coefficient. The back particles emit while the orthographic size is
 * below 10, and the front ones also need IsInCombo. Update keeps two timestamps: when speed last
 * rose above 1.5 and when it last fell below it. In each, float.MaxValue means not in that state.
 */
using UnityEngine;

public class RN_ParticlesCam : MonoBehaviour {

    [SerializeField] NewPerso m_Perso;
    [SerializeField] ParticleSystem m_ParticleVitesseFront;
    [SerializeField] ParticleSystem m_ParticleVitesseBack;

    /// <summary>
    /// With float.MaxValue, Time.time minus the stamp is hugely negative, so it fails both tests in
    /// IsInCombo.
    /// </summary>
    float m_lastStartAcceleration = float.MaxValue;
    float m_lastStartDecceleration = float.MaxValue;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if( Camera.main.orthographicSize < 10.0f)
        {
            m_ParticleVitesseBack.enableEmission = true;
            // This runs before the stamps are updated below, so it sees last frame's state.
            if (IsInCombo())
            {
                m_ParticleVitesseFront.enableEmission = true;
            }
            else
            {
                m_ParticleVitesseFront.enableEmission = false;
            }
        }
        else
        {
            m_ParticleVitesseBack.enableEmission = false;
            m_ParticleVitesseFront.enableEmission = false;
        }

        // A coefficient of exactly 1.5 changes neither stamp.
        if (m_Perso.m_ForwardSpeedCoeff > 1.5)
        {
            if (m_lastStartAcceleration == float.MaxValue)
            {
                m_lastStartAcceleration = Time.time;
            }
            m_lastStartDecceleration = float.MaxValue;
        }
        if (m_Perso.m_ForwardSpeedCoeff < 1.5)
        {
            m_lastStartAcceleration = float.MaxValue;
            if (m_lastStartDecceleration == float.MaxValue)
            {
                m_lastStartDecceleration = Time.time;
            }
        }
    }

    bool IsInCombo()
    {
        // True once speed has stayed above 1.5 for more than 0.5 s, or during the first 0.7 s
        // after it fell below. Example: rising at t 10 turns the front particles on from 10.5;
        // falling at t 20 keeps them until 20.7, but not at 20 itself, since the test is strictly
        // greater than 0.
        if ( ( Time.time - m_lastStartAcceleration ) > 0.5 ||
            ( ( Time.time - m_lastStartDecceleration ) > 0 && ( Time.time - m_lastStartDecceleration ) < 0.7f) )
        {
            return true;
        }
        return false;
    }
}
