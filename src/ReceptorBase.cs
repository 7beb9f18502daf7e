/*
 * The shared base for receptors that wait for a number item of a set value. Subclasses pick up an
 * item into m_Num from their physics callbacks and call ComputeTest. ComputeTest runs
 * TestNumInPlace only when the item's full value has changed. An item that fits is compared with
 * m_NeededNumb. An item that does not fit is pushed away and counts as a failure. Configure and
 * GetConfig copy the settings to and from a ReceptorConfig.
 */
using UnityEngine;

public class ReceptorBase : MonoBehaviour, IConfigurable {

	public enum ReceptorType {
		ROD,
		BALL,
	}

	[SerializeField]
	protected int m_TenPow = 0;
	[SerializeField]
	protected bool m_ShowNumber = false;
	[SerializeField]
	protected bool m_ShowHead = false;
	[SerializeField]
	protected bool m_ShowSpeaker = false;
	[SerializeField]
	protected ReceptorType m_RcptType;

	[SerializeField]
	protected int m_NeededNumb = 5;

	[SerializeField]
	protected bool m_ShowShadow = true;

	[SerializeField]
	protected string m_Group = "Main";

	[SerializeField]
	protected Vector3 m_RejectForce = Vector3.one;

	//-----//
	protected bool m_IsValide = false;
	/// <summary>
	/// Holds the last value tested, so ComputeTest skips the check while the item's value stays the
	/// same.
	/// </summary>
	protected int m_CurrentValue;

	protected BT_Generic_Item m_Num;

	//---------------------------------------------------//
	//---------------------------------------------------//
	public string Group {
		get { return m_Group; }
	}

	//---------------------------------------------------//
	private void Awake() {
		// Sets up the visuals from the serialized fields before Configure can change them.
		ComputeConfiguration();
	}

	public virtual void ComputeConfiguration() {

	}

	//---------------------------------------------------//
	protected virtual void SetChecker( bool _value ) {

	}

	//---------------------------------------------------//
	protected void TestNumInPlace( BT_Generic_Item _item ) {
		int currentValue = _item.GetFullValue();
		m_CurrentValue = currentValue;

		if( NumFitWithReceptor( _item ) ) {
			if( currentValue == m_NeededNumb ) {
				SetChecker( true );
			} else {
				SetChecker( false );
			}
		}
		else {
			// A wrong kind of item is knocked away and the receptor is marked invalid.
			Reject( _item );
			SetChecker( false );
		}
	}

	//---------------------------------------------------//
	protected virtual void Reject( BT_Generic_Item _item ) {
		// Throws the item up by m_RejectForce.y and sideways by between -0.5 and 0.5 times
		// m_RejectForce.x, with no depth.
		_item.GetComponent<Rigidbody>().velocity = new Vector3( (UnityEngine.Random.value - 0.5f) * m_RejectForce.x, m_RejectForce.y, 0 );
		_item.fx();

		SoundMgr.PlaySound(
			"Sound/splop",
			transform.position,
			0.4f
			);
	}

	//---------------------------------------------------//
	protected void ComputeTest() {
		if( m_Num == null ) {
			return;
		}
		int val = m_Num.GetFullValue();
		// Retests only when the value differs, for example after blocks are added to or taken from
		// the item.
		if( val != m_CurrentValue ) {
			TestNumInPlace( m_Num );
		}
	}

	//---------------------------------------------------//
	protected virtual bool NumFitWithReceptor( BT_Generic_Item _item ) {
		bool _bOk = false;

		// Rod receptors accept only tetri blocks and ball receptors accept only balls.
		switch( m_RcptType ) {
			case ReceptorType.ROD:
				_bOk = _item is BT_TetriBlock_Item;
				break;

			case ReceptorType.BALL:
				_bOk = _item is BT_Ball_Item;
				break;
		}

		return _bOk;
	}

	//---------------------------------------------------//
	protected virtual void Reset() {
		m_Num = null;
		// Clearing the cached value means the next item placed here is tested afresh unless its
		// value is 0.
		m_CurrentValue = 0;
		SetChecker( false );
	}

	//---------------------------------------------------//
	//---------------------------------------------------//
	public bool IsValide() {
		return m_IsValide;
	}

	#region "PersistentConfiguration"

	//---------------------------------------------------//
	public bool CanConfig( IConfig _conf ) {
		return _conf is ReceptorConfig;
	}

	//---------------------------------------------------//
	public void Configure( IConfig _config ) {
		ReceptorConfig conf = _config as ReceptorConfig;

		transform.position = conf.Position;
		m_NeededNumb = conf.NeededNumb;
		m_TenPow = conf.TenPow;
		m_ShowShadow = conf.ShowShadow;
		m_ShowNumber = conf.ShowNumber;
		m_ShowHead = conf.ShowHead;
		m_ShowSpeaker = conf.ShowSpeaker;
		m_Group = conf.Group;
		m_RcptType = conf.RType;

		// The parent is looked up by name. If no object has that name, the current parent is kept.
		GameObject goRoot = GameObject.Find( conf.RootObject );
		if( goRoot != null ) {
			transform.parent = goRoot.transform;
		}
		
		// Rebuilds the visuals from the settings just loaded.
		ComputeConfiguration();
	}
	
	public IConfig GetConfig() {
		// Reads transform.parent.name, so the receptor must have a parent when it is saved.
		ReceptorConfig conf = new ReceptorConfig {
			RootObject		= transform.parent.name,
			Position		= transform.position,
			NeededNumb		= m_NeededNumb,
			TenPow			= m_TenPow,
			ShowShadow		= m_ShowShadow,
			ShowNumber		= m_ShowNumber,
			ShowHead		= m_ShowHead,
			ShowSpeaker		= m_ShowSpeaker,
			Group			= m_Group,
			RType			= m_RcptType,
		};

		return conf;
	}
	#endregion
}
