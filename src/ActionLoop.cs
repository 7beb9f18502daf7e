using UnityEngine;

/// <summary>
/// Replays the series m_NbLoop times; the base series is expected to rewind itself once it
/// completes.
/// </summary>
public class ActionLoop : ActionSerie{
    //Play this serie NOLoop times

    public int m_CurrentLoop;
    public int m_NbLoop = 1;

    public ActionLoop(int _NbLoop){
        m_NbLoop = _NbLoop;
    }

    public override void StartAction(){
        base.StartAction();
        m_CurrentLoop = 0;
    }

    public override bool Update_LL(){
        bool t_bool = base.Update_LL();

        if(t_bool)
            return true;

        m_CurrentLoop++;

        // Counts completed passes; with m_NbLoop 0 or less this equality is never met, so it loops
        // forever.
        if(m_CurrentLoop == m_NbLoop)
            return false;

        return true;
    }
}
