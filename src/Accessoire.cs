/*
 * Makes a draggable object that follows the touch while held, is thrown with its recorded inertia
 * on release, and can attach to a BT_TetriBlock_Item it collides with. ManualUpdate drives it each
 * step: it first mirrors the object when horizontal motion passes a threshold, then picks one of
 * three states, held, tied or free. While tied, a non-vehicule follows its block, while a vehicule
 * carries the block along. Start must run before the physics toggles, since it chooses
 * colliderPhysix. Its configuration saves and restores the position and the parent's name through
 * AccessoireConfig.
 */
using System;
using UnityEngine;

public class Accessoire : Touchable, IConfigurable
{
	public enum enumStickPoint
	{
		HEAD,
		CENTER,
		FOOT
	}

	public bool _isHold;
	public enumStickPoint m_StickPoint;
	public bool canChangeOrientation;
	public bool isVehicule;

	/// <summary>
	/// Block this object is tied to, null when free; set on collision, cleared while held unless
	/// isVehicule, or when a vehicule's block is grabbed.
	/// </summary>
	private BT_TetriBlock_Item m_numb;

	/// <summary>
	/// Furthest x reached in the current facing direction; flipping compares the position against
	/// it with a 0.2 margin.
	/// </summary>
	private float lastX;
	public Vector3 _holdOffset = Vector3.zero;
	private Collider colliderPhysix;

	private InertiaCalculator m_InertiaCalculator = new InertiaCalculator();

	void Start()
	{
		var parent = GameObject.Find( "World" );
		if( transform.parent != parent.transform )
			transform.parent = parent.transform;

		// When the first collider is a trigger the second is taken as the physical one, so such
		// objects need at least two colliders.
		var colliders = GetComponents<Collider>();
		if( colliders[0].isTrigger )
		{
			colliderPhysix = colliders[1];
		}
		else
		{
			colliderPhysix = colliders[0];
		}
	}

	
	public override void ManualUpdate()
	{
		// flip
		if( canChangeOrientation )
		{
			// Example: facing left (negative scale) with lastX 3, reaching x 3.25 passes 3.2 and
			// flips to face right; smaller moves only push lastX to the max (facing right) or min
			// (facing left), so jitter never flips.
			if( transform.position.x > lastX + 0.2f && transform.localScale.x < 0.0f || transform.position.x < lastX - 0.2f && transform.localScale.x > 0.0f)
			{
				transform.localScale = new Vector3( -transform.localScale.x, transform.localScale.y, transform.localScale.z );
			}
			else
			{
				lastX = transform.localScale.x > 0.0f ? Mathf.Max( lastX, transform.position.x ) : Mathf.Min( lastX, transform.position.x );
			}
		}
		else 
		{
			lastX = transform.position.x;
		}

		if( _isHold )
		{
			// A held non-vehicule drops its block, while a vehicule keeps it and drags it along
			// through StickNumb.
			if( !isVehicule )
			{
				m_numb = null;
			}

			// Kinematic body and disabled collider stop physics from fighting the drag.
			DeactivatePhysics();

			// position
			transform.position = new Vector3( Camera.main.ScreenToWorldPoint( GetMyTouchPosition() ).x + _holdOffset.x , Camera.main.ScreenToWorldPoint( GetMyTouchPosition() ).y  + _holdOffset.y, 0.0f );

			StickNumb();
			m_InertiaCalculator.Add(transform.position);
		}
		else
		if (IsTied())
		{
			if (!isVehicule)
			{
				// A non-vehicule snaps itself onto its block and stays kinematic.
				StickToNumb();
				DeactivatePhysics();
			}
			else
			{
				// A vehicule lets go of its block once the block is grabbed; otherwise it moves
				// the block with itself and keeps physics on.
				if (m_numb.isHold)
				{
					m_numb = null;
				}
				else
				{
					StickNumb();
					ActivatePhysics();
				}
			}
		}
		else
		{
			ActivatePhysics();
		}
	}

	public override void OnTouchDown()
	{
		base.OnTouchDown();

		// init
		_isHold = true;
		_holdOffset = transform.position - Camera.main.ScreenToWorldPoint( GetMyTouchPosition() );

		GetComponent<Rigidbody>().useGravity = true;
	}

