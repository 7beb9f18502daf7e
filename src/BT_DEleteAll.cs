/*
 * Makes a button that erases stored data, app info and all save slots when clicked, and gives a
 * shrink-and-grow press effect.
 */
using UnityEngine;

public class BT_DEleteAll : MonoBehaviour {

    void FixedUpdate()
    {
        // Each fixed step moves the scale 10% of the way toward 1, so after a press it goes 0.7 to
        // 0.73 to 0.757 and so on.
        Vector3 NewScale = transform.localScale * 0.9f + Vector3.one * 0.1f;
        transform.localScale = NewScale;
    }

    void OnMouseDown()
    {
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        GameMgr.m_Instance.m_DataStorer.DeleteAll();
        GameMgr.m_Instance.m_AppInfoMgr.Reset();
        GameMgr.m_Instance.m_SlotMgr.ResetAllSlot();
    }
}
