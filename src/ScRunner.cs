/*
 * Runner HUD: each frame it writes the frame time and the player's PV, and the bonus count while
 * no win sequence is playing; SetDecors switches the level scenery.
 */
using UnityEngine;

public class ScRunner : MonoBehaviour {
	
	static public ScRunner Instance = null;
	
	public TextMesh		m_PV;
	public TextMesh		m_Bonus;
	public TextMesh		m_Fps;
	
	public System.Collections.Generic.List< DecorsSheet >	m_LDecors = new System.Collections.Generic.List<DecorsSheet>();

	public Material	m_MapMaterial;
	
	private float LastUpdateTime;
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		LastUpdateTime = 0.0f;
	}
	
	/// <summary>
	/// Caps j at 3, hides every decor, shows only m_LDecors[j] and puts its texture on the shared
	/// map material.
	/// </summary>
	public void SetDecors( int j )
	{
		if (j >= 3)
			j = 3;
		for( int i = 0; i < m_LDecors.Count; i++ )
		{
			m_LDecors[i].gameObject.SetActive( false );
		}
		
		m_LDecors[j].gameObject.SetActive( true );
		
		m_MapMaterial.mainTexture = m_LDecors[j].m_TextureLevel;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float elapsed = (Time.time - LastUpdateTime);
		// The value is the frame time in milliseconds, e.g. a 0.02 s frame shows 20.00.
		m_Fps.text = "FPS/" + (elapsed * 1000).ToString("0.00");
		LastUpdateTime = Time.time;
		
		m_PV.text = "PV : " + NewPerso.Instance.GetPV().ToString();
		
		if( RunnerWinAnim.Instance.isPlaying == false
		&&	RunnerLevelGenerator.Instance.m_Current != null )
			m_Bonus.text = NewPerso.Instance.GetBonus().ToString() + " / " + NewPerso.Instance.GetMaxBonus().ToString();
		 
	}
}
