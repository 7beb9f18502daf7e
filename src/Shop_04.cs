/*
 * Sets the price to 2 Star and picks the reward from Feuille, Champi and Plume. The int overload
 * of Random.Range excludes its upper bound, so each of the three indices is possible.
 */
using UnityEngine;

public class Shop_04 : BuildingShop {

	public override void Init ()
	{
		string[] ar = new string[] {  "Feuille","Champi","Plume" };

		// Input opp
		m_Input.m_Object = "Star";
		m_Input.m_Quantity = 2;
		m_Output.m_Object = ar [UnityEngine.Random.Range(0, ar.Length)];
		m_Output.m_Quantity = 1;
		UpdateGraphic ();
	}
}
