/*
 * Marker at the joint between two blocks. It removes itself when either block is gone or when
 * neither block's CustomFixedJoint points at the other's Rigidbody. Otherwise it stays drawn on
 * top and sits on the seam.
 */
using UnityEngine;

public class RigidLink : MonoBehaviour {
	public BT_Generic_Item m_Block1;
	public BT_Generic_Item m_Block2;

	

	public Vector3  SnapFeedBack(){
		// Position du rigidlink : moyenne entre le haut du bloc du dessous & le bas du bloc du dessus

		Vector3 block1pos = m_Block1.transform.position;
		// The y scale stands in for block height.
		float block1hauteur = m_Block1.transform.localScale.y;
		Vector3 block2pos = m_Block2.transform.position;
		float block2hauteur=m_Block2.transform.localScale.y;
		
		Vector3 res = new Vector3(0,0,0);


		
			res = (block1pos+block2pos)/2;
			// y is the mean of block 1's bottom and block 2's top. For example, block 1 at 3 with
			// height 2 and block 2 at 0 with height 2 give (2+1)/2 = 1.5.
			res.y = (block1pos.y-(block1hauteur/2)+block2pos.y+(block2hauteur/2))/2;

		

		return res;
	}

	// Update is called once per frame
	void Update () {

		if(m_Block1==null || m_Block2== null)
		{
			DestroyImmediate(gameObject);
			return;
		}

	bool ok = false;
		if(m_Block1.GetComponent<CustomFixedJoint>()!=null)
			if(m_Block1.GetComponent<CustomFixedJoint>().connectedBody==m_Block2.GetComponent<Rigidbody>())
			ok=true;

		if(m_Block2.GetComponent<CustomFixedJoint>()!=null){
			if(m_Block2.GetComponent<CustomFixedJoint>().connectedBody==m_Block1.GetComponent<Rigidbody>())
				ok=true;
		}
	// Destroy is deferred to the end of the frame and there is no return here, so the rest of
	// Update still runs this frame.
	if(!ok)
		Destroy(gameObject);


		FlashManager.m_Instance.ShowOnTop(GetComponentInChildren<SWF_Animation>());
		transform.position = SnapFeedBack();
	}
}
