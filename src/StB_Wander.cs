/*
 * Random wandering: each call shifts a heading angle by up to m_AngleStep and a power by up to
 * m_PowerStep. It then steers toward a point five units ahead along the velocity, offset by cos of
 * the angle on x and sin on both y and z.
 */
using UnityEngine;

public class StB_Wander : StBehaviorBase
{
	public float	m_AngleStep;
	
	public float	m_CurrentAngle;
	
	private float	m_CurrentPower;
	
	public float	m_PowerStep = .1f;
	public float 	m_PowerMin = .5f;
	
	public float	m_PowerMax = 1.0f;
	
	public override Vector3 CalculateForce()
	{
		float targetAngle = 0f;
		targetAngle = Random.Range( m_CurrentAngle - m_AngleStep, m_CurrentAngle + m_AngleStep );
		targetAngle %= 360f;
		
		m_CurrentAngle = targetAngle;
		
		targetAngle *= Mathf.Deg2Rad;
		
		m_CurrentPower = m_CurrentPower + Random.Range( -m_PowerStep, m_PowerStep );
		// Power starts at 0, so the first call clamps it to m_PowerMin, 0.5 by default.
		m_CurrentPower = Mathf.Clamp(m_CurrentPower, m_PowerMin, m_PowerMax );
		
		m_DesiredVelocity = transform.position + m_Vehicle.Velocity.normalized*5.0f;
				
		m_DesiredVelocity.x += (Mathf.Cos(targetAngle) * 1.0f);
		m_DesiredVelocity.y += (Mathf.Sin(targetAngle) * 1.0f);
		m_DesiredVelocity.z += (Mathf.Sin(targetAngle) * 1.0f);
		
		m_DesiredVelocity = (m_DesiredVelocity - transform.position).normalized * (m_Vehicle.m_MaxSpeed * m_CurrentPower);
		
		
		m_Force = m_DesiredVelocity - m_Vehicle.Velocity;
			
		return m_Force;
	}
}
