/*
 * Animates the alpha of this object's material _TintColor. Start publishes the static Instance and
 * begins a fade-in, where alpha falls from 0.5 to 0. StartOut raises alpha from 0 to 0.5 and then
 * calls the stored callback once. An m_StartTime of -1 means idle.
 */
using UnityEngine;

public class Fade : MonoBehaviour {

	public delegate void Func(); 
	public enum FadeType
	{
		In,
		Out
	};

	public FadeType m_FadeType;
	Func m_Callback;
	
	public float m_StartTime = -1;
	public float m_Duration = 1;

	public static Fade Instance = null;
	// Use this for initialization
	void Start () 
	{
		this.GetComponent<Renderer>().enabled = true;

		Instance = this;

		this.StartIn();
	}


	public void StartIn()
	{
		m_StartTime = Time.time;
		m_FadeType = FadeType.In;
	}


	public void StartOut(Func callback)
	{
		m_StartTime = Time.time;
		m_FadeType = FadeType.Out;

		m_Callback = callback;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if(m_StartTime == -1)
			return;

		Color c = new Color (0.5f, 0.5f, 0.5f, 0.5f);

		// Elapsed fraction of the fade: with m_Duration 1, 0.3 s after the start gives 0.3.
		c.a = (Time.time - m_StartTime) / m_Duration;

		if(m_FadeType == FadeType.In)
		{
			if(c.a >= 1)
			{
				m_StartTime = -1;
			}

			// Fade-in maps progress 0 to 0.5 onto alpha 0.5 to 0; for example, progress 0.2 gives
			// alpha 0.3.
			c.a = 0.5f - Mathf.Clamp(c.a, 0, 0.5f);
		}
		else
		{
			// Fade-out goes idle only once a callback has run; with a null callback m_StartTime
			// stays set and alpha holds at 0.5.
			if(c.a >= 1)
			{
				if(m_Callback != null)
				{
					m_Callback();
					m_Callback = null;
					m_StartTime = -1;
				}
			}

			c.a = Mathf.Clamp(c.a, 0, 0.5f);
		}

		this.GetComponent<Renderer>().material.SetColor("_TintColor", c);
	}
}
