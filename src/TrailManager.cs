/*
 * Keeps a list of rocket trails. NewTrail shifts every existing trail 2 units left and disables
 * its RocketTrailScript, then spawns a fresh trail at the origin and adds it to the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrailManager : MonoBehaviour {
	#region singleton	
	public static TrailManager Instance = null;

	void Start () {
		Instance = this;
	}
	#endregion
	
	public GameObject m_TrailPrefab;
	public List<RocketTrailScript> m_LTrail = new List<RocketTrailScript>();
	
	public void NewTrail() {
		for (int i = 0 ; i < m_LTrail.Count ; i++)
		{
			Vector3 tmp = m_LTrail[i].transform.position;
			tmp.x-=2;
			m_LTrail[i].transform.position = tmp;
			RocketTrailScript rf = m_LTrail[i].GetComponent<RocketTrailScript>();
			if (rf != null)
				rf.enabled = false;
		}
		
		GameObject gmb = (GameObject.Instantiate(m_TrailPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject);
		m_LTrail.Add(gmb.GetComponent<RocketTrailScript>());
	}
}
