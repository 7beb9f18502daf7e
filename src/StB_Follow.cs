/*
 * Arrival that each frame re-aims at a point m_DistanceFromTarget behind m_ToFollow along its
 * forward axis.
 */
using UnityEngine;

public class StB_Follow : StB_Arrival
{
	public Transform	m_ToFollow;
	
	public float		m_DistanceFromTarget;
	
	void Update()
	{
		if( m_ToFollow != null )
		{
			m_Target = m_ToFollow.position + m_ToFollow.forward * -m_DistanceFromTarget;
		}
	}
}
