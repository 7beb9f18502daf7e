/*
 * Shows a graduation's renderers only at or below the highest block top that ScBiggerZone
 * publishes in HighestHead, and hides minor marks while zoomed out.
 */
using UnityEngine;

public class BiggerGraduationScript : MonoBehaviour
{
    bool m_IAmAFive;
    static public float HighestHead = 0;

    // Use this for initialization
    void Start()
    {
        // Minor marks are told apart only by the object's name containing "5".
        m_IAmAFive = name.Contains("5");
    }

    // Update is called once per frame
    void Update()
    {
        // Before ScBiggerZone exists, or while any block is eating, the renderers keep whatever
        // state they had.
        if(	ScBiggerZone.Instance == null)
		{
			return;
		}
        bool l_pSomeoneEat = GoalBiggerZone.isSomeoneEating();
        if (l_pSomeoneEat)
        {
            return;
        }

        bool l_pShowNumbertry = false;

        float l_pHIg = HighestHead;

        l_pShowNumbertry = l_pHIg >= transform.localPosition.y;

        Renderer[] l_L = GetComponentsInChildren<Renderer>();

        if (m_IAmAFive && ScBiggerZone.Instance.m_ZoomState == ScBiggerZone.CamZoomState.ZoomOut) l_pShowNumbertry = false;
        for (int i = 0; i < l_L.Length; i++)
        {
            l_L[i].enabled = l_pShowNumbertry;
        }
    }
}
