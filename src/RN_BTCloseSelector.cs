/*
 * Touching this recomputes the level selector's buttons first, then opens or closes the selector
 * according to m_Open.
 */
using UnityEngine;

public class RN_BTCloseSelector : Touchable {

    [SerializeField]
    RN_LevelSelector m_Seclector;

    [SerializeField]
    bool m_Open;
    public override void OnTouchDown()
    {
        base.OnTouchDown();
        m_Seclector.Computebuttons();
        m_Seclector.Open(m_Open);
    }
}
