/*
 * A ball receptor that holds a caught ball in place and checks its value against a target.
 * CatchBall takes a free root ball and pins it to m_StickPoint. Update keeps it pinned while it
 * fits and is not held, and re-arms the catcher once the slot is empty. While something stays in
 * the trigger, ComputeTest re-runs the check, and SetChecker turns the fireworks on or off. Any
 * collider leaving the trigger resets the slot.
 */
using UnityEngine;

public class ReceptorBallScript : ReceptorBase {

	[SerializeField]
	private ReceptorBallCatcher m_BallCatcher;

	[SerializeField]
	private GameObject m_StickPoint;

	[SerializeField]
	private Ball_fire_controller m_FireController;

	[SerializeField]
	private ParticleSystem m_FireworkLoop;
	[SerializeField]
	private ParticleSystem m_Firework;

	[SerializeField]
	private TextMesh m_Text;

	//---------------------------------------------------//
	//---------------------------------------------------//
	public override void ComputeConfiguration() {
		m_FireController.Setup( m_TenPow );

		// Shows the full target, for example 3 with m_TenPow 1 displays "30".
		string strNum = ( m_NeededNumb * Mathf.Pow( 10, m_TenPow ) ).ToString();
		m_Text.text = strNum;
	}

	//---------------------------------------------------//
	protected override void SetChecker( bool _value ) {
		if( _value ) {
			m_FireworkLoop.Play();
			m_Firework.Play();
			this.PlaySound( "Sound/marimba1" );
		} else {
			m_FireworkLoop.Stop();
			m_Firework.Stop();
		}

		m_IsValide = _value;
	}

	//---------------------------------------------------//
	public void CatchBall( BT_Ball_Item _item ) {
		// Only a ball that is released and is the root of its chain gets caught.
		if( _item.isHold == false && _item.GetRoot() == _item ) {
			m_Num = _item;

			// Turns the catcher off at once so no second ball is caught while this one sits in the
			// slot.
			m_BallCatcher.EnableCollider( false, 0f );
			m_Num.transform.position = m_StickPoint.transform.position;

			m_FireController.Display( false );
		}
	}

	//---------------------------------------------------//
	private void OnTriggerStay( Collider other ) {
		ComputeTest();
	}

	//---------------------------------------------------//
	private void OnTriggerExit( Collider other ) {
		Reset();
	}


	//---------------------------------------------------//
	protected override void Reset() {
		base.Reset();
		m_FireController.Display( true );
		// Re-arms the catcher after 0.2 so the ball that just left is not caught again straight
		// away.
		m_BallCatcher.EnableCollider( true, 0.2f );
	}

	//---------------------------------------------------//
	protected override bool NumFitWithReceptor( BT_Generic_Item _item ) {
		bool _bOk = base.NumFitWithReceptor( _item );
		// With a power above zero, the ball must carry the same power and be folded.
		if( m_TenPow > 0 ) {
			_bOk &= ( _item.m_TenPow == m_TenPow );
			_bOk &= ( (BT_Ball_Item)_item ).IsFold;
		}

		// With power zero and a target above 9, for example 12, the ball must be unfolded.
		if( m_TenPow == 0 && Mathf.Abs( m_NeededNumb ) > 9 ) {
			_bOk &= !( (BT_Ball_Item)_item ).IsFold;
		}

		return _bOk;
	}

	//---------------------------------------------------//
	private void Update() {
		// Re-arms a catcher left disabled once no ball is held.
		if( m_Num == null && m_BallCatcher.IsEnable() == false ) {
			m_BallCatcher.EnableCollider( true, 0.2f );
		}

		if( m_Num != null && NumFitWithReceptor( m_Num ) && !m_Num.isHold ) {
			m_Num.transform.position = m_StickPoint.transform.position;
		}
	}
}
