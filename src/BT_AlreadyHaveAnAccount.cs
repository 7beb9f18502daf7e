/*
 * On release, copies the text from the account-creation field into the login field, then opens the
 * login screen, either directly or through the age gate with an empty key.
 */
using UnityEngine;
using UnityEngine.UI;

public class BT_AlreadyHaveAnAccount : Touchable {

    [SerializeField]
    private AgeGatePopUp m_Agegate = null;

    [SerializeField]
    private bool m_UseAgeGate = false;

    [SerializeField]
    private InputField m_CreateAccountText = null;
    [SerializeField]
    private InputField m_LogginText = null;

    public override void OnTouchUp()
    {
        base.OnTouchUp();
        m_LogginText.text = m_CreateAccountText.text; 
        if (m_UseAgeGate == false)
        {
            MenuMarketMgr.Instance.OpenLogin();
        }
        else
        {
            // With the gate on, login opens only from the gate's success callback.
            m_Agegate.Open(delegate() { MenuMarketMgr.Instance.OpenLogin(); }, string.Empty);
        }

    }
}
