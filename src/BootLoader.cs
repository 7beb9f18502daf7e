/*
 * Instantiates its prefab unless a live instance with the prefab's name is already in the list
 * shared by all loaders. It can keep that instance across scene loads, and it always destroys its
 * own object afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class BootLoader : MonoBehaviour {
	public GameObject m_PrefabToInstantiate;
	public bool m_KeepAlive;
	static List<GameObject> m_LUniqueInstances = new List<GameObject>();

	public void Awake()
	{
		if (m_PrefabToInstantiate != null &&
		    !InstanceExist(m_PrefabToInstantiate)
		    )
		{
			GameObject _go = GameObject.Instantiate(m_PrefabToInstantiate) as GameObject;
			_go.name = m_PrefabToInstantiate.name;
			if (m_KeepAlive)
			{
				GameObject.DontDestroyOnLoad(_go);
			}
			m_LUniqueInstances.Add(_go);
		}

		Destroy(gameObject);
	}

	static bool InstanceExist(GameObject _prefab )
	{
		for (int i =0; i< m_LUniqueInstances.Count;i++)
		{
			// Destroyed instances compare equal to null in Unity, so they are removed and the
			// index is stepped back to avoid skipping the next entry.
			if (m_LUniqueInstances[i] == null)
			{
				m_LUniqueInstances.RemoveAt(i);
				i--;
				continue;
			}

			if (m_LUniqueInstances[i].name == _prefab.name)
			{
				return true;
			}
		}

		return false;
	}

}
