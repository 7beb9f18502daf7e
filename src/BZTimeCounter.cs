/*
 * Every physics step adds the fixed timestep to the current slot's bigger-zone time and its
 * in-game play time.
 */
using UnityEngine;

public class BZTimeCounter : MonoBehaviour
{
    void FixedUpdate()
    {
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_AddBiggerZoneTime(Time.fixedDeltaTime);
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_AddPlayerInGameTime(Time.fixedDeltaTime);
    }
}
