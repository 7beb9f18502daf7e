/*
 * Base for time-driven actions: a manager or parent calls Update or FixedUpdate each tick, which
 * runs the overridable Update_LL or FixedUpdate_LL step and calls EndAction once that step returns
 * false. ToTheEnd makes the next tick end the action, and Abort ends it at once and queues its
 * removal from the owning ActionMgr.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionBase
{
    /// <summary>
    /// Set by ActionMgr.Add; Abort uses it to queue the removal.
    /// </summary>
    public ActionMgr m_Root;

    protected float m_UpdateTime;
    protected float m_FixedUpdateTime;
    protected bool m_ToTheEnd;
    protected bool m_Aborted;

    public bool IsAborted { get { return m_Aborted; } }

    public virtual void StartAction()
    {
        m_ToTheEnd = false;
    }
    public virtual bool Update_LL()
    {
        return true;
    }
    public bool Update()
    {
        // A second call within the same frame is skipped and reports the action still running,
        // unless ToTheEnd was requested, which ends it even then.
        if (!m_ToTheEnd && Time.time == m_UpdateTime)
        {
            return true;
        }
        m_UpdateTime = Time.time;
        bool t_Return = !m_ToTheEnd;
        if (t_Return)
        {
            t_Return = Update_LL();
        }
        if (!t_Return)
        {
            EndAction();
        }
        return t_Return;
    }
    public bool FixedUpdate()
    {
        if (!m_ToTheEnd && Time.fixedTime == m_FixedUpdateTime)
        {
            return true;
        }
        m_FixedUpdateTime = Time.fixedTime;
        bool t_Return = !m_ToTheEnd;
        if (t_Return)
        {
            t_Return = FixedUpdate_LL();
        }
        if (!t_Return)
        {
            EndAction();
        }
        return t_Return;
    }
	
    public virtual bool FixedUpdate_LL()
    {
        return true;
    }
    public virtual void OnGUI()
    {

    }
    public virtual void EndAction()
    {

    }
    public virtual void Abort()
    {
        m_Aborted = true;
        EndAction();
        if (m_Root != null)
            m_Root.Remove(this);
    }
    public virtual void ToTheEnd()
    {
        m_ToTheEnd = true;
    }


}
