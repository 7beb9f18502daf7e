/*
 * Sets this shop's price to 10 Star for one diam, then redraws.
 */
using UnityEngine;

public class Shop_03 : BuildingShop {

	public override void Init ()
	{
		// Input opp
		m_Input.m_Object = "Star";
		m_Input.m_Quantity = 10;
		m_Output.m_Object = "diam";
		m_Output.m_Quantity = 1;
		UpdateGraphic ();
	}
}
