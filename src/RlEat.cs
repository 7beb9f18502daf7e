using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Drag rule that lets the held number creature eat another item of the same ten power; a meal sums
/// the two values, voices the addition, records it and pushes an undoable action.
/// </summary>
public class RlEat : RlDragNDrop
{
	//Generic
	public BT_Generic_Item m_Selected;
	public float		   m_SelectedDistance;
	AudioSource				m_EatSound;

	public bool				EatingAnimationLaunched;

	public static float LastTimeEat = 0f;

	/// <summary>
	/// Picks as target the item whose hit rect overlaps the eater's mouth rect and whose centre is
	/// nearest the pointer, then decides whether eating it is allowed right now.
	/// </summary>
	public override bool WantToBeCurrent()
	{
		BT_Generic_Item[] lBT = RlMgr.m_WorldContent;
		
		// Start far above any possible distance so the first overlapping item always becomes the
		// target.
		m_SelectedDistance = 100000000.0f; //100/second to the moon maybe
		
		BT_Generic_Item _CurrentBT = null;
		BT_Generic_Item _MyGeneric = m_Transform.GetComponent<BT_Generic_Item>();
		BT_Ball_Item  _BT_Ball_Item = m_Transform.GetComponent<BT_Ball_Item>();
		BT_TetriBlock_Item _BT_TetriBlock_Item = m_Transform.GetComponent<BT_TetriBlock_Item>();
		
		Vector3 v1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		//We define an area thanks to touchpos
		//We say "What is intersecting this area"
		//We keep the biggest.

		bool isDynamic = true;

		for(int i=0;i<lBT.Length;i++)
		{
			BT_Generic_Item currItm = lBT[i];
			
			if(currItm != null && currItm != _MyGeneric)
			{
				Vector2 tmp = Vector2.zero;
				float tmpF = 0.0f;
				float tmpF2 = 1.0f;
				
				Rect r1 = new Rect();
				
				//Case 1 : TetriBlock is targeted
				{
					// A tetri block's hit rect is aligned to its top edge and extends down by its
					// full value, so taller stacks present a taller target.
					if(currItm is BT_TetriBlock_Item)
					{
						tmp = currItm.transform.position;
						tmpF = currItm.GetFullValue();
						float yScale = currItm.transform.localScale.y;
						tmpF2 = yScale/2.0f;
						
						r1 = new Rect(tmp.x - 0.5f,
						              tmp.y + tmpF2 - tmpF,
									  0.9f,
						              tmpF);
					}

					//Let's test if the currTetri is of the same chain than _TetriBlock
					//If so, we just accept the curBlock only if it's not linked to _TetriBlock
					if(_BT_TetriBlock_Item && _BT_TetriBlock_Item.GetItmList().Contains(currItm))
					{
						continue;
					}

					// Reset on every item so a ball excluded earlier does not leave later items
					// excluded.
					isDynamic = true;
					if(_BT_Ball_Item && _BT_Ball_Item.GetItmList().Contains(currItm))
						isDynamic = false;


					//Case 2 : Ball is targeted
					if(isDynamic && currItm is BT_Ball_Item)
					{
						tmp = currItm.transform.position;
						tmpF = 3.0f;
						tmpF2 = tmpF/2.0f;

						r1 = new Rect(tmp.x - tmpF2,
						              tmp.y - tmpF2,
									  tmpF,
						              tmpF);
					}			
				}
				
				//First we compute the position of the mouth.
				Vector3 posMouth = Vector3.zero;
				
				if(_BT_TetriBlock_Item)
				{
					posMouth = _BT_TetriBlock_Item.ComputeCenterPosition();
				}
				else
				{
					posMouth = m_Transform.position;
				}
				
				// The mouth rect is one unit wide and as tall as the eater's full value, shrunk by
				// 0.2 in height; for a value of 3 it spans 2.8 units.
				tmpF = _MyGeneric.GetFullValue();
				tmpF2 = tmpF/2.0f;
				
				Vector2 mouthOffsetSize = new Vector2(0.0f,-0.2f);
				
				Rect rX = new Rect(posMouth.x - 0.5f, 
				                   posMouth.y+tmpF2-tmpF-mouthOffsetSize.y/2.0f,
				                   1.0f,
				                   tmpF+mouthOffsetSize.y);
				
				//Special case : eating at 45° ... I know BAF !
				// rX rotated is (+/-)rX rotated, in this case, perform swap
				//This is necessary because BlockTetri tested is an aabbB and so sensitive to rotation
				Rect rXrotated = rX;
				// Normalises the z angle into 180 to 540 so one comparison tells the near upright
				// range (315 and up) from every other tilt.
				float angle = m_Transform.rotation.eulerAngles.z;
				if(angle < 180.0f)
					angle += 360.0f;
				// Outside the near upright range the mouth rect's width and height are swapped
				// about the same centre, because the tested block rect is axis aligned and does
				// not rotate.
				if(angle < 315f)
				{
					rXrotated.height = rX.width;
					rXrotated.width = rX.height;
					rXrotated.center = rX.center;
					
					rX = rXrotated;
				}
				
				
				Debug.DrawLine(new Vector3(r1.min.x,r1.min.y,0f),new Vector3(r1.max.x,r1.min.y,0f));
				Debug.DrawLine(new Vector3(rX.min.x,rX.min.y,0f),new Vector3(rX.max.x,rX.max.y,0f));
				Debug.DrawLine(new Vector3(rXrotated.min.x,rXrotated.min.y,0f),new Vector3(rXrotated.max.x,rXrotated.max.y,0f));
				
				//Distance
				float dist = Vector2.Distance(r1.center, (Vector2)v1);
				
				if(dist < m_SelectedDistance)
				{
					// Only the overlapping candidate closest to the pointer survives, since
					// m_SelectedDistance shrinks with every accepted item.
					if(r1.Overlaps(rXrotated))
					{
						BT_Generic_Item x = null;
						if(currItm is BT_TetriBlock_Item)
						{
							BT_TetriBlock_Item z = currItm as BT_TetriBlock_Item;
							x = z;
							
							// A targeted block is replaced by the last item of its upward chain,
							// so the meal is aimed at the end of that chain.
							List<BT_Generic_Item> lItmp = z.GetItmRecursivlyUP();
							if(lItmp.Count > 0)
							{
								x = lItmp[lItmp.Count-1];
							}
							
							currItm = x;
						}
						
						_CurrentBT = currItm;
						m_SelectedDistance = dist;
					}
				}
			}
		}
		
		//Set _Current
		
		bool isChangingSelected = false;
		// When the target changes, the end and start hooks run again so the old target closes its
		// mouth and the new one opens it and growls.
		if(m_Selected != null && m_Selected != _CurrentBT)
		{
			isChangingSelected = true;
			ManualEnd();
		}
		
		m_Selected = _CurrentBT;
		
		if(isChangingSelected)
		{
			ManualStart();
		}
		
		//Recognize
		if(m_Selected == null)
			return false;
		
		// Items created less than Act_EatBlock.td1 ago, on either side, cannot be eaten yet, which
		// keeps freshly made sums from being eaten at once.
		if(Time.time-m_Selected.m_CreationTime < Act_EatBlock.td1)
			return false;
		
		BT_TetriBlock_Item _tetri = m_Transform.GetComponent<BT_TetriBlock_Item>();
		if(_tetri &&  Time.time-_tetri.m_CreationTime < Act_EatBlock.td1)
			return false;
		
		// Items already recorded as eaters, and their chains, are refused; m_Selected is passed as
		// a tetri block, so for other types this check runs with null.
		if(!canEat(m_Selected as BT_TetriBlock_Item))
			return false;
		
		bool isValidEat = false;

		if(m_Selected is BT_TetriBlock_Item)
		{
			if(!((BT_TetriBlock_Item)m_Selected).m_AllowOnlyMove)
				isValidEat = true;
		}
		else if(m_Selected is BT_Ball_Item)
		{
			//Check if ball in while eat zone
			float dist = Vector3.Distance(((BT_Ball_Item)m_Selected).transform.position,m_Transform.position);
			
			// A ball is only eaten once it lies within 0.9 units of the eater, not merely when the
			// rects overlap.
			if(dist < 0.9f )
			{
				isValidEat = true;
			}
		}
		else
			isValidEat = true;


		//Eviter que cela trigger tout les coups prove avec qd tu et cree des que deux blocks : truc de fou flash visuel
		if(isValidEat)
		{
			//Avoid too long eat (!! speed in (RlDragNDrop)
			if(Time.time <= LastTimeEat + 0.1f || m_Selected.IsHoldRecurs())
				isValidEat = false;
		}

		return isValidEat;
	}
	
