/*
 * Runs child actions one after another, with CurrentAction indexing the running child and -1
 * meaning nothing is running. Each update ticks the current child through its Update or
 * FixedUpdate wrapper. When a child finishes, the next one is started and ticked in the same call,
 * so children that end on their first tick all complete in one frame. After the last child, the
 * series restarts if looping, or otherwise clears its list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ActionSerie : ActionBase
{
	List<ActionBase> AAction = new List<ActionBase>(16); 
	int NbAction;
	int CurrentAction = -1;
    public bool m_IsLooping = false;

	public ActionSerie()
	{
	}
	
	/// <summary>
	/// Unlike the parallel group, null is not filtered out here.
	/// </summary>
	public void AddAction(ActionBase AB)
	{
		AAction.Add(AB);
        NbAction++;
	}

    public override void StartAction()
    {
		// An empty series leaves CurrentAction at -1, so the first update returns false.
		if(NbAction > 0)
        {
			CurrentAction = 0;
			AAction[0].StartAction();
		}
    }
	
	public void RemoveAllAction()
	{
		AAction.Clear();
		NbAction = 0;
		CurrentAction = -1;
	}
	
	/// Remove the last action of the serie
	/// does not stop current action
	public void RemoveLastAction()
	{
		// The count and the list entry both go down.
		if(NbAction > 0)
		{
			NbAction--;
			AAction.RemoveAt(NbAction);
		}
		
		// Example: with three actions running index 2, removing the last leaves NbAction 2, so 2
		// >= 2 resets CurrentAction to -1.
		if(CurrentAction >= NbAction)
			CurrentAction = -1;
	}

    public override bool Update_LL()
    {
		if(m_Aborted)
			return false;
		
		if(CurrentAction == -1)
			return false;
		
		// The child is ticked through Update rather than Update_LL, unlike in the parallel group.
		if(AAction[CurrentAction].Update())
			return true;

		CurrentAction++;

		if(CurrentAction >= NbAction)
        {
            if (m_IsLooping)
            {
                StartAction();
                return true;
            }
            // Clearing the list means a finished, non-looping series must be refilled before it
            // can run again.
            RemoveAllAction();
            return false;
		}
            AAction[CurrentAction].StartAction();
            // Recursing ticks the freshly started child at once, carrying on until a child is
            // still running or the list ends.
            return Update_LL();
	}

	public override bool FixedUpdate_LL()
	{
		if(m_Aborted)
			return false;
		
		if(CurrentAction == -1)
			return false;
		
		if(AAction[CurrentAction].FixedUpdate())
			return true;

		CurrentAction++;

		// This path has no looping branch, so a looping series still clears and ends here.
		if(CurrentAction >= NbAction)
        {
			RemoveAllAction();
			
			return false;
		}
        AAction[CurrentAction].StartAction();

		return FixedUpdate_LL();
	}

	
	///TMP function for filter action
	public int GetNbAction()
	{
		return AAction.Count;
	}
	
	public int GetCurrentAction()
	{
		return CurrentAction;
	}

	public void GetActionOfType(System.Type _t,ref List<ActionBase> _LAction)
    {
		for (int a=0; a<AAction.Count; a++)
        {
			if(AAction[a].GetType() == _t)
				_LAction.Add(AAction[a]);
			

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
	
    public override void Abort()
    {
        // Setting the flag first makes the closing Update_LL return false at once instead of
        // ticking a child.
        m_Aborted = true;
        for (int a = 0; a < AAction.Count; a++)
        {
            AAction[a].Abort();
        }
        base.Abort();
		Update_LL(); // On doit avoir cette merde pour flusher le code, meme dans le destroy
    }
}
