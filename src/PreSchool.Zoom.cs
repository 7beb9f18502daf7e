using UnityEngine;

public partial class ScPreSchool
{
    /// <summary>
    /// Each zoom state widens the view by this factor over the previous one.
    /// </summary>
    private const float c_ZoomFactorPerState = 2.0f;

    private bool m_ZoomBaseKnown = false;
    private float m_ZoomBaseCamSize;
    private Vector3 m_ZoomBaseCamPos;
    private Vector3 m_ZoomBaseDragonPos;

    /// <summary>
    /// Camera and dragon placement for a zoom state. The layout the scene was built with, read on
    /// the first call, is state 0; each further state zooms out by c_ZoomFactorPerState. The bottom
    /// edge of the view stays on the same line, so the ground stays at the bottom of the screen,
    /// and the dragon keeps its height and its place across the screen: its distance from the
    /// camera's centre line grows with the view.
    /// </summary>
    void ComputeZoomInfo(int _state, out Vector3 _dragonPos, out float _camSize, out Vector3 _camPos)
    {
        if (!m_ZoomBaseKnown)
        {
            m_ZoomBaseCamSize = m_Camera.orthographicSize;
            m_ZoomBaseCamPos = m_Camera.transform.position;
            m_ZoomBaseDragonPos = (m_DragonGO != null) ? m_DragonGO.transform.position : Vector3.zero;
            m_ZoomBaseKnown = true;
        }

        float scale = Mathf.Pow(c_ZoomFactorPerState, Mathf.Max(0, _state));

        _camSize = m_ZoomBaseCamSize * scale;

        _camPos = m_ZoomBaseCamPos;
        _camPos.y = (m_ZoomBaseCamPos.y - m_ZoomBaseCamSize) + _camSize;

        _dragonPos = m_ZoomBaseDragonPos;
        _dragonPos.x = m_ZoomBaseCamPos.x + (m_ZoomBaseDragonPos.x - m_ZoomBaseCamPos.x) * scale;
    }
}
