/*
 * While a valued item stays in contact, sets the flag's height to its value and rebuilds the flag;
 * leaving contact clears the held item.
 */
using UnityEngine;

public class FlagReceptorScript : MonoBehaviour
{
	public BT_Generic_Item m_Itm;
	public FlagScript m_Flag;
	public FlagStrechScript m_Strech;

	// Use this for initialization
	void Start()
	{
	}

	void OnCollisionStay(Collision c)
	{
		m_Itm = c.gameObject.GetComponent<BT_Generic_Item>();
		if (m_Itm != null && m_Itm.m_Value != 0)
		{
			m_Flag.m_CoeffY = m_Itm.m_Value;
			m_Flag.Setup();
		}
	}

	void OnCollisionExit(Collision c)
	{
		m_Itm = null;
	}
}
