using UnityEngine;

/// <summary>
/// Replays the series m_NbLoop times: the base series rewinds itself (StartAction) while passes
/// remain.
/// </summary>
public class ActionLoop : ActionSerie{
    //Play this serie NOLoop times

    public int m_CurrentLoop;
    public int m_NbLoop = 1;

    public ActionLoop(int _NbLoop){
        m_NbLoop = _NbLoop;
        m_CurrentLoop = -1;
    }

    public override void StartAction(){
        base.StartAction();
        // Counts the passes started, the first one included.
        m_CurrentLoop++;
    }

    public override bool Update_LL(){
        m_IsLooping = m_CurrentLoop + 1 < m_NbLoop;
        return base.Update_LL();
    }
}
