/*
 * On release, opens the rating dialog. ManualUpdate deactivates the object while m_Show is false,
 * and Start sets m_Show to true.
 */
using UnityEngine;

public class BT_RateApp : Touchable {

    private bool m_Show = false;	

    void Start()
    {
        m_Show = true;
    }

    public override void OnTouchUp()
    {
        base.OnTouchUp();
        GameMgr.m_Instance.m_RateApp.OpenRateDialog();    
    }

    public override void ManualUpdate()
    {
        base.ManualUpdate();

        if (m_Show == false)
        {
            gameObject.SetActive(false);
        }
    }


}
