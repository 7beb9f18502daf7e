/*
 * Runs a group of child actions at the same time. StartAction starts every child. Each Update_LL
 * ticks only the children not yet done, and marks a child done the first time its Update_LL
 * returns false. The group reports finished once the done count reaches the number of children
 * added. Abort passes down only to unfinished children, while ForceAbort reaches every child and
 * recurses into nested parallel groups.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionParallel : ActionBase
{
	List<ActionBase> AAction = new List<ActionBase>(16); 
	int NbAction;
	int NbFinishedAction;
	/// <summary>
	/// Done flags share their index with AAction; AddAction appends to both lists together so they
	/// stay aligned.
	/// </summary>
	List<bool> FinishedAction = new List<bool>(16);
	bool m_ForceAbort;

	public ActionParallel()
	{
	}
	

    public override void StartAction()
    {
		// Resetting the counter and every flag lets the same group be started again after it has
		// finished.
		NbFinishedAction = 0;
		for(int a = 0;a < NbAction;a++)
        {
			FinishedAction[a] = false;
			AAction[a].StartAction();
		}
    }

	public void AddAction(ActionBase AB)
	{
		// Null children are dropped, so NbAction counts only real entries.
		if(AB == null)
			return;
			
		AAction.Add(AB);
		FinishedAction.Add(false);
        NbAction++;
	}

	public override bool Update_LL()
    {
		// Once aborted, the group reports finished without ticking any child.
		if(m_Aborted)
			return false;

		for(int a = 0;a < NbAction;a++)
        {
			if(FinishedAction[a] == false)
            {
				if(AAction[a].Update_LL() == false)
                {
					FinishedAction[a] = true;
					NbFinishedAction++;
				}
			}
		}

		// Example: with three children, two done on earlier frames and the third returning false
		// now, the check is 3 >= 3 and the group ends.
		if(NbFinishedAction >= NbAction)
			return false;

		return true;
	}

	/// <summary>
	/// Collects children whose exact runtime type equals _t, so subclasses do not match. It also
	/// searches inside nested series and parallel groups, appending everything to the caller's
	/// list.
	/// </summary>
	public void GetActionOfType(System.Type _t,ref List<ActionBase> _LAction)
    {
		for (int a=0; a<AAction.Count; a++)
        {
			if(AAction[a].GetType() == _t)
            {
				_LAction.Add(AAction[a]);
			}
			if(AAction[a] is ActionSerie)
            {
				(AAction[a] as ActionSerie).GetActionOfType(_t,ref _LAction);
			}
			else if(AAction[a] is ActionParallel)
            {
				(AAction[a] as ActionParallel).GetActionOfType(_t,ref _LAction);
			}
		}
	}

	public override void EndAction()
    {
        if (m_ForceAbort)
        {
            // After a forced abort, counting every child as finished makes any later Update_LL
            // return false.
            NbFinishedAction = NbAction;
        }
    }

    public override void Abort()
    {
        if(m_ForceAbort)
        {
            ForceAbort();
            return;
        }
        for (int a = 0; a < AAction.Count; a++)
        {
            if (!FinishedAction[a] && AAction[a] != null)
            {
                AAction[a].Abort();
            }
        }
        base.Abort();
		Update_LL();
    }

    public void ForceAbort()
    {
        // Unlike Abort, this reaches finished children too, and nested parallel groups are
        // force-aborted in turn instead of plainly aborted.
        m_ForceAbort = true;
        for (int a = 0; a < AAction.Count; a++)
        {
            if (AAction[a] != null)
            {
                if (AAction[a] is ActionParallel)
                {
                    (AAction[a] as ActionParallel).ForceAbort();
                }
                else
                {
                    AAction[a].Abort();
                }
            }
        }
        base.Abort();
    }
}
