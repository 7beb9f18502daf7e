/*
 * Up or down camera arrow whose visibility follows ScBiggerZone's shared camera state; a click
 * toggles that state between Down and Up.
 */
using UnityEngine;

public class BT_ArrowBiggerZone : MonoBehaviour
{
    public bool isDown = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        bool CamState = ScBiggerZone.Instance.m_State == ScBiggerZone.CamState.Down;
        if (!isDown)
            CamState = !CamState;
        
        // The two flips leave an arrow with isDown set visible while the state is not Down, and
        // any other arrow visible while it is Down. Both are then hidden when CanUp is false or
        // the state is Manual.
        CamState = !CamState;

        if (!ScBiggerZone.Instance.CanUp)
            CamState = false;
        
        if(ScBiggerZone.Instance.m_State == ScBiggerZone.CamState.Manual)
            CamState = false;
        
        GetComponent<Collider>().enabled = CamState;
        GetComponent<Renderer>().enabled = CamState;
    }
    void OnMouseDown()
    {
        if(ScBiggerZone.Instance.m_State == ScBiggerZone.CamState.Down)
        {
            ScBiggerZone.Instance.m_State = ScBiggerZone.CamState.Up;
        }
        else
            ScBiggerZone.Instance.m_State = ScBiggerZone.CamState.Down;
    }
}
