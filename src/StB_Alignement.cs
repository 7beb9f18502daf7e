/*
 * Steers a vehicle to match the average velocity of neighbours within its radius; with no
 * neighbours it adds no force.
 */
using UnityEngine;
using System.Collections.Generic;

public class StB_Alignement : StB_NeighborHooddBase
{
	public override Vector3 CalculateForce()
	{
		List<StVehicleBase> ValidNeighbors = ComputeNeighbors( m_LNeighbors );
		
		if( ValidNeighbors.Count > 0 )
		{
			Vector3 AverageHeading = Vector3.zero;
			
			for( int i = 0; i < ValidNeighbors.Count; i++ )
			{
				AverageHeading += ValidNeighbors[i].Velocity;
			}
			
			AverageHeading /= ValidNeighbors.Count;
			m_DesiredVelocity = (AverageHeading - m_Vehicle.Velocity).normalized * m_Vehicle.m_MaxSpeed;
			
			// The force is the desired velocity itself, not its difference from the current
			// velocity as in the seek-style behaviours.
			m_Force = m_DesiredVelocity;

			return m_Force;
		}
		
		return Vector3.zero;
	}
}
