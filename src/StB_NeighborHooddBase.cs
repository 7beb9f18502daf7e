/*
 * Base for the flocking behaviours: ComputeNeighbors filters the vehicle list to the others
 * strictly closer than m_NeighborRayon, building a new list on each call.
 */
using UnityEngine;
using System.Collections.Generic;

public class StB_NeighborHooddBase : StBehaviorBase
{
	public float	m_NeighborAngle;
	public float	m_NeighborRayon = 3.0f;
	
	public virtual List<StVehicleBase> ComputeNeighbors( List<StVehicleBase> _neighbors )
	{
		List<StVehicleBase> ValidNeighbors = new List<StVehicleBase>();
		
		for( int i = 0; i < _neighbors.Count; i++ )
		{
			//keep the other vehicles within the neighbour radius
			if( _neighbors[i] != m_Vehicle && Vector3.Distance( _neighbors[i].m_Position, m_Vehicle.m_Position ) < m_NeighborRayon )
			{
				ValidNeighbors.Add( _neighbors[i] );
			}
		}
		
		return ValidNeighbors;
	}
}
