/*
 * Clicking toggles a column of inventory entries: Open spawns one copy of m_Go per key from the
 * Inventory singleton and binds its counter and spend components to that key, while Close destroys
 * every tracked copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryScript : MonoBehaviour {

    public GameObject m_Go;
    public bool m_IsOpen = false;
    public List<GameObject> m_LGo = new List<GameObject>();

    // Use this for initialization
    void Start () {
	
	}

    public void Open ()
    {
        m_IsOpen = true;

		List<string> keys = Inventory.Instance.GetKeyList ();
        for (int i = 0; i < keys.Count; i++)
        {
			string s = keys [i];
            Debug.Log("display : "+s);
            // Entries start 3 units above this object and rise 2 units per key, so the third key
            // (i = 2) sits 7 units up.
            Vector3 pos = this.transform.position + new Vector3(0, 3, 0) + new Vector3(0, i*2f, 0);
            GameObject ggo = (GameObject)Instantiate(m_Go, pos, Quaternion.identity);
            ggo.GetComponentInChildren<CounterScript>().m_Key = s;
	        ggo.GetComponentInChildren<DragToSpend>().m_SpendKey = s;

            m_LGo.Add(ggo);
        }
    }

    public void Close ()
    {
        m_IsOpen = false;
        for (int i = 0; i < m_LGo.Count; i++)
        {
            Destroy(m_LGo[i]);
        }
        // Clearing stops a later Open from adding to destroyed objects.
        m_LGo.Clear();
    }


    public void OnMouseDown ()
    {
		Debug.Log("Open/Close");
        if (!m_IsOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}
