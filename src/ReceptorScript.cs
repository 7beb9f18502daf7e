/*
 * A rod receptor that waits for a tetri block of the target value. ComputeConfiguration sets up
 * the number head, sign, speaker, column and fire drop from the target and its power of ten. While
 * a block touches, OnCollisionStay keeps it in m_Num and retests it, and leaving the collision
 * resets the slot. On success, the fireworks play and the frozen column is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReceptorScript : ReceptorBase {

	[SerializeField]
	private ReceptorRod_Cloche m_ClocheFreeze;
    
	[SerializeField]
	private ParticleSystem m_FireworkLoop;
	[SerializeField]
	private ParticleSystem m_Firework;
    
	[SerializeField]
	private Transform m_Checker;

	[SerializeField]
	private Receptor_Panneau m_PanneauTxt;

	[SerializeField]
	private Transform m_Spot;
    
    [SerializeField]
    private ReceptorRod_Cloche m_Cloche;
    
	[SerializeField]
	private GameObject m_Socle;

	[SerializeField]
	private GameObject m_Head;
    
	[SerializeField]
	private GameObject m_Speaker;

	[SerializeField]
	private GameObject m_Fire;
    
	[SerializeField]
	private List<Material> m_LNumsMat;

	[SerializeField]
	protected List<Material> m_ClocheMat;

	//---------------------------------------------------//
	//---------------------------------------------------//
	public override void ComputeConfiguration() {
		// Picks the head material for the target. With 10 materials, a target of 12 uses index 9
		// and a target of 0 uses index 0.
		int headIndex = Mathf.Clamp( m_NeededNumb - 1, 0, m_LNumsMat.Count - 1);
		m_Head.GetComponent<Renderer>().material = m_LNumsMat[headIndex];
		m_Head.GetComponent<Renderer>().enabled = m_ShowHead;
        
		m_PanneauTxt.Display( m_ShowNumber );
		m_PanneauTxt.SetValue( m_NeededNumb );

		m_Speaker.GetComponent<Renderer>().enabled = m_ShowSpeaker;
        
		// Each power of ten uses three materials in a row, so power 1 takes indices 3, 4 and 5 and
		// the list needs 3 * (m_TenPow + 1) entries.
		m_Cloche.SetMat(
			m_ClocheMat[m_TenPow * 3],
			m_ClocheMat[m_TenPow * 3 + 1],
			m_ClocheMat[m_TenPow * 3 + 2]
			);
        
		// The column height is the target in units of the power, for example 30 with power 1 gives
		// 3.
		m_Cloche.ComputeSize( m_NeededNumb / Mathf.Pow( 10, m_TenPow ) );
		m_Cloche.Display( m_ShowShadow );



		// The frozen column matches the normal one in height but stays hidden until SetChecker
		// shows it.
		m_ClocheFreeze.ComputeSize( m_NeededNumb/Mathf.Pow( 10, m_TenPow ) );
		m_ClocheFreeze.Display( false );



		m_Fire.GetComponent<Renderer>().enabled = ( m_TenPow > 0 );
		if( m_TenPow > 0 ) {
			// The material name ends in the power's value, for example "goutte10" for power 1.
			m_Fire.GetComponent<Renderer>().material = Resources.Load<Material>(
				"Receptor/ClocheNew/Materials/goutte" + Mathf.Pow( 10, m_TenPow ).ToString()
				);
		}

		float newHeight = m_NeededNumb / Mathf.Pow( 10, m_TenPow );

		Vector3 posFire = m_Fire.transform.localPosition;
		posFire.y = newHeight;
		// Places the fire at the top of the column, adding its local offset to the world position
		// without rotation or scale.
		m_Fire.transform.position = transform.position + posFire;
	}


	//---------------------------------------------------//
	protected override void SetChecker( bool _value ) {
		m_IsValide = _value;
		if( _value ) {
			// The sound and burst start only when the loop is not already playing, so repeated
			// calls during a stay do not restart them.
			if( !m_FireworkLoop.isPlaying ) {
				SoundMgr.PlaySound( "Sound/receptorOK", transform.position, 0.4f );
				m_Firework.Play();
				m_FireworkLoop.Play();

			}
		} else {
			m_Firework.Stop();
			m_FireworkLoop.Stop();
		}
		m_ClocheFreeze.Display( _value );
	}

	//---------------------------------------------------//
	private void OnCollisionStay( Collision other ) {

		if( m_Num == null ) {
            // Keeps the first touching body as the item. If it has no tetri block, m_Num stays
            // null and ComputeTest does nothing.
            BT_TetriBlock_Item bt_block = other.rigidbody.GetComponent<BT_TetriBlock_Item>();
            m_Num = bt_block;
        }

		ComputeTest();
	}

	//---------------------------------------------------//
	private void OnCollisionExit(Collision other) {
		Reset();
	}

	//---------------------------------------------------//
	protected override bool NumFitWithReceptor( BT_Generic_Item _item ) {
		bool _bOk = base.NumFitWithReceptor( _item );
		// A block must also carry the receptor's power of ten.
		_bOk &= ( _item.m_TenPow == m_TenPow );
		return _bOk;
	}

	//---------------------------------------------------//
	private void OnValidate() {
	}
}
