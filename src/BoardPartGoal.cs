/*
 * Reaching the goal marks the level done, reports the win, saves the status, plays the win
 * animation, and shows and highlights the goal's height on the board. m_done makes all of this run
 * once per part, so later blocks that touch it are ignored.
 */
using UnityEngine;

public class BoardPartGoal : BoardPartBase
{
    bool m_done = false;

    public override void Action(BT_TetriBlock_Item bti)
    {
        if (m_done)
        {
            return;
        }
        GooseBoard.Instance.currentStatus.m_State = BT_ListPuzzle.LevelStatus.State.Done;
        BT_ListPuzzle.GameAnalytics_DeclareWin(BT_ListPuzzle.LevelStatus.GameType.Goose);
        GooseBoard.Instance.EndOfLevel(transform.position.y);
        BT_ListPuzzle.Inst.SaveStatus();
        BT_ListPuzzle.Inst.RefreshCurrentCat();
        AnimNoomWin.Instance.ComputeEndAction();
        Animator anim = GetComponentInParent<Animator>();
        anim.SetTrigger("triggerWin");
        m_done = true;
        GooseBoard.Instance.ShowValue((int)transform.position.y);
        GooseBoard.Instance.HighlightOneState((int)transform.position.y);
    }
}
