/*
 * Steers straight away from m_Target at full speed, correcting from the current velocity.
 */
using UnityEngine;

public class StB_Flee : StBehaviorBase
{	
	public Vector3	m_Target;
	
	public override Vector3 CalculateForce()
	{
		m_DesiredVelocity = (m_Vehicle.m_Position - m_Target).normalized * m_Vehicle.m_MaxSpeed;
		
		m_Force = m_DesiredVelocity - m_Vehicle.Velocity;
		
		return m_Force;
	}
}
