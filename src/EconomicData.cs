/*
 * An amount of a named item, used both as a price and as a reward.
 */
using UnityEngine;

[System.Serializable]
public class EconomicData
{
	public EconomicData(int _Q, string _o)
	{
		m_Quantity = _Q;
		m_Object = _o;
	}

	public int m_Quantity = 0;
	public string m_Object = string.Empty;
}
