/*
 * Spawns the numbered block for value i at v, stamps creation times, and queues an Act_EatBlock
 * with j, so the new block and the last block returned through actpn are handled together. The new
 * block takes its power of ten from that returned block, or 0 when there is none.
 */
using UnityEngine;
using System.Collections.Generic;

//------------------------------------------------------------------
public class Act_CreateAndPoop : ActionSerie
{
	int             i;
	int             j;
	Vector3			v;
	Act_PoopN       actpn;

	public Act_CreateAndPoop(int _i, int _j, Vector3 _v, Act_PoopN _actpn)
	{
		i			= _i;
		j			= _j;
		v			= _v;
		actpn       = _actpn;
	}

	public override void StartAction()
	{
		base.StartAction();
		BT_Generic_Item ItemToEat = null;
		BT_Generic_Item NewItem = null;
		if (actpn != null)
		{
			ItemToEat = actpn.actc.LastReturn;
		}
		// ItemToEat goes through Unity's implicit object test, so a missing or destroyed block
		// gives a power of 0.
		BT_Generic_Item HeadItem = Act_CreateNumb.Action(i,v,ItemToEat ? ItemToEat.m_TenPow : 0);
		List<BT_Generic_Item> Liste = null;
		Liste = HeadItem.GetItmList();
		Liste.Add(HeadItem);
		for(int a=0;a<Liste.Count;a++)
		{
			Liste[a].m_CreationTime=Time.time ;
		}
		
		if(ItemToEat)
		{
			Liste = ItemToEat.GetItmList();
			Liste.Add(ItemToEat);
			for(int a=0;a<Liste.Count;a++)
			{
				Liste[a].m_CreationTime=Time.time ;
			}
		}
		NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add
			(
				new Act_EatBlock(j,HeadItem,ItemToEat,NewItem,false,0)
			);
	}
	
	//------------------------------------------------------------------
	
	//------------------------------------------------------------------
	public override bool FixedUpdate_LL()
	{
		return false;
	}
	//------------------------------------------------------------------
}
