/*
 * Shows the head that matches the value held by the linked bloc warp, and plays a short
 * shrink-and-hide animation when the item that warp created leaves this trigger. Each frame the
 * ActionMgr is ticked, and while the warp reports a nonzero value the matching head is activated.
 * The animation is a queued ActionSerie made of an interpolation that drives the active head's Y
 * scale, followed by a delegate that restores the scale and hides all heads.
 */
using System.Collections.Generic;

using UnityEngine;

public class ToolBoxBlocInfo : MonoBehaviour
{
    [SerializeField]
    BT_Toolbox_Bloc m_Warp;
    [SerializeField]
    List<GameObject> m_LHeads;

    ActionMgr m_ActMgr = new ActionMgr();

    void Start() {
        m_ActMgr.Start();
    }

    public void UnActiveHead() {
        for (int i = 0; i < m_LHeads.Count; ++i) {
            m_LHeads[i].SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first head that is active in the hierarchy, or null if none is.
    /// </summary>
    GameObject GetCurrentHead() {
        for (int i = 0; i < m_LHeads.Count; ++i) {
            if (m_LHeads[i].activeInHierarchy) {
                return m_LHeads[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A value v activates only m_LHeads[v - 1], so 2 shows the second head; 0, or a value above
    /// the head count, leaves every head off.
    /// </summary>
    public void SetHead(int _value) {
        bool change = false;
        for (int i = 0; i < m_LHeads.Count; ++i) {
            bool activate = (i + 1) == _value;
            if (activate) {
                change = true;
            }
            m_LHeads[i].SetActive(activate);
        }
    }
	// Update is called once per frame
	void Update () {
        m_ActMgr.Update();
        // A Bloc is added, we switch the head
        if (m_Warp.GetCurrentValue() != 0) {
            SetHead(m_Warp.GetCurrentValue());
        }
	}

    void ComputeHeadAction() {
        ActionSerie actS = new ActionSerie();

        // Each update, this interpolation's current value becomes the Y scale of whichever head is
        // active at that moment.
        ActionInterpolate ActI = new ActionInterpolate(InterpolateFct.Equations.Linear, 1.0f, 0.0f, 0.15f, null);
        ActI.m_UpdateValue += delegate() {
            float val = ActI.GetValue();
            GameObject current = GetCurrentHead();
            if (current != null) {
                current.transform.localScale = new Vector3(1.0f, val, 1.0f);
            }
        };
        ActionDelegate ActD = new ActionDelegate();
        ActD.StartActionEvent += delegate() {
            GameObject current = GetCurrentHead();
            if (current != null) {
                current.transform.localScale = Vector3.one;
            }
            this.UnActiveHead();
        };
        actS.AddAction(ActI);
        actS.AddAction(ActD);

        m_ActMgr.Add(actS);
    }

    private void OnTriggerExit(Collider _col) {
        if (_col.gameObject.IsTypeOf<BT_Generic_Item>()) {
            BT_Generic_Item numCreated = m_Warp.GetNumCreated();
            BT_Generic_Item other = _col.gameObject.GetComponent<BT_Generic_Item>();
            // Only the exact item that the warp reports as created starts the animation; other
            // items leaving are ignored.
            if (numCreated != null && other == numCreated) {
                this.ComputeHeadAction();
            }
        }
    }
}
