/*
 * Drives one number block in a chain of stacked blocks: the chain is walked upward through
 * m_TetriFrom to its root and downward through m_TetriTo, and fixed joints
 * (CustomFixedJoint.connectedBody) tie each block to the next. ManualStart must run before
 * CustomUpdate, because it creates the touch trigger and takes the physics collider that later
 * collider resizing relies on. Slice splits a block into two pieces and queues their creation on
 * the scene action manager before destroying the block. Each CustomUpdate destroys a chain that
 * sinks below the floor marker "Cube_Down", eases rotation around the chain centre, and stretches
 * the colliders over the blocks linked below.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class BT_TetriBlock_Item : BT_Generic_Item
{
	public Collider m_ColliderTouch;
	public Collider m_ColliderPhysic;
	public BoxCollider m_ColliderStone;

	/// <summary>
	/// Starts at -1 so the first AddingFloorPatch call always differs from the computed offset and
	/// sizes the touch collider.
	/// </summary>
	private float m_LastOffset = -1f;

	/// <summary>
	/// When true, Slice returns at once and the block can only be moved.
	/// </summary>
	public bool m_AllowOnlyMove = false;

	public GameObject m_CenterPicto;

	public Fake10 Fk10;

	/// <summary>
	/// Rotation animation state: eased from TargetRotationOld to TargetRotation over RotDuration
	/// seconds, and RotStartTime of -1 means no animation is running.
	/// </summary>
	public float TargetRotationOld;
	public float TargetRotation;
	public float RotDuration = 1f;
	public float RotStartTime;

	public override void OnSimpleTouchDown()
	{
	}

	public override void OnDoubleTouchDown()
	{
	}

	/// <summary>
	/// Returns early when an RlMgr is already present, so repeated calls never add a second manager
	/// or duplicate rules.
	/// </summary>
	public void InitRules()
	{
		if (GetComponent<RlMgr>() != null)
		{
			return;
		}
		m_RlMgr = base.gameObject.AddComponent<RlMgr>();
		{
			m_RlMgr.Add(new RlEat(), -1);
			m_RlMgr.Add(new RlSnap(), -1);
		}
		m_RlMgr.Add(new RlDragNDrop(), -1);
	}

	public override void ManualStart()
	{
		StartTime = Time.time;
		m_NumType = NumFactory.NumType.BLOC;
		// The collider already on the object handles physics; the added trigger BoxCollider
		// handles touch and is resized by AddingFloorPatch.
		m_ColliderPhysic = GetComponent<Collider>();
		m_ColliderTouch = base.gameObject.AddComponent<BoxCollider>();
		m_ColliderTouch.isTrigger = true;

		FlashManager.m_Instance.Add(GetComponentInChildren<SWF_Animation>());

		InitRules();

		StartPosition = this.transform.position;
		// Blocks with children hide their own renderer.
		if (transform.childCount != 0) GetComponent<Renderer>().enabled = false;
		base.gameObject.AddComponent<AudioSource>();

		//Cut
		CreateCutPoint();

		ApplyRoot(null);

		//Pow
		if (m_TenPow > 0)
		{
			// For m_TenPow 2 and m_Value 7 this loads the texture
			// "NumbGenerator/Input/Block/100/fl07"; it needs a child named "Fire" and a parent
			// transform.
			string s = Mathf.Pow(10f,(float)m_TenPow).ToString();

			//remove old
			UnityEngine.Object.Destroy(transform.FindChild("Fire").gameObject);

			//add new
			GameObject OrgTetris = (GameObject)Resources.Load("Prefab/Fire");
			GameObject BubleHeader = (GameObject) GameObject.Instantiate(OrgTetris, transform.position, Quaternion.identity);
			BubleHeader.name = "Fire2";
			BubleHeader.transform.parent = transform;
			BubleHeader.GetComponent<Renderer>().enabled = true;
			BubleHeader.GetComponent<Renderer>().material = new Material(Shader.Find("Particles/Alpha Blended"));
			BubleHeader.GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("NumbGenerator/Input/Block/"+s+"/fl" + m_Value.ToString("00"));
			float h = BubleHeader.GetComponent<Renderer>().material.mainTexture.height;
			float w = BubleHeader.GetComponent<Renderer>().material.mainTexture.width;
			// Scales the texture to 1.28 units high, then divides the height by m_Value: a 256x128
			// texture gives NamGo 0.005, so x = 0.64 and y = 1.28 / m_Value.
			float NamGo = 1.28f / h;
			BubleHeader.transform.localScale = new Vector3(w*NamGo,h*NamGo/m_Value,1f);
			BubleHeader.transform.position = transform.parent.position + new Vector3(0,m_Value,-3f);
			BubleHeader.gameObject.AddComponent<AutoRotate>();
		}
	}

	/// <summary>
	/// Does nothing without a rigidbody; otherwise toggles gravity and turns the box collider on or
	/// off by its depth instead of disabling it.
	/// </summary>
	public override void SetPhysic(bool _b)
	{
		if (m_Rigidbody == null)
		{
			return;
		}
		m_Rigidbody.useGravity = _b;

		if (m_ColliderPhysic == null)
		{
			m_ColliderPhysic = GetComponent<Collider>();
		}

		BoxCollider BC = (BoxCollider) m_ColliderPhysic;
		Vector3 size = BC.size;
		if (_b)
		{
			//Active
			BC.center = m_ColliderCenter;
			size.z = 1f;
		}
		else
		{
			//Inactive
			if (size.z != 0)
			{
				m_ColliderCenter = BC.center;
			}
			Vector3 center = BC.center;
			center.z -= 2;
			BC.center = center;
			size.z = 0;
		}
		BC.size = size;
	}

	/// <summary>
	/// firstpart is the size of the lower piece and the rest goes to the upper one: m_Value 5 with
	/// firstpart 2 gives parts 2 and 3; values of 1 or less are never split.
	/// </summary>
	public void Slice (int firstpart)
	{
		BT_Generic_Item OldTarget = this;
		if (OldTarget.m_Value <= 1) {
			return;
		}

		if (m_AllowOnlyMove) return;		

		//suppress hurt
		if (Fk10 != null) Destroy(Fk10.AudioS.gameObject);

		//show tuto
		TutoSlice ts = FindObjectOfType<TutoSlice>();
		if(ts) ts.Restore();

		SliceManager SM = FindObjectOfType<SliceManager>();
		List<BT_Generic_Item> BranchList = GetItmList();
		BranchList.Add (this);
		// Every item from GetItmList plus this block turns kinematic for Act_EatBlock.td1 and
		// cannot be sliced again until that delay ends.
		for (int i = 0; i < BranchList.Count; i++) {
			BranchList[i].SetTimedKinematic(Act_EatBlock.td1);
			BranchList[i].UpdateNextAllowedSliceTime(Time.time + Act_EatBlock.td1);
		}

		int SecondPart = OldTarget.m_Value - firstpart;
		int FullValue = GetFullValue();
		int MinusValue = GetValueRecursivlyUP() - m_Value + SecondPart;
		// Random.Range with ints excludes 3, so the subtraction sentence is spoken on average once
		// in three slices, while the knowledge is always recorded.
		if (Random.Range(0, 3) == 0)
		{
			NbrSoundMgr.PlayNumberSentence(
				new List<string>()
				{ FullValue.ToString(), "MINUS", MinusValue.ToString(), (FullValue - MinusValue).ToString() }, 
				NbrSoundMgr.Option.BASE);
		}
		DeclareKnowledgeSubstraction(FullValue, MinusValue);

		BT_Generic_Item FromTetriTo = null;
		// A follow-up eat launcher is queued only when the block both comes from another block and
		// has m_FixedFXSnap set.
		if (m_TetriFrom != null && m_FixedFXSnap != null)
		{
			FromTetriTo = m_TetriFrom;
		}

		BT_TetriBlock_Item JoinedFromTetri = null;
		BT_TetriBlock_Item TetriFrom = null;
		BT_Generic_Item dragned = null;

		dragned = finddragged(OldTarget);

		// Any item still being dragged is dropped first.
		if (dragned != null) //drop s'il y en avait
		{
            dragned.OnTouchUp();
		}

		if (OldTarget.GetComponent<CustomFixedJoint>() && OldTarget.GetComponent<CustomFixedJoint>().connectedBody)
		{
			JoinedFromTetri = OldTarget.GetComponent<CustomFixedJoint>().connectedBody.GetComponent<BT_TetriBlock_Item>();
		}

		if (OldTarget.m_TetriFrom)
		{
			TetriFrom = OldTarget.m_TetriFrom as BT_TetriBlock_Item;
		}

		// Centre of the bottom unit of the block: m_Value 5 at y 10 gives 10 - 2.5 + 0.5 = 8, and
		// with firstpart 2 the smoke appears at y 10, the cut line.
		Vector3 SlicePos = OldTarget.gameObject.transform.position + new Vector3(0,-(OldTarget.m_Value / 2f) + 0.5f, 0);

		List<int> SlicedParts = new List<int> ();
		SlicedParts.Add (firstpart);
		SlicedParts.Add (SecondPart);
		ShowParticulesSlice (SlicePos + new Vector3 (0, firstpart, 0));

		// Slice
		Act_CreateNumbList CreateNewNumbers = new Act_CreateNumbList (SlicedParts, SlicePos, JoinedFromTetri, TetriFrom, OldTarget.m_TenPow, false);
		NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add (CreateNewNumbers);

		if (FromTetriTo)
		{
			NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(new Act_EatBlockLauncher(FromTetriTo, CreateNewNumbers, null, TetriFrom, true));
		}

		// The old block is destroyed only after the replacement actions are queued.
		OldTarget.Destroy(false);
	}

	/// <summary>
	/// Clamps both values to the array bounds and adds one to the cell at zero-based indices: a
	/// total of 12 in a 10-wide array lands in cell 9.
	/// </summary>
	private void DeclareKnowledgeSubstraction(int _Total, int _Minus)
	{
		KnowledgeArray2I k = (KnowledgeArray2I)GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetKnowledge("Substraction");
		if (_Total > k.GetLength(0)) _Total = k.GetLength(0);
		if (_Minus > k.GetLength(1)) _Minus = k.GetLength(1);
		k.Increase(_Total - 1, _Minus - 1, 1);
	}

	private void ShowParticulesSlice (Vector3 p)
	{
		GameObject SmokeSlice = (GameObject)Resources.Load("Prefab/FX/SmokeSlice");
		Instantiate (SmokeSlice, p + new Vector3(0,0,-1), Quaternion.Euler (270, 0, 0));
	}

	/// <summary>
	/// Returns this block first, then each ancestor up to the root, by recursion through
	/// m_TetriFrom.
	/// </summary>
	public override List<BT_Generic_Item> GetItmRecursivlyUP()
	{
		BT_Generic_Item CurrItm = null; 
		if (m_TetriFrom != null)
		{
			CurrItm = m_TetriFrom;
		}

		List<BT_Generic_Item> l = new List<BT_Generic_Item>(10);
		l.Add (this);
		if (CurrItm != null) 
		{
			l.AddRange(CurrItm.GetItmRecursivlyUP ());
		}

		return l;
	}

	/// <summary>
	/// Follows joint connections downward, bringing each linked block's animation on top; a joint
	/// with no connected body is removed at once. Returns the incoming Nb plus one when a linked
	/// block exists.
	/// </summary>
	public override int SetPhysic_ChainDown(bool _b, int Nb = 0)
	{
		SetPhysic (_b);
		CustomFixedJoint CFJ = gameObject.GetComponent<CustomFixedJoint> ();
		if (CFJ != null)
		{
			if (CFJ.connectedBody != null)
			{
				BT_Generic_Item grandson = CFJ.connectedBody.GetComponent<BT_Generic_Item>();
				grandson.SetPhysic_ChainDown (_b, Nb + 1);
				FlashManager.m_Instance.ShowOnTop (grandson.GetComponentInChildren<SWF_Animation> ());
				Nb++;
			}
			else
			{
				DestroyImmediate(CFJ);
			}
		}
		return Nb;
	}
	/// <summary>
	/// Same as SetPhysic_ChainDown, but walks toward the root through m_TetriFrom.
	/// </summary>
	public override int SetPhysic_ChainUp(bool _b, int Nb = 0)
	{
		SetPhysic (_b);
		if (m_TetriFrom != null)
		{
			BT_Generic_Item grandfather = m_TetriFrom;
			grandfather.SetPhysic_ChainUp (_b, Nb + 1);
			FlashManager.m_Instance.ShowOnTop (grandfather.GetComponentInChildren<SWF_Animation> ());
			Nb++;
		}
		return Nb;
	}

	/// <summary>
	/// Sums value times ten to the power of m_TenPow from the root down through m_TetriTo: a root
	/// of 3 with m_TenPow 1, followed by a 4 with m_TenPow 0, gives 34; after 1000 steps it logs
	/// and returns 0.
	/// </summary>
	public override int GetFullValue()
	{
		int s = 0;
		BT_TetriBlock_Item cim2 = GetRoot ();
		BT_TetriBlock_Item cim = null;
		CustomFixedJoint pcim = null;
		int SecuGFV = 0;
		do {
			SecuGFV++;
			if (SecuGFV > 1000)
			{
				Debug.Log ("Crash avoided in GetFullValue()!");
				return 0;
			}
			cim = cim2.m_TetriTo as BT_TetriBlock_Item;
			s += cim2.m_Value * (int)(Mathf.Pow (10, cim2.m_TenPow));
			cim2 = cim;
		} while (cim != null);
		return s;
	}

	/// <summary>
	/// Returns this block, then every block after it through m_TetriTo.
	/// </summary>
	public override List<BT_Generic_Item> GetItmRecursivlyDOWN()
	{
		List<BT_Generic_Item> l = new List<BT_Generic_Item>(1);
		l.Add (this);
		if (m_TetriTo != null) 
		{
			l.AddRange (m_TetriTo.GetItmRecursivlyDOWN ());
		}
		return l;
	}

	/// <summary>
	/// Ignores a repeated target and blocks joined to another; an angle of 270 is stored as -90.
	/// </summary>
	public void InitRotInterpol(float r, bool IsImmediate = false)
	{
		if (r == TargetRotation) {return;}
		if (m_JoinedFrom != null) {return;}
		if (r == 270) {r = -90;}

		if (r != TargetRotation)
		{
			TargetRotationOld = transform.localRotation.eulerAngles.z;

			// Immediate mode rotates at once by the difference and leaves RotStartTime at -1, so
			// CustomUpdate starts no animation.
			if (IsImmediate)
			{
				Vector3 cphs = ComputeCenterPosition ();
				RotateAllBlock(cphs, r-TargetRotationOld);
				TargetRotation = r;

				RotStartTime = -1f;
			}
			else
			{
				// Brings the start angle into -180..180, so going from 350 to 0 eases from -10 to
				// 0 rather than through a full turn.
				if(TargetRotationOld > 180)
				{
					TargetRotationOld -= 360;
				}
				TargetRotation = r;
				RotStartTime = Time.time;
			}
		}
	}

	public override void CustomUpdate()
	{
		//###> TetriDestructor Contact Version
		Vector3 destructorPos = GameObject.Find("Cube_Down").transform.position + new Vector3(0, 0.5f, 0);
		BT_TetriBlock_Item r = GetRoot();
		if (SceneManager.GetActiveScene().name != "ScIntroPuzzle")
		{
			if (r.transform.position.y + (r.m_Value / 2f) < destructorPos.y + 0.2f)
			{
				if (!IsHoldRecurs())
				{
					BT_ToolBox_Destructor.Instance.RemoveValue(GetFullValue());
					DestroyAllChain();
				}
				return;
			}
		}
		// <###

		if (m_KinematicEndTime != -1 && m_KinematicEndTime < Time.time && m_Rigidbody && m_Rigidbody.isKinematic)
		{
			EndTimedKinematic();
		}

		// A mustDestroyAt of 0 means no destruction is scheduled.
		if (mustDestroyAt != 0 && mustDestroyAt < Time.time)
		{
			GameObject flash = (GameObject) Resources.Load("2D/Particules/Prefab_nuageNoir");
			Instantiate(flash, transform.position, Quaternion.identity);
			Destroy(false);
		}
		RefreshCollider ();

		//animation placement
		if (m_JoinedFrom == null)
		{
			if (RotStartTime != -1)
			{
				// The rotation is reset each frame before RotateAllBlock, so the eased angle is
				// applied as an absolute value rather than added to the last frame.
				gameObject.transform.localRotation = Quaternion.identity;

				Vector3 center = ComputeCenterPosition();

				float p = (Time.time - RotStartTime) / RotDuration;
				// Once p reaches 1 the animation stops, but this frame's final value is still
				// applied.
				if (p >= 1)
				{
					RotStartTime = -1;
				}

				float valz = InterpolateFct.ElasticEaseOut(p, TargetRotationOld, TargetRotation - TargetRotationOld, 1f);
				RotateAllBlock(center, valz);
			}
			else if(isHold)
			{
				gameObject.transform.localRotation = Quaternion.identity;

				Vector3 center = ComputeCenterPosition();
				RotateAllBlock(center, TargetRotation);
			}
		}

		if(m_CenterPicto)
		{
			// The centre picto shows only while held in ScPuzzle, and is destroyed once the block
			// is joined to another.
			m_CenterPicto.SetActive (isHold && SceneManager.GetActiveScene ().name == "ScPuzzle");
		}
		if ( m_JoinedFrom != null && m_CenterPicto )
		{
			UnityEngine.Object.Destroy(m_CenterPicto.gameObject);
		}
	}

	/// <summary>
	/// Turns only this block's transform about the z axis through the given point.
	/// </summary>
	private void RotateAllBlock (Vector3 v3, float val)
	{
		BT_TetriBlock_Item l = this;

		l.transform.RotateAround (v3, new Vector3(0,0,1), val);

	}

	/// <summary>
	/// Pivot at the middle of the whole chain: a root of value 3 with a full value of 8 gives a y
	/// offset of 1.5 - 4 = -2.5, turned by the root's rotation, with z forced to -10.
	/// </summary>
	public Vector3 ComputeCenterPosition()
	{
		BT_TetriBlock_Item l = GetRoot();
		Vector3 cphs = l.transform.position;
		Vector3 MoveCenter = Vector3.zero;
		float Nbb = l.m_Value;
		float FullValue = l.GetFullValue();

		MoveCenter.y += Nbb/2;
		MoveCenter.y -= FullValue/2;
		Vector3 bt_xyz = l.transform.localRotation * MoveCenter;

		cphs = cphs + bt_xyz;
		cphs.z = -10;
		
		return cphs;
	}

	public override BT_Generic_Item GetGenericRoot()
	{
		return GetRoot ();
	}

	/// <summary>
	/// Climbs m_TetriFrom to the top; after 1000 steps it reports once and returns the block
	/// reached so far.
	/// </summary>
	public BT_TetriBlock_Item GetRoot()
	{
		BT_TetriBlock_Item itr = this;

		int SecuGetRoot = 0;
		while (itr.m_TetriFrom != null) {
			SecuGetRoot++;
			if (SecuGetRoot > 1000) {
				BugFix.ReportOnce ("BT_TetriBlock_Item.GetRoot", "Crash Avoided !!!!!!!");
				break;
			}
			itr = itr.m_TetriFrom as BT_TetriBlock_Item;
		}

		return itr;
	}

	/// <summary>
	/// Reads the next jointed block before destroying the current one, starting from the root and
	/// stopping at the first block without a connected body.
	/// </summary>
	public override void DestroyAllChain ()
	{
		BT_TetriBlock_Item cim = GetRoot ();
		BT_TetriBlock_Item pcim = null;
		do
		{
			if (cim.GetComponent<CustomFixedJoint> () != null) {
			Rigidbody rbh = cim.GetComponent<CustomFixedJoint> ().connectedBody;
			if (rbh == null) {
				pcim = null;
			}
			else {
				pcim = rbh.GetComponent<BT_TetriBlock_Item> ();
			}
			}
			else {
				pcim = null;
			}
			cim.Destroy(false);
			cim = pcim;
		} while (pcim != null);
	}

	/// <summary>
	/// True when any block from the root down through m_TetriTo is held.
	/// </summary>
	public override bool IsHoldRecurs()
	{
		BT_TetriBlock_Item cim = GetRoot ();
		BT_TetriBlock_Item pcim = null; 
		do
		{
			if (cim.m_TetriTo != null) {
				pcim = (BT_TetriBlock_Item)cim.m_TetriTo;
			}
			else {
				pcim = null;
			}
			if (cim.isHold )
			{
				return true;
			}
			cim = pcim;
		} while (pcim != null);
		return false;
	}

	private void AddingFloorPatch()
	{
		float offset = 0;

		const float MaxOffset = 1.32f;
		// The offset scales with the camera: orthographicSize 8 gives 1.32. The touch box grows by
		// offset / m_Value in height and by 0.4 / 7 per unit of orthographicSize in width, shifted
		// right by half that margin.
		offset = MaxOffset * Camera.main.orthographicSize / 8;

		if (m_LastOffset != offset)
		{
			const float X_margeLR = 0.4f;
			float X_Hitbox = X_margeLR / 7;
			X_Hitbox *= Camera.main.orthographicSize;
			float offs = offset / m_Value;
			(m_ColliderTouch as BoxCollider).size = new Vector3(1f + X_Hitbox, offs + 1f, 0.5f);
			(m_ColliderTouch as BoxCollider).center = new Vector3(X_Hitbox / 2f, 0, 0);
			m_LastOffset = offset;
		}
	}

	/// <summary>
	/// i collects the values of all blocks after this one through m_TetriTo. With local y scale f =
	/// 3 and 5 units below, f2 = (5 + 3) / 3 local units, which is 8 world units covering the whole
	/// rest of the chain.
	/// </summary>
	public void RefreshCollider(int i = 0, bool force = false)
	{
		AddingFloorPatch();

		BT_TetriBlock_Item tmp = m_TetriTo as BT_TetriBlock_Item;
		while (tmp != null) {
			i += tmp.m_Value;
			tmp = tmp.m_TetriTo as BT_TetriBlock_Item;
		}

		float otherval = i;
		float f = transform.localScale.y;
		float f2 = 1f / f;
		f2 *= otherval + f;

		DisablingCollisionOnStickedRod(otherval, f, f2, force);
		DisablingTouchOnStickedRod(otherval, f, f2);
	}
	
	private void DisablingCollisionOnStickedRod(float otherval, float f, float f2, bool force)
	{
		// A forced refresh with nothing below leaves the physics collider untouched.
		if (force && otherval == 0)
		{
			return;
		}

		BoxCollider BC = (BoxCollider) m_ColliderPhysic;

		Vector3 size = BC.size;
		if (size.y != f2) {
			size.y = f2 ;
			BC.size = size;
		}

		Vector3 center = BC.center;
		// Centre lowered to the middle of the covered span: (8 / 2 - 1.5) * -1/3 = -0.833 local
		// units, which is -2.5 world units.
		center.y = (otherval + f) / 2f - f / 2f;
		center.y *= -1f / f;
		BC.center = center;
	}

	private void DisablingTouchOnStickedRod(float otherval, float f, float f2)
	{
		// The touch collider follows the span only when it exceeds 10 units, and it is turned off
		// for a block joined to another.
		if (m_ColliderTouch && otherval + f > 10) {
			BoxCollider BC = (BoxCollider)m_ColliderTouch;
			Vector3 size = BC.size;
			size.y = f2;
			BC.size = size;
			Vector3 center = BC.center;
			center.y = (otherval + f) / 2f - f / 2f;
			center.y *= -1f / f;
			BC.center = center;
		}
		if (m_ColliderTouch && m_JoinedFrom != null)
		{
			m_ColliderTouch.enabled = false;
		}
	}
}
