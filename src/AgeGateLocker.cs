/*
 * The collider is active only while the linked age gate is open, and a touch released on it resets
 * the gate.
 */
using UnityEngine;

public class AgeGateLocker : Touchable {

    public AgeGatePopUp m_AgeGate;

    void Update()
    {
        GetComponent<Collider>().enabled = m_AgeGate.IsOpened;
    }

    override public void OnTouchUp()
    {
        base.OnTouchUp();
        m_AgeGate.Reset();
    }
}
