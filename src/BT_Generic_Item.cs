/*
 * Defines the shared base for the game's number items: touch handling, chaining by joints, shadow,
 * collision effects and configuration. Touch callbacks record alternating down/up events, and
 * ManualUpdate's call to Compute turns them into single or double touch calls on subclasses. Items
 * link into vertical chains: the upper item owns a CustomFixedJoint to the item below, and the two
 * point at each other through m_TetriTo and m_TetriFrom. Chain walkers follow these links to sum
 * values or find the dragged item. ManualUpdate also freezes a resting on-screen rigidbody for a
 * short time via SetTimedKinematic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

/// <summary>
/// Класс, определяющий генерик игового элемента		
/// </summary>
public abstract class BT_Generic_Item : Touchable, IConfigurable
{
	/// <summary>
	/// One recorded touch transition and the Time.time at which it was recorded.
	/// </summary>
	public class TimeTouchEvent
	{
		public TouchEvent m_Event;
		public float m_TimeStamp;
	}

	/// <summary>
	/// Holds alternating TouchDown and TouchUp entries, oldest first, because RecordEvent drops
	/// repeats; Compute trims and clears it.
	/// </summary>
	public List<TimeTouchEvent> m_LTouchEvent = new List<TimeTouchEvent>();

	public enum TouchEvent
	{
		TouchDown = 0,
		TouchUp = 1,
	}

	public float m_NextAllowedSliceTime = -1;

	public InertiaCalculator m_InertiaCalculator = new InertiaCalculator();
	private Transform m_GoRoot;
	protected string m_RootName = "World";
	public NumFactory.NumType m_NumType;
	public int m_Value;
	public bool IsOnMap;
	public float StartTime;
	public int m_EndAnimValue = -1;
	public RlMgr m_RlMgr;

	public CustomFixedJoint m_JoinedFrom;
	public BT_Generic_Item m_TetriFrom;
	public BT_Generic_Item m_TetriTo;
	public Rigidbody m_Rigidbody;
	public static List<BT_Generic_Item> m_LTetriblockHold = new List<BT_Generic_Item>();
	public Vector3 m_ColliderCenter;
	/// <summary>
	/// Shared by all items, so ground smoke and sound are throttled across every instance, not per
	/// item.
	/// </summary>
	private static float TimeDelay_Block = 0.0f;
	private static float TimeDelay_Ground = 0.0f;
	/// <summary>
	/// Static prefab caches, loaded from Resources on first use and then reused by every instance.
	/// </summary>
	public static GameObject Prefab_FX = null;
	public static AudioClip Prefab_Slop = null;
	public Vector3 StartPosition = Vector3.zero;
	public FXSnapScript m_FixedFXSnap;
	public static GameObject m_PrefabSnap = null;
	public List<SnapPoint> m_Up = new List<SnapPoint>();
	public List<SnapPoint> m_Down = new List<SnapPoint>();
	public float m_CreationTime = -1;
	public int m_TenPow;
	public GameObject m_Bulle;
	public float mustDestroyAt;

	public System.Action<BT_Generic_Item> m_OnTriggerEnter;
	public System.Action<BT_Generic_Item> m_OnTriggerStay;
	public System.Action<BT_Generic_Item> m_OnTriggerExtit;

	public void UpdateNextAllowedSliceTime(float _NewTime)
	{
		m_NextAllowedSliceTime = _NewTime;	
	}

	public virtual void StartBehaviour()
	{
	}

	public virtual void UpdateBehaviour()
	{
	}

	/// <summary>
	/// An event equal to the last recorded kind is ignored, so a down followed by another down
	/// keeps only the first.
	/// </summary>
	public void RecordEvent(TouchEvent _Event)
	{
		TimeTouchEvent _new = new TimeTouchEvent();
		_new.m_Event = _Event;
		_new.m_TimeStamp = Time.time;
		
		if (m_LTouchEvent.Count != 0)
		{
			if (m_LTouchEvent[m_LTouchEvent.Count - 1].m_Event != _Event)
			{
				m_LTouchEvent.Add(_new);
			}
		}
		else
		{
			m_LTouchEvent.Add(_new);
		}
	}

	public void SetRootName(string _name)
	{
		m_RootName = _name;
	}


	/// <summary>
	/// A given object wins and clears the stored name; "/" moves the parent to the scene root; any
	/// other non-empty name must match an active object, since Find's result is dereferenced
	/// directly. With an empty name and no argument, the previously stored root is reused.
	/// </summary>
	public virtual void ApplyRoot(GameObject _go = null)
	{
		if (_go!= null)
		{
			m_GoRoot = _go.transform;
			m_RootName = string.Empty;
		}
		else if (m_RootName == "/")
		{
			m_GoRoot = null;
		}
		else
		{
			if (m_RootName != string.Empty)
			{
				GameObject goRoot = GameObject.Find(m_RootName);
				m_GoRoot = goRoot.transform;
			}
			
		}
		// The item's parent transform is re-parented, not the item itself, so the item must sit
		// under a wrapper object.
		transform.parent.parent = m_GoRoot;
	}

	public void Compute()
	{
		// At most one oldest entry is dropped per call, so the list shrinks back toward ten over
		// several frames.
		if (m_LTouchEvent.Count > 10)
		{
			m_LTouchEvent.Remove(m_LTouchEvent[0]);
		}

		float lasteventtime = 0.0f;

		if (m_LTouchEvent.Count == 0)
		{
			return;
		}

		// Walks newest to oldest over TouchUp entries only. The newest sets the reference time;
		// each older one is compared with it. Ups at 10.0 and 10.3 give a gap of 0.3 below 0.5, so
		// a double touch fires and the history is cleared.
		for (int it = m_LTouchEvent.Count-1; it >= 0; it--)
		{
			if ( m_LTouchEvent[it].m_Event == TouchEvent.TouchUp)
			{
				// A zero time marks that no reference has been taken yet.
				if (lasteventtime == 0.0f)
				{
					lasteventtime = m_LTouchEvent[it].m_TimeStamp;
				}
				else
				{
					float TimeDelta = lasteventtime - m_LTouchEvent[it].m_TimeStamp;
					if (TimeDelta < 0.5f)
					{
						OnDoubleTouchDown();
						m_LTouchEvent.Clear();
						break;
					}
				}
			}
		}

		// Second pass over any event. Each older event is measured against the newest one, which
		// must be over 0.5 s old. Down at 10.0 and up at 10.1, seen at 10.7: gap 0.1 is under 0.15
		// and 0.6 s have passed, so a single touch fires.
		lasteventtime = 0.0f;
		if (m_LTouchEvent.Count != 0)
		{
			for (int it = m_LTouchEvent.Count - 1; it >= 0; it--)
			{
				if (m_LTouchEvent[it].m_Event == TouchEvent.TouchDown || m_LTouchEvent [it].m_Event == TouchEvent.TouchUp)
				{
					if (lasteventtime == 0.0f)
					{
						lasteventtime = m_LTouchEvent[it].m_TimeStamp;
					}
					else
					{
						float TimeDelta = lasteventtime - m_LTouchEvent[it].m_TimeStamp;
						if (Time.time - lasteventtime > 0.5f)
						{
							if (TimeDelta < 0.15f)
							{
								OnSimpleTouchDown();
								m_LTouchEvent.Clear();
								break;
							}
						}
					}
				}
			}
		}
	}

	public abstract void OnDoubleTouchDown();
	public abstract void OnSimpleTouchDown();


	/// <summary>
	/// Adds m_Value - 1 empty markers, one unit apart and centred on the item. For m_Value 4, half
	/// is 2 and the offsets are -1, 0 and 1. A value of 1 or less yields only the empty container.
	/// </summary>
	public void CreateCutPoint()
	{
		GameObject _cut = new GameObject("CutPointList");
		GameObject _parent = transform.gameObject;

		_cut.transform.position = transform.position;
		_cut.transform.parent = _parent.transform;

		float _halfVal = m_Value / 2.0f;
		for (int it = 0; it < m_Value - 1; it++)
		{
			GameObject _col = new GameObject("Cut_" + it);
			_col.transform.parent = _cut.transform;
			_col.transform.position = transform.position + new Vector3(0, it - _halfVal + 1, 0);
		}
	}

	public abstract void ManualStart();

	/// <summary>
	/// ManualStart runs before m_Rigidbody is cached, so subclass setup cannot read it from here.
	/// The shadow's original scale is stored before the shadow is moved under "World", so it no
	/// longer follows the item's transform.
	/// </summary>
	void Start()
	{
		ManualStart();
		
		if (transform.FindChild("Shadow") != null)
		{
			m_shadowOriScale = (transform.FindChild("Shadow").localScale);
		}

		shadow = this.transform.FindChild("Shadow");
		if (shadow != null)
			shadow.transform.parent = GameObject.Find("World").transform;

		if (this is BT_TetriBlock_Item && shadow != null)
		{
			Vector3 vScale = shadow.transform.localScale;
			// Tetri block shadows are narrowed to three quarters of their width.
			vScale.x *= 0.75f;
			shadow.transform.localScale = vScale;
		}

		m_Rigidbody = GetComponent<Rigidbody>();
		
	}

	/// <summary>
	/// Any existing joint is removed immediately, so the object never holds two. Afterwards this
	/// item points down to the target through m_TetriTo, and the target points back up through
	/// m_JoinedFrom and m_TetriFrom.
	/// </summary>
	public void CreateJoint(BT_Generic_Item _BlockToJoin)
	{
		if (gameObject.GetComponent<CustomFixedJoint>() != null)
		{
			DestroyImmediate(gameObject.GetComponent<CustomFixedJoint>());
		}

		CustomFixedJoint _joint = gameObject.AddComponent<CustomFixedJoint>();
		_joint.connectedBody = _BlockToJoin.m_Rigidbody;

		_BlockToJoin.m_JoinedFrom = _joint;
		_BlockToJoin.m_TetriFrom = this;
		m_TetriTo = _BlockToJoin;
	}

	/// <summary>
	/// Restores physics along the lower chain and clears both directions of the link before the
	/// joint is killed and destroyed.
	/// </summary>
	public void DestroyJoint_Down()
	{
		CustomFixedJoint _joint = gameObject.GetComponent<CustomFixedJoint>();

		if (_joint != null)
		{
			if (_joint.connectedBody != null)
			{
				BT_Generic_Item itmB = m_TetriTo;
				if (itmB != null)
				{
					itmB.SetPhysic_ChainDown(true);
					itmB.m_JoinedFrom = null;
					itmB.m_TetriFrom = null;

					m_TetriTo = null;

				}
			}
			_joint.Kill();
			UnityEngine.Object.Destroy(_joint);
		}
	}

	private Vector3 m_shadowOriScale = Vector3.zero;

	/// <summary>
	/// Mirror of DestroyJoint_Down from the lower item's side: the joint removed is the one owned
	/// by the item above.
	/// </summary>
	public void DestroyJoint_Up()
	{
		if (m_JoinedFrom != null)
		{
			BT_Generic_Item itmA = m_TetriFrom;
			itmA.SetPhysic_ChainUp(true);
			m_JoinedFrom = null;
			itmA.gameObject.GetComponent<CustomFixedJoint>().Kill();
			UnityEngine.Object.Destroy(itmA.gameObject.GetComponent<CustomFixedJoint>());
			itmA.m_TetriTo = null;
			m_TetriFrom = null;
		}
	}

	/// <summary>
	/// The item can appear in both directional lists, so every occurrence of it is removed. The
	/// result holds the rest of the chain.
	/// </summary>
	public List< BT_Generic_Item > GetItmList()
	{
		List<BT_Generic_Item> _listItm = new List<BT_Generic_Item>();
		_listItm.AddRange( GetItmRecursivlyDOWN() );
		_listItm.AddRange( GetItmRecursivlyUP() );
		_listItm.RemoveAll(x => x==this);

		return _listItm;
	}

	public List< BT_Generic_Item > GetItmListAndMe()
	{
		List<BT_Generic_Item> _listItm = GetItmList();
		_listItm.Add(this);

		return _listItm;
	}

	/// <summary>
	/// Sums m_Value times ten to the m_TenPow for this item and each item above it, truncated to
	/// int. Value 3 at power 1 under value 5 at power 0 gives 30 + 5 = 35.
	/// </summary>
	public int GetValueRecursivlyUP()
	{
		BT_Generic_Item _Item = null;
		if (m_TetriFrom != null)
		{
			_Item = m_TetriFrom;
		}

		int _totalValue = (int)((float)m_Value * Mathf.Pow(10,(float)m_TenPow));

		if (_Item != null)
		{
			_totalValue += _Item.GetValueRecursivlyUP();
		}
		
		return _totalValue;
	}
	
	public abstract List<BT_Generic_Item> GetItmRecursivlyUP();
	public abstract List<BT_Generic_Item> GetItmRecursivlyDOWN();

	public abstract void SetPhysic(bool b);
	public abstract int SetPhysic_ChainDown(bool _b, int Nb=0);
	public abstract int SetPhysic_ChainUp(bool _b, int Nb=0);

	/// <summary>
	/// Get the root of item chain
	/// </summary>
	/// <returns>Generic reference for root</returns>
	public virtual BT_Generic_Item GetGenericRoot()
	{
		return null;
	}

	/// <summary>
	/// check if this block is part of _itm chain
	/// </summary>
	/// <returns>True if this it is in _itm chain</returns>
	public virtual bool ChainContains(BT_Generic_Item _itm)
	{
		List<BT_Generic_Item> _list = GetItmList();

		for (int it = 0; it < _list.Count; it++)
		{
			if (_list[it] == _itm)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Same sum as GetValueRecursivlyUP, but it descends through each joint's connected body
	/// instead of m_TetriFrom.
	/// </summary>
	public int GetValueRecursivlyDOWN()
	{
		BT_Generic_Item _Item = null;
		CustomFixedJoint _JoinData = GetComponent<CustomFixedJoint>();
		if( _JoinData!=null && _JoinData.connectedBody != null)
		{
			_Item = _JoinData.connectedBody.GetComponent<BT_Generic_Item>();
		}

		int _totalValue = (int)((float)m_Value * Mathf.Pow(10, (float)m_TenPow));

		if (_Item != null)
		{
			_totalValue += _Item.GetValueRecursivlyDOWN();
		}
		
		return _totalValue;
	}


	/// <summary>
	/// Get lower than can be computed today, if it's level 0 block then bad branch and leave
	/// </summary>
	/// <returns>the number at bottom</returns>
	public BT_Generic_Item GetLowestInChain()
	{
		// Follows joints downward. A joint found with no connected body is removed at once and the
		// item holding it is returned as the lowest.
		CustomFixedJoint _Joindata = gameObject.GetComponent<CustomFixedJoint>();

		if (_Joindata != null)
		{
			if (_Joindata.connectedBody != null)
			{
				//On continue la descente
				BT_Generic_Item item = _Joindata.connectedBody.GetComponent<BT_Generic_Item>();
				return item.GetLowestInChain();
			}
			else
			{
				DestroyImmediate(_Joindata);
			}


		}

		return this;
	}

	/// <summary>
	/// Both blocks reference the same FXSnapScript instance, which lets GetAttachedOther find the
	/// partner from either side. The animation is registered with FlashManager and drawn on top.
	/// </summary>
	public void CreateSnapFX(BT_Generic_Item itm2)
	{
		if (m_PrefabSnap == null)
		{
			m_PrefabSnap = Resources.Load("Prefab/FXSnapPlusPrefab") as GameObject;
		}
		GameObject go = Instantiate(m_PrefabSnap) as GameObject;

		go.GetComponent<FXSnapScript>().m_Block1 = this;
		go.GetComponent<FXSnapScript>().m_Block2 = itm2;

		go.GetComponent<FXSnapScript>().m_Block1.m_FixedFXSnap = go.GetComponent<FXSnapScript>();
		go.GetComponent<FXSnapScript>().m_Block2.m_FixedFXSnap = go.GetComponent<FXSnapScript>();

		SWF_Animation animation = go.GetComponentInChildren<SWF_Animation>();

		FlashManager.m_Instance.Add(animation);
		FlashManager.m_Instance.ShowOnTop(animation);
	}

	/// <summary>
	/// Starts from the item above bt, not bt itself, and climbs until an item's current RlMgr state
	/// is exactly RlDragNDrop. An exact type comparison means subclasses of that state do not
	/// match. Returns null at the top of the chain.
	/// </summary>
	public BT_Generic_Item findDraggedUp(BT_Generic_Item bt)
	{
		if (bt.m_JoinedFrom == null)
		{
			return null;
		}
		if (bt.m_TetriFrom == null)
		{
			return null;
		}
		BT_Generic_Item temp = bt.m_TetriFrom;
		if (temp.m_RlMgr != null)
		{
			if (temp.m_RlMgr.m_Current != null)
			{
				if(temp.m_RlMgr.m_Current.GetType() == typeof(RlDragNDrop))
				{
					return temp;
				}
			}
		}
		return findDraggedUp(temp);
	}

	/// <summary>
	/// Downward counterpart of findDraggedUp: it steps through the joint's connected body and stops
	/// with null at any missing link.
	/// </summary>
	public BT_Generic_Item findDraggedDown(BT_Generic_Item bt)
	{
		if (bt.GetComponent<CustomFixedJoint>() == null)
		{
			return null;
		}
		if (bt.GetComponent<CustomFixedJoint>().connectedBody == null)
		{
			return null;
		}
		if (bt.GetComponent<CustomFixedJoint>().connectedBody.GetComponent<BT_Generic_Item>() == null)
		
		{
			return null;
		}
		BT_Generic_Item temp = bt.GetComponent<CustomFixedJoint>().connectedBody.GetComponent<BT_Generic_Item>();
		if (temp.m_RlMgr != null)
		{
			if (temp.m_RlMgr.m_Current != null)
			{
				if (temp.m_RlMgr.m_Current.GetType() == typeof(RlDragNDrop))
				{
					return temp;
				}
			}
		}
		return findDraggedDown(temp);
	}
	/// <summary>
	/// The downward search takes precedence; the upward one runs only when it finds nothing.
	/// </summary>
	public BT_Generic_Item finddragged(BT_Generic_Item bt)
	{
		BT_Generic_Item temp = null;
		temp = findDraggedDown(bt);
		if (temp == null)
		{
			temp = findDraggedUp(bt);
		}
		return temp;
	}

	/// <summary>
	/// Returns null when there is no snap effect or when this item is neither of its two blocks.
	/// </summary>
	public BT_Generic_Item GetAttachedOther()
	{
		if (m_FixedFXSnap == null)
		{
			return null;
		}
		if (m_FixedFXSnap.m_Block1 == this)
		{
			return m_FixedFXSnap.m_Block2;
		}
		if (m_FixedFXSnap.m_Block2 == this)
		{
			return m_FixedFXSnap.m_Block1;
		}
		return null;
	}
	public void fx()
	{
		if (Prefab_FX == null)
		{
			Prefab_FX = Resources.Load<GameObject>("Prefab/FXNoEat");
		}

		// The effect is placed one unit further along z than the item.
		GameObject FX = Instantiate(Prefab_FX, transform.position + new Vector3(0.0f, 0.0f, 1.0f), Quaternion.identity) as GameObject;
		FXNoEat NE = FX.GetComponent<FXNoEat>();
		NE.Init(this);
	}


	private Transform shadow;
	private GameObject gFloor;
	/// <summary>
	/// Runs only when the item has moved more than 0.01 since the last draw. m_LastPos is updated
	/// only when a shadow exists.
	/// </summary>
	private void DrawShadow()
	{
		if (Vector3.Distance(transform.position, m_LastPos) > 0.01f)
		{
			if (shadow != null)
			{
				Vector3 vnPosShadow = shadow.position;

				Vector3 PositionSource = Vector3.zero;
				
				BT_TetriBlock_Item tetrstk = this as BT_TetriBlock_Item;
				if (tetrstk != null)
				{
					// A tetri block's shadow follows its computed centre and is visible only on
					// the bottom item of a chain, the one with nothing linked below.
					vnPosShadow = tetrstk.ComputeCenterPosition ();
					PositionSource = vnPosShadow;
					shadow.GetComponent<Renderer> ().enabled = tetrstk.m_TetriTo == null;
				}

				if (!gFloor)
				{
					gFloor = GameObject.Find ("Cube_Down");
				}
				BoxCollider col = (BoxCollider)gFloor.GetComponent<Collider> ();
				
				// Pins the shadow to the top face of the floor collider: its y position plus the
				// collider centre plus half its height.
				vnPosShadow.y = gFloor.transform.position.y + col.center.y + col.size.y / 2.0f;
				vnPosShadow.z = 1.0f;

				BT_Blob_Item blob = this as BT_Blob_Item;
				if (blob != null)
				{
					Vector3 vScale = m_shadowOriScale;
					vScale.x *= blob.m_CoeffX;
					
					shadow.localScale = vScale;
				}

				// Distance from the chain's bottom, taken as half the full value below the source
				// point, to the floor top. For items other than tetri blocks the source stays at
				// zero. Sinking below the floor is flipped and magnified tenfold, so 0.1 below
				// yields 1. Alpha is 0.5 - d/20: 4 units up gives 0.3.
				float disty = PositionSource.y - GetFullValue() / 2.0f - vnPosShadow.y;
				if (disty < 0.0f)
				{
					disty = -disty * 10.0f;
				}
				shadow.GetComponent<Renderer> ().material.SetColor("_TintColor", new Color( 1.0f,1.0f,1.0f,0.5f-disty/20.0f) );
				
				shadow.position = vnPosShadow;
				shadow.transform.rotation = Quaternion.identity;
				m_LastPos = transform.position;
			}
		}
	}

	private Vector3 m_LastPos = Vector3.zero;

	/// <summary>
	/// Order matters: RlMgr updates first, then map behaviour, shadow and inertia sampling, touch
	/// analysis, and finally the subclass update.
	/// </summary>
	public override void ManualUpdate()
	{
		m_RlMgr.ManualUpdate();

		if (IsOnMap)
		{
			UpdateBehaviour();
		}

		if(transform != null)
		{
		  DrawShadow();
			
		  m_InertiaCalculator.Add(transform.position);
		}


		Compute();
		CustomUpdate();

		// Counts frames in which a non-kinematic, unheld body moves at 0.06 or less while strictly
		// inside the screen. Off-screen resting frames neither count nor reset.
		if (m_Rigidbody && !m_Rigidbody.isKinematic && m_Rigidbody.velocity.magnitude <= 0.06f && !IsHoldRecurs())
		{
			Vector3 pos = this.transform.position;

			Vector3 screenpos = Camera.main.WorldToScreenPoint(pos);

			if (screenpos.x>0 && screenpos.x<Screen.width && screenpos.y>0 && screenpos.y<Screen.height)
			{
				NbFrameImmobile++;
				// Fires only on exactly the fifth frame. A body still resting after the timed
				// freeze ends counts on from five and is not frozen again until a moving frame
				// resets the counter.
				if (NbFrameImmobile == 5)
				{
					SetTimedKinematic(0.4f);
				}
			}
		}
		else if (m_KinematicEndTime == -1.0f)
		{
			NbFrameImmobile = 0;
		}
	}

	int NbFrameImmobile = 0;
	public abstract void CustomUpdate();

	virtual public void DestroyAllChain()
	{

	}

	/// <summary>
	/// Destroys the wrapper parent, which takes the item with it. The shadow was moved under
	/// "World" in Start, so it has to be destroyed separately.
	/// </summary>
	public void Destroy(bool _immediate=false)
	{
		FlashManager.m_Instance.Remove(GetComponentInChildren<SWF_Animation>());

		if (m_Bulle)
		{
			DestroyImmediate(m_Bulle);
		}

		if (_immediate)
		{
			DestroyImmediate(transform.parent.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy (transform.parent.gameObject);
		}
		BT_TetriBlock_Item stk = this as BT_TetriBlock_Item;
		if(stk!=null)
			UnityEngine.Object.Destroy(stk.m_CenterPicto);

		if (shadow)
		{
			UnityEngine.Object.Destroy (shadow.gameObject);
			}
	}

	/**
	 *  Show particule if the activity is important enough.
	 * */
	GameObject gsGround;
	GameObject gsBlock;
	private static GameObject FxFolder = null;
	/// <summary>
	/// The prefab is cached per instance but the folder and the delay are static. Smoke appears at
	/// the item's bottom, half its value below its centre. The next burst from any item is allowed
	/// after a random 0.05 to 0.2 s.
	/// </summary>
	private void ShowParticulesGround(float _Strength)
	{
		if (gsGround == null)
		{
			gsGround = Resources.Load("Prefab/FX/SmokeGround") as GameObject;
			FxFolder = GameObject.Find("FxFolder");
		}

		if (Time.time > TimeDelay_Ground)
		{
			GameObject gsMoving = Instantiate(gsGround, transform.position + new Vector3(0.0f, -m_Value / 2.0f, -1.0f), Quaternion.Euler(270.0f, 0.0f, 0.0f)) as GameObject;
			if (FxFolder != null)
			{
				gsMoving.transform.parent = FxFolder.transform;
			}

			SoundMgr.PlaySoundOnCam("Sound/INTNUM_rebondv2_02", _Strength);
			TimeDelay_Ground = Time.time + Random.Range(0.05f,0.2f);
		}
	}

	/// <summary>
	/// Spawns at the first contact point; the shared delay here is a random 0.35 to 0.6 s.
	/// </summary>
	private void ShowParticulesBlock(Collision c, float _Strength)
	{
		if (gsBlock == null)
		{
			gsBlock = Resources.Load("Prefab/FX/SmokeBlock") as GameObject;
			FxFolder = GameObject.Find("FxFolder");
		}

		if (Time.time > TimeDelay_Block)
		{
			GameObject gsMoving = Instantiate(gsBlock, c.contacts[0].point + new Vector3(0.0f, 0.0f, -1.0f), Quaternion.Euler(270.0f, 0.0f, 0.0f)) as GameObject;
			if (FxFolder != null)
			{
				gsMoving.transform.parent = FxFolder.transform;
			}

			SoundMgr.PlaySoundOnCam("Sound/Gameplay/INTNUM_rebondcopain_01", _Strength);
			TimeDelay_Block = Time.time + Random.Range(0.35f, 0.6f);
		}
	}

	private void OnCollisionEnter(Collision c)
	{
		float _velocity = m_Rigidbody.velocity.magnitude;
		float _fx_strength = _velocity;

		// Raw speed picks the threshold, while speed / 40 clamped to 0.75 sets the sound volume. A
		// speed of 20 plays at 0.5, and anything over 30 plays at 0.75.
		_velocity /= 40.0f;
		_velocity = Mathf.Clamp(_velocity, 0.0f, 0.75f);
		if (this is BT_TetriBlock_Item)
		{
			//Si le bloc est le dos plaqué sur le ground
			if (c.gameObject.name == "Cube_Down")
			{
				if (_fx_strength > 6.0f)
				{
					ShowParticulesGround(_velocity);
				}
			}
			else
			{
				if (_fx_strength > 0.5f)
				{
					ShowParticulesBlock(c, _velocity);
				}
			}
		}
		// Only solid colliders whose parent's name contains "Block" reach Collideblock, and blobs
		// never do.
		if(!c.collider.isTrigger)
		{
			if(! (this is BT_Blob_Item))
			{
				if(c.collider.transform.parent)
				{
					if(c.collider.transform.parent.gameObject.name.Contains("Block"))
					{
						Collideblock(c.collider);										
					}
				}
			}
		}				
	}

	/// <summary>
	/// Lorsque le collider de base entre en collision 
	/// </summary>
	/// <param name="g">Game object.</param>
	public virtual void Collide(GameObject g)
	{
	}

	/// <summary>
	/// Lorsque le collider de base du block entre en collision avec un BT_Block
	/// </summary>
	/// <param name="other">Other.</param>
	public void Collideblock(Collider other)
	{
		// When this item is free, a rigidbody above it with a different power of ten is bounced up
		// at 10 with a random sideways speed between -5 and 5. Equal powers leave it alone.
		if (!isHold)
		{
			Rigidbody _OtherRb = other.GetComponent<Rigidbody>();

			if (_OtherRb)
			{
				if (_OtherRb.position.y > m_Rigidbody.position.y)
				{
					BT_Generic_Item _OtherGen = _OtherRb.GetComponent<BT_Generic_Item>();
					if (_OtherGen)
					{
						if (_OtherGen.m_TenPow != m_TenPow)
						{
							_OtherGen.m_Rigidbody.velocity = new Vector3((Random.value - 0.5f) * 10f, 10f, 0f);
							_OtherGen.fx();
							SoundMgr.PlaySoundOnCam("Sound/splop", 0.4f);
						}
					}
				}

			}
		}
	}
	
	public void Collideball(Collider other)
	{
		if (!isHold)
		{
			if (other.GetComponent<Rigidbody>())
			{
				BT_Ball_Item otherball = other.GetComponent<BT_Ball_Item>();
				if (otherball != null)
				{
					BT_Ball_Item thisball = this as BT_Ball_Item;
					if (thisball != null)
					{
						// Of two touching balls, only the one released from hold more recently
						// triggers, with ties going to the higher instance ID, so a pair is
						// handled once. The explosion normal swaps the x and y of the centre
						// offset, so (2,1) becomes (1,2), at the midpoint of the two centres.
						if (otherball.m_LastHoldRelease < thisball.m_LastHoldRelease || (otherball.m_LastHoldRelease == thisball.m_LastHoldRelease && otherball.GetInstanceID() < thisball.GetInstanceID()))
						{
							BT_Generic_Item otheritem = other.GetComponent<Rigidbody>().GetComponent<BT_Generic_Item>();
							if (otheritem != null)
							{
								if (otheritem.m_TenPow != m_TenPow || otheritem is BT_Ball_Item)
								{
									Vector3 normal = transform.position - otheritem.transform.position;
									normal = new Vector3(normal.y, normal.x, 0);
									Vector3 pos = (transform.position + otheritem.transform.position) / 2.0f;
									SliceManager.Explode(normal, pos, this.GetGenericRoot() as BT_Ball_Item, otheritem.GetGenericRoot() as BT_Ball_Item);
									otheritem.fx();
								}
							}
						}
					}
				}
			}
		}
	}

	private void OnTriggerEnter(Collider collision)
	{
		if (this is BT_Ball_Item)
		{
			if(collision.gameObject.tag == "GroundCollider")
			{		
				// A ball entering a ground trigger reverses at half speed, and nothing else in
				// this handler runs.
				m_Rigidbody.velocity = -m_Rigidbody.velocity * 0.5f;
				return;
			}
		}

		if(collision.gameObject.IsTypeOf<BT_Generic_Item>())
		{
			if (m_OnTriggerEnter != null)
			{
				m_OnTriggerEnter(collision.gameObject.GetComponent<BT_Generic_Item>());
			}
		}

		if (!collision.isTrigger)
		{
			if (collision.gameObject != null)
			{
				Collide(collision.gameObject);
			}
		}

		// The stay callback is invoked here, on entry, right after the enter callback.
		if (collision.gameObject.IsTypeOf<BT_Generic_Item>())
		{
			if (m_OnTriggerStay != null)
			{
				m_OnTriggerStay(collision.gameObject.GetComponent<BT_Generic_Item>());
			}
		} 
		
			// Blobs and tetri blocks stop here; only other kinds go on to the ball check.
			if (this is BT_Blob_Item)
			{
				return;
			}
		if (this is BT_TetriBlock_Item)
		{
			return;
		}
			BT_Ball_Item item = collision.gameObject.GetComponent<BT_Ball_Item>();
			if (!collision.isTrigger)
			{
				if (item != null)
				{
					// Balls already in this item's chain are skipped, so linked items never
					// trigger Collideball on each other.
					if (!item.GetItmList().Contains(this))
					{
						Collideball(collision.GetComponent<Collider>());
					}
				}
			} 
	}
	
	private void OnTriggerExit(Collider _col)
	{
		if (m_OnTriggerExtit != null)
		{
			if (GameObjectExtension.IsTypeOf<BT_Generic_Item>(_col.gameObject))
			{
				m_OnTriggerExtit(_col.GetComponent<BT_Generic_Item>());
			}
		}
	}

	/// <summary>
	/// The base checks only this item; subclasses may extend the check to the whole chain.
	/// </summary>
	public virtual bool IsHoldRecurs()
	{
		return isHold;
	}
	
	public bool isHold = false;

	public override void OnTouchDown()
	{
		base.OnTouchDown();

		// The event is recorded before the follow check, so touch timing is tracked even for a
		// ball that is following and is not marked as held.
		RecordEvent(BT_Generic_Item.TouchEvent.TouchDown);

		BT_Ball_Item ball = this as BT_Ball_Item;
		if (ball != null && ball.m_Follow != null)
		{
			return;
		}

		isHold = true;

		if (m_RlMgr)
		{
			m_RlMgr.TouchDown();
		}
	}

	public float TouchUpTime;

	public override void OnTouchUp()
	{
		base.OnTouchUp();

		// As in OnTouchDown, a following ball records the event but keeps its hold state.
		RecordEvent(BT_Generic_Item.TouchEvent.TouchUp);

        BT_Ball_Item ball = this as BT_Ball_Item;
        if (ball != null && ball.m_Follow!=null)
        {
            return;
        }

        isHold = false;
        TouchUpTime = Time.time;
        m_RlMgr.TouchUp();

        if (m_Bulle)
        {
            DestroyImmediate(m_Bulle);
        }

        // The released object is passed to the currently selected rocket.
        if (RocketScript.CurrentSelected)
        {
            RocketScript.CurrentSelected.OnUserPay(this.gameObject);
        }
	}

	/// <summary>
    /// GetPredictedValue: Predict what the value will be after the movement
    /// </summary>
    /// <returns>the predicted value</returns>
    public int GetPredictedValue()
    {
		return m_Value;
    }

	/// <summary>
	/// GetFullValue: Get complete value of all chained item not slided
	/// </summary>
	/// <returns>the full value</returns>
	public virtual int GetFullValue()
	{
		return 0;
	}


	#region GenericMethod

	/// <summary>
	/// returns if we can configure from a specific config
	/// </summary>
	/// <param name="_conf">the config interface</param>
	/// <returns>true if the config has the right type</returns>
	public bool CanConfig(IConfig _conf)
	{
		return (_conf as NumConfig) != null;
	}

	/// <summary>
	/// Configures from a config
	/// </summary>
	/// <param name="_config">the config</param>
	public void Configure(IConfig _config)
	{
		NumConfig _numconfig = _config as NumConfig;

		m_TenPow = _numconfig.TenPower;
		
		m_Value = _numconfig.Value;

		m_NumType = _numconfig.NumT;

		transform.position = _numconfig.Position;
	}

	/// <summary>
	/// get config of this object in an IConfig
	/// </summary>
	/// <returns>returns an iconfig, that depend on what object it is</returns>
	public IConfig GetConfig()
	{
        return GenerateConfig();
	}
	protected virtual IConfig GenerateConfig()
	{
		NumConfig _conf = new NumConfig();
		
		_conf.Position = transform.position;

		_conf.Value = m_Value;
		
		_conf.NumT = m_NumType;

		_conf.TenPower = m_TenPow;

        // GetFullValue returns 0 here unless a subclass overrides it.
        _conf.FullValue = GetFullValue();

        // GetItmList already excludes this item; SubValue receives the values of the other chained
        // items.
        List<BT_Generic_Item> _lst = GetItmList();

        for (int i = 0; i < _lst.Count;i++)
        {
            if(_lst[i] != this)
            {
                _conf.SubValue.Add(_lst[i].m_Value);
            }
        }

		return _conf;
	}

	/// <summary>
	/// Fetches the rigidbody lazily, so this works even before Start runs. The shared NbKinematic
	/// count stays balanced only if each call is matched by one EndTimedKinematic.
	/// </summary>
	public void SetTimedKinematic(float f)
	{
		if (m_Rigidbody == null)
		{
			m_Rigidbody = GetComponent<Rigidbody>();
		}

		m_Rigidbody.isKinematic = true;
		m_KinematicEndTime = Time.time + f;
		NbKinematic++;
	}

	/// <summary>
	/// A value of -1 means no timed freeze is pending; ManualUpdate relies on this when deciding
	/// whether to reset its frame counter.
	/// </summary>
	public float m_KinematicEndTime = -1.0f;

	/// <summary>
	/// Besides ending the freeze, this forces gravity on and marks no freeze pending.
	/// </summary>
	public void EndTimedKinematic()
	{
		m_Rigidbody.isKinematic = false;
		m_Rigidbody.useGravity = true;
		m_KinematicEndTime = -1.0f;
		NbKinematic--;
	}

	private static int NbKinematic = 0;
	#endregion
}
