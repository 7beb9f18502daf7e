/*
 * Drives a building's upgrades. Init spawns the building prefab at the bubble position, finds its
 * BuildingUpgrader and shows level 0. Upgrade raises the level, swaps the visible level object and
 * plays a firework. Pop links the upgrader back to this object. It then either loads the next
 * level's price into m_Input or, at the last level, destroys the building and this object.
 */
using UnityEngine;

public class BuildingMan : MonoBehaviour {
	public GameObject m_BuildingPrefab;
	public BuildingUpgrader m_Upgrader;
	public Transform m_BubblePosition;
	public void Init ()
	{
		GameObject gImm = (GameObject)Instantiate(m_BuildingPrefab, m_BubblePosition.transform.position, Quaternion.identity);
		m_Upgrader = gImm.GetComponentInChildren<BuildingUpgrader>();
		// Pop must run before Do, because Do reads the level through m_Man, which Pop sets.
		Pop();
		m_Upgrader.Do();
	}

	public void Upgrade()
	{
		m_Upgrader.m_Level ++;
		m_Upgrader.Kill ();
		m_Upgrader.Do();
		Firework ();
		Pop ();
	}

	private void Firework ()
	{
		GameObject pref = (GameObject)Resources.Load("Prefab/Fx/Firework");						
		Vector3 pos = transform.FindChild("Quad").position;;
		pos.z += -5;
		GameObject goFireWork = (GameObject)Instantiate(pref, pos, Quaternion.Euler(270,0,0));
		goFireWork.GetComponent<ParticleSystem> ().Play ();
	}

	public void Pop()
	{
		m_Upgrader.m_Man = this;
		// Delete the upgrade part
		if(m_Upgrader.m_Level >= m_Upgrader.m_LUpgrade.Count - 1)
		{										
			Destroy ( m_Upgrader.transform.parent.gameObject);
			Destroy ( gameObject );
			m_Upgrader = null;
		}
		else
		{
			// Assigns the next entry's EconomicData object itself, so payments decrease that
			// entry's quantity in place.
			m_Upgrader.m_Input = m_Upgrader.GetOpportunity().m_Input;
			m_Upgrader.UpdateGraphic();
		}
	}

}
