/*
 * Toggles a progression view. Opening saves the camera position and zoom, then sets the target 33
 * units high at size 7 with listed objects hidden. Closing restores them and reapplies the
 * play/construct mode. Update lerps the camera over 0.2 s toward m_Target. CameraRefPos and
 * m_Target are static, shared with BT_Progression_Patch.
 */
using UnityEngine;
using System.Collections.Generic;

public class BT_Progression : MonoBehaviour {

    public bool isOpen = false;

    public GameObject m_Progression;

    public static Vector3 CameraRefPos = new Vector3(0, 7, -10);
    public static float CameraRefSize = 3;

    public float OldSize;

    public float startTime = 0;

    public static BT_Progression Instance = null;

    public static Vector3 m_Target = Vector3.zero;

    public List<GameObject> m_HideIfOpen = new List<GameObject>();

    public Vector3 FromPosition = Vector3.zero;

    void Start() {
        Instance = this;
    }

    /// <summary>
    /// Open toggles unconditionally, so calling it while the view is already open closes it; Close
    /// only toggles when open.
    /// </summary>
    public void Open() {
        if (ProgressionDisplayer.Instance != null) {
            ProgressionDisplayer.Instance.UnlockWork();
        }
        OnMouseDown();
    }

    public void Close() {
        if (isOpen) {
            OnMouseDown();
        }
    }

    public void OnMouseDown() {
        var ga = GetComponent<GUIAnchor>();
        if (!isOpen) {

            // Scene zooming is disabled while the view is open so it cannot change the camera it
            // controls.
            if (SceneZoom.Instance != null) {
                SceneZoom.Instance.enabled = false;
            }
            if (ga != null) {
                ga.m_ViewportPosition.y = 0.10f;
            }

            isOpen = true;

            // The current camera position is saved as the return point; the target keeps its x and
            // z but moves to y 33.
            CameraRefPos = Camera.main.transform.position;
            m_Target = CameraRefPos;
            m_Target.y = 33;

            // The previous orthographic size is stored so closing can restore it.
            OldSize = Camera.main.orthographicSize;
            if (Camera.main != null) {
                Camera.main.orthographicSize = 7;
            }

            for (int i = 0; i < m_HideIfOpen.Count; ++i){
                m_HideIfOpen[i].SetActive(false);
            }
        } else {
            if (SceneZoom.Instance != null) {
                SceneZoom.Instance.enabled = true;
            }
            if (ga != null) {
                ga.m_ViewportPosition.y = 0.90f;
            }
            m_Target = CameraRefPos;
            if (Camera.main != null) {
                Camera.main.orthographicSize = OldSize;
            }
            isOpen = false;

            for (int i = 0; i < m_HideIfOpen.Count; ++i) {
                m_HideIfOpen[i].SetActive(true);
            }

            // Reapplies the play/construct switch so its lists match the current mode after the
            // hidden objects are reshown.
            BT_SwitchPlayContruct.Instance.Action();
        }

        // Every toggle restarts the move from wherever the camera is now.
        FromPosition = Camera.main.transform.position;
        startTime = Time.time;
    }

    void Update() {
        // A zero target is treated as unset and falls back to the reference position.
        if (m_Target == Vector3.zero) {
            m_Target = CameraRefPos;
        }


        // startTime 0 means idle. Example: 0.1 s after a toggle, position is 0.5 and the camera
        // sits halfway. Past 0.2 s it snaps exactly to the target and the motion stops.
        if (startTime != 0) {
            float position = Time.time - startTime;
            position /= 0.20f;
            if (position > 1) {
                Camera.main.transform.position = m_Target;
                startTime = 0;
            }
            else {
                Vector3 p = Vector3.Lerp(FromPosition, m_Target, position);
                Camera.main.transform.position = p;
            }
        }
    }
}
