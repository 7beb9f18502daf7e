/*
 * Fires the hand animator's appear or disappear trigger when the action starts. A disappear is
 * skipped when the base layer is already in the Disparition or Invisible state, so the trigger is
 * not fired again on a hand that is hiding or hidden.
 */
using UnityEngine;

public class ActionTutoAD : ActionTutobase
{
    bool m_Appear;
    string m_Trigger = string.Empty;

    public ActionTutoAD(GameObject _HandAnim, bool _appear)
        : base(_HandAnim)
    {
        m_Appear = _appear;
        if (m_Appear)
            m_Trigger = "Apparition";
        else
        {
            m_Trigger = "Disparition";
        }

        StartActionEvent += () =>
        {
            bool animOK = true;
            if (!m_Appear)
            {
                if (m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Disparition") || m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Invisible"))
                    animOK = false;
            }
            if (animOK)
                m_Anim.SetTrigger(m_Trigger);
        };
    }
}
