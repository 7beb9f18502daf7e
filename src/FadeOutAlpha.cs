/*
 * After Go, fades the SpriteRenderer and TextMesh alpha from 1 to 0 over m_Duration seconds, then
 * destroys the object.
 */
using UnityEngine;

public class FadeOutAlpha : MonoBehaviour {
	public float m_StartTime = -1.0f;
	public float m_Duration = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( m_StartTime != -1.0f )
		{
			// Progress 0 to 1; e.g. 0.5 s into a 1 s fade gives alpha 0.5.
			float time = ( Time.time - m_StartTime ) / m_Duration;
			if( time >= 1.0f )
			{
				Finish();
			}

			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			TextMesh tm = GetComponent<TextMesh>();

			if( sr )
			{
				sr.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f - time );
			}

			if( tm )
			{
				Color c = tm.color;
				c.a = 1.0f - time;
				tm.color = c;
			}
		}
	}

	public void Go()
	{
		// A start time of -1 means not started; later calls are ignored.
		if( m_StartTime != -1.0f ) return;
		m_StartTime = Time.time;
	}

	void Finish()
	{
		Destroy( gameObject );
	}
}
