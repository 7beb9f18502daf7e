/*
 * Lets a touched item be eaten by another item it overlaps. Start subscribes to the touched item's
 * trigger events. Enter adds candidates; stay makes a candidate accepted by NumTools.CanEat the
 * eater and opens its mouth, closing the previous eater's; exit drops it. End queues the
 * NumTools.Eat action on RuleMgr if an eater remains, then Abort unsubscribes and resets the
 * state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RuleEat : RuleBase
{

	BT_Generic_Item m_Eater = null;
	BT_Generic_Item m_ToEat = null;
	float m_DistanceToFinger = -1;
	List<BT_Generic_Item> m_LNumToEat = new List<BT_Generic_Item>();

	public override bool Start(MultiTouchMgr2 _touchMgr)
	{
	    if(_touchMgr.CurrentTouchable != null && _touchMgr.CurrentTouchable is BT_Generic_Item)
		{
			m_ToEat = _touchMgr.CurrentTouchable as BT_Generic_Item;
			m_ToEat.m_OnTriggerEnter += TriggerEnter;
			m_ToEat.m_OnTriggerStay += ComputeEater;
			m_ToEat.m_OnTriggerExtit += ExitEater;
            // Returning true keeps the rule current, and Update keeps it so until Abort clears
            // m_ToEat.
            return true;
		}
        return false;
    }

	public override bool Update(MultiTouchMgr2 _touchMgr)
	{
		return m_ToEat != null;
	}

	public override bool End(MultiTouchMgr2 _touchMgr)
	{
		if(m_Eater != null && m_ToEat != null)
			m_RuleMgr.AddAction(NumTools.Eat(m_Eater, m_ToEat));

		Abort();
		return false;
	}

	public override void Abort()
	{
		if(m_ToEat != null)
		{
			m_ToEat.m_OnTriggerEnter -= TriggerEnter;
			m_ToEat.m_OnTriggerStay -= ComputeEater;
			m_ToEat.m_OnTriggerExtit -= ExitEater;
			m_ToEat = null;
		}
		m_DistanceToFinger = -1;
		ExitEater(m_Eater);
		m_Eater = null;
		m_LNumToEat.Clear();
	}

	void TriggerEnter(BT_Generic_Item _itm)
	{
		// The eaten item itself and duplicates are never added.
		if(_itm != null && m_ToEat != _itm && !m_LNumToEat.Contains(_itm))
		{
			m_LNumToEat.Add(_itm);
		}
	}

	void ExitEater(BT_Generic_Item _itm)
	{
		if(m_Eater != null)
		{
			if(_itm == m_Eater)
			{
				m_Eater = null;
				NumTools.OpenMouth(m_Eater, false);
			}
		}
		m_LNumToEat.Remove(_itm);
		NumTools.OpenMouth(_itm, false);
	}

	void ComputeEater(BT_Generic_Item _itm)
	{
		if(NumTools.CanEat(m_ToEat, _itm) && m_LNumToEat.Contains(_itm))
		{
			if(m_Eater != null && m_Eater != _itm)
			{
				NumTools.OpenMouth(m_Eater, false);
			}
			m_Eater = _itm;
			NumTools.OpenMouth(m_Eater, true);
		}
	}
}
