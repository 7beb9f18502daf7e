/*
 * Casts a ray along the velocity up to m_DstDetection; on a collider tagged Wall it pushes toward
 * a point one unit out from the hit along its normal.
 */
using UnityEngine;

public class StB_ObstacleAvoidance : StBehaviorBase 
{
	private RaycastHit	m_Hit;
	public float	m_DstDetection = 2.0f;
	
	public override Vector3 CalculateForce()
	{
		if( Physics.Raycast( transform.position, m_Vehicle.Velocity, out m_Hit, m_DstDetection ) )
		{
			if( m_Hit.collider.tag == "Wall" )
			{
				Vector3 NewTarget = Vector3.zero;
				
				NewTarget = m_Hit.point + m_Hit.normal * 1.0f;
				
				// The vehicle cuts this large magnitude to m_MaxForce, so the result is full force
				// in that direction.
				m_DesiredVelocity = (NewTarget - m_Vehicle.m_Position).normalized * (m_Vehicle.m_MaxSpeed*10000.0f);
				
				m_Force = m_DesiredVelocity;
			
				return m_Force;
			}
		}
		
		return Vector3.zero;
	}
}
