using UnityEngine;

/// <summary>
/// Replays the series m_NbLoop times: the base series rewinds itself (StartAction) while passes
/// remain; with m_NbLoop 0 or less it loops forever.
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
        // With m_NbLoop 0 or less this equality is never met, so it loops forever.
        m_IsLooping = m_CurrentLoop + 1 != m_NbLoop;
        return base.Update_LL();
    }
}
