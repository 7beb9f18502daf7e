/*
 * Action whose behaviour comes from three events: StartActionEvent fires on start, DoActionEvent
 * runs each step and its result decides whether to go on, and EndActionEvent fires when the action
 * ends. The start and end events are cleared after firing, so each fires at most once.
 */
using UnityEngine;
using System.Security.Cryptography;

public class ActionDelegate : ActionBase
{
	public bool m_DoAction = false;

    public delegate bool BoolDelegate();
    public event BoolDelegate DoActionEvent;
    public delegate void VoidDelegate();
    public event VoidDelegate StartActionEvent;
    public event VoidDelegate EndActionEvent;

	public override void StartAction()
    {
        if (StartActionEvent != null)
        {
            StartActionEvent();
            StartActionEvent = null;
        }
		m_DoAction = true;
	}

    public override bool Update_LL()
    {
		if (!m_DoAction)
        {
            EndAction();
			return false; ;
		}
        
        if (DoActionEvent != null)
        {
            // A false result ends the action on the following step; with no DoActionEvent it still
            // runs this one step and ends on the next.
            m_DoAction = DoActionEvent();
        }
        else
        {
            m_DoAction = false;
            DoActionEvent = null;
        }
		return true;
	}

    public override void EndAction()
    {
        if (EndActionEvent != null)
        {
            EndActionEvent();
            EndActionEvent = null;
        }
    }

    public override void Abort()
    {
        if (StartActionEvent != null)
        {
           StartActionEvent();
           StartActionEvent = null;
        }

        if (DoActionEvent != null)
        {
            DoActionEvent();
            DoActionEvent = null;
        }

        if (EndActionEvent != null)
        {
            EndActionEvent();
            EndActionEvent = null;
        }

        base.Abort();
    }
}
