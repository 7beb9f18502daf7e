/*
 * Scrolls a horizontal strip of category sprites so that one category sits on the parent's x
 * position, and commits that category to the puzzle list, the background and the picture viewer.
 * Drags move the strip directly, a release either snaps it or treats the touch as a tap, and Move
 * steps it by an offset. Each of these ends in CenterOn, which starts an eased move that
 * ManualUpdate advances every frame. The strip commits a category through UpdateCategorie when the
 * move passes halfway over its target, or when the move ends. Start publishes the static Instance
 * and reads the saved category.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BT_ParseCategories : Touchable
{
	/// <summary>
	/// Eased move in progress; null when idle, which is what IsMoving reports.
	/// </summary>
	ActionInterpolateVec m_ActMove;
	public int m_CurrentCategorie;
	/// <summary>
	/// Category the strip is heading to, while m_CurrentCategorie is the last one committed; Move
	/// and GetCurrentColor use this target.
	/// </summary>
	int m_CatToGo;

	float m_LimitSpeed = 1;
	[SerializeField]
	BT_ListPuzzle m_ListPuzzle;

	Vector3 m_MouseAtStartDrag;
	Vector3 m_CategoriesAtStartDrag;
	Vector3 m_CategoriesLastFrame;
	float m_SpeedX;
	bool m_IsMoving;

	Vector3 m_InitialPos;
	Vector3 m_Center;
	Vector3 m_PosTouchDown = Vector3.zero;

	float m_StartTime;
    float m_DelayRollOver;
	/// <summary>
	/// Horizontal world distance a drag must exceed before the touch counts as a hold rather than a
	/// tap.
	/// </summary>
	float m_DistTouchOver = 0.25f;
	[SerializeField]
	SpriteRenderer m_FondSprite;
	[SerializeField]
	MeshRenderer m_FondFin;
	[SerializeField]
	MeshRenderer m_FondGrain;
	
	[SerializeField]
	public List<SpriteRenderer> m_LSprite = new List<SpriteRenderer>();

	//************************
	// STATIC
	//************************
	public static BT_ParseCategories Instance = null;

	void Start()
	{
		BT_ParseCategories.Instance = this;

		m_InitialPos = transform.localPosition;
		m_Center = Camera.main.transform.position;

		m_ListPuzzle.ReadCurrentCategorie();
		m_CatToGo = m_CurrentCategorie = m_ListPuzzle.m_CurrentCategorie;

		// Outside the scene named ScQuizz the strip jumps to the saved category without animating.
		if (SceneManager.GetActiveScene().name != "ScQuizz")
		{
			CenterOn_Immediate(m_CurrentCategorie);
		}
	}

	public override void ManualUpdate()
	{
		// Only the world x of the interpolation is applied; local y and z are then reset to the
		// start values so the strip stays on its line.
		if (m_ActMove != null)
		{
			bool running = m_ActMove.Update_LL();
			Vector3 vNew = transform.position;
			Vector2 v = m_ActMove.GetValue();
			vNew.x = v.x;
			transform.position = vNew;
			vNew = transform.localPosition;
			vNew.y = m_InitialPos.y;
			vNew.z = m_InitialPos.z;
			transform.localPosition = vNew;

			// On finish, commits whichever sprite is nearest the parent's position, the centre the
			// strip snaps to.
			if (!running)
			{
				m_ActMove = null;
				int i = FindNearestSprite(transform.parent.position, 0);
				UpdateCategorie(i);
			}
			else if (m_ActMove.GetProgression() > 0.5f)
			{
				int i = FindNearestSprite(transform.parent.position, 0);
				if(i == m_CatToGo)
				{
					UpdateCategorie (i);
				}
			}
		}

		// Refits the background quad to the orthographic view each frame: size 5 and aspect 1.6
		// give 16 by 10; the grain is scaled by 1/aspect to undo that horizontal stretch.
		if (m_FondFin != null)
		{
			// parce qu'on est orthographic
			float height = Camera.main.orthographicSize;
			float width = Camera.main.aspect;

			m_FondFin.transform.localScale = new Vector3(height * width * 2, height * 2, 1);
			m_FondGrain.transform.localScale = new Vector3(1f/width, 1, 1);

			Vector3 p = Camera.main.transform.position;
			p.z = 39f;
			m_FondFin.transform.position = p;
		}

		if (m_FondSprite != null && m_FondSprite.sprite != null)
		{
			ResizeSpriteToScreen(m_FondSprite);
		}
	}

	public override void OnTouchDown()
	{
		Vector3 vTransform = transform.position;
		Vector3 p = transform.position;
		Vector3 v = GetMyTouchPosition();
		// Depth is set to the camera-to-strip distance so ScreenToWorldPoint lands on the strip's
		// plane.
		v.z = Mathf.Abs(Camera.main.transform.position.z - p.z);

		m_MouseAtStartDrag = Camera.main.ScreenToWorldPoint(v);

		m_CategoriesLastFrame = m_CategoriesAtStartDrag = vTransform;
	}

	public override void OnTouchOver()
	{
		Vector3 p = transform.position;
		Vector3 v = GetMyTouchPosition();
		v.z = Mathf.Abs(Camera.main.transform.position.z - p.z);
		Vector3 vTest = Camera.main.ScreenToWorldPoint(v);

		Vector3 z;
		z = vTest - m_MouseAtStartDrag;
		// Only horizontal movement drags the strip.
		z.y = z.z = 0;
		if (z.magnitude > m_DistTouchOver)
		{
			m_IsHold = true;

		}

		transform.position = m_CategoriesAtStartDrag + z;
		// World units per second, kept for the release fling.
		m_SpeedX = (transform.position.x - m_CategoriesLastFrame.x) / Time.deltaTime;
		m_CategoriesLastFrame = transform.position;
	}

	public override void OnTouchUp()
	{
		// A touch that never passed the threshold is handled as a tap.
		if(m_IsHold == false)
		{
			OnClic();
			return;
		}

		base.OnTouchUp();

		// Projects the fling ahead by -v·|v|/90: a speed of 9 aims 0.9 units left of the camera, a
		// speed of -9 aims 0.9 units right, so faster flings travel quadratically farther.
		int cat = FindNearestSprite(Camera.main.transform.position + new Vector3(-m_SpeedX * Mathf.Abs(m_SpeedX) / 90, 0, 0), 0);
		CenterOn(cat, m_SpeedX);
	}

	public void OnClic()
    {
		m_ListPuzzle.AbortActMgr();
		Vector3 v;
		Vector3 vTest;
		v = GetMyTouchPosition();
		vTest = Camera.main.ScreenToWorldPoint(v);

		int cat = FindNearestSprite(vTest, 0);
		CenterOn(cat, 0);
	}

	void UpdateCategorie(int _cat)
	{
		// Acts only on a real change, in this order: save the category, rebuild the puzzle list,
		// swap the background, then update the picture viewer.
		if (_cat != m_CurrentCategorie)
		{
			m_CurrentCategorie = _cat;
			BT_ListPuzzle.Inst.SetCurrentCategorie(m_CurrentCategorie);
			m_ListPuzzle.SetCategorie(m_CurrentCategorie, true);
			ChangeFond(m_CurrentCategorie);
			if (BT_ShowPicture.Instance != null)
			{
				if (BT_ShowPicture.Instance.IsZoomed && BT_ShowPicture.IsAllPuzzleDone(m_CurrentCategorie))
				{
					BT_ShowPicture.Instance.Action(true, false);
				}
				else if (BT_ShowPicture.Instance.lastState)
				{
					BT_ShowPicture.Instance.Action(false, true);
				}
			}
		}
	}

	/// <summary>
	/// Linear scan; ties keep the lower index and an empty list gives -1.
	/// </summary>
	int FindNearestSprite(Vector3 TP, float SpeedX)
	{
		float fNearest = float.MaxValue;
		int iNearest = -1;

		for (int i = 0; i < m_LSprite.Count; i++)
		{
			Vector3 v = m_LSprite[i].transform.position;

			if (Vector3.Distance(v, TP) < fNearest)
			{
				fNearest = Vector3.Distance(v, TP);
				iNearest = i;
			}

		}
		return iNearest;
	}
	
	public void Move(int offset)
	{
		if(CanMove(offset) == false){
			return;
		}

		//Avoid Processing 
		m_ListPuzzle.AbortActMgr();

		// The step is taken from the target, not the committed category, so repeated presses
		// during a move add up.
		int cat = m_CatToGo + offset;
		cat = Mathf.Clamp(cat, 0, m_LSprite.Count - 1);
		CenterOn(cat, 0);
	}

	public bool CanMove(int offset)
	{
		if(m_CatToGo + offset >= m_LSprite.Count){
			return false;
		}
		if(m_CatToGo + offset < 0){
			return false;
		}

		return true;
	}

	public Color GetCurrentColor()
	{
		// In these game modes the colour comes from SWF_Ball by 1-based index; otherwise the
		// sprite's tint, or white when the index is past the end.
		if (GooseBoard.Instance || RunnerLevelGenerator.Instance != null)
		{
			return SWF_Ball.getColor(m_CatToGo+1);
		}
		if (m_CatToGo < m_LSprite.Count)
		{
			return m_LSprite[m_CatToGo].color;
		}
		return Color.white;
	}

	public void ChangeFond(int which)
	{
		if (m_FondSprite == null)
		{
			return;
		}

		// Category 2 gives "03", so the code first tries the texture "Fond/03F", then the sprite
		// "Fond/03".
		string s = (which + 1).ToString("00");
		string sPath = "Fond/";
		Texture2D tex = Resources.Load<Texture2D>(sPath + s + "F");
		if (tex != null)
		{
			m_FondFin.gameObject.SetActive(true);
			m_FondSprite.gameObject.SetActive(false);

			// parce qu'on est orthographic
			float height = Camera.main.orthographicSize;
			float width = Camera.main.aspect;

			m_FondFin.transform.localScale = new Vector3(height * width * 2, height * 2, 1);
			m_FondGrain.transform.localScale = new Vector3(1f / width, 1, 1);

			Vector3 p = Camera.main.transform.position;
			p.z = 39f;
			m_FondFin.transform.position = p;

			m_FondFin.material.mainTexture = tex;
		}
		else
		{
			m_FondFin.gameObject.SetActive(false);
			m_FondSprite.gameObject.SetActive(true);

			Sprite spTemp = Resources.Load<Sprite>(sPath + s);
			if (m_FondSprite.sprite != null && m_FondSprite.sprite.texture != null)
			{
				// The old texture is unloaded only when a different sprite replaces it, so
				// reloading the same category keeps its texture.
				if (m_FondSprite.sprite != spTemp)
				{
					Resources.UnloadAsset(m_FondSprite.sprite.texture);
				}
			}
			m_FondSprite.sprite = spTemp;
			ResizeSpriteToScreen(m_FondSprite);
		}
	}

	void ResizeSpriteToScreen(SpriteRenderer sr)
	{
		// Need to add a scale to the sprite of the Background to make it visible
		// the 50 is the distance to the camera for the position

		float spriteWidth = sr.sprite.bounds.size.x;
		float spriteHeight = sr.sprite.bounds.size.y;

		// Size 5 on a 1920x1080 screen gives a view of 10 by 17.78; a sprite 20 units wide gets
		// scaleX 0.889.
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = cameraHeight / Screen.height * Screen.width;
		float scaleX = cameraWidth / spriteWidth;
		float scaleY = cameraHeight / spriteHeight;

		Vector3 bc = Camera.main.transform.localPosition;
		bc.z = 50;
		sr.transform.localPosition = bc;

		Vector3 v = new Vector3(scaleX, scaleY, 1);
		sr.transform.localScale = v;
	}

	/// <summary>
	/// A speed of 1000 makes the duration fall to the 0.5 s floor, and setting m_CurrentCategorie
	/// directly skips the list and background updates when the move ends.
	/// </summary>
	public void RefreshCat(int which)
	{
		CenterOn(which, 1000f);
		ShowOnlyText(which);
		m_CurrentCategorie = which;
	}

	public void CenterOn_Immediate(int which)
	{
		// Spacing from the first two sprites times the strip scale; this needs at least two
		// sprites. A spacing of 3 at scale 0.5 puts category 2 at x = -3.
		float distance = m_LSprite[1].transform.localPosition.x - m_LSprite[0].transform.localPosition.x;
		distance *= transform.localScale.x;
		Vector3 v = transform.localPosition;
		v.x = -which * distance;
		transform.localPosition = v;
		m_CatToGo = which;
		ChangeFond(which);
		ShowOnlyText(which);

	}

	/// <summary>
	/// Hides every label, then shows only the chosen one, tinted like its sprite.
	/// </summary>
	void ShowOnlyText(int x)
	{
		for (int i = 0; i < m_LSprite.Count; i++)
		{
			if (m_LSprite[i].GetComponentInChildren<TextMesh>())
			{
				m_LSprite[i].GetComponentInChildren<TextMesh>().GetComponent<Renderer>().enabled = false;
			}
		}

		if (m_LSprite[x].GetComponentInChildren<TextMesh>() == null)
		{
			return;
		}

		m_LSprite[x].GetComponentInChildren<TextMesh>().color = m_LSprite[x].color;
		m_LSprite[x].GetComponentInChildren<TextMesh>().GetComponent<Renderer>().enabled = true;
	}

	void CenterOn(int which, float SpeedX)
	{
		m_CatToGo = which;
		
		//Calcul End
		Vector3 posArrival = m_LSprite[which].transform.position;

		Vector3 posCat = transform.position;
		Vector3 posEnd = posCat;
		// Shifts the strip so the target lands on the parent's x: with the parent at 0, the sprite
		// at 4 and the strip at 1, the end is -3.
		posEnd.x = transform.parent.position.x - posArrival.x + posCat.x;

		//--------------------------------------------
		float timeToEnd = 0.01f;
		if (SpeedX != 0)
		{
			// A distance of 2 at a speed of 3 gives 2/3/8 ≈ 0.08 s, which is raised to the 0.5 s
			// floor; a fling against the travel direction gives a negative time, which the floor
			// also replaces.
			timeToEnd = (posEnd.x - posCat.x) / SpeedX / 8;
		}
		//--------------------------------------------
		timeToEnd = Mathf.Max(timeToEnd, 0.5f);
		m_ActMove = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseOut, posCat, posEnd, timeToEnd);
		
		//--------------------------------------------
		m_ActMove.StartAction();
		ShowOnlyText(which);
	}

	public bool IsMoving()
	{
		return !(m_ActMove == null);
	}
}
