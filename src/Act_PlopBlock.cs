/*
 * Grows an object's vertical scale linearly from 0 to 1 over a set duration, counted from when the
 * action starts. The action finishes once that time has passed.
 */
using UnityEngine;
public class Act_PlopBlock : ActionBase
{
    GameObject m_bti;

    float TimeFrom;
    float TimeTo;
    float m_DurationTime;
    Vector3 VOri = Vector3.zero;
    public Act_PlopBlock(GameObject bti, float duration)
    {
        m_bti = bti;
        m_DurationTime = duration;
    }
    public override void StartAction()
    {
        base.StartAction();
        TimeFrom = Time.time;
        TimeTo = TimeFrom + m_DurationTime;
    }
    public override bool FixedUpdate_LL()
    {
        float f = Time.time - TimeFrom;
        // A zero duration keeps the scale at zero instead of dividing by zero.
        if (TimeTo - TimeFrom != 0)
            f /= TimeTo - TimeFrom;
        else
            f = 0;
        Debug.Log(TimeFrom+" "+TimeTo+" "+f);
        m_bti.transform.localScale = new Vector3(1, f, 1);

        if (Time.time > TimeTo)
            return false;
        return true;
    }
}