	public override void ManualUpdate()
	{
		base.ManualUpdate();
		
		if(m_Selected != null)
		{
			// Items of different ten powers never open their mouths for each other.
			if(m_Selected.m_TenPow != m_Transform.GetComponent<BT_Generic_Item>().m_TenPow)
				return;

			SWF_Animation lSWFAn = m_Selected.GetComponentInChildren<SWF_Animation>();
			lSWFAn.isOpeningMouth = true;
		}

		// During the one eats one tutorial the target number is shown at double scale until the
		// eating animation has started.
		if(!EatingAnimationLaunched
			&& m_Selected != null
			&& TutoOneEatOne.Instance != null)
		{
			m_Selected.GetComponentInChildren<SWF_Numb>().m_Scale = 2.0f;
		}
	}
	
	/// <summary>
	/// Stops a ball from wandering while targeted and restarts the growl, destroying any previous
	/// growl first so only one plays.
	/// </summary>
	public override void ManualStart()
	{
		base.ManualStart();
		
		if(m_Selected is BT_Ball_Item)
		{
			(m_Selected as BT_Ball_Item).isWandering = false;
		}
		
		//BAF !
		if(m_Selected != null 
			&& m_Selected.m_TenPow != m_Transform.GetComponent<BT_Generic_Item>().m_TenPow)
			return;

		if(m_EatSound != null)
			UnityEngine.Object.Destroy(m_EatSound.gameObject);
		
		m_EatSound = SoundMgr.PlaySoundOnCam("Sound/maleGrowl",0.4f,false);
	}
	
