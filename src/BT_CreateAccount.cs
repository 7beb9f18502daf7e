/*
 * On release, hides the login panel and shows the account-creation panel.
 */
using UnityEngine;

public class BT_CreateAccount : Touchable {
    public GameObject m_Login = null;
    public GameObject m_Create = null;

    public override void OnTouchUp()
    {
        base.OnTouchUp();
        m_Login.SetActive(false);
        m_Create.SetActive(true);
    }
}
