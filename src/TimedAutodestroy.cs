using UnityEngine;

//! Script evenements temporels.
public class TimedAutodestroy : MonoBehaviour {

	float m_StartTime;
    public float m_Duration;

	// Use this for initialization
	void Start () 
    {
        m_StartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Removed on the first frame after the duration passes, measured from Start rather than
        // from creation.
        if( Time.time >  m_StartTime + m_Duration )
        {
            Object.DestroyImmediate( gameObject ); 
        }
	}
}