	/// <summary>
	/// Undoes ManualStart: the ball wanders again, the mouth closes, the tutorial scale resets and
	/// the growl stops.
	/// </summary>
	public override void ManualEnd()
	{
		base.ManualEnd();
		
		if(m_Selected is BT_Ball_Item)
		{
			(m_Selected as BT_Ball_Item).isWandering = true;
		}
		
		if(m_Selected)
		{
			if(m_Selected.m_TenPow != m_Transform.GetComponent<BT_Generic_Item>().m_TenPow)
				return;

			m_Selected.GetComponentInChildren<SWF_Animation>().isOpeningMouth = false;

			if(TutoOneEatOne.Instance != null)
			{
				m_Selected.GetComponentInChildren<SWF_Numb>().m_Scale = 1.0f;
			}
		}
		if(m_EatSound != null)
			UnityEngine.Object.Destroy(m_EatSound.gameObject);
	}
	
	/// <summary>
	/// Walks both ball follower chains side by side and returns false if any pair at the same depth
	/// has both values non zero; it stops at the end of the shorter chain.
	/// </summary>
	public bool isJustAssignation(BT_Ball_Item b1, BT_Ball_Item b2)
	{
		bool b = true;
		for(BT_Ball_Item m1 = b1.m_FollowedBy, m2 = b2.m_FollowedBy ; m1 != null && m2 != null ; m1 = m1.m_FollowedBy, m2 = m2.m_FollowedBy)
		{
			if(m1.m_Value == 0 || m2.m_Value == 0)
			{
				
			}
			else
			{
				b = false;
			}
		}
		return b;
	}
	
	
	
	
	/// <summary>
	/// True for points above this item and within 0.98 horizontally of its centre.
	/// </summary>
	public bool TestPos(Vector3 v)
	{
		Vector3 pos = m_Transform.position;
		if(v.x < pos.x + 0.98f && v.x > pos.x - 0.98f && v.y > pos.y)
			return true;
		return false;
	}
	
