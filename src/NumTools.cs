/*
 * Static helpers for number blocks; the private constructor keeps the class from being
 * instantiated.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumTools
{
	private NumTools()
	{
	}

	public static ActionBase Eat(BT_Generic_Item _item1, BT_Generic_Item _item2)
	{
		// The eat action is created before _item2's chain is destroyed, so its m_Value is read
		// first; the action is returned for the caller to queue.
		ActionBase a = new Act_EatBlock (_item2.m_Value, _item1, null, null, true);
		_item2.DestroyAllChain ();
		return a;
	}

	public static BT_Generic_Item Add(BT_Generic_Item _item1, BT_Generic_Item _item2)
	{
		
		return null;
	}

	public static List<BT_Generic_Item> Slice(BT_Generic_Item _item)
	{
		
		return null;
	}

	public static bool CanEat (BT_Generic_Item _bt1, BT_Generic_Item _bt2)
	{
		
		return true;
	}

	public static void OpenMouth(BT_Generic_Item _itm, bool _OpenMouth)
	{
		// A null item is ignored.
		if (_itm != null)
		{
			SWF_Animation sWF_Animation = _itm.GetComponentInChildren<SWF_Animation> ();
			sWF_Animation.isOpeningMouth = _OpenMouth;	
		}
	}
}
