/*
 * On click, destroys this object and flips BT_SwitchPlayContruct's construction mode, calling
 * Action to apply it. Instance holds the last started one.
 */
using UnityEngine;
using System;

public class BT_ConstructionWin : MonoBehaviour {
    public static BT_ConstructionWin Instance = null;
    void Start()
    {
        Instance = this;
    }
    void OnMouseDown()
    {
        GameObject.Destroy(gameObject);
        BT_SwitchPlayContruct.Instance.m_ContructionMode = !BT_SwitchPlayContruct.Instance.m_ContructionMode;
        BT_SwitchPlayContruct.Instance.Action();
    }
}
