/*
 * Sets the hand animator's Drag flag to press or release when the action starts. DoActionEvent
 * returns true until the base layer reaches the matching Down or Up state.
 */
using UnityEngine;

public class ActionTutoClicDownUp : ActionTutobase
{
    bool m_IsDown;
    string m_StateName = "Touch";

    public ActionTutoClicDownUp(GameObject _go, bool _down)
        : base(_go)
    {
        m_IsDown = _down;
        if (m_IsDown)
            m_StateName = "Down";
        else
            m_StateName = "Up";

        StartActionEvent += () =>
        {
            m_Anim.SetBool("Drag", m_IsDown);
        };
        DoActionEvent += () =>
        {
            return !m_Anim.GetCurrentAnimatorStateInfo(0).IsName(m_StateName);
        };
    }
}
