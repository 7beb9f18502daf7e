/*
 * Builds a vertical stack of numbered blocks from a list of values, placing each one above the
 * previous by that block's value so the blocks sit end to end. It can also join the blocks to each
 * other, to a block below and to a block above. The constructor only queues the work: the stack is
 * built when the start event fires. The topmost created block is then kept in LastReturn for later
 * actions to read.
 */
using System.Collections.Generic;
using UnityEngine;

public class Act_CreateNumbList : ActionDelegate
{
    /// <summary>
    /// Top block from the last run; null until the start event has fired.
    /// </summary>
    public BT_Generic_Item LastReturn;
    public Act_CreateNumbList(List<int> _Ninja, Vector3 p, BT_Generic_Item linkfrom, BT_Generic_Item linkto, int glow, bool linkinside)
    {
        StartActionEvent += () =>
        {
            LastReturn = Action(_Ninja, p, linkfrom, linkto, glow, linkinside);
        };
    }
    public BT_Generic_Item Action(List<int> _Ninja, Vector3 p, BT_Generic_Item linkfrom, BT_Generic_Item linkto, int glow, bool linkinside)
    {
        BT_Generic_Item lastcreate = null;
        int offset = 0;
        BT_Generic_Item result = null;
        for (int i = 0; i < _Ninja.Count; i++)
        {
            // The offset sums the values placed so far, so with values {10, 3} the second block
            // spawns 10 units above p.
            result = create(Mathf.Abs(_Ninja[i]), p + new Vector3(0, offset, 0), glow);
            result.SetTimedKinematic(0.4f);
            // A lone -10 marks a perfect ten. The block is built from its absolute value and
            // flagged to play its appearing effect. The list entry is then set back to 10, so the
            // offset grows by 10 rather than -10.
            if (_Ninja[i] == -10 && _Ninja.Count == 1)
            {
                result.GetComponentInChildren<SWF_Numb>().isAppearing = true;
                _Ninja[i] = 10;
            }
            // The first block joins linkfrom, and later blocks join the previous one only when
            // linkinside is set.
            if (lastcreate != null)
            {
                if (linkinside)
                {
                    result.CreateJoint(lastcreate);
                    result.CreateSnapFX(lastcreate);
                }
            }
            else if (linkfrom != null)
            {
                result.CreateJoint(linkfrom);
                result.CreateSnapFX(linkfrom);
            }
            lastcreate = result;
            offset += _Ninja[i];
        }
        if (linkto != null)
        {
            // Places linkto just above the stack, shifted up by half its own value less half a
            // unit, before joining it to the top block.
            linkto.transform.position = p + new Vector3(0, offset + linkto.m_Value / 2f - 0.5f, 0);
            linkto.SetTimedKinematic(0.4f);
            linkto.CreateJoint(result);
            linkto.CreateSnapFX(result);
        }
        return result;
    }
    public static BT_TetriBlock_Item create(int _Ninja, Vector3 p, int glow)
    {
        // Values above 10 spawn nothing and only play a sound, returning null.
        if (_Ninja > 10)
        {
            SoundMgr.PlaySoundOnCam("Sound/explosionSourde", 0.4f);
        }
        else
        {
            // The prefab folder is 10 to the power glow, so glow 0 loads from folder 1 and glow 1
            // from folder 10.
            string str = Mathf.Pow(10, glow).ToString();
            string ss = "Prefab/Block/" + str + "/Block" + (_Ninja);
            var bloque = Resources.Load<GameObject>(ss);
            GameObject playerumm = (GameObject)GameObject.Instantiate(bloque, p, Quaternion.identity);
            var t = GameObject.Find("World");
            playerumm.transform.parent = t.transform;
            playerumm.GetComponentInChildren<BT_TetriBlock_Item>().m_TenPow = glow;
            return playerumm.GetComponentInChildren<BT_TetriBlock_Item>();
        }
        return null;
    }
}
