/*
 * Trigger that hands every non-held ball resting in it to ReceptorBallScript.CatchBall. Its
 * collider can be switched on or off after a delay: EnableCollider records the request and Update
 * applies it once the delay has passed.
 */
using System.Xml.Serialization;
using UnityEngine;

public class ReceptorBallCatcher : MonoBehaviour
{
    [SerializeField]
    private ReceptorBallScript m_ReceptorBall;
    private float m_TimeStart;
    private float m_Delay;
    private bool m_ComputeValue;
    private bool m_Value = true;
    void OnTriggerStay(Collider other)
    {
        // The ball is looked up on the object that owns the entering collider's Rigidbody.
        BT_Ball_Item ball = other.GetComponent<Rigidbody>().GetComponent<BT_Ball_Item>();
        if (ball == null || ball.isHold)
            return;
        m_ReceptorBall.CatchBall(ball);
    }
    public bool IsEnable()
    {
        // Reports the requested state right away, even while the delayed switch is still pending.
        return m_Value;
    }
    public void EnableCollider(bool _value , float _delay=0)
    {
        m_TimeStart = Time.time;
        m_Value = _value;
        m_ComputeValue = true;
        m_Delay = _delay;
        ComputeColliderState();
    }
    private void ComputeColliderState()
    {
        // Time.time is fixed within a frame and the test is strict, so even a zero delay is
        // applied in a later frame's Update, not in EnableCollider itself.
        if (m_ComputeValue && Time.time - m_TimeStart > m_Delay)
        {
            GetComponent<Collider>().enabled = m_Value;
            m_ComputeValue = false;
        }
    }
    void Update()
    {
        ComputeColliderState();
    }
}
