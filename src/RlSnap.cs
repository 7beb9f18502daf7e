/*
 * Snaps a dragged chain of blocks onto the top of another block. InitTouch finds the chain's
 * lowest item and records the blocks already in range. WantToBeCurrent picks a free
 * BT_TetriBlock_Item with the same m_TenPow beneath it and stores it in m_Selected. ManualStart
 * starts a looping spark sound that ManualEnd destroys, so ManualEnd relies on a prior
 * ManualStart. TouchUp stacks the lowest item on m_Selected and joins them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
///class handling the snapping of blocks together during a drag n drop
public class RlSnap: RlDragNDrop
{
    public BT_Generic_Item m_Item;
    public BT_Generic_Item m_LastInChain;
    public BT_Generic_Item m_Selected;
	
    /// <summary>
    /// Blocks already in range when the touch began. WantToBeCurrent skips them and drops them from
    /// this list once they leave range, so a block must leave and re-enter range before it can be
    /// picked.
    /// </summary>
    private List<BT_Generic_Item> m_LAtRangeAtStart = new List<BT_Generic_Item>();
    private AudioSource m_EtincelleEffect;

    public override void InitTouch ()
    {
        base.InitTouch ();
        m_Item = m_Transform.GetComponent<BT_Generic_Item> ();
        m_LastInChain = m_Item.GetLowestInChain ();
	
        m_LAtRangeAtStart.Clear ();

        foreach (BT_Generic_Item t in RlMgr.m_WorldContent) {
            if (t != null) {
                if (t != m_LastInChain.transform.GetComponent<BT_Generic_Item> ()) {
                    if (t.m_JoinedFrom == null) {
                        if (HasGoodPositionForSnap (t)) {
                            m_LAtRangeAtStart.Add (t);
                        }
                    }
                }
            }
        }
    }

    public override void ManualUpdate ()
    {
        BT_Generic_Item tempitm = m_LastInChain.transform.GetComponent<BT_Generic_Item>();
        if (tempitm.ChainContains(m_Selected))
        {
            return;
        }
        
        base.ManualUpdate ();

        GameObject.Find ("FX_Snap").transform.position = SnapFeedBack ();

        m_LastInChain = m_Item.GetLowestInChain ();
        float dist = Vector3.Distance (m_Selected.transform.position, m_LastInChain.transform.position);
        Vector3 dir = m_Selected.transform.position - m_LastInChain.transform.position;
        dir.Normalize ();
        // The angle is measured from +y toward +x, so negating it turns the effect's up axis
        // toward m_Selected: dir (1,0) gives a rotation of -90. A distance of 4 gives a y scale of
        // 1.
        float angle = Mathf.Atan2 (dir.x, dir.y);
        GameObject.Find ("FX_Snap").transform.rotation = Quaternion.Euler (0, 0, -angle * Mathf.Rad2Deg);
        GameObject.Find ("FX_Snap").transform.localScale = new Vector3 (1, dist / 4, 1);

    }
	
    public override void TouchUp ()
    {
        base.ManualEnd ();
        // The move happens before the chain check, so the lowest item is placed even when no joint
        // is made.
        m_LastInChain.transform.position = SnapPosition ();
        BT_Generic_Item tempitm = m_LastInChain.transform.GetComponent<BT_Generic_Item>();
        if (tempitm.ChainContains(m_Selected))
        {
            // ManualEnd still runs before returning, so the looping spark sound and the FX_Snap
            // object are cleared.
            ManualEnd ();
            return;
        }

        tempitm.CreateJoint (m_Selected);

        ManualEnd ();

        SoundMgr.PlaySoundOnCam ("Sound/courtCircuit2", 0.4f, false);
        tempitm.CreateSnapFX(m_Selected.GetComponent<BT_Generic_Item>());
    }

    public override void ManualStart ()
    {
        base.ManualStart ();
        m_EtincelleEffect = SoundMgr.PlaySoundOnCam ("Sound/etincelles2", 0.3f, true);
    }
	
    public override void ManualEnd ()
    {
        base.ManualEnd ();
        GameObject.Destroy (m_EtincelleEffect.gameObject);
        GameObject.Find ("FX_Snap").transform.position = new Vector3 (-25, 0, 0);
    }

    public Vector3 SnapPosition ()
    {
        var lastheight = m_LastInChain.transform.localScale.y;
        var pos = m_Selected.transform.position;
        var height = m_Selected.transform.localScale.y;
        Vector3 retour = pos;
        // Treats localScale.y as height: selected y 0, height 1 and lowest height 2 give y 1.5.
        // The x and z values come from m_Selected.
        retour.y = pos.y + height / 2 + lastheight / 2;
        return retour;
    }

    public Vector3 SnapFeedBack ()
    {
        var lastpos = m_LastInChain.transform.position;
        var lastheight = m_LastInChain.transform.localScale.y;
        var pos = m_Selected.transform.position;
        var height = m_Selected.transform.localScale.y;
        Vector3 pos2 = new Vector3 ();
        pos2 = (lastpos + pos) / 2;
        // Midpoint of the lowest item's bottom edge and m_Selected's top edge: lowest at y 5 with
        // height 2 and selected at y 0 with height 1 give (4 + 0.5) / 2 = 2.25.
        pos2.y = (lastpos.y - lastheight / 2 + pos.y + height / 2) / 2;
        return pos2;
    }

    public override bool WantToBeCurrent ()
    {
        GameObject world = GameObject.Find ("World");
        foreach (BT_Generic_Item t in world.GetComponentsInChildren<BT_Generic_Item>()) {
            if (t is BT_TetriBlock_Item) {
                if (t != null) {
                    if (t != m_LastInChain.transform.GetComponent<BT_Generic_Item> ()) {
                        if (t.m_JoinedFrom == null) {
                            if (HasGoodPositionForSnap (t)) {
                                if (!m_LAtRangeAtStart.Contains (t)) {
                                    if (t.m_TenPow == m_Transform.GetComponent<BT_Generic_Item>().m_TenPow)
                                    {
                                        m_Selected = t;
                                        // With m_AllowOnlyMove the match stays in m_Selected but
                                        // the scan goes on, so a later match can still replace it
                                        // and return true.
                                        if (!(t as BT_TetriBlock_Item).m_AllowOnlyMove)
                                            return true;
                                    }
                                }
                            } else {
                                m_LAtRangeAtStart.Remove (t);
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    public bool HasGoodPositionForSnap (BT_Generic_Item t)
    {
        if ((t != null) && (t != m_LastInChain.transform.GetComponent<BT_Generic_Item> ())) {	
            Vector2 lastpos = m_LastInChain.transform.position;
            float lastheight = m_LastInChain.transform.localScale.y;
            Vector2 pos = t.transform.position;
            float height = t.transform.localScale.y;
            // The rect is 2 wide, centred on t, and 1 tall, centred on the y where the lowest item
            // would sit on t. For t at (0,0) with both heights 1 it spans x -1 to 1 and y 0.5 to
            // 1.5, with the upper bounds excluded.
            if (new Rect (pos.x - 1, pos.y - 0.5f + (lastheight + height) * 0.5f, 2, 1).Contains (lastpos)) {
                // Blocks already joined directly to the lowest item, in either direction, are out
                // of range.
                if (m_LastInChain.transform.GetComponent<BT_Generic_Item> ().m_JoinedFrom != t) {
                    if (t.m_JoinedFrom == null || t.m_JoinedFrom.transform != m_LastInChain.transform) {
                        return true;
                    }
                }
            }
        }
		
        return false;
    }
}
