/*
 * Chains BT_TetriBlock_Item blocks into a rigid vertical stack without Unity joints: each link
 * stores the offset to its connectedBody, and every LateUpdate the chain's root walks it, placing
 * each connected block below the previous one and copying its rotation.
 */
using UnityEngine;

public class CustomFixedJoint : MonoBehaviour 
{
	public Rigidbody connectedBody;
	public bool isPassive;
	public Vector3 m_OffsetPos = Vector3.zero;

	private BT_TetriBlock_Item bti;

	void Start()
	{
		Refresh ();
	}

	public void Refresh()
	{
		if( !connectedBody )
			return;

		BT_TetriBlock_Item item2 = connectedBody.GetComponent<BT_TetriBlock_Item>();
		BT_TetriBlock_Item bti = GetComponent<BT_TetriBlock_Item>();

		// Example: values 2 and 1 give an offset of -1.5, so the blocks touch edge to edge.
		m_OffsetPos.y = -(item2.m_Value/2.0f + bti.m_Value/2.0f);

		// The connected block's physics collider and gravity stay off while linked; Kill restores
		// them.
		connectedBody.GetComponent<BT_TetriBlock_Item>().m_ColliderPhysic.enabled = false;
		connectedBody.GetComponent<Rigidbody>().useGravity = false;
	}

	public void Kill()
	{
		GetComponent<BT_TetriBlock_Item>().RefreshCollider( 0 , false );

		if( connectedBody )
		{
			connectedBody.GetComponent<BT_TetriBlock_Item>().m_ColliderPhysic.enabled = true;
			connectedBody.GetComponent<Rigidbody>().useGravity = true;
		}
	}

	void LateUpdate( )
	{
		UpdatePosition ();
	}

	public void UpdatePosition()
	{
		if( bti == null )
			bti = GetComponent<BT_TetriBlock_Item>();

		// Only the block without m_TetriFrom drives the chain.
		if( bti.m_TetriFrom != null )
			return;

		CustomFixedJoint a = this;
		Vector3 p = transform.position;
		Vector3 offset = new Vector3( 0.0f , 0.0f , 0.0f );
		Vector3 cPos = new Vector3( 0.0f , 0.0f , 0.0f );
		while( a )
		{
			if( a.connectedBody != null && a.connectedBody.GetComponent<Rigidbody>() != null )
			{
				// Offsets accumulate down the chain and are turned by the root's rotation.
				offset += a.m_OffsetPos;
				cPos = transform.rotation * offset;
				if( !a.connectedBody.GetComponent<Rigidbody>().isKinematic )
				{
					// Non-kinematic bodies get zero velocity and a direct position so physics
					// doesn't drift them.
					a.connectedBody.GetComponent<Rigidbody>().velocity	 				= Vector3.zero;
					a.connectedBody.GetComponent<Rigidbody>().position	 				= p + cPos;
				}
				a.connectedBody.transform.position	 				= p + cPos;
			}
			if( a.connectedBody != null )
			{
				a.connectedBody.transform.rotation = transform.rotation;
				var am = a.connectedBody.GetComponent<BT_TetriBlock_Item>();
				// Continues with the connected block's own joint; the loop ends at a block with
				// none or with no connectedBody.
				a = am.GetComponent<CustomFixedJoint>();
			}else{
				a = null;
			}
		}
	}
}
