/*
 * Gate that converts between TetriBlocks and balls. A block becomes a ball of the block's full
 * value, and a ball becomes a chain of blocks totalling the ball's recursive value. The result is
 * put into the hand at the mouse and the source chain is destroyed. The trigger fires once per
 * entry, rearms when the mouse leaves the collider, and only reacts to a BT_Generic_Item whose
 * isHold is set while button 0 is down.
 */
using System.Collections.Generic;
using UnityEngine;

public class Porte_Script : Touchable
{
    private bool m_AllowTransformation = true;
    private Vector3 m_MouseDirection = (Vector3)Vector2.zero;
    private Vector3 m_MousePrecPos = Vector3.zero;

    void Update()
    {
        if (!m_AllowTransformation && !MouseInCollider())
        {
            m_AllowTransformation = true;
        }
        // This is the normalized mouse movement since the previous frame, because LateUpdate
        // stores the position after Update.
        m_MouseDirection = (Input.mousePosition - m_MousePrecPos).normalized;
    }

    void LateUpdate()
    {
        m_MousePrecPos = Input.mousePosition;
    }

    bool MouseInCollider()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Bounds bd = this.GetComponent<Collider>().bounds;
        mousePos.z = bd.center.z;
        return bd.Contains(mousePos);
    }

    void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<BT_Generic_Item>() != null)
        {
            bool b = false;
            BT_Generic_Item btNum = other.transform.GetComponent<BT_Generic_Item>();
            b = m_AllowTransformation;
            b &= btNum.isHold;
            b &= MouseInCollider();
            b &= Input.GetMouseButton(0);
            if (!b) return;
            // Clearing the flag stops the conversion from repeating while the item stays in the
            // trigger.
            m_AllowTransformation = false;
            TransformNum(btNum);
        }
    }

    void TransformNum(BT_Generic_Item _btNum)
    {
        if (_btNum is BT_TetriBlock_Item)
        {
            CreateBallFromBlock((BT_TetriBlock_Item)_btNum);
            ((BT_TetriBlock_Item)_btNum).DestroyAllChain();
        }
        else if (_btNum is BT_Ball_Item)
        {
            CreateBlockFromBall((BT_Ball_Item)_btNum);
            ((BT_Ball_Item)_btNum).DestroyAllChain();
        }
    }
    void CreateBlockFromBall(BT_Ball_Item _itemSource)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The spawn point drops by half of the ball's own m_Value, so a value of 5 puts it 2.5
        // units lower.
        mousePos.y -= _itemSource.m_Value/2f;
        mousePos.z = 0;
        // The block count comes from the whole ball chain's total, not just this ball's own value.
        List<BT_TetriBlock_Item> lsTT = NumFactory.Instance.CreateL<BT_TetriBlock_Item>(_itemSource.GetTotalValueRecursivly(), mousePos, true);
        // The last created block is put in hand and keeps the ball's m_ID.
        BT_TetriBlock_Item btti = lsTT[lsTT.Count-1];
        PopBlock(lsTT, mousePos);
        btti.m_ID = _itemSource.m_ID;
        HoldNewNum(btti, mousePos);
    }
    void PopBlock(List<BT_TetriBlock_Item> _LBloc, Vector3 _SPos)
    {
        // The last block sits at the start point, and earlier ones step 2 units along the mouse
        // direction, each pushed with force 50.
        for (int j = _LBloc.Count - 1; j >= 0; j--)
        {
            GameObject go = _LBloc[j].gameObject.transform.parent.gameObject;
            Vector3 v = _SPos;
            v += m_MouseDirection * 2 * (_LBloc.Count - 1 - j);
            _LBloc[j].GetComponent<Rigidbody>().AddForce(m_MouseDirection * 50);
            go.transform.position = v;
        }
    }
    /// <summary>
    /// Same sequence as PorteStone.HoldNewNum but without forcing z, so callers pass a position
    /// whose z is already 0. m_LRlBase must hold at least one entry after ManualUpdate.
    /// </summary>
    void HoldNewNum(BT_Generic_Item _item , Vector3 _Pos)
    {
        _item.ManualStart();
        _item.m_RlMgr.ManualUpdate();
        GameObject OSmov = _item.gameObject.transform.parent.gameObject;
        OSmov.transform.position = _Pos;
        int cnt = _item.m_RlMgr.m_LRlBase.Count;
        RlBase bse = _item.m_RlMgr.m_LRlBase[cnt - 1];
        _item.m_RlMgr.m_Current = bse;
        _item.OnTouchDown();
        MultiTouchMgr2.Instance.focused = _item;
        _item.m_RlMgr.isHold = true;
    }
    void CreateBallFromBlock(BT_TetriBlock_Item _itemSource)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        // GetFullValue supplies the number for the ball, which keeps the block's m_ID and is held
        // at the mouse.
        int val = _itemSource.GetFullValue();
        BT_Ball_Item newBall = NumFactory.Instance.Create<BT_Ball_Item>(val, mousePos, false);
        newBall.m_ID = _itemSource.m_ID;
        HoldNewNum(newBall, mousePos);
    }
}
