/*
 * Holds tutorial objects and activates them by name, skipping null entries. Select does not hide
 * the others, so DeselectAll must run first to show one alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutoSelection : MonoBehaviour {

    public List<GameObject> tutos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void DeselectAll()
    {
        foreach(GameObject go in tutos)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }

    public void Select(string name)
    {
        foreach (GameObject go in tutos)
        {
            // Every entry with that name is activated, not just the first.
            if (go != null && go.name == name)
            {
                go.SetActive(true);
            }
        }
    }
}