	/// <summary>
	/// Knocks upward every tetri block resting above the eater, except the target and its chain;
	/// the push grows as value^0.537, so a value of 4 gives about 250 * 2.1, near 526.
	/// </summary>
	public void ExploseNoomPuttedOnMyHead()
	{
		List<Touchable> lFilterX = MultiTouchMgr2.Instance.m_LTouchable.FindAll(x => x is BT_TetriBlock_Item);
		lFilterX = lFilterX.FindAll(x => TestPos(x.transform.position));
		
		BT_TetriBlock_Item _eatBlockI = m_Selected.GetComponent<BT_TetriBlock_Item>();

		for(int i=0;i<lFilterX.Count;i++)
		{
			BT_TetriBlock_Item curTetri = lFilterX[i] as BT_TetriBlock_Item;
			
			//Test if Loop
			if(_eatBlockI != null && (_eatBlockI.ChainContains(curTetri) || _eatBlockI == curTetri))
			{
				continue;
			}

			// The small lift separates the block from whatever it rests on before physics takes
			// over.
			curTetri.GetComponent<Rigidbody>().position += new Vector3(0,0.01f,0);
			curTetri.GetComponent<Rigidbody>().isKinematic = false;

			int val = m_Transform.GetComponent<BT_Generic_Item>().GetFullValue();

			float force = 250.0f * Mathf.Pow(val,0.537f);
			
			curTetri.GetComponent<Rigidbody>().AddForce(0, force, 0);
		}
	}

