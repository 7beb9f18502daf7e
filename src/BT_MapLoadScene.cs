/*
 * Makes a map tile. A locked tile is drawn as half-transparent black and does nothing when
 * touched. An unlocked tile asks the map's main script to close toward m_SceneToLaunch and turns
 * on its highlight child. SetockState changes the lock and redraws the tile; StartMap clears the
 * highlight and the pressed flag.
 */
using UnityEngine;

public class BT_MapLoadScene : Touchable
{

	[SerializeField]
	private BT_MapMain m_TheMap_MainScript;

	[SerializeField]
	private SpriteRenderer m_GOChild_HighLight;

	private float m_TimeButtonDown = 0;
	private bool m_IsButtonDown = false;

	[SerializeField]
	private string m_SceneToLaunch = "ScIntro";
	
	[SerializeField]
	private bool m_IsLocked = true; 

	public bool IsLocked
	{
		get { return m_IsLocked; }
	}	
	
	
	void Start()
	{	
		ComputeRender();
	}

	public void StartMap()
	{
		m_GOChild_HighLight.enabled = false;
		m_IsButtonDown = false;
	}
		
	void Update()
	{
		// The pressed flag clears itself 0.5 s after a touch.
		if (m_IsButtonDown && Time.time > m_TimeButtonDown + 0.5f)
		{
			m_IsButtonDown = false;
		}
	}
	
	private void ComputeRender()
	{
		Color c = Color.white;
		if (m_IsLocked)
		{
			c = Color.black;
			c.a = 0.5f;
		}
		
		((SpriteRenderer) GetComponent<Renderer>()).color = c;
	}
	
	public void SetockState(bool _isLock)
	{
		m_IsLocked = _isLock;
		ComputeRender();
	}

	public override void OnTouchDown()
	{
		if (m_IsLocked)
			TouchLocked ();
		else
			TouchUnLocked ();
	}

	private void TouchLocked()
	{
	}

	private void TouchUnLocked()
	{
		m_IsButtonDown = true;
		m_TimeButtonDown = Time.time;

		if (m_TheMap_MainScript != null)
			m_TheMap_MainScript.CloseMap (m_SceneToLaunch);
		
		m_GOChild_HighLight.enabled = true;
	}



}
