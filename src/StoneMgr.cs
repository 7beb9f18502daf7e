/*
 * Tracks placed stones on a half-unit grid above the ground. GetRect gives a stone's footprint,
 * which is 1 by size and lies along y when vertical. PositionIsFree tests overlap with resting,
 * unheld stones using a shrunk footprint. IsOverStone tests whether a stone rests on the ground or
 * on top of a kinematic stone. SnapPos rounds positions to the grid relative to the ground height,
 * which is found once and then cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoneMgr {
	private bool	m_GroundFound	= false;
	private float	m_GroundZero;

	public List<AccessoireStone> m_LStone = new List<AccessoireStone>();
	

	//--------------------------------------------------------------------//
	private Rect GetRect( Vector3 Pos, int _StoneSize, bool _isVertical, float Margin ) {
		Rect rect;
		rect = new Rect();

		if( _isVertical ) {
			rect.x = Pos.x - ( 1 - Margin ) * 0.5f;
			rect.width = 1 - Margin;

			rect.y = Pos.y - _StoneSize * 0.5f + Margin * 0.5f;
			rect.height = _StoneSize - Margin;
		} else {
			rect.x = Pos.x - _StoneSize * 0.5f + Margin * 0.5f;
			rect.width = _StoneSize - Margin;

			rect.y = Pos.y - ( 1 - Margin ) * 0.5f;
			rect.height = 1 - Margin;
		}
		return rect;
	}

	//--------------------------------------------------------------------//
	public bool PositionIsFree( Vector3 Pos, int _StoneSize, bool _isVertical, AccessoireStone _CallingStone ) {
		// The 0.4 margin lets stones sit edge to edge without counting as overlapping.
		Rect rctStone = GetRect( Pos, _StoneSize, _isVertical, 0.4f );

		for( int i = 0; i < m_LStone.Count; i++ ) {
			if( m_LStone[i] != _CallingStone ) {
				int MergeSize = m_LStone[i].m_StoneSize;
				bool bIsVertical = m_LStone[i].m_IsVertical;
				Vector3 vecPosition = m_LStone[i].transform.position;

				Rect rct = GetRect( vecPosition, MergeSize, bIsVertical, 0.4f );

				// Stones that are held or still moving do not block a position.
				if( !m_LStone[i].GetComponent<Touchable>().IsHold ) {
					if( m_LStone[i].GetComponent<Rigidbody>().velocity.magnitude < 0.00001f ) {
						if( RectUtil.RctCrossRct(rctStone, rct) ) {
							return false;
						}
					}
				}
			}
		}

		return true;
	}

	//--------------------------------------------------------------------//
	public bool IsOverStone( Vector3 Pos, int _StoneSize, bool _isVertical, AccessoireStone _CallingStone ) {
		Rect rctStone = GetRect( Pos, _StoneSize, _isVertical, 0f );
		// A bottom within 0.05 of the ground counts as supported.
		if( Mathf.Abs( rctStone.yMin - m_GroundZero ) < 0.05f ) {
			return true;
		}
		for( int i = 0; i < m_LStone.Count; i++ ) {
			if( m_LStone[i] != _CallingStone ) {
				if( m_LStone[i].GetComponent<Rigidbody>().isKinematic ) {
					int MergeSize = m_LStone[i].m_StoneSize;
					bool bIsVertical = m_LStone[i].m_IsVertical;
					Vector3 vecPosition = m_LStone[i].transform.position;

					Rect rct = GetRect( vecPosition, MergeSize, bIsVertical, 0f );

					// Counts only stones whose top is within 0.05 of this stone's bottom.
					if( Mathf.Abs( rctStone.yMin - rct.yMax ) < 0.05f ) {
						float minX = Mathf.Min( rctStone.xMin, rct.xMin );
						float maxX = Mathf.Max( rctStone.xMax, rct.xMax );

						// The combined span is shorter than the two widths only when they overlap.
						// Widths 1 and 2 with a span of 3 are just touching and do not count.
						if( maxX - minX < rctStone.width + rct.width ) {
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	//--------------------------------------------------------------------//
	public static float DetectGround_LL() {
		float zGround = 0;
		
		// Takes the ground top as the collider's top face scaled by the object's local scale and
		// offset by its local position.
		GameObject goGround = GameObject.Find( "Map/Cube_Down" );
		if( goGround == null ) {
			Debug.Log( "Cube_Down not found in scene" );
		}
		
		BoxCollider bc = goGround.GetComponent<BoxCollider>();
		if( bc == null ) {
			Debug.Log( "BoxCollider not found in Cube_Down" );
		}
		
		Vector3 Center = bc.center;
		Vector3 Size = bc.size;
		
		float mbpY = Center.y + Size.y * 0.5f;
		zGround = goGround.transform.localPosition.y + mbpY * goGround.transform.localScale.y;

		return zGround;
	}
	//--------------------------------------------------------------------//
	private void DetectGround() {
		// Finds the ground once and reuses the value afterwards.
		if( m_GroundFound ) {
			return;
		}
		m_GroundZero = DetectGround_LL();

		m_GroundFound = true;
	}

	//--------------------------------------------------------------------//
	public static Vector3 SnapPos_LL( int _StoneSize, bool _IsVertical, Vector3 Pos, float _groundZero ) {
		Vector3 vecPosSnap;

		//----
		float YToCheck = _StoneSize * 0.5f;
		if( !_IsVertical ) {
			YToCheck = 0.5f;
		}
		//----

		vecPosSnap.x = Mathf.RoundToInt( Pos.x * 2 ) / 2f;

		// Lifts a position below the ground so the stone cannot sink into it.
		if( Pos.y < _groundZero + YToCheck ) {
			Pos.y = _groundZero + YToCheck;
		}
		// With ground 0 and y 1.3, rounding 2.6 gives 3, so y becomes 1.5 plus a 0.01 lift, which
		// is 1.51.
		vecPosSnap.y = Mathf.RoundToInt( ( Pos.y - _groundZero ) * 2 ) / 2f + _groundZero + 0.01f;

		vecPosSnap.z = Pos.z;

		return vecPosSnap;
	}
	//--------------------------------------------------------------------//
	public Vector3 SnapPos( int _StoneSize, bool _IsVertical, Vector3 Pos ) {
		DetectGround();
		return SnapPos_LL( _StoneSize, _IsVertical, Pos, m_GroundZero );
	}
	//--------------------------------------------------------------------//
	public Vector3 SnapPos( int _StoneSize, bool _IsVertical, float PX, float PY, float PZ ) {
		Vector3 Pos = new Vector3( PX, PY, PZ );
		return SnapPos( _StoneSize, _IsVertical, Pos );
	}
}
