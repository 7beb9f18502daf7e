/*
 * Gate that converts between TetriBlocks and rod accessories. A held block dragged in with button
 * 0 down becomes a Wood or Stone rod prefab, chosen by its value and power. A Rod accessory
 * becomes a block chain of the matching number. The new object is put into the hand at the mouse
 * and the source is destroyed. The trigger fires once per entry and rearms after the mouse leaves
 * the collider. IsHorizontal turns the child transfoBarre each frame and sets the orientation of
 * the rods it creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class PorteStone : Touchable
{
    public bool IsHorizontal;
    private bool m_AllowTransformation = true;
    private Vector3 m_MouseDirection = (Vector3)Vector2.zero;
    private Vector3 m_MousePrecPos = Vector3.zero;

    void Update()
    {
        if (!m_AllowTransformation && !MouseInCollider())
        {
            m_AllowTransformation = true;
        }
        m_MouseDirection = (Input.mousePosition - m_MousePrecPos).normalized;

        if (IsHorizontal)
        {
            // A child named transfoBarre must exist, because the lookup is repeated every frame.
            transform.FindChild("transfoBarre").localRotation = Quaternion.Euler(0, 0, 90);
        }
        else
        {
            transform.FindChild("transfoBarre").localRotation = Quaternion.Euler(0, 0, 0);
        }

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
        if (other.GetComponent<Touchable>() != null)
        {
            bool b = false;
            Touchable btNum = other.transform.GetComponent<Touchable>();
            b = m_AllowTransformation;
            b &= btNum.IsHold;
            b &= MouseInCollider();
            b &= Input.GetMouseButton(0);
            if (!b) return;
            // The flag is cleared before converting, so one drag into the gate converts only once.
            m_AllowTransformation = false;
            TransformNum(btNum);
        }
    }

    void TransformNum(Touchable _btNum)
    {
        if (_btNum is BT_TetriBlock_Item)
        {
            // The new rod takes the block's value and m_ID before the block chain is destroyed.
            CreateStoneFromBlock((BT_TetriBlock_Item)_btNum);
            ((BT_TetriBlock_Item)_btNum).DestroyAllChain();
        }
        else if (_btNum.GetComponent<AccessoireBase>())
        {
            CreateBlockFromStone(_btNum.GetComponent<AccessoireBase>());
            // The accessory is destroyed after CreateBlockFromStone returns, whether or not blocks
            // were created.
            Destroy(_btNum.gameObject);
        }
    }
    public int GetValue(AccessoireBase ab)
    {
        // Reads the second underscore-separated field of the name. For example,
        // "StoneRod_07_Movable(Clone)" gives 7. A name without an underscore, or with a
        // non-numeric field, throws.
        int val = int.Parse(ab.name.Split('_')[1]);
        return val;
    }
    public int GetPow(AccessoireBase ab)
    {
        // Stone rods count in tens and everything else in units, so StoneRod_07 becomes 70 while
        // WoodRod_07 stays 7.
        if (ab.name.Contains("Stone")) return 1;
        return 0;
    }
    void CreateBlockFromStone(AccessoireBase _itemSource)
    {
        // Only accessories whose name contains Rod are turned into blocks.
        if (!_itemSource.name.Contains("Rod")) return;
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        int val = GetValue(_itemSource);
        int pow = GetPow(_itemSource);
        List<BT_TetriBlock_Item> lsTT = NumFactory.Instance.CreateL<BT_TetriBlock_Item>((int)(val * Mathf.Pow(10, pow)), mousePos,true);
        // The last block of the created list is the one put in hand, and it inherits the
        // accessory's m_ID.
        BT_TetriBlock_Item btti = lsTT[lsTT.Count-1];
        PopBlock(lsTT, mousePos);
        btti.m_ID = _itemSource.GetComponent<Touchable>().m_ID;
        HoldNewNum(btti, mousePos);
    }
    void PopBlock(List<BT_TetriBlock_Item> _LBloc, Vector3 _SPos)
    {
        // Blocks are spread along the last mouse direction, 2 units apart. The last element sits
        // at the start point, the one before it 2 units further, and so on. Each block is also
        // pushed with force 50. Their parent objects are moved, not the blocks themselves.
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
    /// Puts a freshly made item in hand. ManualStart and ManualUpdate are called before m_LRlBase
    /// is read. The last entry of that list becomes current, so the list must not be empty. The
    /// parent is placed at the position with z 0, the item is touched down, focused on
    /// MultiTouchMgr2 and marked held.
    /// </summary>
    public static void HoldNewNum(BT_Generic_Item _item, Vector3 _Pos)
    {
        _item.ManualStart();
        _item.m_RlMgr.ManualUpdate();
        _Pos.z = 0;
        GameObject OSmov = _item.gameObject.transform.parent.gameObject;
        OSmov.transform.position = _Pos;
        int cnt = _item.m_RlMgr.m_LRlBase.Count;
        RlBase bse = _item.m_RlMgr.m_LRlBase[cnt - 1];
        _item.m_RlMgr.m_Current = bse;
        _item.OnTouchDown();
        MultiTouchMgr2.Instance.focused = _item;
        _item.m_RlMgr.isHold = true;
    }
    void HoldNewStone(Touchable _item, Vector3 _Pos)
    {   
        _item.gameObject.transform.position = _Pos;
        _item.OnTouchDown();
        MultiTouchMgr2.Instance.focused = _item;
    }
    void CreateStoneFromBlock(BT_TetriBlock_Item _itemSource)
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The rod spawns at depth 5, whereas created blocks are placed at depth 0.
        mousePos.z = 5;        
        int val = _itemSource.m_Value;
        string s = "Wood";
        if(_itemSource.m_TenPow >= 1)
        {
            s = "Stone";
        }
        // Value 7 at power 0 loads Accessoires/WoodRod_07_Movable, and power 1 or more loads
        // StoneRod_07_Movable instead.
        string specPath = "Accessoires/"+s+"Rod_"+val.ToString("00")+"_Movable";
        GameObject rod = (GameObject)Resources.Load(specPath);
        GameObject newStone = (GameObject)Instantiate(rod, mousePos, Quaternion.identity);
        SoundMgr.PlaySoundOnCam("Sound/RotationN", 1, false);
        // A horizontal gate produces rods that are not vertical, and a vertical gate produces
        // vertical ones.
        newStone.GetComponent<AccessoireStone>().m_IsVertical = !IsHorizontal;
        newStone.GetComponent<Touchable>().m_ID = _itemSource.m_ID;
        HoldNewStone(newStone.GetComponent<Touchable>(), mousePos);
    }
}
