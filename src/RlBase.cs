/*
 * Base class for touch-driven behaviours on m_Transform. Every hook is an empty virtual for
 * subclasses to override, and WantToBeCurrent returns false by default.
 */
using UnityEngine;


public class RlBase {
    
    public bool m_IsTouchInited = false;
    public Transform m_Transform;

    public RlBase() {
    }

    public virtual void Init() { }
    public virtual void InitTouch() { }
    public virtual void ManualStart() { }
    public virtual void ManualUpdate() { }
    public virtual void ManualEnd() { }
    public virtual void TouchUp() { }
    public virtual bool WantToBeCurrent() { return false; }
    public virtual void PlaySound() { }
    


}