	public override void OnTouchUp()
	{
		base.OnTouchUp();
		_isHold = false;

		// accelerate
		ActivatePhysics();
		// The inertia average is divided by the frame time to give the release velocity.
		GetComponent<Rigidbody>().velocity = m_InertiaCalculator.GetAverageSpeed() / Time.deltaTime;

		// Dropping the object while a building is selected offers it to that building as a
		// payment.
		if(BuildingManager.Instance.CurrentSelected)
		{
			BuildingManager.Instance.CurrentSelected.OnUserPay(gameObject);
		}
	}
	
	void OnCollisionEnter( Collision collision )
	{
		// Ties only while not held and not already tied, so the first block hit wins.
		if( !_isHold )
		{
			if( m_numb == null )
			{
				var collider = collision.collider;
				if( collider.GetComponent<BT_TetriBlock_Item>() != null )
				{
					m_numb = collider.GetComponent<BT_TetriBlock_Item>();
					ActivatePhysics();
				}
			}
		}
	}

	private void DeactivatePhysics()
	{
		if( !GetComponent<Rigidbody>().isKinematic )
			GetComponent<Rigidbody>().isKinematic = true;
		if( colliderPhysix.enabled )
			colliderPhysix.enabled = false;
	}

	private void ActivatePhysics()
	{
		if( GetComponent<Rigidbody>().isKinematic )
			GetComponent<Rigidbody>().isKinematic = false;
		// colliderPhysix is null-checked here but not in DeactivatePhysics.
		if( colliderPhysix != null && !colliderPhysix.enabled )
			colliderPhysix.enabled = true;
	}

	private bool IsTied()
	{
		return m_numb != null;
	}
	
	private void StickNumb()
	{
		if (m_numb == null) return;
		switch (m_StickPoint)
		{
			case enumStickPoint.HEAD:
				// Example: m_Value 2 with HEAD at y 5 puts the block's center at y 4, half its
				// size below.
				m_numb.transform.position = transform.position - new Vector3(0,m_numb.m_Value/2f,0);
				break;
			case enumStickPoint.CENTER:
				m_numb.transform.position = transform.position;
				break;
			case enumStickPoint.FOOT:
				m_numb.transform.position = transform.position + new Vector3(0,m_numb.m_Value/2f,0);
				break;
		}
	}

	/// <summary>
	/// Inverse of StickNumb; called only when IsTied, so m_numb is non-null.
	/// </summary>
	private void StickToNumb()
	{
		switch (m_StickPoint)
		{
			case enumStickPoint.HEAD:
				transform.position = m_numb.transform.position + new Vector3(0,m_numb.m_Value/2f,0);
				break;
			case enumStickPoint.CENTER:
				transform.position = m_numb.transform.position;
				break;
			case enumStickPoint.FOOT:
				transform.position = m_numb.transform.position - new Vector3(0,m_numb.m_Value/2f,0);
				break;
		}
	}

	#region IConfigurable implementation

	public bool CanConfig (IConfig _conf)
	{
		return _conf is AccessoireConfig;
	}

	public void Configure (IConfig _config)
	{
		AccessoireConfig Conf = _config as AccessoireConfig;
		// Reparents only when the named root exists; the prefab name is not applied here.
		var root = GameObject.Find (Conf.RootObject);

		if (root != null)
		{ transform.parent = root.transform; }

		transform.position = Conf.Position;

	}

	public IConfig GetConfig ()
	{
		AccessoireConfig Result = new AccessoireConfig();
		Result.Position = transform.position;
		
		if (transform.parent != null)
		{
		 Result.RootObject = transform.parent.name;
		}		
		
		// Strips Unity's "(Clone)" suffix so the name matches the prefab.
		Result.PrefabName = gameObject.name.Replace ("(Clone)", string.Empty);
		
		return Result;
	}

	#endregion
}

/// <summary>
/// Plain data holder; RootObject stays null when the object has no parent.
/// </summary>
public class AccessoireConfig: IConfig
{
	public AccessoireConfig () { }

	#region IConfig implementation

	public string PrefabName
	{
		get; set;
	}

	public string RootObject
	{
		get; set;
	}

	public Vector3 Position
	{
		get; set;
	}

	#endregion
}
