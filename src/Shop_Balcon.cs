/*
 * Sets the price to 4 Star for one Brique_14, then redraws.
 */
using UnityEngine;

public class Shop_Balcon : BuildingShop {

	public override void Init ()
	{
		// Input opp
		m_Input.m_Object = "Star";
		m_Input.m_Quantity =  4;
		m_Output.m_Object = "Brique_14";
		m_Output.m_Quantity = 1;
		UpdateGraphic ();
	}
}
