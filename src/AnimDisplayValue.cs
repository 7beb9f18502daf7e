/*
 * Shows an integer on a TextMesh and speaks it through NbrSoundMgr in Start, so SetValue must run
 * before Start for the spoken number to match the text. Callers poll AnimIsFinished, which turns
 * true once the attached Animation has stopped and m_DisplayTime more seconds have passed.
 */
using UnityEngine;
// anim
public class AnimDisplayValue : MonoBehaviour {

	[SerializeField]
	private TextMesh m_Text;
	[SerializeField]
	private int m_Value;
	private bool m_DisplayAnimDone;
	private float m_StartTime;
	public float m_DisplayTime;
	
	private bool m_AnimFinished;
	
	// Use this for initialization
	void Start () {
	
		m_DisplayAnimDone = false;
		NbrSoundMgr.PlayNumber(m_Value, NbrSoundMgr.Option.WIN);
	}

	public void SetValue( int _value)
	{
		m_Value = _value;
		m_Text.text = m_Value.ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if (!GetComponent<Animation>().isPlaying && !m_DisplayAnimDone)
		{
			// Latched once, so the hold timer starts on the first frame the animation is seen
			// stopped and is never restarted.
			m_DisplayAnimDone = true;
			m_StartTime = Time.time;
		}
		
		if (m_DisplayAnimDone && (Time.time - m_StartTime) > m_DisplayTime)
		{
			m_AnimFinished = true;
		}
	}
	
	public bool AnimIsFinished()
	{
		return m_AnimFinished;
	}
}
