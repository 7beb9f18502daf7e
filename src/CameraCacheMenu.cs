/*
 * Each frame, a second camera takes the main camera's zoom and height, centres on m_Fond's x, and
 * crops its viewport to the middle 70% of m_Fond's on-screen width. It is disabled while any
 * listed panel is active; an empty list leaves its enabled state alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraCacheMenu : MonoBehaviour
{
    public SpriteRenderer m_Fond;
    public List<GameObject> m_Panneau;
    private void Update()
    {
        if (m_Panneau.Count != 0)
        {
            bool mActiv = false;
            for (int i = 0; i < m_Panneau.Count; i++)
            {
                if (m_Panneau[i].activeInHierarchy)
                    mActiv = true;
            }
            GetComponent<Camera>().enabled = !mActiv;
        }

        GetComponent<Camera>().orthographicSize = Camera.main.orthographicSize;

        transform.position = new Vector3(
            m_Fond.transform.position.x,
            Camera.main.transform.position.y,
            Camera.main.transform.position.z);

        Vector3 wViewPPos1 = m_Fond.bounds.min;
        Vector3 wViewPPos2 = m_Fond.bounds.max;

        wViewPPos1 = Camera.main.WorldToViewportPoint(wViewPPos1);
        wViewPPos2 = Camera.main.WorldToViewportPoint(wViewPPos2);

        float wCamWidth = wViewPPos2.x - wViewPPos1.x;

        // Example: if m_Fond spans viewport x 0.1 to 0.9, the width is 0.8, so the rect starts at
        // 0.22 and is 0.56 wide.
        GetComponent<Camera>().rect = new Rect(
            wViewPPos1.x + wCamWidth * 0.15f,
            wViewPPos1.y,
            wCamWidth * 0.7f,
            wViewPPos2.y - wViewPPos1.y);
    }
}