	//EAT
	public override void TouchUp()
	{
		if(TutoOneEatOne.Instance != null && TutoOneEatOne.Instance.m_BloclOne == m_Selected)
		{
			SoundMgr.PlaySoundOnCam("Sound/bzoing2",0.4f,false);
		}

		ExploseNoomPuttedOnMyHead();

		LastTimeEat = Time.time;

		//Sound
		if(m_EatSound != null)
			UnityEngine.Object.Destroy(m_EatSound.gameObject);
		
		int sum=0;
		
		//We switch to physical mode
		m_Transform.GetComponent<BT_Generic_Item>().SetPhysic(true);
		
		List<BT_Generic_Item> lItm = m_Transform.GetComponent<BT_Generic_Item>().GetItmList();
		foreach(BT_Generic_Item itm in lItm)
		{
			itm.SetPhysic(true);
		}

		//We make monster resquenching mouth
		if(m_Selected && m_Selected.GetComponentInChildren<SWF_Animation>() != null)
			m_Selected.GetComponentInChildren<SWF_Animation>().isOpeningMouth = false;
		
		//BAF
		if(m_Selected is BT_Ball_Item)
		{
			(m_Selected as BT_Ball_Item).isWandering = true;
		}
		
		if(m_Selected.m_TenPow != m_Transform.GetComponent<BT_Generic_Item>().m_TenPow)
			return;

		if((m_Selected is BT_TetriBlock_Item) && (m_Selected.m_TenPow != m_Transform.GetComponent<BT_Generic_Item>().m_TenPow))
		{
			
			//On ne mange pas !

			//Feedback Anim
			GameObject prefabFX = Resources.Load("Prefab/FXNoEat") as GameObject;
			GameObject fx = (GameObject)UnityEngine.Object.Instantiate(prefabFX, m_Selected.transform.position+new Vector3(0.0f,0.0f,1.0f), Quaternion.identity);
			fx.GetComponent<FXNoEat>().Init(m_Selected);
			
			//"Eat" feedback
			m_Transform.GetComponent<BT_Generic_Item>().SetPhysic(true);
			
			//Fx
			SoundMgr.PlaySoundOnCam("Sound/beurk",0.4f,false);
			return;
		}

		//TetriBlockEating
		if(m_Selected is BT_TetriBlock_Item)
		{
			BT_Generic_Item eater = m_Transform.GetComponent<BT_Generic_Item>();
			BT_Generic_Item eatie = m_Selected;

			BT_Generic_Item eater_chainTo = null;
			
			BT_Generic_Item eater_chainFrom = null;
			
			if(m_Selected.m_TetriTo)
			{
				eater_chainTo = m_Selected.m_TetriTo;
			}
			
			if(m_Selected.m_TetriFrom)
			{
				eater_chainFrom = m_Selected.m_TetriFrom;
			}


			// GetFullValue is already scaled by the ten power, so the voice and knowledge use real
			// numbers; a 3 at ten power 1 counts as 30.
			int NumberEater = eater.GetFullValue();
			int NumberEatie = m_Selected.GetFullValue();
			
			SayAddition(NumberEater, NumberEatie, m_Selected.StartTime);

			//SAVE ME !
			List<BT_Generic_Item> lNumeral = null;
			lNumeral = eater.GetItmList();
			for(int i=0;i < lNumeral.Count;i++)
			{
				// Refreshing creation times on both chains makes the td1 delay in WantToBeCurrent
				// apply again to every item involved.
				lNumeral[i].m_CreationTime = Time.time;
			}
			lNumeral = m_Selected.GetItmList();
			for(int i=0;i < lNumeral.Count;i++)
			{
				lNumeral[i].m_CreationTime = Time.time;
			}
			
			//We don't destroy it really BUT we remove it from the border list
			eater.DestroyJoint_Down();
			eater.DestroyJoint_Up();
			
			m_Selected.DestroyJoint_Down();
			m_Selected.DestroyJoint_Up();
			
			//Fix a bug on physic attachment --> hold the eater in
			eater.GetComponent<Rigidbody>().isKinematic = true;
			
			//It really destroy list -> Problem for undo 

			eater.Destroy(false);
			
			//eatie.Destroy ; indeed, it was done automatically on the end of ChainDestroyAll
			
			//And that's it, the object eater should be dereferenced.		
			
			//Sum the two
			
			BT_Generic_Item currEatie = m_Selected;

			BT_Generic_Item previousEater = eater_chainTo;

			BT_Generic_Item ancestor = m_Selected.GetAttachedOther();
			//Once We destroyed the eater, the attention comes to eatie
			//This later has a parent, that we want to link to our future sum

			if(eater_chainFrom != null && ancestor != null)
			{
				currEatie = ancestor;
				previousEater = ancestor.m_TetriTo;
			}

			m_Selected = currEatie;

			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IncreaseKnowledge("Eat");
			DeclareKnowledgeAddition(NumberEater, NumberEatie);
			//We don't use GetFullValue, because BT_Generic_Item are not in the correct state

			NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(new Act_EatBlock(NumberEater / (int)Mathf.Pow(10,eater.m_TenPow),currEatie
				,previousEater
				,eater_chainFrom
				,true
				,0.0f));
			
			//Store
			sum = eater.GetFullValue() + m_Selected.GetComponent<BT_Generic_Item>().GetFullValue();

			//Final Destruction
			eater.DestroyAllChain();
			
		}
		//An ancestor Ball...
		else if(m_Selected is BT_Ball_Item)
		{
			((BT_Ball_Item)m_Selected).gameObject.SetActive(false);

			//Now, ChainDestroy :
			m_Selected.DestroyAllChain();

			BT_Generic_Item button = m_Transform.GetComponent<BT_Generic_Item>();

			// SAY NOMBERS

			int NumberEater = (int)(button.m_Value * Mathf.Pow(10,button.m_TenPow));
			int NumberEatie = (int)(m_Selected.m_Value * Mathf.Pow(10,m_Selected.m_TenPow));

			SayAddition(NumberEater, NumberEatie, m_Selected.StartTime);


			NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(new Act_EatBall(m_Selected, button));
		}
		
		//The sound
		string soundToPlay = "Sound/eat"+UnityEngine.Random.Range(1,6);

		// A sum of exactly ten plays the special sound instead of a random eat sound; a ball meal
		// leaves sum at 0.
		if(sum == 10)
		{
			soundToPlay = "Sound/GamePlay/TenAppearing";
		}

		SoundMgr.PlaySoundOnCam(soundToPlay,0.4f,false);

		//Feedback
		m_Transform.GetComponent<BT_Generic_Item>().m_RlMgr.RemoveRule<RlEat>();

		//Just the time to slide the new block
		m_Transform.GetComponent<BT_Generic_Item>().m_RlMgr.RemoveRule<RlDragNDrop>();
		m_Transform.GetComponent<BT_Generic_Item>().m_RlMgr.RemoveRule<RlSnap>();
		if(m_Transform.GetComponent<BT_TetriBlock_Item>() != null)
			m_Transform.GetComponent<BT_TetriBlock_Item>().m_AllowOnlyMove = true;

		if(   m_Selected
		   && m_Selected.GetComponent<BT_Generic_Item>() != null
		   && m_Selected.GetComponent<BT_Generic_Item>().m_RlMgr)
		{
			m_Selected.GetComponent<BT_Generic_Item>().m_RlMgr.RemoveRule<RlEat>();
			
			//Just the time to slide the new block
			m_Selected.GetComponent<BT_Generic_Item>().m_RlMgr.RemoveRule<RlDragNDrop>();
			m_Selected.GetComponent<BT_Generic_Item>().m_RlMgr.RemoveRule<RlSnap>();
			if(m_Selected.GetComponent<BT_TetriBlock_Item>() != null)
				m_Selected.GetComponent<BT_TetriBlock_Item>().m_AllowOnlyMove = true;
		}

		EatingAnimationLaunched = true;
		if(m_Selected
			&& m_Selected.GetComponent<BT_TetriBlock_Item>()
			&& m_Selected.GetComponent<BT_TetriBlock_Item>().m_RlMgr)
		{
			RlEat rlTmp = null;
			rlTmp = m_Selected.GetComponent<BT_TetriBlock_Item>().m_RlMgr.GetRule<RlEat>();

			m_Selected.GetComponentInChildren<SWF_Numb>().m_Scale = 1.0f;

			if(rlTmp != null)
			{
				rlTmp.EatingAnimationLaunched = true;
			}
		}
	}

