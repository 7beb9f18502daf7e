/*
 * Keeps the list of running actions: Add attaches an action and starts it, Update and FixedUpdate
 * tick every action and drop those that report done, and OnGUI draws them in list order. Removals,
 * whether from a finished tick or from Remove called during an action's Abort, are queued and
 * applied only after the tick loop, so the list is not changed while it is walked. The class also
 * offers lookups by type and ways to end every action at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActionMgr
{
	// C'est la liste qui permet de gérer les actions en cours
	private List<ActionBase> m_LAction;
    private List<ActionBase> m_LActionToRemove = new List<ActionBase>();

    public ActionMgr()
    {
        m_LAction = new List<ActionBase>();
        m_LActionToRemove = new List<ActionBase>();
    }

	public void Start()
    {
		if(m_LAction != null) Clear();
		m_LAction = new List<ActionBase>();
	}

    public int GetNbAction()
    {
        return m_LAction.Count;
    }

    public void Add(ActionBase _Action)
    {
		// Sets the root so the action's Abort can queue its own removal; the action starts
		// immediately.
		_Action.m_Root = this;
		m_LAction.Add(_Action);
		_Action.StartAction();
	}

    public void PutOnTop(ActionBase _action)
    {
        // Moving an action to the end makes it tick and draw after the others; actions not in the
        // list are ignored.
        if (m_LAction.Contains(_action))
        {
            m_LAction.Remove(_action);
            m_LAction.Add(_action);
        }
    }

    public void Remove(ActionBase _Action)
    {
        m_LActionToRemove.Add(_Action);
		_Action = null;
	}


	public void Update()
	{
		if(m_LAction == null) Start();
        
		//On update toutes les actions, si terminé, on les enlève
		for(int i = 0; i < m_LAction.Count; i++)
		{
			if(!m_LAction[i].Update())
			{
                m_LActionToRemove.Add(m_LAction[i]);
			}
		}
		
		// Elles sont enlevées de la liste
		for(int i = 0; i < m_LActionToRemove.Count; i++)
		{
			// An action queued twice is removed once; the second Remove finds nothing.
			m_LAction.Remove(m_LActionToRemove[i]);
		}
        m_LActionToRemove.Clear();
    }

    public void FixedUpdate()
    {
        if (m_LAction == null) Start();

        //On update toutes les actions, si terminé, on les enlève
        for (int i = 0; i < m_LAction.Count; i++)
        {
            if (!m_LAction[i].FixedUpdate())
            {
                m_LActionToRemove.Add(m_LAction[i]);
            }
        }

        // Elles sont enlevées de la liste
        for (int i = 0; i < m_LActionToRemove.Count; i++)
        {
            m_LAction.Remove(m_LActionToRemove[i]);
        }
        m_LActionToRemove.Clear();
    }

    public void OnGUI()
	{
		if(m_LAction != null)
		{
			for(int i = 0; i < m_LAction.Count; i++)
				m_LAction[i].OnGUI();
		}
	}

	/// <summary>
	/// Unlike Clear, this drops the actions without calling their EndAction; neither method touches
	/// the removal queue.
	/// </summary>
	public void RemoveAll()
	{
		if(m_LAction == null)
        {
            return;
        }
        m_LAction.Clear();
        m_LAction = new List<ActionBase>();
	}

    public void Clear()
    {
        if (m_LAction == null)
        {
            return;
        }

        for (int i = 0; i < m_LAction.Count; i++)
        {
            m_LAction[i].EndAction();
            m_LAction[i] = null;
        }
        m_LAction.Clear();
        m_LAction = new List<ActionBase>();
    }
    
	public List<T> GetLActFromType<T>()
    {
		List<T> t_LActT = new List<T>();
		for(int i = 0; i < m_LAction.Count; i++)
        {
			// Matches subclasses and interfaces too, whereas GetActionsOfType needs the exact
			// runtime type.
			if(m_LAction[i] is T)
			{
				t_LActT.Add(Encode<T>(m_LAction[i]));
			}
		}
		return t_LActT;
	}

	private T Encode<T>(object _obj)
	{
		if(_obj is T) return (T) _obj;
		throw new Exception("Obj is not : " + typeof(T).ToString());
	}

    public List<ActionBase> GetActionsOfType(Type _t)
    {
        List<ActionBase> t_LActT = new List<ActionBase>();
        for(int i = 0; i < m_LAction.Count; i++)
        {
            if(m_LAction[i].GetType() == _t)
            {
                t_LActT.Add(m_LAction[i]);
            }
        }
        return t_LActT;
    }

    public List<ActionBase> GetActionsOfTypeRecursive(Type _t)
    {
        List<ActionBase> t_LActT = new List<ActionBase>();
        for(int i = 0; i < m_LAction.Count; i++)
        {
            if(m_LAction[i].GetType() == _t)
            {
                t_LActT.Add(m_LAction[i]);
            }
            
            // Series and parallel groups add their own matching children into the same list.
            if(m_LAction[i] is ActionSerie)
            {
				(m_LAction[i] as ActionSerie).GetActionOfType(_t, ref t_LActT);
			}
			else if( m_LAction[i] is ActionParallel)
            {
				(m_LAction[i] as ActionParallel).GetActionOfType(_t, ref t_LActT);
			}
        }
        return t_LActT;
    }

    public void ToTheEnd()
    {
        // i-- then i++ leaves i at 0, so each pass aborts and removes the first action until the
        // list is empty; three actions take three passes.
        for(int i = 0; i < m_LAction.Count; i--, i++)
        {
            ActionBase t_Act = m_LAction[i];
            m_LAction[i].Abort();
            m_LAction.Remove(t_Act);
        }
    }
}
