/*
 * Gate that flips an AccessoireStone between 0 and -90 degrees around z and rebuilds its
 * planchette for the other orientation. It acts when a held Touchable is inside the trigger while
 * the mouse is over the gate and button 0 is down. It fires once, then rearms only after the mouse
 * leaves its collider.
 */
using UnityEngine;

public class PorteRotate : Touchable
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
        // LateUpdate stores the mouse position after Update reads it, so this gives the normalized
        // movement since the last frame.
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
        // The mouse point is moved onto the bounds' centre depth, so the test depends on x and y
        // only.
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
            // Clearing the flag here stops the flip from repeating every physics step while the
            // item stays inside.
            m_AllowTransformation = false;
            TransformNum(btNum);
        }
    }

    void TransformNum(Touchable _btNum)
    {
        if (_btNum.GetComponent<AccessoireStone>() == null) return;
        // Unity reports -90 as 270 in eulerAngles, so any nonzero angle resets to 0.
        if (_btNum.transform.rotation.eulerAngles.z == 0)
        {
            _btNum.transform.rotation = Quaternion.Euler(0, 0, -90);
        }
        else
        {
            _btNum.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
       
        _btNum.GetComponent<AccessoireStone>().CreatePlanchette(!_btNum.GetComponent<AccessoireStone>().m_IsVertical);
    }
}
