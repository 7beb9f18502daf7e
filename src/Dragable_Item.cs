/*
 * Touchable that, when m_DragEnable is set, follows its touch while held. It keeps the offset
 * grabbed at touch down, so it does not jump under the finger. An attached accessoire may adjust
 * the position, and the axis lock flags keep x or y fixed; z is never changed. With dragging
 * disabled, touch down and up skip the base Touchable handling.
 */
using UnityEngine;

public class Dragable_Item : Touchable
{
    public AccessoireBase m_Accessoire;

    public bool m_DragEnable;
    public bool m_BlocAxis_X;
    public bool m_BlocAxis_Y;

    Vector3 m_holdOffset = Vector3.zero;

    // Use this for initialization
    void Start ()
    {
    }

    public override void ManualUpdate()
    {
        if (!m_DragEnable)
        {
            return;
        }

        if (IsHold)
        {
            Vector3 p2 = this.transform.position;
            p2.x = Camera.main.ScreenToWorldPoint(GetMyTouchPosition()).x + m_holdOffset.x;
            p2.y = Camera.main.ScreenToWorldPoint(GetMyTouchPosition()).y + m_holdOffset.y;

            if ( m_Accessoire != null)
            {
                p2 = m_Accessoire.AdaptPositionToMouse(p2);
            }
            p2.x = m_BlocAxis_X ? this.transform.position.x : p2.x ;
            p2.y = m_BlocAxis_Y ? this.transform.position.y : p2.y ;

            this.transform.position = p2;
        }
        
    }

    public override void OnTouchDown()
    {
        if (!m_DragEnable)
        {
            return;
        }

        base.OnTouchDown();
        m_holdOffset = this.transform.position - Camera.main.ScreenToWorldPoint(GetMyTouchPosition());
        m_holdOffset.z = 0;
    }

    public override void OnTouchUp()
    {
        if (!m_DragEnable)
        {
            return;
        }
        base.OnTouchUp();
    }

}
