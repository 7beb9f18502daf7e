/*
 * Moves an object by the weighted forces of its registered behaviours. Update turns them into an
 * acceleration; LateUpdate adds it to the velocity, moves the transform and can turn it to face
 * the motion. Each vehicle keeps itself in a shared static list while alive, and that list is
 * handed to every behaviour as its neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

public class StVehicleBase : MonoBehaviour 
{
	/// <summary>
	/// Shared by every vehicle; a vehicle is added in Start and removed in OnDestroy.
	/// </summary>
	static public List<StVehicleBase>		m_LNeighbors	= new List<StVehicleBase>();
	
	public float		m_Mass = 1.0f;
	/// <summary>
	/// Written only in LateUpdate, so before the first LateUpdate behaviours see its initial value
	/// rather than transform.position.
	/// </summary>
	public Vector3		m_Position		= Vector2.zero;
	private Vector3		m_Velocity		= Vector2.zero;
	public Vector3		Velocity
	{
		get{ return m_Velocity; }
	}
	
	public Vector3		m_AllowAcceleration				= Vector3.one;
	public Vector3		m_AllowOrientation				= Vector3.one;
	private Vector3		m_Acceleration					= Vector2.zero;
	public Vector3		Acceleration
	{
		get{ return m_Acceleration; }
	}
	
	public float		m_MaxForce		= .1f;
	public float		m_MaxSpeed		= 1.0f;
	
	private Vector3		m_SteeringForce		= Vector2.zero;
	
	public List<StBehaviorBase>				m_LBehaviors	= new List<StBehaviorBase>();
	
	public bool			m_LookAtForward	= true;

	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		m_LNeighbors.Add( this );
	}
	
	void OnDestroy()
	{
		m_LNeighbors.Remove( this );
	}
	
	// Update is called once per frame
	void Update () 
	{
		ComputeAcceleration();
	}
	
	void LateUpdate()
	{
		UpdateSteering();
	}
	
	private void	UpdateSteering()
	{
		
		// Velocity is added once per frame with no time scaling, so m_MaxSpeed is in units per
		// frame.
		m_Velocity = Truncate( m_Velocity + m_Acceleration, m_MaxSpeed );
		
		m_Position = transform.position + m_Velocity;
		
		transform.position = m_Position;
           
        if (m_Velocity != Vector3.zero && m_LookAtForward )
        {
			transform.rotation = Quaternion.LookRotation( m_Velocity.normalized );
			
			// Rolls 180 degrees about the forward axis whenever the right vector points toward
			// negative z.
			if( transform.right.z < 0 )
			{
				transform.Rotate( 0, 0, 180, Space.Self );
			}
		}
	}
	
	
	
	private void	ComputeAcceleration()
	{
		m_SteeringForce = Vector2.zero;
		
		//for each active behaviors in behaviors list
		//calculate force of each behavior
		//and add it to steering force
		
		for( int i = 0; i < m_LBehaviors.Count; i++ )
		{
			if( m_LBehaviors[i].m_Weight != 0 )
			{
				m_LBehaviors[i].m_LNeighbors = m_LNeighbors;
				m_SteeringForce += m_LBehaviors[i].CalculateForce() * m_LBehaviors[i].m_Weight;
				
				// A non-zero avoidance force replaces everything summed so far, skips the
				// remaining behaviours and halves the velocity.
				if( m_LBehaviors[i] is StB_ObstacleAvoidance )
				{
					if( m_LBehaviors[i].CalculateForce() != Vector3.zero )
					{
						m_SteeringForce = m_LBehaviors[i].CalculateForce() * m_LBehaviors[i].m_Weight;
						m_Velocity *= 0.5f;
						break;
					}
				}
			}
		}
		
		m_SteeringForce = Truncate( m_SteeringForce, m_MaxForce );
		
		// The floor keeps a zero mass from causing a division by zero.
		m_Acceleration = m_SteeringForce / Mathf.Max(0.0001f, m_Mass);
		
		// Any non-zero component of m_AllowAcceleration keeps that axis, and a zero locks it.
		m_Acceleration.x *= m_AllowAcceleration.x == 0.0f ? 0f : 1f;
		m_Acceleration.y *= m_AllowAcceleration.y == 0.0f ? 0f : 1f;
		m_Acceleration.z *= m_AllowAcceleration.z == 0.0f ? 0f : 1f;
	}
	
	public bool RegisterBehavior( StBehaviorBase _behavior )
	{
		if( _behavior != null )
		{
			for( int i = 0; i < m_LBehaviors.Count; i++ )
			{
				// Compares exact runtime types, so StB_Follow and StB_Arrival count as different
				// behaviours.
				if( m_LBehaviors[i].GetType() == _behavior.GetType() )
				{
					return false;
				}
			}
		}
		
		m_LBehaviors.Add( _behavior );
		
		return true;
	}
	
	private Vector3 Truncate( Vector3 _v, float _value )
	{
		if( _v.magnitude > _value )
		{
			return _v.normalized * _value;
		}
		
		return _v;
	}
}