	/// <summary>
	/// Records the pair and the result in the addition tables, clamping each value to the table
	/// size; indices are value minus one, so a value of 0 would give index -1.
	/// </summary>
	void DeclareKnowledgeAddition(int _V1, int _V2)
	{
		KnowledgeArray2I kRA2I = (KnowledgeArray2I)GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge("Addition");


		if(_V1 > kRA2I.GetLength(0))
		{
			_V1 = kRA2I.GetLength(0);
		}
			
		if(_V2 > kRA2I.GetLength(1))
		{
			_V2 = kRA2I.GetLength(1);
		}

		kRA2I.Increase(_V1-1, _V2-1, 1);


		int _Value = _V1 + _V2;
		KnowledgeArrayI kRI = (KnowledgeArrayI)GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge("AdditionResult");

		if(_Value > kRI.GetLength())
		{
			_Value = kRI.GetLength();
		}

		kRI.Increase(_Value-1, 1);
	}


	List<BT_Generic_Item> GetEatingBlockList()
	{
		//Get sequence
		List<Act_EatBlock> lActEB = NumSceneDirectoryServices.m_Instance.m_ActionMgr.GetLActFromType<Act_EatBlock>();
		
		List<BT_Generic_Item> lBTBIRet = new List<BT_Generic_Item>();
		
		string debLog = string.Empty;

		for(int i=0;i<lActEB.Count;i++)
		{
			debLog += lActEB[i].m_WhoIsEating.m_Value.ToString()+" ";

			lBTBIRet.Add(lActEB[i].m_WhoIsEating);
		}

		return lBTBIRet;
	}

