/*
 * Advances a chain of popup pages: closes the parent page and opens m_Next. On the last page, if
 * the current slot has never played multitouch, it loads the level "RunnerLvl001" with its status
 * and settings, marks multitouch as played and switches all input buttons to MultiTouch.
 */
using UnityEngine;

public class BT_CloseAndOpenNext : MonoBehaviour
{
    public GameObject m_Next;

    void OnMouseDown()
    {
        // The parent is closed before the next page opens, so only one page of the chain is
        // visible.
        transform.parent.gameObject.SetActive(false);
        if (m_Next != null)
            m_Next.SetActive(true);
        else
        {
            if (!GameMgr.m_Instance.m_SlotMgr.CurrentSlot_HasPlayMultitouchOnce())
            {
                string LevelID = "RunnerLvl001";
                BT_ListPuzzle.LevelStatus ls = BT_ListPuzzle.Inst.GetStatus(LevelID);
                BT_ListPuzzle.LevelPto pto = BT_ListPuzzle.Inst.GetPto(LevelID);

                RunnerLevelGenerator.Instance.LoadCSV(pto, ls);

                BT_Tirette.Instance.SetState(BT_Tirette.State.Up);
                // Setting the flag here means later clicks on the last page skip this block.
                GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetHasPlayMultitouchOnce(true);
                NewPerso.Instance.m_InputStyle = NewPerso.InputStyle.MultiTouch;
                BT_ChangeInputFinger.RefreshAllSelected(NewPerso.InputStyle.MultiTouch);
                if (!RunnerWinAnim.Instance.isPlaying)
                    BT_Tirette.Instance.SetState(BT_Tirette.State.Up);
            }
        }
    }
}
