/*
 * At Start, multiplies the emission rate once by the world X and Y scale. For example, a scale of
 * 2 by 3 gives six times the rate.
 */
using UnityEngine;
public class ParticleEmissionScale : MonoBehaviour
{
    public ParticleSystem m_PSystem;

    void Start()
    {
        m_PSystem.emissionRate *= transform.lossyScale.x * transform.lossyScale.y;
    }
}
