/*
 * Toggles its animator each time the item's m_DgbItm click-up event fires; the handler is hooked
 * once in Init.
 */
using UnityEngine;


public class Ventilateur : AccessoireNums
{
    [SerializeField]
    private Animator anim;

    protected override void Init()
    {
        base.Init();


        m_DgbItm.m_ClickedUp += () => anim.SetTrigger("Toggle");
    }
}
