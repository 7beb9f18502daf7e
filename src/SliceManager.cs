using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Swipe slicing of blocks, bead links and blobs. canbeSlided and GestureIsChoose are static and
/// shared with ScrollScript, and decide whether the current drag scrolls or slices.
/// </summary>
public class SliceManager : Touchable
{
	public static bool canbeSlided = false;
	public static bool GestureIsChoose;
	bool isHold;
	public Vector2 _down = Vector2.zero;
	public Vector2 _up = Vector2.zero;
	Rect r = new Rect(0, 0, .0f, .0f);

	//gameobject du particle
	GameObject particle;
	//we save here the mouse position to use it when double click
	public Vector3 m_MousePos = Vector3.zero;

	public float m_TimeStart;
	public int m_lastPeriod;

	// save the position linked with the last slice
	public Vector3 m_lastSlicePos = Vector3.zero;

	float LastStart;

	int lastTouchID = -1;

	//prefab du particle
	GameObject ParticlePrefab;

	/// <summary>
	/// Redefine the input scrolling
	/// prevent if main object is not built
	/// maybe a good idea to enable this script when main object is instanciated
	/// </summary>
	void Start()
	{
		if (!SceneManager.GetActiveScene().name.Contains("WorldMap") && !m_ForbidScroll)
		{
			this.gameObject.AddComponent<FloorScrollScript>();

			if (SceneManager.GetActiveScene().name.Contains("PreSchool"))
			{
				this.gameObject.GetComponent<FloorScrollScript>().m_BlocScroll = true;
			}
		}

		particle = GameObject.Find("Drawing");
		// The scene's "Drawing" object is removed and replaced by an instance of the slice
		// particle prefab. The prefab must be loaded before InitParticle.
		Destroy(particle);
		ParticlePrefab = (GameObject)Resources.Load("Slice/Particle_slice");
		InitParticle();

		gameObject.AddComponent<AudioSource>();

		particle.GetComponent<ParticleSystem>().Stop();
		
		LastStart = Time.time;
	}

