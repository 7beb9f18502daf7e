/*
 * A key part holds a list of heights to unlock. When hit, it plays its activation animation and
 * after 0.3 s queues a camera action that is given this part. UnlockAll creates the board part
 * configured at each target height, then destroys the key's parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BoardPartKey : BoardPartBase
{
    public List<int> m_KeyTarget = new List<int>();
    
    /// <summary>
    /// The argument is a list of integers separated by '&amp;', so "12&amp;30" adds 12 and 30.
    /// int.Parse throws on any part that is not a number.
    /// </summary>
    public void Init(string toadd)
    { 
        string[] stringSplit = toadd.Split('&');

        for (int i = 0; i < stringSplit.Length; i++)
        {
            m_KeyTarget.Add(int.Parse(stringSplit[i]));
        }
    }

    public override void Action(BT_TetriBlock_Item _bti)
    {
        Animator anim = GetComponentInParent<Animator>();
        if (anim != null)
        {
            anim.SetTrigger("triggerActivated");
        }
        StartCoroutine("Go");

    }

    IEnumerator Go()
    {
        yield return new WaitForSeconds(0.3f);
        
        Act_GooseKeyCam actintro = new Act_GooseKeyCam(Camera.main,this);
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(actintro);
        
    }

    static public void UnlockOne(int i)
    {
        BoardPartConfig bpc = GooseBoard.Instance.GetBoardPartAtHeight(i);
        // A height with no configured part is skipped.
        if (bpc == null)
        {
            return;
        }

        // Intro animations play only on new keys, and on goals whose argument is empty.
        BoardPartBase result = GooseBoard.Instance.CreateBoardPart(bpc);

        if (result is BoardPartKey)
        {
            Animator anim = result.GetComponentInParent<Animator>();

            if (anim != null)
            {
                anim.SetTrigger("triggerIntro");
            }
        }
        if (result is BoardPartGoal)
        {
            if (bpc.m_Arg != string.Empty)
            {
                return;
            }

            Animator anim = result.GetComponentInParent<Animator>();

            if (anim != null)
            {
                anim.SetTrigger("triggerIntro");
            }
        }
    }
    public void UnlockAll()
    {
        foreach (int i in m_KeyTarget)
        {
            int j = i;
            UnlockOne(j);
        }

        Destroy(transform.parent.gameObject);
    }
}
