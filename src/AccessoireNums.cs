/*
 * Lets a draggable accessory attach to a number item it overlaps and then follow that item. While
 * the accessory is held, trigger contacts record the touched BT_Generic_Item and check it against
 * the allowed types and size bounds. On release the accessory sticks if that check passed;
 * otherwise it drops and keeps the drag's motion. LateUpdate reapplies a stored offset so the
 * accessory tracks the item. When it is flagged as stuck but has no item, it drops and enters
 * auto-stick mode, where the next valid item it touches captures it. Ground contact ends that
 * mode.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AccessoireNums : AccessoireBase, IConfigurable
{
    /// <summary>
    /// Allowed number types. An empty list accepts every type (see NumIsValid).
    /// </summary>
    [SerializeField]
    private List<NumFactory.NumType> m_LTypeCompatibilites;

    /// <summary>
    /// Result of the last NumIsValid check. TouchUp sticks only when this is true and m_Num is set.
    /// </summary>
    private bool m_EnableStick;
    /// <summary>
    /// Target item. Triggers set it while the accessory is held or auto-sticking, and Stick follows
    /// it while stuck.
    /// </summary>
    private BT_Generic_Item m_Num = null;
    private Vector3 m_StickPosition = Vector3.zero;
    /// <summary>
    /// Offset added to the item's position while stuck, computed by ComputeOffset.
    /// </summary>
    private Vector3 m_OffsetStick = Vector3.zero;
    protected bool m_Sticked = false;

    /// <summary>
    /// Auto-stick mode. When set, OnTriggerStay sticks to a valid item even when nobody is holding
    /// the accessory. A contact with a ground-tagged collider clears it.
    /// </summary>
    [SerializeField]
    private bool m_IsSticking = false;

    /// <summary>
    /// Value bounds applied to BLOC items only. A value of zero or below disables that bound.
    /// </summary>
    [SerializeField]
    private int m_MinSize = -1;
    [SerializeField]
    private int m_MaxSize = -1;

    /// <summary>
    /// Disabled while dragged or stuck and enabled again by Drop, so only a free accessory rests on
    /// the ground.
    /// </summary>
    [SerializeField]
    private List<Collider> m_LGroundCollider;

    protected override void Init()
    {
        m_DgbItm.m_DraggedStart += () =>
        {
            StartDrag();
        };

        m_DgbItm.m_TouchUp += () =>
        {
            if (m_EnableStick && m_Num != null)
            {
                StickToNums(m_Num);
            }
            else
            {
                Drop();
                // Divides the inertia calculator's average by the frame time to get the release
                // velocity, so a thrown accessory keeps moving.
                GetComponent<Rigidbody>().velocity = m_InertiaCalculator.GetAverageSpeed() / Time.deltaTime;
            }

        };
    }

    /// <summary>
    /// Turns on auto-stick mode and re-enables every collider in m_LCollider so trigger contacts
    /// can fire again.
    /// </summary>
    public void SetStiking()
    {
        m_IsSticking = true;

        for (int i = 0; i < m_LCollider.Count; i++)
        {
            m_LCollider[i].enabled = true;
        }
    }

    private void StartDrag()
    {
        for (int i = 0; i < m_LGroundCollider.Count; i++)
        {
            m_LGroundCollider[i].enabled = false;
        }
        // Undoes the z = -2 render offset that Drop applies.
        m_Renders.transform.localPosition = Vector3.zero;
        m_Num = null;
        SetPhysics(true, true);
        m_Sticked = false;
        m_EnableStick = false;
    }

    protected virtual void Drop()
    {
        for (int i = 0; i < m_LGroundCollider.Count; i++)
        {
            m_LGroundCollider[i].enabled = true;
        }

        // Pushes the visuals 2 units back on z while the accessory lies free. StartDrag and
        // StickToNums reset this offset to zero.
        m_Renders.transform.localPosition = new Vector3(0, 0, -2);
        m_Num = null;
        SetPhysics();
        m_Sticked = false;
        m_EnableStick = false;
    }

    /// <summary>
    /// Non-BLOC items get a zero offset. For a BLOC the result is the centre of one unit slot.
    /// Example: value 4 at y = 0 gives bottom = 2. An object at y = 0.7 gives floor(-1.3) = -2,
    /// which stays -2 after the clamp to [-4, -1]. Adding 0.5 gives -1.5, and adding 2 gives 0.5.
    /// Results range from -1.5 to 1.5.
    /// </summary>
    protected virtual Vector3 ComputeOffset(BT_Generic_Item _item, Vector3 _ObjPos)
    {
        Vector3 offset = Vector3.zero;

        //On calcule l'offset pour le clicker entre deux unité
        if (_item.m_NumType == NumFactory.NumType.BLOC)
        {
            float bottom = _item.transform.position.y + _item.m_Value / 2f;

            offset.y = Mathf.FloorToInt(_ObjPos.y - bottom);
            offset.y = Mathf.Clamp(offset.y, -_item.m_Value, -1) + 0.5f;
            offset.y += _item.m_Value / 2f;
        }
        return offset;
    }




    /// <summary>
    /// Marks the accessory as stuck, stores the slot offset, recentres the visuals and disables the
    /// ground colliders. The actual following happens in Stick, which LateUpdate calls.
    /// </summary>
    protected virtual void StickToNums(BT_Generic_Item _item)
    {
        m_Sticked = true;
        m_Num = _item;
        SetPhysics(true);

        //Calcul du delta de position entre l'obj et son parent
        m_OffsetStick = ComputeOffset(m_Num, transform.position);
        m_Renders.transform.localPosition = Vector3.zero;

        for (int i = 0; i < m_LGroundCollider.Count; i++)
        {
            m_LGroundCollider[i].enabled = false;
        }
    }

    /// <summary>
    /// The size check reads m_Num, not the argument, so m_Num must already hold the item under
    /// test. Both callers assign it first. Example: with min 2 and max 5, a BLOC of value 6 is
    /// rejected.
    /// </summary>
    protected virtual bool NumIsValid(BT_Generic_Item _itm)
    {
        if (m_LTypeCompatibilites.Count == 0 || m_LTypeCompatibilites.Contains(_itm.m_NumType))
        {
            //Si le nombre est generic on regarde sa valeur
            if (_itm.m_NumType == NumFactory.NumType.BLOC)
            {
                if (m_MinSize > 0 && m_Num.m_Value < m_MinSize)
                {
                    return false;
                }
                if (m_MaxSize > 0 && m_Num.m_Value > m_MaxSize)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Skipped while held so the drag controls the position. Otherwise the accessory is placed at
    /// the item's position plus the offset every frame.
    /// </summary>
    private void Stick()
    {
        if (m_Num != null && !m_DgbItm.IsHold)
        {
            m_StickPosition = m_Num.transform.position;
            transform.position = m_StickPosition + m_OffsetStick;
        }
    }

    /// <summary>
    /// While held, this records the overlapped item and whether it is valid, for use on release.
    /// When not held, in auto-stick mode and with no item yet, it sticks to a valid item at once or
    /// forgets an invalid one.
    /// </summary>
    void OnTriggerStay(Collider _col)
    {
        if (m_DgbItm.IsHold && _col.gameObject.IsTypeOf<BT_Generic_Item>())
        {
            m_Num = _col.gameObject.GetComponent<BT_Generic_Item>();
            m_EnableStick = NumIsValid(m_Num);
        }

        if (m_Num == null && !m_DgbItm.IsHold && m_IsSticking && _col.gameObject.IsTypeOf<BT_Generic_Item>())
        {
            m_Num = _col.gameObject.GetComponent<BT_Generic_Item>();
            m_EnableStick = NumIsValid(m_Num);
            if (m_EnableStick)
            {
                StickToNums(m_Num);
            }
            else
            {
                m_Num = null;
            }
        }
    }

    /// <summary>
    /// Clears the target only when leaving that same item's trigger, so exiting another item's
    /// trigger keeps the current target.
    /// </summary>
    void OnTriggerExit(Collider _col)
    {
        if (m_DgbItm.IsHold && m_Num != null && _col.gameObject.IsTypeOf<BT_Generic_Item>() && _col.gameObject.GetComponent<BT_Generic_Item>() == m_Num)
        {
            m_Num = null;
        }
    }

    /// <summary>
    /// A ground contact ends auto-stick mode and leaves the accessory free.
    /// </summary>
    void OnCollisionEnter(Collision _col)
    {
        if (m_IsSticking && _col.gameObject.tag == "GroundCollider")
        {
            Drop();
            m_IsSticking = false;
        }
    }

    /// <summary>
    /// Covers the case where the accessory is already touching the ground when auto-stick mode
    /// begins.
    /// </summary>
    void OnCollisionStay(Collision _col)
    {
        if (m_IsSticking && _col.gameObject.tag == "GroundCollider")
        {
            Drop();
            m_IsSticking = false;
        }
    }

    /// <summary>
    /// Runs after every Update, so the follow uses the item's latest position. A stuck flag with no
    /// item triggers Drop and then auto-stick mode.
    /// </summary>
    private void LateUpdate()
    {
        Stick();

        if (m_Num == null && m_Sticked)
        {
            Drop();
            SetStiking();
        }
    }

    protected override bool CanConfig_LL(IConfig _conf)
    {
        return _conf is AccessoireNumsConfig;
    }

    protected override void Configure_LL(IConfig _config)
    {
        base.Configure_LL(_config);
        AccessoireNumsConfig conf = _config as AccessoireNumsConfig;
        // Only the flag is restored, not the item. A restored true flag therefore leads LateUpdate
        // to Drop and then to auto-stick mode.
        m_Sticked = conf.Sticked;
    }

    protected override IConfig GetConfig_LL()
    {
        AccessoireNumsConfig conf = new AccessoireNumsConfig();
        IConfig parentconf = base.GetConfig_LL();
        conf.Merge(parentconf);
        conf.Sticked = m_Sticked;
        return conf;
    }

}

public class AccessoireNumsConfig : AccessoireBaseConfig
{
    public AccessoireNumsConfig()
    {
        // New configs default to stuck.
        Sticked = true;
    }

    public bool Sticked { get; set; }
}
