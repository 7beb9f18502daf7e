/*
 * A click forwards to the shared ScDrawNumber instance's StartPlay.
 */
using UnityEngine;


public class BT_Play : MonoBehaviour
{
    void OnMouseDown()
    {
        ScDrawNumber.m_Inst.StartPlay();
    }
}
