/*
 * Builds a chain of numbered ball objects from an integer, one ball per decimal digit, and joins
 * neighbours through follow references and link objects. The constructor only registers Action on
 * StartActionEvent, so the balls appear when the action starts. Action and LinkBall can also be
 * called directly. create loads a single numbered block prefab for a power of ten.
 */
using UnityEngine;
using System.Collections.Generic;

//******************************************************************
//XXXXXXXX Act_CreateBallList    Definition XXX
//******************************************************************
public class Act_CreateBallList : ActionDelegate
{
	//------------------------------------------------------------------
	// Cree une collection de boules numerotees, soudees entre
	// elles.
	//------------------------------------------------------------------
	public Act_CreateBallList(int _Ninja, Vector3 p, bool fold = false)
	{
		StartActionEvent +=
			delegate()
			{
				Action(_Ninja, p, fold);
			};
	}
	//------------------------------------------------------------------
	
	//------------------------------------------------------------------
	//Les parametres actuel sont pourris !!!!
	//------------------------------------------------------------------
	public static BT_Generic_Item Action(int i, Vector3 pos, bool fold = false)
	{
		// Digits are stored units first and only four are kept: 305 gives [5,0,3,0], and 12345
		// keeps only 2345.
		List<int> nbs = new List<int>();
	
		nbs.Add((int)(i / 1f) % 10);
		nbs.Add((int)(i / 10f) % 10);
		nbs.Add((int)(i / 100f) % 10);
		nbs.Add((int)(i / 1000f) % 10);
		
		GameObject last = null;
		GameObject ball = null;
	
		int Numbr = nbs.Count;
		// Trailing high-order zeros are trimmed, so no leading zero balls are made. For [5,0,3,0]
		// Numbr becomes 3. For 0 it becomes 0, no ball is built and Action returns null.
		for (int a = nbs.Count - 1;a >= 0; a--)
		{
			int val = nbs[a];
			if(val!=0)
				break;
			Numbr--;
		}
		for(int a=0;a<Numbr;a++)
		{
			int val = nbs[a];
			// The prefab folder is the digit's place value, so a=2 with digit 3 loads
			// Prefab/Ball/100/Ball_3. A missing prefab is skipped and leaves last unchanged.
			string t = Mathf.Pow(10, a).ToString();
			GameObject go = Resources.Load<GameObject>("Prefab/Ball/"+t+"/Ball_" + val);
			if(go)
			{
				// Each higher digit sits one unit further left, unless fold stacks every ball at
				// pos.
				float uPossiago=(-a*1.0f);
				if(fold)
				{
					uPossiago=0;
				}
				ball = (GameObject)GameObject.Instantiate(go, pos+new Vector3(uPossiago,0,0), Quaternion.identity);
                ball.transform.parent= GameObject.Find("World").transform;
				if(last==null)
				{
					// On cree une attache pour suivre la boule au dela des limites fixe du tableau,
					// et permettre a la boule et a toutes se qui suis de se mouvoir dans le tableau 
					// infiniment.
					ball.GetComponentInChildren<BT_Ball_Item>().CreateTie();
				}
				
				// Each new, higher-digit ball is followed by the previous ball and is joined to it
				// by a link object.
				if(last!=null && ball!=null)
				{
					BT_Ball_Item bl       = ball.GetComponentInChildren<BT_Ball_Item>();
					BT_Ball_Item blLast   = last.GetComponentInChildren<BT_Ball_Item>();
                    blLast.m_Follow = bl;
                    bl.m_FollowedBy = blLast;
					LinkBall(bl,blLast);
				}
				last = ball;
			}
		}
		
		// The last ball created, which holds the highest digit, becomes the head and is the item
		// returned.
		if (last != null)
		{
			last.GetComponentInChildren<BT_Ball_Item>().CreateHead();
		}

		BT_Ball_Item bout = last != null ? last.GetComponentInChildren<BT_Ball_Item>() : null;
		if(fold && bout != null)
		{
			bout.Fold();
		}
		return bout;
	}

	public static void LinkBall(BT_Ball_Item b1,BT_Ball_Item b2)
	{
		// One link prefab instance takes b1 as its next-side ball and b2 as its previous-side
		// ball.
		GameObject go=(GameObject)Resources.Load("Prefab/Ball/Ball_Link");
		GameObject o=GameObject.Instantiate<GameObject>(go);
		o.GetComponent<Ball_Link_Script>().m_Ball1 = b1;
		o.GetComponent<Ball_Link_Script>().m_Ball2 = b2;
		b1.m_Link_Next = o.GetComponent<Ball_Link_Script>();
		b2.m_Link_Previous = o.GetComponent<Ball_Link_Script>();
	}
	//------------------------------------------------------------------
	
	//------------------------------------------------------------------
	public static BT_TetriBlock_Item create(int _Ninja, Vector3 p, int glow)
	{
		// Values above 10 only play a sound and return null. Otherwise glow selects the 10^glow
		// prefab folder and is stored as m_TenPow.
		if (_Ninja > 10)
		{
			SoundMgr.PlaySoundOnCam("Sound/explosionSourde",0.4f,false);
		}
		else
		{
			string t = Mathf.Pow(10, glow).ToString();
			string s = "Prefab/Block/"+t+"/Block" + _Ninja;
			GameObject go = Resources.Load<GameObject>(s);
			
			GameObject ret = (GameObject)GameObject.Instantiate(go, p,Quaternion.identity);
			GameObject world = GameObject.Find("World");
			ret.transform.parent = world.transform;
			
			ret.GetComponentInChildren<BT_TetriBlock_Item>().m_TenPow = glow;	
			return(ret.GetComponentInChildren<BT_TetriBlock_Item>());
		}
		return null;
	}
	//------------------------------------------------------------------
}
//******************************************************************
//XXXXXXXX Act_CreateBallList    Definition  XXX
//******************************************************************
