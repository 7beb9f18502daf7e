/*
 * Shared behaviour for board parts. When a part starts, it grows from zero width to its stored
 * scale with a bounce. Wave later pulses that scale, and Wave2 tilts the part through its parent
 * animator. Subclasses override Action to react to a block; the base version only logs. On a goal
 * part whose goal string is empty, Start stores the part's height as the number for say to speak;
 * on any other part, say does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class BoardPartBase : MonoBehaviour
{
    /// <summary>
    /// This is captured in Start. Wave scales relative to it, so a Wave before Start would
    /// interpolate between zero vectors.
    /// </summary>
    Vector3 Vori = Vector3.zero;
    /// <summary>
    /// A value of -1 means there is no number to speak.
    /// </summary>
    int NeedToSay = -1;

    virtual public void Action(BT_TetriBlock_Item bti)
    {
        Debug.Log("Not yet overrided ");
    }

    public void say()
    {
        if (NeedToSay == -1)
        {
            return;
        }
        int total = NbrSoundMgr.PlayNumberSentence(new List<string>() {

		    NeedToSay.ToString()

		},NbrSoundMgr.Option.BASE);
    }

    void Start()
    {
        if (this is BoardPartGoal)
        {
            SoundMgr.PlaySoundOnCam("Sound/INGAME_Bonus_Stars_appear", 0.4F, false);

            if (BubbleGoalScript.Instance.m_Goal == string.Empty)
            {

                // The world height is truncated to an int, so y = 12.7 stores 12.
                NeedToSay = (int)transform.position.y;
            }
        }
        Vori = this.transform.localScale;
        this.transform.localScale = new Vector3(0, Vori.y, Vori.z);


        ActionSerie ActS = new ActionSerie();

        // Only x animates, from 0 up to the stored width over 0.2 s; y and z stay at their stored
        // values throughout.
        ActionInterpolateVec3 ActIntV = new ActionInterpolateVec3(InterpolateFct.Equations.BounceEaseOut, new Vector3(0, Vori.y, Vori.z), Vori,0.2f);

        ActIntV.m_UpdateValue += ()=>{
            transform.localScale = ActIntV.GetValue();
        };

        ActS.AddAction(ActIntV);

        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(ActS);
    }

    

    public void Wave2()
    {
        Animator anim = GetComponentInParent<Animator>();
        if (anim)
        {
            anim.SetTrigger("triggerTilt");
        }
    }
    
    public void Wave()
    {
        ActionSerie ActS = new ActionSerie();

        ActionInterpolateVec3 ActIntV = null;

        // The series runs two 0.2 s steps: up to 1.2 times the stored scale, then back down to it.
        ActIntV = new ActionInterpolateVec3(InterpolateFct.Equations.BounceEaseOut, Vori, Vori*1.2f, 0.2f);
        ActIntV.m_UpdateValue += () =>
        {
            if (transform != null)
            {
                transform.localScale = ActIntV.GetValue();
            }
        };
        ActS.AddAction(ActIntV);


        ActionInterpolateVec3 ActIntV0 = new ActionInterpolateVec3(InterpolateFct.Equations.BounceEaseOut, Vori * 1.2f, Vori, 0.2f);
        ActIntV0.m_UpdateValue += () =>
        {
            if (transform != null)
            {
                transform.localScale = ActIntV0.GetValue();
            }
        };

        ActS.AddAction(ActIntV0);

        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(ActS);
    }
}
