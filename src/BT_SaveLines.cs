/*
 * A click forwards to the shared ScDrawNumber instance's SaveLines.
 */
using UnityEngine;


public class BT_SaveLines : MonoBehaviour
{
    void OnMouseDown()
    {
        ScDrawNumber.m_Inst.SaveLines();
    }
}
