/*
 * Draws letterbox-style black bars at the top and bottom of the screen: StartAction grows them
 * from 0 to an eighth of the screen height over m_ApparitionLength seconds, they stay while
 * Visible, and StartDisappearing shrinks them back, after which the action ends.
 */
using UnityEngine;

public class ActionFakeCinemaScreen : ActionBase 
{
    public State m_State = State.Invisible;
    public float m_StartTime;

    public float m_BlackRectHeight;
    public float m_BlackRectHeightFinal;
    public Rect m_RectTop;
    public Rect m_RectBottom;

	public Texture2D m_Tex = Resources.Load("Images/Fx/white64") as Texture2D;
    public float m_ApparitionLength = 1.0f;

	public ActionFakeCinemaScreen()
	{
	}

	public override void StartAction()
	{
		m_StartTime = Time.fixedTime;
		m_State = State.Appearing;
		m_BlackRectHeight = 0;
        m_BlackRectHeightFinal = Screen.height / 8;
		ComputeRect(); 
	}

	public void StartDisappearing()
	{
		m_StartTime = Time.fixedTime;
		m_State = State.Disappearing;
	}

	public override bool Update_LL()
	{
		// In the Visible state nothing changes and the action keeps running until
		// StartDisappearing is called.
		switch(m_State)
		{
			case State.Appearing:
				// Linear in fixed time; for example a screen 800 pixels high gives a final height
				// of 100, so 0.5 seconds into a 1-second appearance the bars are 50 high.
				m_BlackRectHeight = ((Time.fixedTime - m_StartTime) * m_BlackRectHeightFinal)/m_ApparitionLength;
				if(Time.fixedTime > m_StartTime + m_ApparitionLength)
				{
					m_State = State.Visible;	
					m_BlackRectHeight = m_BlackRectHeightFinal;
				}
				break;
			case State.Disappearing:
				m_BlackRectHeight = m_BlackRectHeightFinal - ((Time.fixedTime - m_StartTime) * m_BlackRectHeightFinal)/m_ApparitionLength;
				if(Time.fixedTime > m_StartTime + m_ApparitionLength)
				{
					m_State = State.Invisible;
					m_BlackRectHeight = 0;
					ComputeRect(); 

					return false;
				}
				break;
		}
		ComputeRect(); 
		return true;
	}

	public void ComputeRect()
	{
		m_RectTop.x = 0;
		m_RectTop.y = 0;
		m_RectTop.width = Screen.width;
		m_RectTop.height = m_BlackRectHeight;

		m_RectBottom.x = 0;
		m_RectBottom.y = Screen.height - m_BlackRectHeight;
		m_RectBottom.width = Screen.width;
		m_RectBottom.height = m_BlackRectHeight;
	}

	public enum State
	{
		Invisible,
		Appearing,
		Visible,
		Disappearing,
	}

	public override void OnGUI()
	{
		if(m_State != State.Invisible)
		{
			Color t_Cstore = GUI.color;
			// The white texture is tinted black through GUI.color, and the previous color is
			// restored afterwards.
			GUI.color = Color.black;

			GUI.DrawTexture(m_RectTop, m_Tex);
			GUI.DrawTexture(m_RectBottom, m_Tex);


			GUI.color = t_Cstore;
		}
	}

}
