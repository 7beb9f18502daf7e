/*
 * Merges two ball items and all their linked items into one total value. It then queues a new ball
 * list holding that total at the last ball's position, followed by the removal of each linked
 * item's parent. Both source items are destroyed immediately.
 */
using System.Collections.Generic;
using UnityEngine;

public class Act_EatBall : ActionSerie
{
    public static List<GameObject> m_LPop = new List<GameObject>();
    public Act_EatBall(BT_Generic_Item _block, BT_Generic_Item me)
    {
        var fulllist = _block.GetItmList();
        fulllist.AddRange(me.GetItmList());

        // Each item counts as its value times 10 to the power m_TenPow, so value 3 at power 1 adds
        // 30.
        int value = (int)(_block.m_Value * Mathf.Pow(10, _block.m_TenPow)) + (int)(me.m_Value * Mathf.Pow(10, me.m_TenPow));
        foreach (var el in fulllist)
        {
            float pow = Mathf.Pow(10, el.m_TenPow);
            value += (int)(el.m_Value * pow);
        }
        bool isFold = (_block as BT_Ball_Item).IsFold;
        Vector3 p = (_block as BT_Ball_Item).GetLast().transform.position;
        AddAction(new Act_CreateBallList(value, p, isFold));
        foreach (BT_Ball_Item el in fulllist)
            AddAction(new Act_DestroyNumb(el.transform.parent.gameObject));
        me.Destroy(false);
        _block.Destroy(false);
    }
    public override void StartAction()
    {
        base.StartAction();
    }

    public override bool FixedUpdate_LL()
    {
        return base.FixedUpdate_LL();
    }
}
