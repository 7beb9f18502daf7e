/*
 * Counts the drop area's objects and shows the count as balls when m_ModeBall is set and as rod
 * heights when m_ModeRod is set. Awake wires the children. The drop area calls Refresh when its
 * count changes, and touching a shown item calls Clean. Configure and GetConfig copy the flags,
 * parent, scale and position through CardinetteConfig.
 */
using UnityEngine;

public class CardiScript : MonoBehaviour, IConfigurable {
	public void Configure(IConfig _config) {
		// Expects a CardinetteConfig (see CanConfig); the parent changes only if an object named
		// RootObject exists.
		CardinetteConfig conf = _config as CardinetteConfig;

		m_ModeRod = conf.ModeRod;
		m_ModeBall = conf.ModeBall;

		m_AcceptBlob = conf.AcceptBlob;
		m_AcceptOsmose = conf.AcceptBall;
		m_AcceptRod = conf.AcceptRod;

		if (GameObject.Find(conf.RootObject) != null)
			transform.parent = GameObject.Find(conf.RootObject).transform;

		transform.localScale = conf.Scale;
		transform.position = conf.Position;
	}
	
	public IConfig GetConfig() {
		CardinetteConfig conf = new CardinetteConfig();

		conf.Position = transform.position;
		conf.AcceptBall = m_AcceptOsmose;
		conf.AcceptRod = m_AcceptRod;
		conf.AcceptBlob = m_AcceptBlob;
		conf.ModeBall = m_ModeBall;
		conf.ModeRod = m_ModeRod;
		conf.Scale = transform.localScale;
		if (gameObject.transform.parent != null)
			conf.RootObject = gameObject.transform.parent.name;
		return conf;
	}

	public bool CanConfig(IConfig _conf) {
		return _conf as CardinetteConfig != null;
	}

	public int Value;

	public bool m_AcceptRod;
	public bool m_AcceptOsmose;
	public bool m_AcceptBlob;

	public bool m_ModeRod = true;
	public bool m_ModeBall = true;


	public CardiGrip m_CardiGrip;
	public CardiOutput m_CardiOutput;
	public CardiDropArea m_CardiDropArea;
	public CardiBenne m_CardiBenne;
	public CardiSpot m_CardiSpot;
	public CardiGripOsmose m_CardiGripOsmose;

	public GameObject m_Particles;

	// Use this for initialization
	void Awake () {
		Init();
	}

	public void Init() {
		m_CardiGrip.Init();
		m_CardiOutput.Init();
		m_CardiDropArea.Init(this);
		m_CardiBenne.Init(m_CardiDropArea);
		m_CardiSpot.Init(this);
		m_CardiGripOsmose.Init(this);
	}
	
	public void Refresh () {
		// Example: 12 items give the balls 12, give the rod parts 9, and play no number sound,
		// which plays only for 1 to 9.
		Value = m_CardiDropArea.m_LOwned.Count;

		if (m_ModeBall) {
			m_CardiGripOsmose.Refresh(Value);
		}

		if (m_ModeRod) {
			m_CardiSpot.Refresh(Mathf.Min(Value, 9));
			m_CardiGrip.SetSize(Mathf.Min(Value, 9));
			m_CardiOutput.SetSize(Mathf.Min(Value, 9));
		}

		if (Value >= 1 && Value <= 9)
			this.PlaySound("Sound/Names/" + Value, 1f, false);
	}

	public void Clean() {
		m_CardiDropArea.Clean();
		// The held objects are ejected first, then the particle object is spawned at the drop
		// area.
		Instantiate(m_Particles, m_CardiDropArea.gameObject.transform.position, Quaternion.identity);
		this.PlaySound("Sound/explosionSourde", 1f, false);
	}
}
