/*
 * Base for draggable accessories driven by a Dragable_Item: Awake runs Init, which hooks the touch
 * events so a touched object turns kinematic with its listed colliders off, and release restores
 * physics and throws it with the inertia recorded each Update. Dragging near either screen edge
 * scrolls the floor. Start adds a thin stone collider under the lowest solid box collider.
 * Orientable objects flip their x scale to face their motion. Configuration goes through virtual
 * _LL methods so subclasses can use their own config types.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AccessoireBase : MonoBehaviour , IConfigurable
{
	/// <summary>
	/// Colliders switched by SetPhysics; the trigger toggle in Init acts on
	/// GetComponent&lt;Collider&gt; instead.
	/// </summary>
	[SerializeField]
	protected List<Collider> m_LCollider;
	[SerializeField]
	protected Dragable_Item m_DgbItm;
	[SerializeField]
	protected GameObject m_Renders;
	[SerializeField]
	protected bool m_IsOrientable;
	protected bool m_Inverted = false;
	public BoxCollider m_ColliderStone;

	protected InertiaCalculator m_InertiaCalculator = new InertiaCalculator();

	protected Vector3 m_PrecPos = Vector3.zero;
	[SerializeField]
	protected bool m_BlockOnWall = true;

	protected void Update_ChangeOrientation()
	{
		var t = transform.position;
		// Example: moving from x 1 to 1.5 sets scale.x to +1; moves of 0.01 or less keep the
		// facing. The x scale always becomes exactly ±1.
		if( Mathf.Abs( t.x-m_PrecPos.x ) > 0.01f )
		{
			var s = transform.localScale;
			s.x = Mathf.Sign( t.x - m_PrecPos.x );
			transform.localScale = s;
			m_Inverted = s.x < 0.0f;
		}
		// Updated every call, so direction is measured frame to frame.
		m_PrecPos = t;
	}
	
	void Update()
	{
		m_InertiaCalculator.Add(transform.position);

		if( m_IsOrientable )
		{
			Update_ChangeOrientation();
		}
	}

	virtual protected void Init()
	{
		m_DgbItm.m_DraggedStart += ()=>{

		};

		m_DgbItm.m_TouchDown += ()=>{
			// Kinematic, no gravity, colliders off while dragged.
			SetPhysics(true , false );
			GetComponent<Collider>().isTrigger = true;
		};

		m_DgbItm.m_TouchUp += ()=>{
			SetPhysics(false , true );
			GetComponent<Collider>().isTrigger = false;
			GetComponent<Rigidbody>().velocity = m_InertiaCalculator.GetAverageSpeed() / Time.deltaTime;
		};
	}

	protected void SetPhysics( bool _IsKinematic = false , bool _collider = true )
	{
		GetComponent<Rigidbody>().isKinematic = _IsKinematic;
		// Gravity is always the opposite of kinematic.
		GetComponent<Rigidbody>().useGravity = !_IsKinematic;
		foreach( Collider c in m_LCollider )
		{
			c.enabled = _collider;
		}
	}

	protected void CreateBlockOnWall()
	{
		if( m_BlockOnWall )
		{
			BoxCollider[] lcol = gameObject.GetComponents<BoxCollider>();
			
			// dy ends as the lowest local bottom of the non-trigger box colliders; e.g. center.y
			// 0.5 and size.y 2 give -0.5. With box colliders that are all triggers it keeps 10000.
			float dy = 10000.0f;
			
			for( int i=0; i<lcol.Length; ++i )
			{
				if( !lcol[i].isTrigger )
				{
					float t = lcol[i].center.y - lcol[i].size.y/2.0f;
					if( t < dy ) dy = t;
				}
			}

			if( lcol.Length == 0 )
			{
				dy = 0.0f;
			}
			
			// Zero-height, 0.2-wide collider pushed to z 2.5, using the stone physic material
			// loaded from Resources.
			m_ColliderStone		= gameObject.AddComponent<BoxCollider>();
			m_ColliderStone.center = new Vector3( 0.0f , dy , 2.5f );
			m_ColliderStone.size = new Vector3( 0.2f , 0.0f , 1.0f );
			m_ColliderStone.material = (PhysicMaterial)Resources.Load( "Numbs/MatNumbsStone" );
		}
	}

	public virtual Vector3 AdaptPositionToMouse( Vector3 Pos )
	{
		return Pos;
	}

	void Awake()
	{
		Init();

		// Each TouchOver event within 5% of the left or right screen edge scrolls the floor by
		// 0.15 in the matching direction.
		m_DgbItm.m_TouchOver += ()=>{
			var t = Camera.main.ScreenToViewportPoint( m_DgbItm.GetMyTouchPosition() );
			if( t.x < 0.05f )
			{
				FloorScrollScript.move(new Vector3(0.15f,0,0));
			}
			if( t.x > 0.95f )
			{
				FloorScrollScript.move(new Vector3(-0.15f,0,0));
			}
		};
	}

	void Start()
	{
		CreateBlockOnWall();
	}

	#region IConfigurable implementation

	public bool CanConfig(IConfig _conf)
	{
		return this.CanConfig_LL(_conf);
	}

	public void Configure(IConfig _config)
	{
		this.Configure_LL(_config);
	}

	public IConfig GetConfig()
	{
		return this.GetConfig_LL();
	}

	#endregion

	// LL stands for lower-level, because subclasses can provide their own IConfig type.
	// overriding the LL methods seems more complex because of the casting from object to config etc. But it's the way to go.

	protected virtual bool CanConfig_LL(IConfig _conf)
	{
		return _conf is AccessoireBaseConfig;
	}

	protected virtual void Configure_LL(IConfig _config)
	{
		// Starts from an AccessoireBaseConfig whose defaults are empty strings and zero, combined
		// with the given config by IConfigExtensions.Merge.
		var conf = IConfigExtensions.Merge(new AccessoireBaseConfig(), _config) as AccessoireBaseConfig;
		// The parent changes only for a non-empty root name that is found in the scene.
		if (conf.RootObject != string.Empty  &&  GameObject.Find(conf.RootObject) != null)
		{ gameObject.transform.parent = GameObject.Find(conf.RootObject).transform; }
		// Restored objects take PrefabName, so they lose any "(Clone)" suffix.
		gameObject.name = conf.PrefabName;
		gameObject.transform.position = conf.Position;
	}

	protected virtual IConfig GetConfig_LL()
	{
		var conf = new AccessoireBaseConfig();

		conf.PrefabName = gameObject.name.Replace("(Clone)", string.Empty);
		conf.Position = gameObject.transform.position;
		if (transform.parent != null)
		{ conf.RootObject = transform.parent.name; }

		return conf;
	}
}

public class AccessoireBaseConfig : IConfig
{
	/// <summary>
	/// Non-null defaults let Configure_LL compare RootObject with string.Empty.
	/// </summary>
	public AccessoireBaseConfig()
	{
		RootObject = string.Empty;
		PrefabName = string.Empty;
		Position = Vector3.zero;
	}

	public string PrefabName { get; set; }
	public string RootObject { get; set; }
	public Vector3 Position { get; set; }
}
