/*
 * Starts an eat between a held block and the top block built by an Act_CreateNumbList, which must
 * already have run because LastReturn is read here. Both item chains lose their rigidbodies and
 * colliders and get a slice cooldown. After a one second wait, the held block and its joined chain
 * are destroyed, and an Act_EatBlock feeds the value into the top block. A temporary box collider
 * covering the combined height stays until the last step removes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Act_EatBlockLauncher : ActionSerie
{
    public Act_EatBlockLauncher(BT_Generic_Item _block, Act_CreateNumbList actc, BT_Generic_Item prev, BT_Generic_Item next, bool first = false)
    {
        int globalvalue = _block.m_Value + actc.LastReturn.m_Value;
        var emptyCol = new GameObject("EmptyCol");
        var box = emptyCol.AddComponent<BoxCollider>();
        box.size = new Vector3(1, globalvalue, 1);
        // Lines the box bottom up with LastReturn's bottom. With a LastReturn value of 4 and a
        // globalvalue of 7, the centre sits 1.5 units above LastReturn's centre.
        emptyCol.transform.position = actc.LastReturn.transform.position - new Vector3(0, actc.LastReturn.m_Value / 2f, 0) + new Vector3(0, globalvalue / 2f, 0);
        List<Collider> lallc = new List<Collider>();

        var cam = GameObject.FindObjectOfType<SliceManager>();

        var _lfirst = _block.GetItmList();
        _lfirst.Add(_block);

        for (int i = 0; i < _lfirst.Count; i++)
        {
            _lfirst[i].UpdateNextAllowedSliceTime(Time.time + Act_EatBlock.td1);

            lallc.AddRange(_lfirst[i].GetComponents<Collider>());
            GameObject.Destroy(_lfirst[i].GetComponent<Rigidbody>());
        }
        var _last =actc.LastReturn.GetItmList();
        _last.Add(actc.LastReturn);
        for (int i = 0; i < _last.Count; i++)
        {
            _last[i].UpdateNextAllowedSliceTime(Time.time + Act_EatBlock.td1);

            lallc.AddRange(_last[i].GetComponents<Collider>());
            GameObject.Destroy(_last[i].GetComponent<Rigidbody>());
        }
        for (int i = 0; i < lallc.Count; i++)
        {
            lallc[i].enabled = false;
        }
        AddAction(new ActionWait(1f)); 
        var link = _block.m_JoinedFrom;
        // Walks the m_JoinedFrom chain from the held block, queuing the destruction of each linked
        // block.
        while (link)
        { 
            var blockgo = link.gameObject;
            AddAction(new Act_DestroyNumb(blockgo));
            link = blockgo.GetComponent<BT_Generic_Item>().m_JoinedFrom;
        }
        AddAction(new Act_DestroyNumb(_block.gameObject));
        AddAction(new Act_EatBlock(_block.GetFullValue()-actc.LastReturn.m_Value, actc.LastReturn, prev, next, true, 1f));
        var act = new ActionDelegate();
        act.StartActionEvent += () =>
        {
            GameObject.Destroy(emptyCol);
        };
        AddAction(act);
    }
}