	/// <summary>
	/// False when bti is a recorded eater or in a recorded eater's item list; GetItmList's result
	/// gets the eater appended here.
	/// </summary>
	public bool canEat(BT_TetriBlock_Item bti)
	{
		List<BT_Generic_Item> lTmp = GetEatingBlockList();
		
		for(int i=0;i<lTmp.Count;i++)
		{
			List<BT_Generic_Item> lTmp2 = lTmp[i].GetItmList();
			lTmp2.Add(lTmp[i]);
			
			if(lTmp2.Contains(bti))
			{
				return false;
			}
		}
		return true;
	}

	static int m_LastSoundSequenceID = 0;

	static int m_LastV1 = 0;
	static int m_LastV2 = 0;

	static bool m_FirstTimeWeGetAThree = true;
	/// <summary>
	/// Voices the addition; a quick follow up meal whose eaten value equals the last spoken sum
	/// rewrites the end of the sentence still playing instead of starting a new one.
	/// </summary>
	void SayAddition(int v1, int v2, float _CreationTimeOfV2)
	{
		//OMG, in this case : 2cash aomt, we need a single sentece, generate on the fly
		//Time to live only for previous v2, that get eaten


		if(Time.time < _CreationTimeOfV2 + 2.0f && v2 == m_LastV1 + m_LastV2 && NbrSoundMgr.IsStillPlayingSentence(m_LastSoundSequenceID))
		{
			int nbStillToPlay = NbrSoundMgr.GetNbStillToPlayInSentence(m_LastSoundSequenceID);

			// With two or more words left, the last two are replaced by the new partial and final
			// totals.
			if(nbStillToPlay >= 2)
			{
				NbrSoundMgr.ReplaceEndWithNewSequence(
					m_LastSoundSequenceID, 
					2, 
					new List<string>(){(v1+m_LastV1).ToString(), (v1+v2).ToString()});
				m_LastV1 = v1+m_LastV1;
			}
			else if(nbStillToPlay == 1)
			{
				NbrSoundMgr.ReplaceEndWithNewSequence(
					m_LastSoundSequenceID, 
					1, 
					new List<string>(){"PLUS",v1.ToString(), (v1+v2).ToString()});

				m_LastV1 = v1+m_LastV1;
			}
			else //playing sentenced finished, continuing
			{
				m_LastSoundSequenceID = NbrSoundMgr.PlayNumberSentence(
				new List<string>(){"PLUS",v1.ToString(), (v1+v2).ToString()}, NbrSoundMgr.Option.WIN);
			
				m_LastV1 = v1;
				m_LastV2 = v2;
			}
		}
		else //normal
		{
			// In normal mode only one roll in three speaks, but round tens and meals involving the
			// highlighted board spot always speak.
			int Yeahorpref = UnityEngine.Random.Range(0,3);

			if(GooseBoard.Instance && GooseBoard.Instance.GetSpotLighted())
			{
				if(GooseBoard.Instance.GetSpotLighted().GetItmListAndMe().Contains(m_Selected))
				{
					Yeahorpref = 0;
				}

				if(GooseBoard.Instance.GetSpotLighted().GetItmListAndMe().Contains(m_Selected))
				{
					Yeahorpref = 0;
				}
			}

			if((v1+v2)%10 == 0)
			{
				Yeahorpref = 0;
			}


			if(Yeahorpref == 0)
			{
			
				m_LastSoundSequenceID = NbrSoundMgr.PlayNumberSentence(
					new List<string>(){v2.ToString(), "PLUS", v1.ToString(), (v1+v2).ToString()}, NbrSoundMgr.Option.WIN);

				m_LastV1 = v1;
				m_LastV2 = v2;
			}
		}
	}
}
