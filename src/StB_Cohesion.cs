/*
 * Steers at full speed toward the average position of neighbours within the radius, correcting
 * from the current velocity.
 */
using UnityEngine;
using System.Collections.Generic;

public class StB_Cohesion : StB_NeighborHooddBase
{
	private Vector3 m_Target;
	
	public override Vector3 CalculateForce()
	{
		List<StVehicleBase> ValidNeighbors = ComputeNeighbors( m_LNeighbors );
		
		m_Target = Vector3.zero;
		
		for( int i = 0; i < ValidNeighbors.Count; i++ )
		{
			m_Target += ValidNeighbors[i].m_Position;
		}
		
		// With no neighbours there is no target, so no cohesion force applies.
		if( ValidNeighbors.Count == 0 )
		{
			m_Force = Vector3.zero;
			return m_Force;
		}
		// E.g. neighbours at (0,0,0) and (2,0,0) give a target of (1,0,0).
		m_Target /= ValidNeighbors.Count;
		
		m_DesiredVelocity = (m_Target - m_Vehicle.m_Position).normalized * m_Vehicle.m_MaxSpeed;
		
		m_Force = m_DesiredVelocity - m_Vehicle.Velocity;

		return m_Force;
	}
}
