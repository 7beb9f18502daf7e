/*
 * Pairs an input cost with an output item, each starting at quantity 1 with no item name.
 */
using UnityEngine;

public class BuildingOpportunity
{
	public EconomicData m_Input = new EconomicData( 1, string.Empty);
	
	public EconomicData m_Output = new EconomicData( 1, string.Empty);
}
