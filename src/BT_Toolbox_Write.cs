/*
 * Captures handwritten strokes as trails of particle objects and runs a KoRecognition pass over
 * them to read one digit. Touch down starts a stroke, ManualUpdate adds sampled points while the
 * touch is held, and touch up closes the stroke into the list of finished strokes and calls Reco.
 * A digit 0–9 clears the strokes and shows the digit in m_NumText, and m_NumFound keeps it for
 * GetNumFound. m_WriteEnable gates all three touch handlers.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Lancement de la reconnaissance d'écriture main,
/// à la volée ou quand l'écriture est finie
/// </summary>
public class BT_Toolbox_Write : Touchable
{
	KoRecognition m_Reco = new KoRecognition();
	
	//-----------------------------------sous-structure
	/// <summary>
	/// chaque point cree wouuum babam un sacré objet   ^^
	/// </summary>
	public class PntParticle
	{
		public Vector3 m_Pnt;
		public GameObject m_Particle;
		public float m_Time;
	}
	//---------------------------------variables
	float TimeOfLastUpdate = 0;
	//cached data
	bool TouchIsDown;
	GameObject ParticleWrite;
	GameObject ParticleDirectory;
	//-------
	List<PntParticle> m_LPntPart = new List<PntParticle>();
	List<List<PntParticle>> m_LLPntParticle = new List<List<PntParticle>>();
	/// <summary>
	/// -1 means no digit has been recognised.
	/// </summary>
	private int m_NumFound = -1;
	public int m_NumPannel = 0;
	public bool m_WriteEnable = true;
	public TextMesh m_NumText;
	float m_LastTimeTouchDown = 0;
	
	//----------------------------------methodes
	void Start()
	{
		TouchIsDown = false;
		this.ParticleWrite = GameObject.Find( "Write/ParticleWrite" );
		this.ParticleDirectory = GameObject.Find( "Write/AllParticle" );
	}
	
	public int GetNumFound()
	{
		return m_NumFound;
	}
	
	/// <summary>
	/// Destroys the particles of both the current and the finished strokes before clearing the
	/// lists, so no drawn point stays on screen.
	/// </summary>
	public void ClearLLPntParticle()
	{
		for( int i = 0;   i < m_LPntPart.Count ;   i++ )
		{
			Destroy( m_LPntPart[i].m_Particle );
		}
		m_LPntPart.Clear();
		
		for( int i = 0;   i < m_LLPntParticle.Count ;   i++ )
		{
			for( int j = 0;   j < m_LLPntParticle[i].Count ;   j++ )
			{
				Destroy( m_LLPntParticle[i][j].m_Particle );
			}
		}
		m_LLPntParticle.Clear();
	}
	
	void ChangeColorLLPntParticle( Color _col )
	{
		for( int i = 0;   i < m_LLPntParticle.Count ;   i++ )
		{
			for( int j = 0;   j < m_LLPntParticle[i].Count ;   j++ )
			{
				m_LLPntParticle[i][j].m_Particle.GetComponent<ParticleSystem>().startColor = _col;
			}
		}
	}
	
	/// <summary>
	/// Passes every finished stroke, reduced to 2D points, to AnalyseLLPnt in one call. If no digit
	/// results, the strokes are kept, so the next stroke is analysed together with them. When no
	/// letter is found at all, m_NumFound keeps its previous value.
	/// </summary>
	public void Reco()
	{
		List<List<Vector2>> ll_pnt = new List<List<Vector2>>();
		for( int i = 0;   i < m_LLPntParticle.Count ;   i++ )
		{
			List<Vector2> l_pnt = new List<Vector2>();
			for( int j = 0;   j < m_LLPntParticle[i].Count ;   j++ )
			{
				l_pnt.Add( m_LLPntParticle[i][j].m_Pnt );
			}
			ll_pnt.Add( l_pnt );
		}
		m_Reco.AnalyseLLPnt( ll_pnt, 0, 1f, 3 );
		
		bool num_found = false;
		if( m_Reco.m_NumLetterFound != -1 )
		{
			KoLetterPto loc_letter = m_Reco.m_LetterBk.m_LLetter[ m_Reco.m_NumLetterFound ];
			int loc_num = loc_letter.GetNum();
			if( loc_num >= 0 && loc_num <= 9 )
			{
				num_found = true;
				ClearLLPntParticle();
				m_NumText.GetComponent<Renderer>().enabled = true;
				m_NumText.text = loc_num.ToString();
				m_NumFound = loc_num;
			}
			else
			{
				m_NumFound = -1;
				Debug.Log( "Not a Number" );
			}
		}
		if( !num_found )
		{
			Debug.Log( "Nothing was found..." );
		}
		
		m_Reco.SaveResultOnLine();
	}
	
	
	public override void OnTouchDown()
	{
		if(!m_WriteEnable){
			return;
		}
		base.OnTouchDown();

		m_LastTimeTouchDown = Time.time;
		Vector2 loc_pnt = this.ScreenToWorldPnt( GetMyTouchPosition() );
		CreatePnt( loc_pnt );
		
		this.TouchIsDown = true;
	}
	
	
	public override void OnTouchUp()
	{
		if(!m_WriteEnable){
			return;
		}
		this.TouchIsDown = false;
		// A touch shorter than 0.15 s counts as a tap: it erases all strokes and clears the
		// recognised letter instead of adding a stroke.
		if( Time.time - m_LastTimeTouchDown < 0.15 )
		{
			ClearLLPntParticle();
			m_Reco.m_NumLetterFound = -1;
			return;
		}
		// A stroke needs at least two points. A shorter one stays in m_LPntPart, and
		// base.OnTouchUp is not called.
		if( m_LPntPart.Count < 2 )
		{
			return;
		}
		List<PntParticle> loc_pnt_list = new List<PntParticle>();
		// The points are copied because m_LPntPart is cleared next and reused for the following
		// stroke.
		loc_pnt_list.AddRange( m_LPntPart );
		m_LLPntParticle.Add( loc_pnt_list );
		m_LPntPart.Clear();
		
		this.Reco();
		base.OnTouchUp();
	}
	
	private void CreatePnt( Vector2 _Where ){
		//  Create Pts
		PntParticle newPnt = new PntParticle();
		Vector3 pos;
		pos = new Vector3();
		pos.x = _Where.x;
		pos.y = _Where.y;
		// The particle sits 0.1 below the panel's own z, while the stored point keeps only x and
		// y.
		pos.z = this.transform.position.z - 0.1f;
		newPnt.m_Pnt = _Where;
		newPnt.m_Particle = (GameObject)GameObject.Instantiate( ParticleWrite, pos, Quaternion.identity );
		newPnt.m_Particle.transform.parent = ParticleDirectory.transform;
		newPnt.m_Particle.transform.position = pos;
		newPnt.m_Time = Time.time;
		m_LPntPart.Add(newPnt);
	}
	
	public override void ManualUpdate()
	{
		if(!m_WriteEnable){
			return;
		}
		base.ManualUpdate();
		if( this.TouchIsDown ) 
		{
			// Samples at most every 0.025 s and ignores moves under 0.01. Gaps of 0.2 or more are
			// filled with evenly spaced points: a gap of 0.5 gives _div = floor(2.5) + 1 = 3,
			// adding points at one third, two thirds and the touch itself.
			if( Time.time - TimeOfLastUpdate >= 0.025f ) 
			{	
				Vector3 mypos = ScreenToWorldPnt(GetMyTouchPosition());
				// Relies on the stroke having at least one point, which OnTouchDown creates before
				// setting TouchIsDown.
				float _distance = Vector2.Distance (mypos,m_LPntPart[m_LPntPart.Count-1].m_Pnt);
				if (_distance > 0.01)
				{
					if(_distance < 0.2)
					{
						CreatePnt(mypos);
					}
					else
					{
						int _div = Mathf.FloorToInt(_distance/0.2f) +1;
						for(int i = 1 ; i<=_div ; i++ )
						{
							Vector2 temp = (m_LPntPart[m_LPntPart.Count-1].m_Pnt *(_div-i) + mypos*i)/_div;
							CreatePnt(temp);
						}
					}
					TimeOfLastUpdate = Time.time;
				}
			}
		}
	}
	
	//:  converti un Vector2 représente une pos en pixels en un Vector2 qui représente une pos 
	//en unité unity
	Vector2 ScreenToWorldPnt(Vector2 _P)
	{
		// The world point is returned as a Vector2, so its z is dropped.
		Vector2 p = _P;
		Vector3 wp = Camera.main.ScreenToWorldPoint(p);
		return wp;
	}


	/// <summary>
	/// Clears the digit, the strokes, the shown text and the recogniser state together.
	/// </summary>
	public void Reset()
	{
		m_NumFound = -1;
		ClearLLPntParticle();
		m_NumText.text = string.Empty;
		m_NumText.GetComponent<Renderer>().enabled = false;
		m_Reco.Reset();
	}
}
