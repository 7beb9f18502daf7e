/*
 * Plays the end-of-level reward sequence for the runner. It slides a gauge onto the screen, flies
 * one star per remaining bonus into it, and bounces milestone stars as the percentage crosses
 * thresholds. It then offers a replay or lowers the tirette. Begin resets the display and starts
 * Anim, which queues ComeIn on the shared action manager; ComeIn's last step calls Anim2, which
 * builds every star action and ends by calling End. val is counted down by each flying star and
 * shown by Update, and oldpercent carries the last computed percentage into End.
 */
using UnityEngine;
using System.Collections;

public class RunnerWinAnim : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until this component has started; ScRunner and
    /// SelectDifficulty read isPlaying through it.
    /// </summary>
    static public RunnerWinAnim Instance = null;

	public bool isPlaying = false;
	public JaugeScript m_Jauge;

	public Vector3 OnPos = Vector3.zero;
	public Vector3 OffPos = Vector3.zero;

	public int val;

	public GameObject	m_Star;
	public GameObject	m_Spot;

	public GameObject	m_FondAlpha;
	public GameObject	m_Keyboard;
	public TextMesh		m_TXTCounter;
	
	public GameObject	m_BTReplay;
	
	public GameObject	m_TxtTip;
	
	/// <summary>
	/// Milestone stars indexed by the value getOpenThreshold returns (0, 1 or 2), so three entries
	/// are needed for every milestone to bounce.
	/// </summary>
	public System.Collections.Generic.List< GameObject >	m_LGO = new System.Collections.Generic.List<GameObject>();
	public System.Collections.Generic.List< GameObject >	m_Difficulty = new System.Collections.Generic.List<GameObject>();
	
	private float stardur = 1f;
	
	/// <summary>
	/// Last percentage passed to getOpenThreshold; Begin resets it to 0, and End compares it with
	/// 75.
	/// </summary>
	private float oldpercent = 999.0f;

    void Start()
    {
        Instance = this;
    }
	
	/// <summary>
	/// Builds, without starting, a 0.5 s bounce from the star's current scale to three times it,
	/// alongside the star sound; Begin resets the scale so each play starts from the same size.
	/// </summary>
	public ActionBase MakeStarBounce( int i )
	{
		ActionSerie ActS = new ActionSerie();
		InterpolateFct.Equations eBounce = InterpolateFct.Equations.BounceEaseOut;
		
		Vector3 scales_1 = m_LGO[i].transform.localScale;
		Vector3 scales_2 = m_LGO[i].transform.localScale * 3.0f;
		float durBounce = .5f;
		
		ActionInterpolateVec3 ActIntV2 = new ActionInterpolateVec3(eBounce, scales_1, scales_2, durBounce);
		ActIntV2.m_UpdateValue += 
				delegate() 
				{
					m_LGO[i].transform.localScale = ActIntV2.GetValue();
				};
		
		ActionParallel ActP = new ActionParallel( );
		ActP.AddAction( ActIntV2 );
		ActP.AddAction( new ActionPlaySound( "Sound/MENU_Add_Star", 1f, durBounce /2 ) );
		
		ActS.AddAction( ActP );
		
		return ActS;
	}
	
	/// <summary>
	/// Slides the gauge anchor from OffPos to OnPos over one second, then starts Anim2, so stars
	/// fly only once the gauge has arrived.
	/// </summary>
	private ActionBase ComeIn()
	{
		ActionSerie ActS = new ActionSerie();
		InterpolateFct.Equations eEaseOut = InterpolateFct.Equations.BounceEaseOut;
		Vector3 comeOutInPos1		= OffPos;
		Vector3 comeOutInPos2		= OnPos;
		float comeOutInDur = 1f;
		
		ActionInterpolateVec3 ActIntV2 = new ActionInterpolateVec3(eEaseOut, comeOutInPos1, comeOutInPos2, comeOutInDur);
		ActIntV2.m_UpdateValue += 
				delegate() 
				{
					m_Jauge.GetComponent<GUIAnchor>().m_ViewportPosition = ActIntV2.GetValue();
				};
		
		ActS.AddAction( ActIntV2 );
			
		ActionDelegate Ad2 = new ActionDelegate( );
		Ad2.StartActionEvent +=  delegate() { Anim2( ); };
		
		ActS.AddAction( Ad2 );
		
		return ActS;
	}
	
	private ActionBase ComeOut( )
	{
		InterpolateFct.Equations eEaseOut = InterpolateFct.Equations.QuadEaseOut;
		
		Vector3 comeOutInPos1		= OnPos;
		Vector3 comeOutInPos2		= OffPos;
		float comeOutInDur			= .5f;
		
		ActionInterpolateVec3 ActIntV2 = new ActionInterpolateVec3(eEaseOut, comeOutInPos1, comeOutInPos2, comeOutInDur);
		ActIntV2.m_UpdateValue += 
				delegate() 
				{
					m_Jauge.GetComponent<GUIAnchor>().m_ViewportPosition = ActIntV2.GetValue();
				};
		
		return ActIntV2;
	}
	
	public void	Begin( )
	{
		oldpercent = 0;
		
		// Activer fond alpha
		m_FondAlpha.SetActive( true );
		
		// Désactiver bt replay
		m_BTReplay.SetActive( false );
		
		// The tip shows below difficulty 3 when the bonus is at most one short of the maximum,
		// e.g. 9 or more out of 10.
		if( SelectDifficulty.m_DifficultyLevel < 3
		&&	NewPerso.Instance.GetBonus() > (NewPerso.Instance.GetMaxBonus() - 2 ) )
		{
			m_TxtTip.SetActive( true );
		}
		else
		{
			m_TxtTip.SetActive( false );
		}
		
		for( int i = 0; i < m_Difficulty.Count; i++ )
		{
			m_Difficulty[i].SetActive( false );
		}
		
		for( int i = 0; i < m_LGO.Count; i++ )
		{
			m_LGO[i].transform.localScale = new Vector3( (float)0.777574f, (float)0.777574f, (float)0.777574f );
		}
		
		m_Difficulty[ SelectDifficulty.m_DifficultyLevel ].SetActive( true );
		
		for( int i = 0; i < m_LGO.Count; i++ )
		{
			m_LGO[i].GetComponent<Renderer>().material = RunnerLevelGenerator.Instance.m_LMatStar[ SelectDifficulty.m_DifficultyLevel ];
		}
		
		// Viewport coordinates: on-screen is the screen centre, and OffPos is one full viewport
		// height above it, so the gauge starts out of view.
		OnPos = new Vector3( .5f, .5f, 23.0f );
		OffPos = OnPos + new Vector3( 0f, 1f, 0f );
		
		m_Jauge.GetComponent<GUIAnchor>().m_ViewportPosition = OffPos;
		
		this.gameObject.SetActive( true );
		m_Jauge.gameObject.SetActive( true );
		
		isPlaying = true;
		
		m_Jauge.m_Percent = 0;
		
		val = NewPerso.Instance.GetBonus(); // Il reste X item à mettre en place
		
		StartCoroutine( Anim() );
	}

	/// <summary>
	/// Stores newpercent as the new oldpercent and returns the one milestone this step crossed,
	/// checked in this order: 2 when the value rounds to 100 and the previous value was not exactly
	/// 100, then 1 or 0 when it passes Threshold2 or Threshold1, else -1. With a maximum of 4, the
	/// steps 25, 50, 75, 100 return 2 on the last call.
	/// </summary>
	public int getOpenThreshold(float newpercent)
	{
		float oldpercent2 = oldpercent;
		oldpercent = newpercent;
		if (oldpercent2 != 100.0f && Mathf.RoundToInt(newpercent) == 100 )
			return 2;
		else if (oldpercent2 < NewPerso.Threshold2 * 100.0f && newpercent >= NewPerso.Threshold2 * 100.0f )
			return 1;
		else if (oldpercent2 < NewPerso.Threshold1 * 100.0f && newpercent >= NewPerso.Threshold1 * 100.0f )
			return 0;
		return -1;
	}
	
	IEnumerator Anim() // Anim sans étoile x(%)
	{
		yield return new WaitForSeconds( .2f );
		
		NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add( ComeIn() );
		
	}

	/// <summary>
	/// The whole sequence is built here in one pass, so every getOpenThreshold call, and the
	/// oldpercent End reads, happens before any star has moved.
	/// </summary>
	private void Anim2( ) // Avec étoile x( %)
	{
		ActionSerie ActS = new ActionSerie();
		
		val = NewPerso.Instance.GetBonus(); // Il reste X item à mettre en place
		
		if( val > 0 )
		{
			ActionParallel ActP = new ActionParallel();
			float total_dur = 1f;
			// The stars share one second: with val 4, d is 0.25, and with no milestone the waits
			// are 0.25, 0.5, 0.75 and 1.0 s.
			float d = total_dur / (float)val;
			float current_per = 0.0f;
			float totald = 0;
			
			for( int i = 0; i < val; i++ )
			{
				ActionSerie ActS2 = new ActionSerie();
				
				// totald is read before this star's milestone check, so a bounce delays only the
				// later stars, by stardur each.
				ActS2.AddAction( new ActionWait( totald + (float)(i+1) * d ) );
				
				float t = totald / stardur;
				
				ActionBase ABounce = CountOneStar( t );
				ActS2.AddAction( ABounce );
				
				current_per += 1.0f / NewPerso.Instance.GetMaxBonus() * 100.0f;
				int thre = getOpenThreshold(current_per);
				if (thre != -1)
				{
					totald += stardur;
					ActS2.AddAction( MakeStarBounce( thre ) );
				}
				
				ActP.AddAction( ActS2 );
			}
			
			ActS.AddAction( ActP );
		}
		
		ActionDelegate ADelegate = new ActionDelegate();
		ADelegate.StartActionEvent += 
			delegate()
			{
				End();
			};
		
		// With val 0 there is no star group, and oldpercent is still 0 from Begin, so End shows
		// the replay button.
		ActS.AddAction( new ActionWait( 1.0f ) );
		ActS.AddAction( ADelegate );
		
		
		NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add( ActS );
	}
	
	public ActionBase CountOneStar( float f )
	{
		
		InterpolateFct.Equations eLinear = InterpolateFct.Equations.Linear;
		
		Vector3 pos1 = m_Star.transform.position;
		Vector3 pos2 = m_Spot.transform.position;
		float dur = .2f;
		
		GameObject mystar = null;
		mystar = (GameObject) Instantiate( m_Star, m_Star.transform.position, m_Star.transform.rotation );
		mystar.GetComponent<Renderer>().material = RunnerLevelGenerator.Instance.m_MatYellowStar;
		Destroy( mystar.GetComponent<GUIAnchor>() );
		
		ActionSerie ActS = new ActionSerie();
		
		ActionDelegate ADelegate2 = new ActionDelegate();
		ADelegate2.StartActionEvent += 
			delegate()
			{
				val--;
			};
		ActS.AddAction( ADelegate2 );
		
		ActionInterpolateVec3 ActIntV2 = new ActionInterpolateVec3(eLinear, pos1, pos2, dur);
		ActIntV2.m_UpdateValue += 
				delegate() 
				{
					mystar.transform.position = ActIntV2.GetValue();
				};
		
		ActS.AddAction( ActIntV2 );
		
		ActionDelegate ADelegate = new ActionDelegate();
		ADelegate.StartActionEvent += 
			delegate()
			{
				Destroy( mystar );
				
				m_Jauge.m_Percent += 1.0f / NewPerso.Instance.GetMaxBonus() * 100.0f;
			};
			
		ActS.AddAction( ADelegate );
		
		return ActS;
	}
	
	void Update()
	{
		if( Instance.isPlaying == false
		||	RunnerLevelGenerator.Instance.m_Current == null )
			return;
		
		ScRunner.Instance.m_Bonus.text = (val).ToString() + " / " + NewPerso.Instance.GetMaxBonus().ToString();
		
		m_TXTCounter.text = (NewPerso.Instance.GetBonus() - val).ToString() + "/" + NewPerso.Instance.GetMaxBonus().ToString();
	}

	public void	End( )
	{
		
		// Below 75 percent the player gets the replay button; at 75 or more the tirette is lowered
		// instead.
		if( oldpercent < 75 )
		{
			// Activer bt replay
			m_BTReplay.SetActive( true );
		}
		else
		{
			// Activer tirette
			BT_Tirette.Instance.SetState( BT_Tirette.State.Down );
		}
	}
	
	public void Close()
	{
		this.gameObject.SetActive( false );
		m_Jauge.gameObject.SetActive( false );
		
		// Désactiver fond alpha
		m_FondAlpha.SetActive( false );
		
		isPlaying = false;
		
		// Activer BottomScreen
		BT_Tirette.Instance.m_BottomScreen.SetActive( true );
	}
}
