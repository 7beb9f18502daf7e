/*
 * Short-lived popup that shows a "+N" text or a head sprite, fades both to transparent over one
 * second, then destroys its object.
 */
using UnityEngine;

public class SpriteSelecter : MonoBehaviour {

	public SpriteRenderer	m_Target;
	public TextMesh			m_TMesh;
	
	/// <summary>
	/// Until SetValue sets the start time, percent exceeds 1 once any game time has passed, so
	/// Update would destroy the object at once.
	/// </summary>
	private float	StartTime = -1.0f;
	private float	Duration = 1.0f;
	
	public System.Collections.Generic.List< Sprite >	m_LHead = new System.Collections.Generic.List<Sprite>();
	
	public void SetValue( int i, int _type )
	{		
		StartTime = Time.time;
		
		if( _type == 0 )
		{
			m_TMesh.GetComponent<Renderer>().enabled = true;
			
			m_TMesh.text = "+" + i;
		}
		else
		{
			// Head numbers are one-based, so 1 selects m_LHead[0]; an out-of-range number keeps
			// the current sprite.
			i--;
			
			m_Target.GetComponent<Renderer>().enabled = true;
			
			if( i < 0 )
				return;
				
			if( i >= m_LHead.Count )
				return;
			
			m_Target.sprite = m_LHead[ i ];
		}
	}
	
	void Update()
	{
		float deltaT = Time.time - StartTime;
		
		float percent = deltaT/Duration;
		
		if( percent > 1.0f )
		{
			Destroy( this.gameObject );
			return;
		}
		
		Color c = Color.white;
		c.a = 1.0f - percent;
		
		m_TMesh.color = c;
		m_Target.color = c;
	}
}
