/*
 * A click forwards to the shared ScDrawNumber instance's NextLine.
 */
using UnityEngine;


public class BT_NextLine : MonoBehaviour
{
    void OnMouseDown()
    {
        ScDrawNumber.m_Inst.NextLine();
    }



}
