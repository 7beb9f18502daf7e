/*
 * Arrival along a list of waypoints. Init snapshots the positions from m_TPath's children or from
 * m_LTPath. Each force call moves m_Target to the next waypoint once the vehicle is within
 * m_DstTargetValidation of the current one. At the last waypoint the weight drops to 0, which
 * makes the vehicle skip this behaviour; SetPath restores the saved weight and restarts.
 */
using UnityEngine;
using System.Collections.Generic;

public class StB_PathFollowing : StB_Arrival
{
	public Transform					m_TPath;
	public List<Transform>				m_LTPath;
	
	public int							m_Index;
	
	public List<Vector3>				m_LPath = new List<Vector3>();
	
	public float	m_DstTargetValidation = 1.0f;
	
	private bool	m_PathDone;
	private float	m_DoneWeight;

	// Use this for initialization
	void Start ()
	{
		Init();
	}
	
	void Init()
	{
		m_LPath.Clear();
		m_Index = 0;
		
		if( m_TPath != null )
		{
			if( m_LTPath == null )
			{
				m_LTPath = new List<Transform>( m_TPath.childCount );
			}
		
			// Children are appended to any list already assigned to m_LTPath.
			foreach( Transform P in m_TPath )
			{
				m_LTPath.Add( P );
			}
		}
		
		if( m_LTPath != null && m_LTPath.Count > 0 )
		{
			for( int i = 0; i < m_LTPath.Count; i++ )
			{
				m_LPath.Add( m_LTPath[i].position );
			}
			
			m_Target = m_LPath[0];
		}
	}
	
	public override Vector3 CalculateForce()
	{
		UpdatePath();
			
		return base.CalculateForce();
	}
	
	private void UpdatePath()
	{
		if( m_Index < m_LPath.Count && Vector3.Distance( m_Vehicle.m_Position, m_LPath[ m_Index ] ) < m_DstTargetValidation )
		{
			if( m_Index < m_LPath.Count-1 )
			{
				m_Index++;
				m_Target = m_LPath[ m_Index ];
			}
			else
			{
				if( !m_PathDone )
				{
					m_DoneWeight = m_Weight;
					m_PathDone = true;
				}
				m_Weight = 0.0f;
			}
		}
	}
	
	public void SetPath( List<Transform> _LGo )
	{
		m_TPath = null;
		
		m_LTPath = _LGo;
		
		if( m_PathDone )
		{
			m_Weight = m_DoneWeight;
			m_PathDone = false;
		}
		
		Init();
	}
}
