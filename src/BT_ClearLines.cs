/*
 * A click forwards to the shared ScDrawNumber instance's ClearLines.
 */
using UnityEngine;


public class BT_ClearLines : MonoBehaviour
{
    void OnMouseDown()
    {
        ScDrawNumber.m_Inst.ClearLines();
    }

}
