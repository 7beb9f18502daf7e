/*
 * Base for the steering behaviours. Each one registers with its object's vehicle in Awake and
 * disables itself if that vehicle already holds one of the same type. The vehicle sets
 * m_LNeighbors and calls CalculateForce each frame, skipping a behaviour whose weight is 0.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof(StVehicleBase) )]
public class StBehaviorBase : MonoBehaviour
{
	protected StVehicleBase		m_Vehicle;
	protected Vector3			m_DesiredVelocity;
	protected Vector3			m_Force;
	
	public float	m_Weight = 1.0f;
	
	public List<StVehicleBase>	m_LNeighbors	= new List<StVehicleBase>();
	
	void Awake()
	{
		m_Vehicle = GetComponent<StVehicleBase>();
		
		enabled = m_Vehicle.RegisterBehavior( this );
	}
	
	public virtual Vector3 CalculateForce()
	{
		return Vector2.zero;
	}
	
	protected Vector3 Truncate( Vector3 _v, float _value )
	{
		if( _v.magnitude > _value )
		{
			return _v.normalized * _value;
		}
		
		return _v;
	}
}
