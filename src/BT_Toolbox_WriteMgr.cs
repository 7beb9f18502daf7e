/*
 * Coordinates several write boxes that together form a multi-digit number. The boxes are sorted by
 * panel number, a touch on one box wipes the other empty boxes, and every touch-up reads the
 * digits across the boxes. Once a number is read, writing is disabled and an ActionMgr sequence
 * waits one second, plays particles, spawns a ball of that value, resets the boxes and speaks the
 * number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Script Gérant les BT_Toolbox_Write
/// </summary>
public class BT_Toolbox_WriteMgr : MonoBehaviour 
{
	public List<BT_Toolbox_Write> m_LWriteBox;
	BT_Toolbox_Write m_CurrentBox = null;
	ActionMgr m_ActMgr;
	public GameObject m_Particle1Base;
	public GameObject m_Particle2Base;

	private int m_LastNumberSoundID = -1;

	void Awake()
	{
		Init();
	}
	
	void Start()
	{
		Reset();
	}
	
	void Init()
	{
		SortBox();
		for( int i = 0;   i < m_LWriteBox.Count ;   i++ )
		{
			BT_Toolbox_Write loc_bx = m_LWriteBox[i];
			// Touching a box that already holds a digit clears it for rewriting, and RefreshBox
			// wipes the other boxes that have no digit.
			loc_bx.m_TouchDown += delegate()
			{
				m_CurrentBox = loc_bx;
				RefreshBox();
				if( loc_bx.GetNumFound() != -1 )
				{
					loc_bx.Reset();
				}
			};
			loc_bx.m_TouchUp += ComputeValue;
		}
		
		m_ActMgr = new ActionMgr();
		m_ActMgr.Start();
	}
	
	void Update()
	{
		m_ActMgr.Update();
	}
	
	/// <summary>
	/// Resets everything when a click lands outside this object's collider bounds, testing at one
	/// unit beyond this object's z.
	/// </summary>
	void TouchOutside()
	{
		if( Input.GetMouseButtonDown(0) )
		{
			Vector3 loc_touch_pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
			loc_touch_pos.z = this.transform.position.z + 1;
			if( !this.GetComponent<Collider>().bounds.Contains( loc_touch_pos ) )
			{
				this.Reset();
			}
		}
	}
	
	void SortBox()
	{
		// Sorts higher m_NumPannel first, so that box supplies the leading digit in ComputeValue.
		m_LWriteBox.Sort
		(
			delegate( BT_Toolbox_Write _1, BT_Toolbox_Write _2 )
			{
				if( _1.m_NumPannel > _2.m_NumPannel )
					return -1;
				if( _1.m_NumPannel < _2.m_NumPannel )
					return 1;
				return 0;
			}
		);
	}
	
	void RefreshBox()
	{
		for( int i = 0;   i < m_LWriteBox.Count ;   i++ )
		{
			if( m_LWriteBox[i] != m_CurrentBox &&
				m_LWriteBox[i].GetNumFound() == -1 )
			{
				m_LWriteBox[i].Reset();
			}
		}
	}
	
	void ComputeValue()
	{
		bool find_a_num = false;
		string output_value = String.Empty;
		// Joins the digits of the first run of adjacent boxes that hold one, stopping at the next
		// empty box: boxes 4, empty, 7 give "4", and boxes empty, 3, 5 give "35". Leading zeros
		// vanish in the parse, so "07" becomes 7.
		for( int i = 0;   i < m_LWriteBox.Count ;   i++ )
		{
			if( m_LWriteBox[i].GetNumFound() != -1 )
			{
				find_a_num = true;
				output_value += m_LWriteBox[i].GetNumFound();
			}
			else
			{
				if( find_a_num )
				{
					break;
				}
			}
		}
		
		if( find_a_num )
		{
			int loc_value = int.Parse( output_value );
			// Writing stays disabled during the one-second wait so the boxes cannot change before
			// the ball is made.
			SetWriteOption( false );
			ActionBase loc_act = ComputeCreateAction( loc_value );
			m_ActMgr.Add( loc_act );
		}
	}
	
	ActionBase ComputeCreateAction( int _value )
	{
		ActionSerie loc_act_ser = new ActionSerie();
		loc_act_ser.AddAction( new ActionWait( 1.0f ) );
		ActionDelegate loc_act_del = new ActionDelegate();
		loc_act_del.StartActionEvent += delegate() 
		{
			ComputeParticleEffect();
			
			Vector3 loc_pos = this.transform.position;
			loc_pos.z = 0;
			// Zero spawns no ball, but the boxes are still reset and zero is spoken.
			if( _value != 0 )
			{
				BT_Ball_Item loc_ball = Act_CreateBallList.Action( _value, loc_pos, false ) as BT_Ball_Item;
				loc_ball.GetComponent<Rigidbody>().AddForce( new Vector3 ( (UnityEngine.Random.value -0.5f) * 100 , -UnityEngine.Random.Range(100, 300), 0) );
			}
		
			Reset();
			SetWriteOption( true );
				NbrSoundMgr.Abort(m_LastNumberSoundID);
				m_LastNumberSoundID = NbrSoundMgr.PlayNumber(_value,NbrSoundMgr.Option.BASE);
			
		};
		loc_act_ser.AddAction( loc_act_del );
		return loc_act_ser;
	}
	
	void SetWriteOption( bool _value )
	{
		for( int i = 0;   i < m_LWriteBox.Count ;   i++ )
		{
			m_LWriteBox[i].m_WriteEnable = _value;
		}
	}
	
	/// <summary>
	/// Also clears queued actions, so a pending creation is dropped.
	/// </summary>
	void Reset()
	{
		m_CurrentBox = null;
		for( int i = 0;   i < m_LWriteBox.Count ;   i++ )
		{
			m_LWriteBox[i].Reset();
		}
		this.SetWriteOption( true );
		m_ActMgr.Clear();
		m_ActMgr.Start();
	}
	
	void OnDisable()
	{
		this.Reset();
	}
	
	void ComputeParticleEffect()
	{
		Vector3 loc_pos = Vector3.zero;
		for( int i = 0;   i < m_LWriteBox.Count ;   i++ )
		{
			if( m_LWriteBox[i].GetNumFound() != -1 )
			{
				loc_pos = m_LWriteBox[i].transform.position;
				loc_pos.z--;
				Instantiate( m_Particle1Base, loc_pos, Quaternion.identity );
			}
		}
		
		loc_pos = this.transform.position;
	
		Instantiate( m_Particle2Base, loc_pos, m_Particle2Base.transform.rotation );
	}
}
