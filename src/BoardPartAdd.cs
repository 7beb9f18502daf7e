/*
 * When a block reaches this board part, the part speaks the addition aloud, plays its activation
 * animation and, after 0.3 s, queues an Act_EatBlock carrying the added amount and the block's
 * root. Action keeps the block in a field so that the Go coroutine, which is started by name, can
 * read it. Go records the root's two linked blocks before it destroys the root's joints above and
 * below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BoardPartAdd : BoardPartBase
{

    public int m_ToAdd;
    BT_TetriBlock_Item bti;
    /// <summary>
    /// This is static, so it sums the amounts of every add part. BoardPartBomb sets it back to
    /// zero.
    /// </summary>
    static public int m_TotalAdded = 0;

    public void Init(int toadd)
    {
        m_ToAdd = toadd;
        GetComponentInChildren<TextMesh>().text = "+" + toadd.ToString();
    }
    public override void Action(BT_TetriBlock_Item _bti)
    {
        bti = _bti;
        
        // Say the block's full value is 3 and m_ToAdd is 2. The sentence is then "PLUS", "2", "5".
        int total = NbrSoundMgr.PlayNumberSentence(new List<string>() {
            
            "PLUS",
				m_ToAdd.ToString(),
				(_bti.GetFullValue()+m_ToAdd).ToString()
    
			}, NbrSoundMgr.Option.WIN);

		Animator anim = GetComponentInParent<Animator>();
        anim.SetTrigger("triggerActivated");

        StartCoroutine("Go");
    }

    IEnumerator Go()
    {
        yield return new WaitForSeconds(0.3f);

        bti = bti.GetRoot();
        m_TotalAdded += m_ToAdd;
        BT_ToolBox_Destructor.Instance.RemoveValue(-m_ToAdd);
        BT_Generic_Item tetriPrev = null;
        BT_Generic_Item tetriNext = null;
        if (bti.m_TetriTo)
        {
            tetriPrev = bti.m_TetriTo;
        }

        if (bti.m_TetriFrom)
        {
            tetriNext = bti.m_TetriFrom;
        }
        bti.DestroyJoint_Down();
        bti.DestroyJoint_Up();
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(new Act_EatBlock(m_ToAdd, bti, tetriPrev, tetriNext));
    }

}
