/*
 * Builds a column of three pieces, down, mid and up, stretched to a given height. The mid piece is
 * scaled to size minus 1 and set on top of the down piece. The up piece sits on top of the mid
 * piece. The column can be hidden as a whole or given one material per piece.
 */
using UnityEngine;

public class ReceptorRod_Cloche : MonoBehaviour {
	[SerializeField]
	private GameObject	m_Cloche_Up;
	[SerializeField]
	private GameObject	m_Cloche_Mid;
	[SerializeField]
	private GameObject	m_Cloche_Down;

	[SerializeField]
	private bool m_TileMid = false;

	//---------------------------------------------------//
	//---------------------------------------------------//
	public void ComputeSize( float _size ) {
		// Sizes of 1 or less leave the mid piece at zero height.
		float midHeight = Mathf.Max( 0, _size - 1 );
		
		float upHeight = m_Cloche_Up.transform.localScale.y;
		float downHeight = m_Cloche_Down.transform.localScale.y;
		float downY = m_Cloche_Down.transform.localPosition.y;
		
		Vector3 vecMidScale = m_Cloche_Mid.transform.localScale;
		vecMidScale.y = midHeight;
		m_Cloche_Mid.transform.localScale = vecMidScale;
		
		// With downY 0, down and up height 1 and size 4, the mid piece is scaled to 3, its centre
		// goes to (1 + 3) / 2 = 2, and the up piece goes to (1 + 1) / 2 + 3 = 4.
		m_Cloche_Mid.transform.localPosition = new Vector3( 0, downY + ( downHeight + vecMidScale.y ) / 2, 0 );
		
		m_Cloche_Up.transform.localPosition = new Vector3( 0, downY + ( downHeight + upHeight ) / 2 + vecMidScale.y, 0 );

		if( m_TileMid ) {
			// Repeats the texture once for every 4 units of mid height.
			m_Cloche_Mid.GetComponent<Renderer>().material.mainTextureScale = new Vector2( 1, midHeight / 4 );
		}
	}


	//---------------------------------------------------//
	public void Display( bool _value ) {
		m_Cloche_Up.GetComponent<Renderer>().enabled = _value;
		m_Cloche_Mid.GetComponent<Renderer>().enabled = _value;
		m_Cloche_Down.GetComponent<Renderer>().enabled = _value;
	}

	//---------------------------------------------------//
	public void SetMat( Material _down, Material _mid, Material _up ) {
		m_Cloche_Down.GetComponent<Renderer>().material = _down;
		m_Cloche_Mid.GetComponent<Renderer>().material = _mid;
		m_Cloche_Up.GetComponent<Renderer>().material = _up;
	}
}
