/*
 * Releasing a touch on this button asks the serialized level selector to refresh.
 */
using UnityEngine;

public class RN_BTRefreshSelector : Touchable {

    [SerializeField]
    RN_LevelSelector m_Seclector;

    public override void OnTouchUp()
    {
        base.OnTouchUp();
        m_Seclector.Refresh();
    }
}
