/*
 * Shakes an object by reparenting it under this transform and firing the Animator's Shake trigger.
 * Update sets m_IsShaking once the Shake1 state is reached and calls Reset on returning to Idle,
 * which moves the object to this transform's parent.
 */
using UnityEngine;

public class Shaker : MonoBehaviour
{
    [SerializeField]
    Animator m_Animator;

    GameObject m_ShakedObject;
    bool m_IsShaking;

    public void Skake(GameObject _Go)
    {
        m_ShakedObject = _Go;
        m_ShakedObject.transform.parent = transform;
        m_Animator.SetTrigger("Shake");
    }

    void Reset()
    {
        m_IsShaking = false;
        m_ShakedObject.transform.parent = transform.parent;
        m_ShakedObject = null;
    }

    void Update()
    {
        if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Shake1"))
        {
            m_IsShaking = true;
        }

        if (m_IsShaking)
        {
            if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                Reset();
            }  
        }
    }
}
