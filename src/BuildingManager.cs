/*
 * Tracks which registered building is under the mouse. Each frame, Update removes destroyed
 * entries from m_LShop. It then sets CurrentSelected to the building whose collider bounds contain
 * the mouse point projected 15 units in front of the camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingManager : MonoBehaviour
{
	public static BuildingManager Instance = null;
	private void Awake()
	{
		Instance = this;
	}
	
	public List<BuildingBase> m_LShop = new List<BuildingBase>();
	public BuildingBase CurrentSelected = null;
	void Update ()
	{
		CurrentSelected = null;
		Vector3 mp = 
			Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0,0,15));
		m_LShop.RemoveAll (x => x == null);
		for(int i =0 ; i < m_LShop.Count; i++)
		{
			if(m_LShop[i] != null 
			   && m_LShop[i].GetComponent<Collider>())
			{ 
				if(m_LShop[i].GetComponent<Collider>().bounds.Contains(mp))
				{
					// If bounds overlap, the later entry in the list wins; if none contains the
					// point, the selection stays null.
					CurrentSelected = m_LShop[i];
				}
			}
		}
	}
}
