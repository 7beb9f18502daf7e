/*
 * Zoom button that shows only in the zoom state its offset sign matches, and toggles ScBiggerZone
 * between zoom in and zoom out on click. It keeps an optional toolbox active exactly when the
 * button is hidden.
 */
using UnityEngine;

public class BT_ZoomBiggerZone : MonoBehaviour
{
    public float m_ZoomOffset = 0.05f;

    public GameObject m_ToolBox;

    static public float ZoomCoeff = 1f;
    /// <summary>
    /// Static, so it is shared by every zoom button; ScBiggerZone.Work also reads it to restore the
    /// camera state when zooming back in.
    /// </summary>
    static public ScBiggerZone.CamState m_LastState;
    public bool lastState = false;
    // Update is called once per frame
    void Update()
    {
        bool CamState = false;

        if (ScBiggerZone.Instance.m_ZoomState == ScBiggerZone.CamZoomState.ZoomIn)
        {
            // A negative offset makes the button appear while zoomed in, a positive one while
            // zoomed out; the default 0.05 gives a zoomed-out button.
            if (m_ZoomOffset < 0f)
                CamState = true;
            else
                CamState = false;
        }

        if (ScBiggerZone.Instance.m_ZoomState == ScBiggerZone.CamZoomState.ZoomOut)
        {
            if (m_ZoomOffset > 0f)
                CamState = true;
            else
                CamState = false;
        }
        // The toolbox follows CamState from before the CanUp check, so it tracks the zoom state
        // even when CanUp hides the button.
        if(m_ToolBox != null && m_ToolBox.activeSelf == CamState)
            m_ToolBox.SetActive(!CamState);

        lastState = !CamState;

        if (!ScBiggerZone.Instance.CanUp)
            CamState = false;
        GetComponent<Renderer>().enabled = CamState;
        GetComponent<Collider>().enabled = CamState;
    }
    void OnMouseDown()
    {
        if (ScBiggerZone.Instance.m_ZoomState == ScBiggerZone.CamZoomState.ZoomIn)
        {

            m_LastState = ScBiggerZone.Instance.m_State;
            ScBiggerZone.Instance.m_State = ScBiggerZone.CamState.Manual;
            ScBiggerZone.Instance.m_ZoomState = ScBiggerZone.CamZoomState.ZoomOut;

        }
        else
        {
            // Update zoom
            ScBiggerZone.Instance.m_ZoomState = ScBiggerZone.CamZoomState.ZoomIn;

            // Restore camera state
            ScBiggerZone.Instance.m_State = m_LastState;

        }
        // The camera follows the new targets as after a growth.
        ScBiggerZone.Instance.LastEatTime = Time.time;
    }
}
