/*
 * On touch-down, sets the assigned object's active state to m_Active, so one component can serve
 * as either a show or a hide button.
 */
using UnityEngine;

public class BT_ActiveGO : Touchable {

    [SerializeField]
    private GameObject m_GoToActive = null;

    [SerializeField]
    private bool m_Active = true;

    public override void OnTouchDown ()
    {
        base.OnTouchDown();
        m_GoToActive.SetActive(m_Active);
    }
}
