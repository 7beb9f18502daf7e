/*
 * Triggers the hand's quick-click animation at the start of the action.
 */
using UnityEngine;

public class ActionTutoClic : ActionTutobase
{
    bool m_HasStartClic = false;

    public ActionTutoClic(GameObject _HandAnim)
        : base(_HandAnim)
    {
        StartActionEvent += () =>
        {
            m_Anim.SetTrigger("ClicRapide");
        };

        DoActionEvent += () =>
        {
            // Until the animator has been seen in ClicRapide this returns true; after that, it
            // returns whether the animator is still in that state.
            if (!m_HasStartClic)
            {
                m_HasStartClic = m_Anim.GetCurrentAnimatorStateInfo(0).IsName("ClicRapide");
                return true;
            }
            return m_Anim.GetCurrentAnimatorStateInfo(0).IsName("ClicRapide");
        };
    }
}
