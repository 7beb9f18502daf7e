/*
 * Slides the object horizontally between two positions over m_Duration seconds, with three
 * starters that pick the path from scene markers; only x changes.
 */
using UnityEngine;
public class IntroScroll : MonoBehaviour{
    bool finished = false;
    public float m_StartTime = -1f;
    float m_Duration = 1f;
    public Vector3 m_From = Vector3.zero;
    public Vector3 m_To = Vector3.zero;

    public void FromLeftToCenter()  {
        finished = false;
        m_To = transform.position;
        m_From = GameObject.Find("Min2").transform.position;
        m_StartTime = Time.time;
    }

    /// <summary>
    /// Only this starter sets m_Duration; the other two reuse the last value, which starts at 1.
    /// </summary>
    public void FromCenterToRightExit(float duration = 1f)
    {
        finished = false;
        m_Duration = duration;
        m_To = GameObject.Find("Max").transform.position + 4f * Vector3.right;
        m_From = transform.position;
        m_StartTime = Time.time;
    }

    public void FromRightToCenter()
    {
        finished = false;
        m_To = transform.position;
        m_From = GameObject.Find("Max2").transform.position;
        m_StartTime = Time.time;
    }


    void Update()
    {
        if(finished){
            return;
        }

        float t = (Time.time - m_StartTime) / m_Duration;

        // Vector3.Lerp clamps t, so the last frame lands exactly on m_To's x. Before any starter
        // runs, m_StartTime is -1, so with the default duration t is already at least 1 and the
        // object jumps straight to m_To's x.
        if (t >= 1f)
            finished = true;

        Vector3 v = transform.position;
        v.x = Vector3.Lerp(m_From, m_To, t).x;


        transform.position = v;
       
    }
}
