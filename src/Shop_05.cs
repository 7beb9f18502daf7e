/*
 * Sets the price to 2 diam and picks one of the three cars as the reward. Random.Range excludes
 * its upper bound, so indices 0 to 2 are possible.
 */
using UnityEngine;

public class Shop_05 : BuildingShop {
	
	public override void Init ()
	{
		string[] ar = new string[] {  "Car","Car2","Car3" };
		
		// Input opp
		m_Input.m_Object = "diam";
		m_Input.m_Quantity = 2;
		m_Output.m_Object = ar [UnityEngine.Random.Range(0, ar.Length)];
		m_Output.m_Quantity = 1;
		UpdateGraphic ();
	}
}
