/*
 * Each frame, keeps target's GUIAnchor at its starting viewport position while the pull element is
 * in its default state, and 3 units higher in any other state.
 */
using UnityEngine;

public class CheckTiretteState : MonoBehaviour
{
    public GameObject target;

    Vector3 oripos = Vector3.zero;
	// Use this for initialization
	void Start () {
        // Read once at Start, so the offset is always applied to the original position and never
        // accumulates.
        oripos = target.GetComponent<GUIAnchor>().m_ViewportPosition;
	}
	
	// Update is called once per frame
	void Update () {
        if (BT_Tirette.Instance.m_State == default(BT_Tirette.State))
            target.GetComponent<GUIAnchor>().m_ViewportPosition = oripos;
        else target.GetComponent<GUIAnchor>().m_ViewportPosition = oripos + new Vector3(0, 3, 0);

	}
}
