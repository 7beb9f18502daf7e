/*
 * Forwards a click to m_Target so it shows its second multitouch popup.
 */
using UnityEngine;

public class BT_MultitouchHelp : MonoBehaviour
{
    public BT_ChangeInputFinger m_Target;

    void OnMouseDown()
    {
        m_Target.OpenSecondView();
    }

}
