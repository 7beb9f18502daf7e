/*
 * Drives a scene that shows every drawing under Resources/RecoNumber/Drawing as a four-column grid
 * of thumbnails. In Edit, clicking a thumbnail loads its saved points, and clicking the enlarged
 * panel adds points to stroke 0 or 1. StartPlay passes the drawing to the draw area and enters
 * PlayStart, which moves to Play once the tutor animation ends. Clicking a thumbnail in Play
 * returns to Edit. Mouse positions are flipped to GUI coordinates, with y counted downward from
 * the top.
 */
using UnityEngine;

public class ScDrawNumber : MonoBehaviour
{
	public static ScDrawNumber m_Inst;
	
	UnityEngine.Object[] AllDrawings;
	string[] AllDrawingsName;
	int CurrentDrawing = -1;
	
	/// <summary>
	/// Thumbnail width in pixels. sizey is derived from the aspect ratio of the first drawing, so
	/// all thumbnails share that ratio.
	/// </summary>
	int sizex = 32;
	int sizey;
	int CurrentFactor = 8;
	KoLetterDraw m_LetterDraw = new KoLetterDraw();
	Rect RButtonPannel = new Rect(0,0,0,0);
	Rect RDrawingPannel = new Rect(0,0,0,0);
	
	MultiTouchMgr2 m_MultiTouchMgr2 = new MultiTouchMgr2();
	TextMesh TMCurrentName;
	
	[SerializeField]
	KoLetterAreaDraw m_ScriptDrawArea;
	
	void Start () {
		m_Inst = this;		
		m_MultiTouchMgr2.ManualStart();
		AllDrawings = Resources.LoadAll("RecoNumber/Drawing");
		if (AllDrawings.Length == 0)
			return;
		AllDrawingsName = new string[AllDrawings.Length];
		int i = 0;
		for(int n = 0; n<AllDrawings.Length;n++)
		{
			AllDrawingsName[i++] = AllDrawings[n].name;
		}
		Texture2D t = (Texture2D)AllDrawings[0];
		float Rap = (float)t.height/t.width;
		sizey = (int)(sizex*Rap);
		
		RButtonPannel.width  = sizex*4;
		// Rows = ceil(count / 4): 9 drawings give 8/4 + 1 = 3 rows.
		RButtonPannel.height = sizey*((AllDrawings.Length-1)/4+1);
		RDrawingPannel.x = sizex*4;
		RDrawingPannel.width  = sizex*CurrentFactor;
		RDrawingPannel.height = sizey*CurrentFactor;

		
		
		GameObject DrawingName = GameObject.Find("DrawingName");
		TMCurrentName = DrawingName.GetComponent<TextMesh>();
		
		TexturePnt = (Texture2D)Resources.Load("RecoNumber/etoile");
		// GameObject.Find only finds active objects, so these buttons must be active at Start in
		// order to be hidden in builds.
		if (!Application.isEditor)
		{
			GameObject.Find("SaveLines").SetActive(false);
			GameObject.Find("NextLine").SetActive(false);
			GameObject.Find("ClearLines").SetActive(false);
		}
	}
	
	void ChangeLetter(Vector2 Pos)
	{
		// Index = column + 4 × row. With sizex 32 and sizey 48, a click at (70,40) gives column 2,
		// row 0, so index 2.
		int Drawing = Mathf.FloorToInt( Pos.x / sizex) + 4* Mathf.FloorToInt(Pos.y / sizey);
		if (Drawing < 0 || Drawing >= AllDrawings.Length)
			return;
		CurrentDrawing = Drawing;
		TMCurrentName.text = AllDrawingsName[CurrentDrawing];
		m_LetterDraw.m_Name = AllDrawingsName[CurrentDrawing].Replace(".png", string.Empty);
		m_LetterDraw.LoadLPnt();
	}
	
	void UpdateEdit()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector2 Pos = Input.mousePosition;
			Pos.y = Screen.height - Pos.y;
			
			if (RButtonPannel.Contains(Pos))
			{
				ChangeLetter(Pos);
			}
			if (RDrawingPannel.Contains(Pos))
			{
				// Only x needs an offset, because the panel starts at y = 0.
				Pos.x -= RDrawingPannel.x;
				m_LetterDraw.AddPnt(Pos, CurrentLineWritten);
			}
		}	
		
	}
	
	void UpdatePlay(){
		if (Input.GetMouseButtonDown(0))
		{
			Vector2 Pos = Input.mousePosition;
			Pos.y = Screen.height - Pos.y;
			
			if (RButtonPannel.Contains(Pos))
			{
				m_State = State.Edit;
				ChangeLetter(Pos);
			}
		}
		
		m_ScriptDrawArea.ManualUpdate();
	}
	
	
	void Update () {
		m_MultiTouchMgr2.ManualUpdate();
		// m_State starts at Edit, the enum's first value.
		switch(m_State)
		{
		case State.Edit:
			UpdateEdit();
			break;
		case State.PlayStart:
			m_ScriptDrawArea.ManualUpdate();
			if (m_ScriptDrawArea.IsAnimTutorFinished())
				m_State = State.Play;
			break;
		case State.Play:
			UpdatePlay();
			break;
		case State.PlayWin: break;
		}
	}
	
	public enum State {
		Edit, PlayStart, Play, PlayWin,
	}
	
	void OnGUI()
	{
		for(int n = 0; n<AllDrawings.Length;n++)
		{
			GUI.DrawTexture(new Rect(n%4 * sizex, n/4 * sizey, sizex, sizey), (Texture)AllDrawings[n]);
		}
	
		// Builds draw only the thumbnails; the enlarged drawing and the point markers are
		// editor-only.
		if (!Application.isEditor)
			return;
				
		if (CurrentDrawing != -1)
		{
			GUI.DrawTexture(new Rect(4 * sizex, 0, CurrentFactor*sizex, CurrentFactor*sizey), (Texture)(AllDrawings[CurrentDrawing]) );
		}
		
		
		
		if (m_State == State.Edit)
		{
			for(int nLine = 0; nLine <   m_LetterDraw.GetNbStroke(); nLine++)
			{
				KoLetterDraw.Stroke stk = m_LetterDraw.GetStroke(nLine);				
				for(int n = 0; n < stk.m_LPntFrame.Count; n++)
				{		
					// Draws a 32×32 marker centered on each point.
					GUI.DrawTexture(new Rect(RDrawingPannel.x + stk.m_LPntFrame[n].x - 16, stk.m_LPntFrame[n].y - 16, 32, 32) , TexturePnt);
				}
			}
		}
	}
	
	public void ClearLines()
	{
		m_LetterDraw.ClearLStroke();
		CurrentLineWritten = 0;
	}
	int CurrentLineWritten = 0;
	
	public void NextLine()
	{
		// Toggles between 0 and 1, so only two strokes can be edited.
		CurrentLineWritten = (CurrentLineWritten+1)%2;
	}
	
	public void SaveLines()
	{
		m_LetterDraw.SaveLPnt();	
	}
	
	Texture2D TexturePnt;
	
	State m_State;
	float m_StateStartTime;
	int Play_NbPntFound = 0;
	
	public void StartPlay()
	{
		m_StateStartTime = Time.time;
		m_State = State.PlayStart;
		m_ScriptDrawArea.SetLetter(m_LetterDraw, int.MaxValue);
		m_ScriptDrawArea.StartTutor();
	}
	
}
