/*
 * Base for tutorial hand actions: it keeps the hand object and its Animator, read once at
 * construction, for subclasses to drive through the delegate events.
 */
using UnityEngine;

public class ActionTutobase : ActionDelegate
{
    protected GameObject m_Hand;
    protected Animator m_Anim;

    public ActionTutobase(GameObject _HandAnim)
    {
        m_Hand = _HandAnim;
        m_Anim = _HandAnim.GetComponent<Animator>();
    }
}
