/*
 * When a block hits the bomb, the part plays its activation animation. After timed waits it runs a
 * camera action, spawns one unit block per unit of the hit block's full value, flings them outward
 * and destroys the hit chain. Each spawned block is later destroyed through a queued action
 * series. The bomb also resets BoardPartAdd's running total and subtracts the destroyed value from
 * the warp tool's total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BoardPartBomb : BoardPartBase
{
    public override void Action(BT_TetriBlock_Item bti)
    {
        // The spawn origin sits half the block's value below its position.
        Vector3 VStart = bti.transform.position + new Vector3(0,-bti.m_Value/2f, 0);
        Animator anim = GetComponentInParent<Animator>();
        BoardPartAdd.m_TotalAdded = 0;
        anim.SetTrigger("triggerActivated");
        StartCoroutine(Boom(bti, VStart));
    }

    IEnumerator Boom(BT_TetriBlock_Item bti, Vector3 v)
    {
        // The value is read before the waits, while the chain still exists.
        int tt = bti.GetFullValue();
        yield return new WaitForSeconds(0.35f);

        Act_GooseBombCam actintro = new Act_GooseBombCam(Camera.main);
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(actintro);
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < tt; i++)
        {
            // Blocks stack 1.05 units apart, starting one unit above the origin; i = 2 gives a y
            // offset of 3.1.
            BT_TetriBlock_Item b = Act_CreateNumb.Action(1, v + new Vector3(0, 1 + i * 1.05f, 0), 0);
            int val = 1;
            // Even indices are pushed left (-550) and odd ones right (+550), each with an upward
            // force of 500.
            if (i % 2 == 0)
            {
                val = -1;
            }
            b.GetComponent<Rigidbody>().AddForce(new Vector3(val * 550, 500));
            StartCoroutine(DestroyAfter(b));
        }

        bti.DestroyAllChain();

        GooseBoard.Instance.HideAllValue();
        GooseBoard.Instance.RefreshSleepStatus(0);
        GameObject.Find("ToolBox").GetComponent<ToolBox>().transform.FindChild("RodFaceUSpecific").GetComponent<BT_Toolbox_Warp>().TotalValue -= tt;

        SoundMgr.PlaySoundOnCam("Sound/explosionSourde", 0.4F, false);
    }

    IEnumerator DestroyAfter(BT_TetriBlock_Item bti)
    {
        if (bti == null)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.75f);

        ActionSerie actS = new ActionSerie();
        ActionInterpolateVec3 ActIntV = new ActionInterpolateVec3(InterpolateFct.Equations.BounceEaseOut, Vector3.one, Vector3.zero, 0.75f);
        actS.AddAction(ActIntV);
        // This delegate sits in the series after the 0.75 s interpolation, and it destroys the
        // block's chain only if the block still exists.
        ActionDelegate ad = new ActionDelegate();
        ad.StartActionEvent += () => 
        {
            if (bti != null)
            {
                bti.DestroyAllChain();
            }
        };

        actS.AddAction(ad);
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(actS);
        
    }
}
