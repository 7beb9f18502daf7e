/*
 * Picks which of an object's rules drives a touch. TouchDown initializes every rule's touch, then
 * makes the last rule in the list current and starts it. While the touch is held, each
 * ManualUpdate lets the first rule, in list order, that wants to be current replace the current
 * one; the old rule is ended and the new one started before it is updated. TouchUp passes the
 * release to the current rule and logs its type name.
 */
using UnityEngine;

using System.Collections.Generic;


public class RlMgr : MonoBehaviour
{

	public RlBase	m_Current;
	public bool		isHold;
	
	public List<RlBase> m_LRlBase = new List<RlBase>();

	public List<string> m_LRuleStack = new List<string>();

	/// <summary>
	/// Shared by all managers; ManualUpdate refreshes it at most once per distinct Time.time.
	/// </summary>
	public static BT_Generic_Item[] m_WorldContent = new BT_Generic_Item[0];
	public static float m_LastTime_WorldContent = -1.0f;

	public void Add(RlBase rl, int _index = -1)
	{
		rl.m_Transform = this.transform;
		rl.Init();

		if(_index < 0)
		{
			m_LRlBase.Add(rl);
		}
		else
		{
			m_LRlBase.Insert(_index,rl);
		}
	}
	
	public T GetRule<T>() where T : RlBase
	{
		for(int i=0;i<m_LRlBase.Count;i++)
		{
			// Exact type match, so a rule whose class only derives from T is not returned.
			if(m_LRlBase[i].GetType() == typeof(T))
			{
				return (T)m_LRlBase[i];
			}
		}
		
		return null;
	}
	
	public void ManualStart()
	{
	}
	
	public void ManualUpdate()
	{
		if(Time.time != m_LastTime_WorldContent)
		{
			GameObject wo = GameObject.Find("World");
			m_WorldContent = wo.GetComponentsInChildren<BT_Generic_Item>();
			m_LastTime_WorldContent = Time.time;
		}

		if(m_Current != null && isHold)
		{
			//Search a belonging rule
			for(int i=0;i<m_LRlBase.Count;i++)
			{
				// List order is priority: the earliest rule that accepts wins.
				if(m_LRlBase[i].WantToBeCurrent())
				{
					if(m_Current != m_LRlBase[i])
					{
						m_Current.ManualEnd();
						m_LRlBase[i].ManualStart();
					}
					
					if(m_LRlBase[i].m_IsTouchInited == false)
					{
						m_LRlBase[i].m_IsTouchInited = true;
						m_LRlBase[i].InitTouch();
					}
					
					m_Current = m_LRlBase[i];
					break;
				}
			}
			
			if(m_Current != null)
			{
				m_Current.ManualUpdate();
			}
		}	
		
	}
	
	public void TouchDown()
	{
		isHold = true;
		
		for(int i=0 ; i<m_LRlBase.Count ; i++)
		{
			if(m_LRlBase[i] != null)
			{
				m_LRlBase[i].InitTouch();
				m_LRlBase[i].m_IsTouchInited = true;
			}
		}
		
		//Set Current to the last BT validated
		if(m_LRlBase.Count != 0)
		{
			m_Current = m_LRlBase[m_LRlBase.Count - 1];
		}

		if(m_Current != null)
		{
			m_Current.ManualStart();
			m_Current.PlaySound();
		}

	}

	public void TouchUp()
	{
		isHold = false;

		if(m_Current!=null)
		{
			m_Current.TouchUp();

			m_LRuleStack.Add(m_Current.GetType().ToString());
		}
		
		
		for(int i=0;i<m_LRlBase.Count;i++)
		{
			if(m_LRlBase[i] != null)
			{
				m_LRlBase[i].m_IsTouchInited = false;
			}
		}
	}
	
	//Rule
	public void RemoveRule<T>()
	{
		// Unlike GetRule this also matches subclasses, so RemoveRule<RlDragNDrop>() also removes
		// RlEat, which derives from it.
		m_LRlBase.RemoveAll(x => x is T);
	}
	
	
	
	
	
	
	
}