	//fonction qui créé le patrticle
	public void InitParticle()
	{
		// The z offset of 10 puts the point in front of the camera. Only x and y are kept when
		// instantiating.
		Vector3 initPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0) + new Vector3(0, 0, 10));
		particle = (GameObject)Instantiate(ParticlePrefab, new Vector3(initPos.x, initPos.y, 0), Quaternion.identity);

		particle.transform.parent = this.transform;
		particle.transform.position = initPos;
	}

	public override void OnTouchDown()
	{
		base.OnTouchDown();

		if (enabled == false)
		{
			return;
		}

		SliceManager.GestureIsChoose = false;
		isHold = true;

		_down = GetMyTouchPosition();
		// A second press by the same touch within 0.5 s counts as a double click.
		if (lastTouchID == m_ID && Time.time - m_TimeStart < 0.5f)
		{
			this.OnDoubleClick();
		}

		lastTouchID = m_ID;
		m_TimeStart = Time.time;

		// The particle and the blobs' selected cut points are set up only once per gesture, until
		// release resets canbeSlided.
		if (canbeSlided == false)
		{
			InitSlice();
			canbeSlided = true;
		}
	}

	public void OnDoubleClick()
	{
	}

	public void InitSlice()
	{
		//d'abord on crée notre patrticule
		InitParticle();
		particle.GetComponent<ParticleSystem>().Play();
		//la liste des scripts des blobs coupés
		BT_Blob_Item[] LScript = (BT_Blob_Item[])FindObjectsOfType(typeof(BT_Blob_Item));
		
		foreach(BT_Blob_Item script in LScript)
		{
			script.m_LSelectedCutPoint.Clear();
		}
	}

	public override void OnTouchOver()
	{
		base.OnTouchOver();

		if (enabled == false)
		{
			return;
		}

		// HACK for Tenacious duck bug - Input.mousePosition is treated as Touch.position
		// in this case touch has old coord from the begining of a slice gesture - that is too old
		// and it contradicts with Touch.position (current) -> so we can use Input.mousePosition instead. But :
		// Warnings ! Input.mousePosition is unstable. Sometimes it is different on platforms (Android x86 for example). Because of that :
		// it is dangerous for puzzle solution checks and other important stuff.
		Vector3 inputMP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (canbeSlided == false)
		{
			if (Vector3.Distance(m_MousePos, inputMP) > 0.005)
			{
				m_TimeStart = Time.time;
			}
		}
		m_MousePos = inputMP;

		if (canbeSlided)
		{
			//update particles position
			if (particle != null)
				particle.transform.position = Camera.main.ScreenToWorldPoint(GetMyTouchPosition() + new Vector3(0, 0, 10));
		}
	}

	public override void ManualUpdate()
	{
		base.ManualUpdate();

		if (enabled == false)
		{
			return;
		}

		Debug.DrawLine((Vector3)r.min + new Vector3(0, 0, 100), (Vector3)r.max + new Vector3(0, 0, 100));

		// Update r and find if something should be sliced
		if (canbeSlided)
		{
			if (isHold)
			{
				_up = GetMyTouchPosition();
				ComputeSlice(); //this cut the fruit		
				// Each frame slices only the segment since the last frame, so a long swipe cuts
				// progressively.
				_down = _up; //for the progressive slicing			
			}
		}
		
		//here we see if mouse is not pressed (so the mouse has been unpressed)
		if (Input.touchCount == 0 && !Input.GetMouseButton(0))
		{
			if (canbeSlided)
			{
				OnTouchUp();
			}
			canbeSlided = false;
		}
		// A two-finger touch is a scroll, so any slice in progress is cancelled.
		if (Input.touchCount == 2)
		{
			if (canbeSlided)
			{
				OnTouchUp();
			}
			canbeSlided = false;
		}
	}

	public override void OnTouchUp()
	{
		base.OnTouchUp();

		if (enabled == false)
		{
			return;
		}

		if (particle)
		{
			particle.GetComponent<ParticleSystem>().Stop();
			Destroy(particle);
		}




		m_ForbidSlice = false;
		isHold = false;
		m_LastMousePos = Vector3.zero;
	}

	/// <summary>
	/// Returns the child of t nearest to p in 2D. If t has no children it returns t's own position.
	/// </summary>
	public Vector3 findClosestPoint(Transform t, Vector2 p)
	{
		Vector3 res = t.position;
		float pointres = 0;
		for (int i = 0; i < t.childCount; i++)
		{
			
			Vector3 curpos = t.GetChild(i).position;
			
			float curpoint = Vector2.Distance(p, curpos);
			// The i == 0 test seeds the minimum with the first child.
			if (curpoint < pointres || i == 0)
			{
				pointres = curpoint;
				res = curpos;
			}
		}
		return res;
	}

	public bool m_ForbidSlice;
	public bool m_ForbidScroll;

	// ComputeSlice
	Vector3 m_LastMousePos = Vector3.zero;
	Vector3 _pdown = Vector3.zero;
	Vector3 _LastP = Vector3.zero;
	
	public void ComputeSlice()
	{
		// Two fingers mean scrolling, so nothing is cut.
		if (Input.touchCount >= 2)
		{
			return;
		}
		// Transform 2 points from touches (previous and current)
		Vector3 _downTr = Camera.main.ScreenToWorldPoint((Vector3)_down);
		Vector3 _upTr = Camera.main.ScreenToWorldPoint((Vector3)_up);
		// Compute delta
		Vector3 delta2 = _downTr - _LastP;
		_LastP = _downTr;
		// Last mouse pos to compute fake gesture (hack)
		if (m_LastMousePos == Vector3.zero)
		{
			m_LastMousePos = _downTr;
		}
		
		// If a slice is going to happen, then mousePosition become m_LastMousePosinit
		Vector2 _inittemp = _downTr;
		Vector2 _fintemp = _upTr;
		//get information vector3 become vector2
		_inittemp.x = Mathf.Min(_upTr.x, _downTr.x);
		_inittemp.y = Mathf.Max(_upTr.y, _downTr.y);
		_fintemp.x  = Mathf.Max(_upTr.x, _downTr.x);
		_fintemp.y  = Mathf.Min(_upTr.y, _downTr.y);
		_downTr = _inittemp;
		_upTr = _fintemp;
		// useful for chek if the gesture is vertical
		Vector2 v = _downTr - _upTr;
		// check if is progessive
		float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
		// make the rect between two touches
		r = new Rect(_downTr.x, _upTr.y, _upTr.x - _downTr.x, _downTr.y - _upTr.y);
		// The rect grows by 1 and is shifted back by half, so a swipe that is nearly a line still
		// covers a one-unit band around it.
		r.height += 1;
		r.width += 1;
		r.center += new Vector2(-.5f, -.5f);
		
		// Check if scrolling
		bool isScrolling = false;
		
		// A near-vertical move more than 1 unit from the last mouse position is taken as a scroll.
		if (Vector3.Distance(_downTr, m_MousePos) > 1f && v.magnitude > 0.01f && ScrollScript.AngleIsVertical(angle))
		{
			isScrolling = true;
		}
		
		if (GestureIsChoose == false && isScrolling)
		{
			OnTouchUp();
			SliceManager.GestureIsChoose = true;
			return;
		}
		
		// if only one slice per move
		bool isSliced = false;

		// A snap point inside the swipe band breaks the joint between its two blocks. Each half
		// gets a slice cooldown and a 0.1 s kinematic time so they do not cut or merge again at
		// once.
		FXSnapScript[] snapScript = (FXSnapScript[])GameObject.FindObjectsOfType(typeof(FXSnapScript));
		for (int i = 0; i < snapScript.Length; ++i)
		{
			Vector2 childPos = snapScript[i].transform.position;
			if (r.Contains(childPos))
			{
				BT_TetriBlock_Item biggerNumb = ScBiggerZone.getBiggerNoom();
				if (snapScript[i].m_Block1)
				{
					snapScript[i].m_Block1.DestroyJoint_Down();
					snapScript[i].m_Block1.UpdateNextAllowedSliceTime(Time.time + Act_EatBlock.td1);
					snapScript[i].m_Block1.SetTimedKinematic(0.1f);
					((BT_TetriBlock_Item)snapScript[i].m_Block1).RefreshCollider(0, true);
				}
				if (snapScript[i].m_Block2)
				{
					snapScript[i].m_Block2.DestroyJoint_Up();
					snapScript[i].m_Block2.UpdateNextAllowedSliceTime(Time.time + Act_EatBlock.td1);
					snapScript[i].m_Block2.SetTimedKinematic(0.1f);
					((BT_TetriBlock_Item)snapScript[i].m_Block2).RefreshCollider(0, true);
				}
				isSliced = true;
			}
		}
	

		if (!isSliced)
		{
			List<SWF_Animation> aTetriBlockList = new List<SWF_Animation>();
			aTetriBlockList.AddRange(NumSceneDirectoryServices.m_Instance.m_NumbManager.m_LTetriblock);
			// On parcours les items (Blocks et Numbers) pour savoir d'où on va partir pour la comparaison
			for (int i = 0; i < aTetriBlockList.Count; i++)
			{
				if (aTetriBlockList[i] == null)	continue;
				
				//si le SWF_Anim appartient bien à un blog
				if (aTetriBlockList[i] != null && aTetriBlockList[i].transform.parent.GetComponent<BT_TetriBlock_Item>())
				{
					
					//on prend le script du block
					BT_TetriBlock_Item blockScript = aTetriBlockList[i].transform.parent.GetComponent<BT_TetriBlock_Item>();
					
					// If this block should not be sliced
					if (blockScript.m_AllowOnlyMove == true)
					{
						continue;
					}

					if (blockScript.m_NextAllowedSliceTime > Time.time)
					{
						continue;
					}

					Transform CPList = blockScript.transform.FindChild("CutPointList");
					//check if a cutpoint list exist
					if (CPList.childCount == 0)
					{
						continue;
					}
					
					//on get les vector 2 des points du block
	
					Vector2 blockSqTop = CPList.GetChild(0).position;
					// The segment from the first to the last cut point, shortened by 1 at each end
					// and shifted half a unit against the swipe direction, is what the stroke must
					// cross.
					Vector2 blockSqBot = CPList.GetChild(CPList.childCount - 1).position;

					blockSqTop += new Vector2(0, -1.0f);
					blockSqBot += new Vector2(0, 1.0f);
					
					//c'est ici que quand on va vers la droite on rajoute 0.5f pour pas se tromper de test
					if (delta2.x > 0.0f)
					{
						blockSqTop += new Vector2(-.5f, 0);
						blockSqBot += new Vector2(-.5f, 0);
					}
					else
					{
						blockSqTop += new Vector2(+.5f, 0);
						blockSqBot += new Vector2(+.5f, 0);
					}
					
					//on vérifie si notre tracé intersecte le block
					Vector2 CutPointCover = Vector2.zero;
					bool bCut = false;
					
					Vector3 closestPoint  = Vector3.zero;
					// ca c'est le cut du tetriblock
					if (MathUtil.IntersectSegmentSegment(ref CutPointCover, blockSqTop, blockSqBot, m_LastMousePos, _downTr))
					{
						bCut = true;
						closestPoint = findClosestPoint(CPList, CutPointCover);
					}
					
					
					// on check si les points de cut ne sont pas les mêmes
					if (bCut)
					{
						for (int j = 0; j < CPList.childCount; j++)
						{
							Vector3 CutPointPos = CPList.GetChild(j).position;
							if (isScrolling == false && CutPointPos == closestPoint)
							{
								m_lastSlicePos = CutPointPos;
								m_ForbidSlice = true;
								
								string[] names = CPList.GetChild(j).name.Split('_');
								// The cut point name must look like "x_N". The block is cut at N+1
								// units, and int.Parse throws if the suffix is not a number.
								int num = int.Parse(names[1]) + 1;
								
								isSliced = true;
								blockScript.Slice(num);
								// One tetriblock cut per frame, so both loops are left.
								i = aTetriBlockList.Count; // to exit the loop
								break;
							}
						}
					}
				}
			}
		}
		
		//to slice balls
		if (!isSliced)
		{
			Ball_Link_Script[] ballscript = (Ball_Link_Script[]) GameObject.FindObjectsOfType(typeof(Ball_Link_Script));
			for (int i = 0; i < ballscript.Length; i++)
			{
				// Bead links are cut at most once per second, timed from LastStart.
				if (LastStart + 1 < Time.time)
				{
					Vector2 PosJoin = ballscript[i].transform.position;
					if (ballscript[i].m_Ball1 == null) continue;
					int maxTenPow = ballscript[i].m_Ball1.m_TenPow;
					List<BT_Generic_Item> allItemsInTower = ballscript[i].m_Ball1.GetItmList();
					allItemsInTower.Add(ballscript[i].m_Ball1);
					bool nothingToDoBWTower = true;
					for (int k = 0; k < allItemsInTower.Count; k++)
					{
						// A link is cut only if some item in the tower has a lower power of ten
						// and a nonzero value.
						if (allItemsInTower[k].m_TenPow < maxTenPow && allItemsInTower[k].m_Value != 0)
							nothingToDoBWTower = false;
					}
					
					if (!nothingToDoBWTower)
					{
						//si le point est à l'intérieur de la trace
						if (r.Contains(PosJoin))
						{
							//si il y a un joint vers une boule de track
							if (ballscript[i].m_Ball1)
							{
								if (ballscript[i].m_Ball1.m_TenPow != 0)
								{
									//coupe space for aoutomatic tower destruction
									int tpow = ballscript[i].m_Ball1.m_TenPow;
									BT_Ball_Item ballAbovePlayer = ballscript[i].m_Ball1;
									BT_Ball_Item lastSpawned = null;
									// Cutting below a ball of power p spawns one ball for each
									// power p-1 down to 0, chained as followers. For p=2 that
									// gives balls of 10 and then 1.
									while (tpow != 0)
									{
										//coupeSpace for automaitc destruction on the hoe stream
										int val = (int)Mathf.Pow(10, tpow - 1);
										GameObject ballprefab = Resources.Load<GameObject>("Prefab/Ball/" + val + "/Ball_0");
										
										//init the new ball pos
										Vector3 tieballpos = ballscript[i].m_Ball1.transform.position;
										//instantiate the new ball
										GameObject newball = (GameObject)Instantiate(ballprefab, tieballpos, Quaternion.identity);
										lastSpawned = newball.GetComponentInChildren<BT_Ball_Item>();
										//the one you creates is the follower of yourfollower
										
										lastSpawned.m_Follow = ballAbovePlayer;
										ballAbovePlayer.m_FollowedBy = lastSpawned;
										Act_CreateBallList.LinkBall(ballAbovePlayer, lastSpawned);
										//the one you creates is the follower of yourfollower
										ballAbovePlayer = lastSpawned;
										tpow--;
									}
									
									lastSpawned.CreateTie();
								}
								else
								{
									ballscript[i].m_Ball1.m_FollowedBy = null;
									ballscript[i].m_Ball1.CreateTie();
								}
							}
							
							//si il y a un joint vers la tête
							if (ballscript[i].m_Ball2)
							{
								ballscript[i].m_Ball2.m_Follow = null;
								ballscript[i].m_Ball2.CreateHead();
							}
							//this do an automatic destruction wich make you not seeing your tower
							//destruction because of Child game object destruction maybe
							isSliced = true;
							// Destroy takes effect at the end of the frame, so the transform is
							// still readable in Explode below.
							Destroy(ballscript[i].gameObject);
							
							//on coupe ce joint
							Explode(v, ballscript[i].transform.position, ballscript[i].m_Ball1, ballscript[i].m_Ball2);
							LastStart = Time.time;
						}
					}
				}
			}
		}
		
		
		
		//recursiv the calcul because of cut point destruction
		BT_Blob_Item[] LScript = (BT_Blob_Item[])FindObjectsOfType(typeof(BT_Blob_Item));
		// We check every blob item in the scene
		foreach(BT_Blob_Item script in LScript)
		{
			if (script == null)	continue;
			BT_Blob_Item tempscript = script as BT_Blob_Item;

			//on provoque l'happening des cuts sur les éléments à couper
			//val jouant le rôle de repère dans la list
			//on récup le fils de cutpointlist
			Transform childCPList = script.transform.FindChild("CutPointList");
			//s'il y a bien une liste de child
			if (childCPList != null)
			{
				for (int j = 0; j < childCPList.childCount; j++)
				{
					//on récup la position du child concerné
					Vector3 childPos = childCPList.GetChild(j).position;
					//si le point est à l'intérieur de la trace
					if (r.Contains(childPos))
					{
						//on récup un obj
						SelectedCutPoint s = new SelectedCutPoint();
						//on récup le nom du cutPoint
						s.m_Name = childCPList.GetChild(j).name;
						//on récup l'instant où la découpe se fait
						s.m_Time = Time.time;
						
						bool existe = false;
						foreach(SelectedCutPoint cpscript in tempscript.m_LSelectedCutPoint)
						{
							if (cpscript.m_Name == s.m_Name)
							{
								existe = true;
							}
						}
						if (!existe)
						{
							//on le place dans la liste
							tempscript.m_LSelectedCutPoint.Add(s);
						}
						break;
					}
				}
			}


			//ça c'est le cut des numbers
			foreach(BT_Blob_Item _item in LScript)
			{
				// With each blob, only that same blob is checked, and the split uses tempscript
				// from the outer loop.
				if (_item != tempscript) continue;
				int column = _item.GetSlicedColumn();
				//puis on teste si le blob participe bien à une coupe et on agit si c'est le cas
				//c'est à ici qu'on fait naitre un numb et un blob
				int row = _item.GetSlicedRow();
				
				if (column != -1)
				{
					//ensuite on sépare les 2 blobs en 2 blobs (pas plus pas moins)
					//on donne les infos correspondant à la coupe
					
					//la position souhaitée
					Vector3 pos = tempscript.transform.position;
					//estimate the new size
					CreateBlob(tempscript.m_CoeffX, tempscript.m_CoeffY - column, pos + new Vector3(0, tempscript.m_CoeffY / 2f - (tempscript.m_CoeffY - column) / 2f, 0));
					CreateBlob(tempscript.m_CoeffX, column, pos + new Vector3(0, -(tempscript.m_CoeffY / 2f) + column / 2f, 0));

					//est-ce que j'efface le sinvalues de _item de la liste ?
					//je les efface plus tard
					_item.m_LSelectedCutPoint.Clear();
					isSliced = true;
					//autodestruction because we want to generate the script with different things
					tempscript.Destroy(false);
				}
				else if (row != -1)
				{
					//ensuite on sépare les 2 blobs en 2 blobs (pas plus pas moins)
					//on donne les infos correspondant à la coupe
					//le x est multiplié par le coefficient
					//la position souhaitée
					Vector3 pos = tempscript.transform.position;
					
					// A row cut splits the width into row and m_CoeffX-row, placed the same way
					// along x.
					CreateBlob(row, tempscript.m_CoeffY, pos + new Vector3(-(tempscript.m_CoeffX / 2f) + row / 2f, 0, 0));
					CreateBlob(tempscript.m_CoeffX - row, tempscript.m_CoeffY, pos + new Vector3(tempscript.m_CoeffX / 2f - (tempscript.m_CoeffX - row) / 2f, 0, 0));
					//est-ce que j'efface le sinvalues de _item de la liste ?
					//je les efface plus tard
					_item.m_LSelectedCutPoint.Clear();
					
					isSliced = true;
					//autodestruction
					tempscript.Destroy(false);
				}
			}
		}


		if (isSliced)
		{
			// Random.Range with ints excludes the upper bound, so one of sounds 1 to 3 plays.
			SoundMgr.PlaySoundOnCam("Sound/Gameplay/INTNUM_Cut_" + Random.Range(1, 4), 1.0f, false);

			if (SceneManager.GetActiveScene().name != "ScIntroPuzzle")
			{
				GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IncreaseKnowledge("Slice");
			}

			// Pour eviter la fusion lors du double slice
			m_LastTimeSlice = Time.time;
		}

		m_LastMousePos = _downTr;
	}

	public static float m_LastTimeSlice;

	/// <summary>
	/// Returns null if either size is zero. A width of 1 loads a block prefab of height y, moved
	/// down so its top stays in place and in front at z -2. A height of 1 makes a blob that shows
	/// as a number.
	/// </summary>
	public static GameObject CreateBlob(int x, int y, Vector3 p)
	{
		if (x == 0)	return null;
		if (y == 0) return null;
		
		if (x == 1)
		{
			GameObject Block = Resources.Load<GameObject>("Prefab/Block/1/Block" + y);
			
			GameObject go = (GameObject)Instantiate(Block, p + new Vector3(0, -(y / 2f) + .5f, -2), Quaternion.identity);
			
			return go;
		}
		else if (y == 1)
		{
			
			
			//on prend le script du blob
			GameObject pprefab = (GameObject)Resources.Load("Prefab/Blob/Blob");
			GameObject go = (GameObject)Instantiate(pprefab, p + new Vector3(0, 0, 0), Quaternion.identity);
			BT_Blob_Item tempscript = go.GetComponentInChildren<BT_Blob_Item>();
			
			//on y applique les bonnes données
			tempscript.m_CoeffX = x;
			tempscript.m_CoeffY = y;
			//on ne l'affiche pas
			tempscript.transform.FindChild("Shape").GetComponent<Renderer>().enabled = false;
			//on ne l'affiche pas
			tempscript.transform.FindChild("Visage").GetComponent<Renderer>().enabled = false;
			tempscript.transform.FindChild("Ribbon").GetComponent<Renderer>().enabled = false;
			go.GetComponentInChildren<SWF_Numb>().name = "NumbGenerator/Output/Block/1/Le" + x;
			
			//on ajoute un nombre à l'élément créé
			go.GetComponentInChildren<SWF_Numb>().rot = true;
			go.GetComponentInChildren<SWF_Numb>().enabled = true;
			
			return go;
		}
		else
		{
			//on prend le script du blob
			GameObject pprefab = (GameObject)Resources.Load("Prefab/Blob/Blob");
			GameObject go = (GameObject)Instantiate(pprefab, p + new Vector3(0, 0, 0), Quaternion.identity);
			BT_Blob_Item tempscript = go.GetComponentInChildren<BT_Blob_Item>();
			
			//on y applique les bonnes données
			tempscript.m_CoeffX = x;
			tempscript.m_CoeffY = y;
			return go;
		}
	}


	//fonction que je copiaBldfr sur pour la coupe des sprites
	public static void Explode(Vector3 vtmp, Vector3 Center, BT_Ball_Item b1, BT_Ball_Item b2)
	{
		// Swaps x and y of the stroke, giving roughly a perpendicular, and scales it to 2. The
		// ball nearer the push point is pushed the opposite way, so the two halves fly apart.
		Vector3 a = vtmp;
		a.x = vtmp.y;
		a.y = vtmp.x;

		a.Normalize();
		a *= 2;
		
		Vector3 moveFrom = Center + a;
		
		// Inverse a
		if (b1 && b2 && Vector3.Distance(moveFrom, b1.transform.position) < Vector3.Distance(moveFrom, b2.transform.position))
		{
			a *= -1;
		}
		
		if (b1)
		{
			b1.GetComponent<Rigidbody>().velocity = -a;
		}
		if (b2)
		{
			b2.GetComponent<Rigidbody>().velocity = a;
		}
	}


}
