using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// the manager of all rules of the game.
/// </summary>
public class RuleMgr
{
	ActionMgr m_ActMgr = null;
	MultiTouchMgr2 m_TouchMgr = null;
	/// <summary>
	/// Rule mapped to its active flag; there is at most one rule per type name.
	/// </summary>
	Dictionary<RuleBase, bool> m_DRules = new Dictionary<RuleBase, bool>();
	/// <summary>
	/// Rules that accepted the current touch; filled on ClickDown and trimmed as they give up.
	/// </summary>
	List<RuleBase> m_LCurrentRules = new List<RuleBase>();

	public RuleMgr(MultiTouchMgr2 _touchMgr)
	{
		m_ActMgr = new ActionMgr();
		m_ActMgr.Start();
		m_TouchMgr = _touchMgr;
	}

	public List<RuleBase> LCurrentRules { get { return m_LCurrentRules; } }

	/// <summary>
	/// add a new rule to the rules list
	/// </summary>
	public void RegisterRule(RuleBase _rule, bool _IsActive = true)
	{
		// A second rule of a type already registered is ignored, so its manager is never set.
		if(!ContainRule(_rule.GetType().ToString()))
		{
			m_DRules.Add(_rule, _IsActive);
    		_rule.SetRuleMgr(this);	
		}
	}

	/// <summary>
	/// Activa or Deactiva a rule.
	/// </summary>
	public void ActiveRules(string _rule, bool _value)
	{
		// Only the first rule whose type name matches is changed; names with no match do nothing.
		foreach(RuleBase r in m_DRules.Keys)
		{
			if(r.GetType().ToString() == _rule)
			{
				m_DRules[r] = _value;
				break;
			}
		}
	}

	/// <summary>
	/// Activa or Deactiva a rule.
	/// </summary>
	public void ActiveRules<T>(bool _value)
	{
		ActiveRules(typeof(T).ToString(), _value);
	}

	/// <summary>
	/// Check if a rule is in the rules list
	/// </summary>
	public bool ContainRule<T>()
	{
		return ContainRule(typeof(T).ToString());
	}

	/// <summary>
	/// Check if a rule is in the rules list
	/// </summary>
	public bool ContainRule(string _rule)
	{
		foreach(RuleBase r in m_DRules.Keys)
		{
			if(r.GetType().ToString() == _rule)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// This function is the proxy between the TouchMgr and the Rules. It starts the Update for the action manager.
	/// </summary>
	public void Update()
	{
		// ClickDown starts rules, Stationnary and Drag update them, ClickUp ends them.
		switch(m_TouchMgr.CurrentState)
		{
		case MultiTouchMgr2.TouchState.ClickDown:
			StartRules();
			break;
		case MultiTouchMgr2.TouchState.Stationnary:
			UpdateRules();
			break;
		case MultiTouchMgr2.TouchState.Drag:
			UpdateRules();
			break;
		case MultiTouchMgr2.TouchState.ClickUp:
			EndRules();
			break;
		case MultiTouchMgr2.TouchState.None:
			break;
		}
		// The action manager runs every frame, with or without a touch.
		m_ActMgr.Update();
	}

	/// <summary>
	/// This function starts the FixedUpdate for the actionmanager
	/// </summary>
	public void FixedUpdate()
	{
		m_ActMgr.FixedUpdate();
	}

	/// <summary>
	/// Call the Start function in all rules.
	/// </summary>
	void StartRules()
	{
		// Each touch down rebuilds the current list from scratch, so rules from a touch that never
		// got ClickUp are dropped without Abort.
		m_LCurrentRules.Clear();
		foreach(RuleBase r in m_DRules.Keys)
		{
			if(m_DRules[r])
			if(r.Start(m_TouchMgr))
			{
				m_LCurrentRules.Add(r);
			}
		}
	}
	/// <summary>
	/// Call the Update function in all current rules.
	/// </summary>
	void UpdateRules()
	{
		for(int i=0; i<m_LCurrentRules.Count; i++)
		{
			if(!m_LCurrentRules[i].Update(m_TouchMgr))
			{
				m_LCurrentRules.RemoveAt(i);
				// Steps back so the rule moved into the freed index is not skipped.
				i--;
			}
		}
	}
	/// <summary>
	/// Call the End function in all current rules.
	/// </summary>
	void EndRules()
	{
		// The list is not cleared here; it stays until the next ClickDown.
		for(int i=0; i<m_LCurrentRules.Count;i++)
		{
			m_LCurrentRules[i].End(m_TouchMgr);
		}
	}

	public override string ToString()
	{
		string retour = "RuleMgr : \n";

		foreach(RuleBase rb in m_DRules.Keys)
		{
			// No separator is added between rules, so all entries run on one line.
			retour += rb.GetType().ToString() + " is Active : " + m_DRules[rb].ToString();
		}

		return retour;
	}

	/// <summary>
	/// Adds a action to the action manager.
	/// </summary>
	public void AddAction(ActionBase _act)
	{
		m_ActMgr.Add(_act);
	}
}
