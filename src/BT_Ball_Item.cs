/*
 * Models one ball in a chain of number balls, where each ball holds a digit (m_Value) at a power
 * of ten (m_TenPow) and the chain's number is the sum of digit × 10^power over all its balls.
 * Balls are doubly linked through m_Follow toward the root and m_FollowedBy toward the tail, and
 * most queries start at GetRoot and walk m_FollowedBy until it is null. Clicks set m_IsSliting and
 * stop wandering, CustomUpdate calls UpdateClickCount each frame, and once the click window closes
 * the chain is split into two new chains and destroyed. Fold turns each ball into a separate
 * fire-controlled ball, and UnFold rebuilds a normal chain from one folded ball. FixedUpdate moves
 * the chain: the root bobs and each follower is steered toward a point one unit from its leader.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.IO;
using UnityEngine.UI;


//Using flash engine
public class BT_Ball_Item : BT_Generic_Item
{
	#region Public Fields

	/// <summary>
	/// Leader of this ball, toward the root; null means this ball is the root.
	/// </summary>
	public BT_Ball_Item m_Follow;
	/// <summary>
	/// Next ball toward the tail; null means this ball is the last of its chain.
	/// </summary>
	public BT_Ball_Item m_FollowedBy;

	private float persistancesin;
	private BT_Ball_Item[] tab;

	public bool IsFold;

	public float m_LastHoldRelease;

	public Ball_Link_Script m_Link_Next;
	public Ball_Link_Script m_Link_Previous;

	public float m_ClickTimeStamp;
	private int m_ClickCount;

	protected bool m_IsSliting;

	public PositionSync m_Head;
	public PositionSync m_Tie;

	public Collider m_ColliderTouch;
	public Collider m_ColliderPhysic;
	#endregion

	/// <summary>
	/// Root balls of other chains currently touching this one; a sound plays only when a ball is
	/// added that is not already listed, and OnTriggerExit removes it.
	/// </summary>
	private List<BT_Ball_Item> m_LIgnoringBall = new List<BT_Ball_Item>();

	public bool isWandering = true;
	public Vector3 LastPosition = new Vector3(0, 0, 0);
	public Vector3 LastDirection = new Vector3(0, 0, 0);

	bool m_RegisterToFlashMgr = true;
	/// <summary>
	/// Seconds without a new click after which UpdateClickCount resolves the pending split.
	/// </summary>
	public float m_ClickCountTimer = .25f;

	#region Public Methods

	public void SetSWFAnimPos(Vector3 _pos)
	{
		this.GetComponentInChildren<SWF_Animation>().gameObject.transform.position = _pos;
	}

	private void CountClick()
	{
		// Only one ball among those in GetItmList can collect clicks at a time; clicks are dropped
		// while another one is mid-split. Clearing isWandering makes FixedUpdate freeze the chain
		// until the split resolves.
		if (!BrotherIsSpliting())
		{
			this.m_ClickCount++;
			this.m_ClickTimeStamp = UnityEngine.Time.time;
			this.isWandering = false;
			this.m_IsSliting = true;
		}
	}

	private bool BrotherIsSpliting()
	{
		bool b = false;
		List<BT_Generic_Item> l = this.GetItmList();
		for (int i=0;i<l.Count;i++)
		{
			if (l[i]!=this && ((BT_Ball_Item)l[i]).m_IsSliting)
			{
				b = true;
				break;
			}
		}
		return b;
	}

	private void UpdateClickCount()
	{
		// Resolves only after m_ClickCountTimer seconds with no new click. Example: m_TenPow 1,
		// two clicks, full value 53 → a = 20, so chains of 33 and 20 are created. If a is not
		// below the full value (say 60), nothing is split and only the click state is reset.
		if (this.m_ClickCount>0 && UnityEngine.Time.time - m_ClickTimeStamp > m_ClickCountTimer)
		{
			int a = (int)(Mathf.Pow(10, m_TenPow) * m_ClickCount);
			if (a < this.GetFullValue())
			{
				int i1 = this.GetFullValue() - a;
				int i2 = a;

				BT_Ball_Item obj1 = NumFactory.Instance.Create<BT_Ball_Item>(i1, this.transform.position,false);
				BT_Ball_Item obj2 = NumFactory.Instance.Create<BT_Ball_Item>(i2, this.transform.position,false);

				// Opposite pushes on the last ball of each new chain separate them.
				obj1.GetLast().gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-10, 0, 0));
				obj2.GetLast().gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(10, 0, 0));

				this.gameObject.SetActive(false);
				this.DestroyAllChain();
			}
			isWandering = true;
			m_ClickCount = 0;
			m_IsSliting = false;
		}
	}

	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------

	#region Get Objects related to this

	public override int GetFullValue()
	{
		// Walks from the root to the tail and sums digit × 10^power. Example: root m_Value 5,
		// m_TenPow 1, and follower m_Value 3, m_TenPow 0, give 50 + 3 = 53.
		int r = 0;
		BT_Ball_Item b = this.GetRoot();
		BT_Ball_Item bNext = null;
		do
		{
			bNext = b.m_FollowedBy;

			r += b.m_Value * ((int)Mathf.Pow(10, b.m_TenPow));

			b = bNext;
		}
		while (bNext != null);

		return r;
	}

	//Destroy 1 ball from a chain
	public void PopOne()
	{
		// Splits one unit of this ball's power off the chain. Example: total 53 on a ball with
		// m_TenPow 1 → numValue 10, new chains of 43 and 10. It does nothing for a zero digit or
		// when nothing would remain (total 10, numValue 10).
		int totalValue = this.GetTotalValueRecursivly();
		if (m_Value == 0)
			return;

		//just to be easy to read
		int numValue = (int)Mathf.Pow(10, this.m_TenPow);


		if (totalValue - numValue <= 0)
			return;

		//Create pop by 1
		BT_Ball_Item mumbot1 = ((BT_Ball_Item)Act_CreateBallList.Action((totalValue - numValue), this.transform.position + new Vector3(this.m_TenPow, 0, 0),false));
		if(this.IsFold)
			mumbot1.Fold();

		// The single-unit chain is created one unit lower and given a downward velocity so it
		// drops away from the remainder.
		BT_Generic_Item mumbot2 = Act_CreateBallList.Action(numValue, this.transform.position + new Vector3(this.m_TenPow, -1, 0), false);

		if(mumbot1.IsFold)
			(mumbot2 as BT_Ball_Item).Fold();

		mumbot2.GetComponent<Rigidbody>().velocity = new Vector3(0, -2f, 0);
		

		//Destroy Chain 
		List<BT_Generic_Item> list = this.GetItmList();
		// Each ball's parent object is destroyed, which removes the ball along with its container.
		list.Add(this);
		for (int i = 0; i < list.Count; i++)
		{
			Destroy(list[i].transform.parent.gameObject);
		}
	}

	public override BT_Generic_Item GetGenericRoot()
	{
		return GetRoot();
	}

	//First in the list
	public BT_Ball_Item GetRoot()
	{
		BT_Ball_Item root = this;

		while (root.m_Follow != null)
		{
			root = root.m_Follow;
		}

		return root;
	}

	public static List<GameObject> GetLGo(BT_Ball_Item _ball,bool _addLink)
	{
		List<GameObject> l = new List<GameObject>();

		// Returns the container objects of the whole chain, root first, plus each ball's head and
		// link objects when _addLink is true.
		BT_Ball_Item b = _ball.GetRoot();
		BT_Ball_Item bFollow = null;
		do
		{
			bFollow = b.m_FollowedBy;

			if (_addLink)
			{
				if (b.m_Head != null)
				{
					l.Add(b.m_Head.transform.gameObject);
				}
				if (b.m_Link_Next != null)
				{
					l.Add(b.m_Link_Next.transform.gameObject);
				}
				if (b.m_Link_Previous != null)
				{
					l.Add(b.m_Link_Previous.transform.gameObject);
				}
			}

			l.Add(b.transform.parent.gameObject);

			b = bFollow;
		}
		while (bFollow != null);

		return l;
	}

	//Destroy all ball linked
	public override void DestroyAllChain()
	{
		// Walks root to tail. The next link is read before Destroy so the walk does not depend on
		// the destroyed ball.
		BT_Ball_Item b = GetRoot();
		BT_Ball_Item bNext = null;
		do
		{
			bNext = b.m_FollowedBy;

			b.Destroy(false);
			
			b = bNext;
		}
		while (bNext!=null);
	}

	public void SetWanderingRecursivly(bool _value)
	{
		BT_Ball_Item b = GetRoot();
		BT_Ball_Item bNext = null;
		do
		{
			bNext = b.m_FollowedBy;

			b.isWandering =_value;

			b = bNext;
		}
		while (bNext != null);
	}

	#endregion

	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------

	#region 10 64 fold

	public void Fold()
	{
		// The head and tie visuals are replaced by a fire controller prefab parented to this ball
		// and set up with its power of ten.
		IsFold = true;

		if (m_Head)
		{
			GameObject.Destroy(m_Head.gameObject);
		}
		if (m_Tie)
		{
			GameObject.Destroy(m_Tie.gameObject);
		}

		GameObject g = Resources.Load<GameObject>("Osmose/Ball_Fire_Controller");
		GameObject g2 = (GameObject)GameObject.Instantiate(g, this.transform.position, Quaternion.identity);
		//Working with fold!
		g2.GetComponent<Ball_fire_controller>().transform.position = this.transform.position;
		g2.GetComponent<Ball_fire_controller>().Setup(this.m_TenPow);
		g2.transform.parent = this.transform;

		// Folds the follower first and then unlinks it, so after a fold every ball of the former
		// chain stands alone with no m_Follow or m_FollowedBy.
		if (this.m_FollowedBy != null)
		{
			this.m_FollowedBy.Fold();
			this.m_FollowedBy.m_Follow = null;

			//Disconnect self
			this.m_FollowedBy = null;

			//Disconnect link
			GameObject.Destroy(m_Link_Next.gameObject);

		}

		//Fold destroy 0 Balls
		List<BT_Generic_Item> l = this.GetItmList();
		for (int i = 0; i < l.Count; i++)
		{
			if (l[i].m_Value == 0)
			{
				l[i].Destroy(false);
			}
		}

	}

	public BT_Generic_Item UnFold()
	{
		BT_Ball_Item I = null;
		IsFold = false;

		// Example: m_Value 4, m_TenPow 2 → a new chain worth 400 is created at this position, then
		// this ball and the items in its list are destroyed.
		int val = (int)Mathf.Pow(10, m_TenPow) * m_Value;
		I = NumFactory.Instance.Create<BT_Ball_Item>(val, this.transform.position,false);

		//Destroy te current ball and chain
		List<BT_Generic_Item> l = this.GetItmList();
		l.Add(this);

		for (int i = 0; i < l.Count; i++)
		{
			l[i].Destroy(false);
		}

		return I.GetRoot();
	}
	#endregion

	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------

	public override void Collide(GameObject g)
	{
		// Only a root ball from another chain counts; touches from a ball's own chain or from
		// non-root balls are ignored.
		if (g.IsTypeOf<BT_Ball_Item>())
		{
			BT_Ball_Item bt = g.GetComponent<BT_Ball_Item>();
			if (!ChainContains(bt))
			{
				if (bt == bt.GetRoot())
				{
					if (!m_LIgnoringBall.Contains(bt))
					{
						SoundMgr.PlaySoundOnCam("Sound/doing", .35f, false);
					}
					m_LIgnoringBall.Add(g.GetComponent<BT_Ball_Item>());
				}
			}
		}
	}

	void OnTriggerExit(Collider _col)
	{

		if (m_OnTriggerExtit != null)
		{
			if (_col.gameObject.IsTypeOf<BT_Generic_Item>())
			{
				m_OnTriggerExtit(_col.GetComponent<BT_Generic_Item>());
			}
		}

		if (_col.gameObject.IsTypeOf<BT_Ball_Item>())
		{
			BT_Ball_Item bt = _col.gameObject.GetComponent<BT_Ball_Item>();
			if (m_LIgnoringBall.Contains(bt))
			{

				m_LIgnoringBall.Remove(bt);
			}
		}
	}

	public override void OnSimpleTouchDown()
	{
	}

	public override void OnDoubleTouchDown()
	{
	}


	//---------------------------------------------------------------------------------------------

	#region Physic Related

	public override int SetPhysic_ChainDown(bool _b,int Nb = 0)
	{
		// Switches physics on every ball from this one toward the root except this ball, and
		// brings their animations to the front. The returned count includes this ball.
		List<BT_Generic_Item> l = GetItmRecursivlyDOWN();
		foreach (BT_Generic_Item g in l)
		{
			if (g != this)
			{
				g.SetPhysic(_b);
				FlashManager.m_Instance.ShowOnTop(g.GetComponentInChildren<SWF_Animation>());
			}
		}

		return l.Count;
	}

	public override int SetPhysic_ChainUp(bool _b,int Nb = 0)
	{
		// Same as SetPhysic_ChainDown but walks toward the tail.
		List<BT_Generic_Item> l = GetItmRecursivlyUP();
		foreach (BT_Generic_Item g in l)
		{
			if (g != this)
			{
				g.SetPhysic(_b);
				FlashManager.m_Instance.ShowOnTop(g.GetComponentInChildren<SWF_Animation>());
			}
		}

		return l.Count;
	}

	public void CreateTie()
	{
	}

	public void CreateHead()
	{
	}

	//Warning!!! if you change collider settings -> you may chnage the lines below
	public override void SetPhysic(bool _b)
	{
		// Physics mode restores the saved collider centre with depth 1. Touch-only mode saves the
		// centre only while depth is nonzero, so an already flattened collider does not overwrite
		// the saved centre, then moves the centre back 2 in z and flattens depth to 0.
		BoxCollider bc = (BoxCollider)GetComponent<Rigidbody>().GetComponent<Collider>();

		Vector3 cs = bc.size;

		
		if (_b)
		{
			//Authorization physics
			bc.center = m_ColliderCenter;
			cs.z = 1;
		}
		else
		{
			//Save, authorization touch
			if(cs.z != 0)
				m_ColliderCenter = bc.center;

			Vector3 cc = bc.center;
			cc.z -= 2;
			bc.center = cc;
			cs.z = 0;
		}
		bc.size = cs;
	}

	#endregion

	//---------------------------------------------------------------------------------------------

	public override void ManualStart()
	{
		m_NumType = NumFactory.NumType.BALL;

		// A non-null m_RlMgr means setup already ran, so repeated calls only reset m_NumType.
		if (this.m_RlMgr)
			return;

		m_ColliderPhysic = this.GetComponent<Collider>();

		// A trigger sphere is added for touch input next to the physic collider; CustomUpdate sets
		// its radius to 1.3 every frame.
		this.m_ColliderTouch = this.gameObject.AddComponent<SphereCollider>();
		m_ColliderTouch.isTrigger = true;

		this.m_ClickedUp += CountClick;

		if (m_RegisterToFlashMgr)
		{
			FlashManager.m_Instance.Add(this.GetComponentInChildren<SWF_Animation>());
		}

        this.m_RlMgr = this.gameObject.AddComponent<RlMgr>();
		this.m_RlMgr.Add(new RlEat(), -1);
		this.m_RlMgr.Add(new RlDragNDrop(), -1);

		StartPosition = this.transform.position;

		// When the ball has children (its animation), its own renderer is hidden so only they
		// show.
		if (this.transform.childCount != 0)
		{
			this.GetComponent<Renderer>().enabled = false;
		}




		//Create Current sound
		gameObject.AddComponent<AudioSource>();



		CreateCutPoint();

		ApplyRoot(null);

		this.transform.parent.GetComponentInChildren<TextMesh>().text = m_Value.ToString();
	}

	public void RemoveFromFlashMgr()
	{

	}

	/// <summary>
	/// A zero digit with no leader destroys the ball. A zero digit that still has a leader is kept.
	/// </summary>
	public override void CustomUpdate()
	{

        //Is dead
        if (m_Value == 0 && this.m_Follow == null)
        {
			this.Destroy(false);
			return;
        }

        if (this == null )
        {
            return;
        }

        ((SphereCollider)m_ColliderTouch).radius = 1.3f;

        TextMesh tm = this.GetComponentInChildren<TextMesh>();
		SWF_Ball swf_ball = this.GetComponentInChildren<SWF_Ball>();
		// Keeps the label at the same depth as the ball animation so both draw in the same layer.
		Vector3 pos = tm.transform.position;
		pos.z = swf_ball.transform.position.z;
		tm.transform.position = pos;


		// isHead is set true exactly when a previous link exists.
		if (this.m_Link_Previous == null)
		{
			swf_ball.isHead = false;
		}
		else
		{
			swf_ball.isHead = true;
		}

		// A nonzero mustDestroyAt is a time limit; once passed, a particle prefab is spawned at
		// the ball and the ball is destroyed.
		if (mustDestroyAt != 0)
		{
			if (mustDestroyAt < Time.time)
			{
				GameObject g = (GameObject)Resources.Load("2D/Particules/Prefab_nuageNoir");
				GameObject.Instantiate(g, this.transform.position, Quaternion.identity);
				Destroy(false);
			}
		}


		UpdateClickCount();
	}


	public Vector3 Separation()
	{
		// Sums vectors pointing away from every ball within 2 units. It reads tab, which
		// FixedUpdate fills, so it needs at least one FixedUpdate to have run.
		Vector3 me = transform.position;
		Vector3 steer = Vector3.zero;
		for (int i = 0; i < tab.Length; i++)
		{
			if (tab[i] != this)
			{

				Vector3 otherBalls = tab[i].transform.position;
				if (Vector3.Distance(me, otherBalls) < 2)
				{
					Vector3 dir = otherBalls - me;
					steer += -dir;
				}

			}
		}
		return steer;
	}

	public bool AllIsWandering()
	{
		if (this.isWandering == false)
			return false;
		List<BT_Generic_Item> l = GetItmList();
		for (int i=0;i<l.Count;i++)
		{
			if(((BT_Ball_Item)l[i]).isWandering == false)
			{
				return false;
			}
		}

		return true;
	}

	public bool OneIsHold()
	{
		if (isHold == true)
			return true;

		List<BT_Generic_Item> l = GetItmList();
		for (int i = 0; i < l.Count; i++)
		{
			if (((BT_Ball_Item)l[i]).isHold)
			{
				return true;
			}
		}
		return false;
	}

	public BT_Ball_Item GetFirst()
	{
		// Searches the list plus this ball for the one with no leader; returns null if none
		// qualifies.
		List<BT_Generic_Item> l = GetItmList();
		l.Add(this);
		foreach (BT_Ball_Item bi in l)
		{
			if (bi.m_Follow==null)
			{
				return bi;
			}
		}
		return null;
	}
    public BT_Ball_Item GetLast()
	{
		List<BT_Generic_Item> l = GetItmList();
		l.Add(this);
		foreach (BT_Ball_Item bi in l)
		{
			if (bi.m_FollowedBy == null)
			{
				return bi;
			}
		}
		return null;
	}
	public BT_Ball_Item getClosestBall(float threshold)
	{
		// Finds the nearest ball under the World object outside this ball's own list. It returns
		// null if the nearest is farther than threshold. As a side effect every ball's box
		// collider is resized to 1×1×1.
		BT_Ball_Item neddle = null;
		float distance_to_ball = -1;
		var aux = GameObject.Find("World");
		BT_Ball_Item[] list_ball = aux.GetComponentsInChildren<BT_Ball_Item>();

		//On exclut les boules qui sont liées entre elles pour ne pas être pris en compte dans le calcul de distance
		List<BT_Generic_Item> LList_ball = this.GetItmList();
		LList_ball.Add(this);

		for (int i = 0; i < list_ball.Length; i++)
		{

            float distance_to_current_ball = Vector3.Distance(list_ball[i].transform.position, this.transform.position);
			var collider = list_ball[i].GetComponent<Collider>() as BoxCollider;
			collider.size = new Vector3(1, 1, 1);
			
			if (!LList_ball.Contains(list_ball[i]))
			{
                if (distance_to_ball == -1 || distance_to_ball > distance_to_current_ball)
                {

                    distance_to_ball = distance_to_current_ball;
                    neddle = list_ball[i];
                }
					
			}
		}
        
		if (distance_to_ball > threshold)
			neddle = null;

		return neddle;
	}

    void FixedUpdate()
	{
		tab = GameObject.Find("World").GetComponentsInChildren<BT_Ball_Item>();
		// Damps velocity by 1% each physics step. The chain is frozen while any of its balls is
		// not wandering, as during a click split.
		GetComponent<Rigidbody>().velocity *= 0.99f; //slow down

		if (AllIsWandering() == false)
		{
			this.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			return;
		}
		if (m_Follow == null)
		{
			Vector3 direct = Vector3.zero;

			// The root bobs vertically on a cosine wave, shifted by m_TenPow / 8 so chains of
			// different powers move out of step; the bob stops while any ball is held.
			float endosin = Mathf.Cos(Time.time * 2 - this.m_TenPow / 8f);
			persistancesin += endosin;
			
			if (OneIsHold()==false)
				direct = new Vector3(0, endosin/ 100, 0);
			GetComponent<Rigidbody>().velocity += direct;
		}
		else
		{
			Vector3 lookAtVector = Vector3.zero;
			// When no ball is held, lookAtVector (-1,0,0) is negated, so the target is one unit in
			// +x from the leader. When one is held, the target is one unit from the leader toward
			// this ball.
			if (OneIsHold() == false)
				lookAtVector = new Vector3(-1, 0, 0);
			else
				lookAtVector = (m_Follow.transform.position - transform.position);
			if (lookAtVector != Vector3.zero)
			{
				lookAtVector.Normalize();
				lookAtVector *= -1f;
				Vector3 futurPos = m_Follow.transform.position + lookAtVector;

				// Dividing by deltaTime gives the velocity that reaches the target in one step.
				// Example: 0.2 units off with deltaTime 0.02 → 10, capped to 5 (100 while held).
				Vector3 impulsion = futurPos - transform.position;
				impulsion /= Time.deltaTime;

				//Impulse effect on endless sin
				Vector3 endoimpulse = Vector3.zero;
				float endosin = Mathf.Cos(Time.time * 2- this.m_TenPow/8f);
				persistancesin += endosin;
				if(OneIsHold() == false)
					endoimpulse = new Vector3(0, endosin * 5, 0);
				impulsion += endoimpulse;


				float magniCapAmount = 5;
				if (OneIsHold() == true)
					magniCapAmount = 100;

				Vector3 capMagni = impulsion;
				if (capMagni.magnitude > magniCapAmount && capMagni != Vector3.zero)
				{
					capMagni.Normalize();
					capMagni *= magniCapAmount;
				}

				GetComponent<Rigidbody>().velocity = capMagni;
			}
		}
		// LastDirection is a running average of per-step motion and only updates when the ball
		// moved.
		Vector3 currDirection = transform.position - LastPosition;
		if (currDirection != Vector3.zero)
		{
			LastDirection = (LastDirection + currDirection) / 2;
		}
		if (LastPosition != transform.position)
		{
			LastPosition = transform.position;
		}
	}

	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	#region Get item's Recursively

    //Get every ITM Up
    public override List<BT_Generic_Item> GetItmRecursivlyUP()
	{
		// Returns this ball followed by every ball toward the tail, collected recursively.
		BT_Generic_Item _ballTripp = null;
		if (m_FollowedBy != null)
		{
			_ballTripp = m_FollowedBy;
		}

		List<BT_Generic_Item> t = new List<BT_Generic_Item>();
		t.Add(this);
		if (_ballTripp != null)
		{
			t.AddRange(_ballTripp.GetItmRecursivlyUP());
		}

		return t;
	}

	//Get every ITM Down
	public override List<BT_Generic_Item> GetItmRecursivlyDOWN()
	{
		// Returns this ball followed by every ball toward the root.
		BT_Generic_Item _ballTripp = null;
		if (m_Follow != null)
		{
			_ballTripp = m_Follow;
		}

		List<BT_Generic_Item> t = new List<BT_Generic_Item>();
		t.Add(this);
		if (_ballTripp != null)
		{
			t.AddRange(_ballTripp.GetItmRecursivlyDOWN());
		}

		return t;
	}

	//Get Value of every ball above -> should be return 0->100 ( if 2 balls: one with 10 and one with 1)
	public int GetValueRecursivlyUP()
	{
		BT_Ball_Item _ballTripp = null;
		if (m_FollowedBy != null)
		{
			_ballTripp = m_FollowedBy;
		}

		// Adds this ball's digit × 10^power to the values of all balls toward the tail.
		int val = (int)(m_Value * Mathf.Pow(10, m_TenPow));
		if (_ballTripp != null)
		{
			val += _ballTripp.GetValueRecursivlyUP();
		}

		return val;
	}

	//Get Value of every ball under -> should be return 0->100 ( if 2 balls: one with 10 and one with 1)
	public int GetValueRecursivlyDOWN()
	{
		BT_Ball_Item _ballTripp = null;
		if (m_Follow != null)
		{
			_ballTripp = m_Follow;
		}

		int val = (int)(m_Value * Mathf.Pow(10, m_TenPow));
		if (_ballTripp != null)
		{
			val += _ballTripp.GetValueRecursivlyDOWN();
		}

		return val;
	}

	/// <summary>
	/// Both directions include this ball, so its own value is subtracted once. Example: follower
	/// worth 3 with leader worth 50: UP 3 + DOWN 53 − 3 = 53.
	/// </summary>
	public int GetTotalValueRecursivly()
	{
		//Remove 1
		return GetValueRecursivlyUP() + GetValueRecursivlyDOWN() - ((int)(m_Value * Mathf.Pow(10, m_TenPow)));
	}
	#endregion
	#region Save and Load

	protected override IConfig GenerateConfig()
	{
		NumConfig c = new NumConfig();

		c.Position = this.transform.position;
		c.NumT = this.m_NumType;
		c.FullValue = this.GetFullValue();

		// Only the root records the chain's total and its power; other balls store 0, so the value
		// is saved once per chain.
		if (this.GetRoot() == this)
		{
			c.Value = this.GetTotalValueRecursivly();
			c.TenPower = this.m_TenPow;

		}
		else
		{
			c.Value = 0;
			c.TenPower = 0;
		}
		c.Fold = this.IsFold;

		return c;
	}
	#endregion

	public override bool IsHoldRecurs()
	{
		// Walks from the root and returns true on the first ball that is held.
		BT_Ball_Item current = GetRoot();
		BT_Ball_Item next = null;
		do
		{
			next = current.m_FollowedBy;

			if(current.isHold)
				return true;
			
			current = next;
		}
		while (next != null);
		return false;
	}
	#endregion
}

/// <summary>
/// Pairs a time with a name; both default to 0 and an empty string.
/// </summary>
public class SelectedCutPoint
{
	#region Public Fields

	public float m_Time;
	public string m_Name = string.Empty;
	public SelectedCutPoint() { }

	#endregion
}
