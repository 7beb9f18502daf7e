/*
 * Each tap switches debug unlocking on the map; the first tap passes false.
 */
using UnityEngine;

public class BT_Debug : Touchable
{

	public BT_MapMain m_Map;

	private bool m_value = false;

	public override void OnTouchDown()
	{
		m_Map.UnlockDebug(m_value);
		m_value = !m_value; 
	}

}
