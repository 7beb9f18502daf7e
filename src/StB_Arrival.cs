/*
 * Steers toward m_Target at full speed until within m_SlowingDistance, then slows in proportion to
 * distance; it gives zero force when exactly on target.
 */
using UnityEngine;

public class StB_Arrival : StBehaviorBase
{
	public Vector3	m_Target = Vector3.zero;
	public float	m_SlowingDistance = 5.0f;
	
	private Vector3	m_TargetOffset = Vector3.zero;
	private float	m_Distance = 1.0f;
	private float	m_RampedSpeed = 1.0f;
	private float	m_ClippedSpeed = 1.0f;
	
	public override Vector3 CalculateForce()
	{
		m_TargetOffset = m_Target - m_Vehicle.m_Position;
		
		if( m_TargetOffset == Vector3.zero )
			return Vector3.zero;
		
		m_Distance = m_TargetOffset.magnitude;
		
		// E.g. max speed 1, slowing distance 5, distance 2 gives 0.4, which is kept; at distance 8
		// the ramp of 1.6 is clipped to 1.
		m_RampedSpeed = m_Vehicle.m_MaxSpeed * ( m_Distance / m_SlowingDistance );
		m_ClippedSpeed = Mathf.Min( m_RampedSpeed, m_Vehicle.m_MaxSpeed );
		
		m_DesiredVelocity = (m_ClippedSpeed / m_Distance) * m_TargetOffset;
		
		
		m_Force = m_DesiredVelocity - m_Vehicle.Velocity;
		
		return m_Force;
	}
}
