/*
 * Base for buildings the player points at. Subclasses implement Do and may override OnUserPay to
 * react to a delivered item. Fill registers the building in BuildingManager's shop list and builds
 * two lookup tables. m_LPrefab maps an item name to the Resources path of the prefab to spawn, and
 * m_LIcon maps an item name to the material used to draw it. Generator slots read m_LPrefab to
 * spawn their output, and upgraders read m_LIcon to draw the item they ask for.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class BuildingBase : MonoBehaviour {

	/// <summary>
	/// The building's main action. A generator slot spawns its output here, and an upgrader shows
	/// its current level.
	/// </summary>
	public abstract void Do ();

	/** HashMap (mapping les icones en materials) */
	public Dictionary<string, string> m_LPrefab = new Dictionary<string, string>();
	public Dictionary<string, string> m_LIcon = new Dictionary<string, string>();

	/** Appellé par la personne qui envoie un objet **/
	public virtual void OnUserPay(GameObject g)
	{
	}

	/// <summary>
	/// Adds this building to the shop list on each call, so BuildingManager.Instance must already
	/// be set by its Awake. The tables are cleared first so Fill can rebuild them, as
	/// BuildingUpgrader.UpdateGraphic does when a key is missing.
	/// </summary>
	public void Fill()
	{
		BuildingManager.Instance.m_LShop.Add(this);

		m_LPrefab.Clear();
		m_LIcon.Clear();

		// Accessory keys match the last part of their prefab path, so a spawned copy named
		// "Star(Clone)" reduces back to "Star" when a delivery is compared.
		m_LPrefab.Add("Bonnet01", "Accessoires/Bonnet01");
		m_LPrefab.Add("Bonnet02", "Accessoires/Bonnet02");
		m_LPrefab.Add("Bonnet03", "Accessoires/Bonnet03");
		m_LPrefab.Add("Bonnet04", "Accessoires/Bonnet04");
		m_LPrefab.Add("Bonnet05", "Accessoires/Bonnet05");
		
		m_LPrefab.Add("Car", "Accessoires/Car");
		m_LPrefab.Add("Car2", "Accessoires/Car2");
		m_LPrefab.Add("Car3", "Accessoires/Car3");
		
		m_LPrefab.Add("Champi", "Accessoires/Champi");
		m_LPrefab.Add("diam", "Accessoires/diam");
		m_LPrefab.Add("Feuille", "Accessoires/Feuille");
		m_LPrefab.Add("Feuille-chapeau", "Accessoires/Feuille-chapeau");
		m_LPrefab.Add("Megaphone", "Accessoires/Megaphone");
		m_LPrefab.Add("Pacman", "Accessoires/Pacman");
		m_LPrefab.Add("Plume", "Accessoires/Plume");
		m_LPrefab.Add("Star", "Accessoires/Star");
		
		// Brick keys map to prefab files whose names end in _Props.
		m_LPrefab.Add("Brique_01", "Prefab/Item/brique_01_Props");
		m_LPrefab.Add("Brique_02", "Prefab/Item/brique_02_Props");
		m_LPrefab.Add("Brique_03", "Prefab/Item/brique_03_Props");
		m_LPrefab.Add("Brique_04", "Prefab/Item/brique_04_Props");
		m_LPrefab.Add("Brique_05", "Prefab/Item/brique_05_Props");
		m_LPrefab.Add("Brique_06", "Prefab/Item/brique_06_Props");
		m_LPrefab.Add("Brique_07", "Prefab/Item/brique_07_Props");
		m_LPrefab.Add("Brique_08", "Prefab/Item/brique_08_Props");
		m_LPrefab.Add("Brique_09", "Prefab/Item/brique_09_Props");
		m_LPrefab.Add("Brique_10", "Prefab/Item/brique_10_Props");
		m_LPrefab.Add("Brique_11", "Prefab/Item/brique_11_Props");
		m_LPrefab.Add("Brique_12", "Prefab/Item/brique_12_Props");
		m_LPrefab.Add("Brique_13", "Prefab/Item/brique_13_Props");
		m_LPrefab.Add("Brique_14", "Prefab/Item/brique_14_Props");

		// Several items share one icon material, e.g. all five Bonnet entries draw Chapeau.
		// Dictionary.Add throws on a repeated key, so each key may appear only once per table.
		m_LIcon.Add("Bonnet01", "2D/Icon/Materials/Chapeau");
		m_LIcon.Add("Bonnet02", "2D/Icon/Materials/Chapeau");
		m_LIcon.Add("Bonnet03", "2D/Icon/Materials/Chapeau");
		m_LIcon.Add("Bonnet04", "2D/Icon/Materials/Chapeau");
		m_LIcon.Add("Bonnet05", "2D/Icon/Materials/Chapeau");
		
		m_LIcon.Add("Car", "2D/Icon/Materials/Auto");
		m_LIcon.Add("Car2", "2D/Icon/Materials/Auto");
		m_LIcon.Add("Car3", "2D/Icon/Materials/Auto");
		
		m_LIcon.Add("Feuille", "2D/Icon/Materials/Feuille");
		
		// "Balcon", "Brique" and "Chapeau" have icons but no prefab entry. They can be shown as a
		// requested input, but a lookup in m_LPrefab to spawn them would throw.
		m_LIcon.Add("Balcon", "2D/Icon/Materials/Balcon");
		m_LIcon.Add("Brique", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Champi", "2D/Icon/Materials/Feuille");
		m_LIcon.Add("Chapeau", "2D/Icon/Materials/Chapeau");
		
		m_LIcon.Add("diam", "2D/Icon/Materials/Diamond");
		m_LIcon.Add("Feuille-chapeau", "2D/Icon/Materials/Feuille-chapeau");
		m_LIcon.Add("Megaphone", "2D/Icon/Materials/Megaphone");
		
		m_LIcon.Add("Pacman", "2D/Icon/Materials/Chapeau");
		m_LIcon.Add("Plume", "2D/Icon/Materials/Feuille");
		m_LIcon.Add("Star", "2D/Icon/Materials/Star");
		
		m_LIcon.Add("Brique_01", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_02", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_03", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_04", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_05", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_06", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_07", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_08", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_09", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_10", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_11", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_12", "2D/Icon/Materials/Brique");
		m_LIcon.Add("Brique_13", "2D/Icon/Materials/Brique");
		// Brique_14 is the only brick drawn with the Balcon icon; Shop_Balcon gives this item as
		// its reward.
		m_LIcon.Add("Brique_14", "2D/Icon/Materials/Balcon");
	}
}
