/*
 * Steers away from neighbours within the radius by summing one push per neighbour, then
 * normalizing the sum to full speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class StB_Separation : StB_NeighborHooddBase
{
	private Vector3 m_Target;

	public override Vector3 CalculateForce()
	{
		List<StVehicleBase> ValidNeighbors = ComputeNeighbors( m_LNeighbors );
		
		m_DesiredVelocity = Vector3.zero;
		
		Vector3	diff = Vector3.zero;
		
		for( int i = 0; i < ValidNeighbors.Count; i++ )
		{
			diff = m_Vehicle.m_Position - ValidNeighbors[i].m_Position;
		
			// Rescales each push to length m_NeighborRayon whatever the distance: with radius 3,
			// neighbours 1 or 2.5 away both push by 3.
			diff = diff / (diff.magnitude/m_NeighborRayon);
			
			m_DesiredVelocity += diff;
		}
		
		if( ValidNeighbors.Count == 0 )
		{
			m_Force = Vector3.zero;
			return m_Force;
		}
		
		m_DesiredVelocity = m_DesiredVelocity.normalized * m_Vehicle.m_MaxSpeed;
		
		m_Force = m_DesiredVelocity - m_Vehicle.Velocity;

		return m_Force;
	}
}
