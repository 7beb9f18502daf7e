/*
 * Builds a vertical ruler of 101 graduations, one per unit from 0 to 100, and keeps it pinned to
 * the left edge of the main camera's view.
 */
using UnityEngine;
using System.Collections.Generic;

public class BiggerGraduationPositionner : MonoBehaviour
{
    public GameObject m_GraduationPrefab10, m_GraduationPrefab5;
    public List<GameObject> m_LGraduation = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i <= 100; i++)
        {
            // Every tenth mark, including 0 and 100, uses the 10 prefab and always gets its
            // number; the other marks use the 5 prefab and are labelled only if it has a TextMesh.
            if (i % 10 == 0)
            {
                GameObject l_pGO = Instantiate(m_GraduationPrefab10) as GameObject;
                l_pGO.transform.parent = transform;
                l_pGO.transform.localPosition = new Vector3(0, i, 0);
                l_pGO.GetComponentInChildren<TextMesh>().text = i.ToString();
                m_LGraduation.Add(l_pGO);
            }
            else
            {
                GameObject l_pGO = Instantiate(m_GraduationPrefab5) as GameObject;
                l_pGO.transform.parent = transform;
                l_pGO.transform.localPosition = new Vector3(0, i, 0);
                if (l_pGO.GetComponentInChildren<TextMesh>())
                    l_pGO.GetComponentInChildren<TextMesh>().text = i.ToString();
                m_LGraduation.Add(l_pGO);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reposition on the left hand side
        Vector3 l_pWantedPosition = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 1));

        // ScreenToWorldPoint of the bottom-left pixel gives the left edge of the view; only its x
        // is used, and the ruler keeps its own height and depth.
        l_pWantedPosition.y = transform.position.y;
        l_pWantedPosition.z = transform.position.z;

        transform.position = l_pWantedPosition;
    }
}
