/*
 * One upgrade level: the prefab shown at that level and the price paid to reach it. It is
 * serializable so the list can be edited in the Inspector.
 */
using UnityEngine;
[System.Serializable]
public class BuildingOpportunityGameObject
{	
	public GameObject m_Output;
	public EconomicData m_Input = new EconomicData( 1, string.Empty);
}
