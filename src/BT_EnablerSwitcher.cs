/*
 * Holds a list of objects. Clicking hides all of them, and Restore, called by the close button
 * when leaving buy mode, shows them again. The static Instance is set in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class BT_EnablerSwitcher : MonoBehaviour {

    public List<GameObject> m_LGo = new List<GameObject>();


    private bool state = true;
    public static BT_EnablerSwitcher Instance = null;

    void OnMouseDown()
    {
        Clic(false);
    }

    public void Clic(bool b)
    {
        // Applies the same state to every listed object; an empty list does nothing.
        state = b;
        for (int i = 0; i < m_LGo.Count; ++i)
        {
            m_LGo[i].SetActive(state);
        }
    }

    void Start()
    {
        Instance = this;
    }

    public void Restore()
    {
        Clic(true);
    }
}
