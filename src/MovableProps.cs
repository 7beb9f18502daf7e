/*
 * Config wrapper for a movable prop: saves and restores its own position and the movable child's
 * position.
 */
using UnityEngine;

public class MovableProps : MonoBehaviour, IConfigurable {

	public MovableItem m_Movable;
	public int m_ZOffset;
	public string m_RootObjectName;
	// Use this for initialization

	void Awake()
	{
		
		m_Movable.m_Zoffset = m_ZOffset;
		GameObject foundedObj = GameObject.Find(m_RootObjectName);
		// Reparents under the named root only when it exists and isn't already the parent; the
		// scale then resets to 1.
		if (foundedObj != null && transform.parent != foundedObj.transform) 
		{
			transform.parent = foundedObj.transform;
			
		}

		transform.localScale = Vector3.one;
	}
	

	public bool CanConfig(IConfig _conf)
	{
		return _conf as MovablePropsConfig != null;
	}
	
	public void Configure(IConfig _config)
	{
		MovablePropsConfig conf = _config as MovablePropsConfig;
		
		// Configured props use scale 0.5, overriding Awake's 1; GetConfig doesn't save scale.
		transform.localScale = Vector3.one * 0.5f;
		transform.position = conf.Position;
		m_Movable.transform.position = conf.MovPosition;
	}
	
	public IConfig GetConfig()
	{
		MovablePropsConfig conf = new MovablePropsConfig();
		conf.PrefabName = gameObject.name.Replace("(Clone)", string.Empty);
		conf.Position = this.transform.position;
		conf.MovPosition = this.m_Movable.transform.position;
		
		return conf;
	}
}
