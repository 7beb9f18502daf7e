/*
 * Fades a small icon in the bottom-right corner over the second after an exception is logged,
 * except in production builds. HandleLog, subscribed to Unity's log stream while the component is
 * enabled, stores the time of the exception. OnGUI then draws the icon on every GUI pass with an
 * alpha that falls from 1 to 0 over that second.
 */
using UnityEngine;

public class CrashNotification : MonoBehaviour {

	public Texture2D m_CrashNotificationTex;
	private Rect m_NotificationPosition;

	private float m_TimeLastCrash;

	void OnEnable()
	{
		Application.logMessageReceived += HandleLog;
	}

	void OnDisable()
	{
		Application.logMessageReceived -= HandleLog;
	}

	// Use this for initialization
	void Start () {
		m_TimeLastCrash = -1f;
		// The icon is a square one fifteenth of the longer screen side, e.g. 128x128 pixels on a
		// 1920x1080 screen.
		int size = Mathf.Max (Screen.width, Screen.height) / 15;
		m_NotificationPosition = new Rect (Screen.width - size, Screen.height - size, size, size);
	}

	void OnGUI()
	{
		DisplayCrashNotification ();
	}

	private void DisplayCrashNotification()
	{
		// At startup the stored time is -1, so elapsed is (-1 + 1) - 0 = 0 and the icon stays
		// hidden.
		float elapsed = (m_TimeLastCrash + 1f) - Time.time;
		if (1f > elapsed && elapsed > 0f) {
			Color o_Original = GUI.color;
			GUI.color = new Color(1f, 1f, 1f, Mathf.Clamp01(elapsed));
			GUI.DrawTexture(m_NotificationPosition, m_CrashNotificationTex);
			GUI.color = o_Original;
		}
	}

	void HandleLog(string message, string stackTrace, LogType type) {
		if (PrefMgr.IsProdVersion())
		{
			return;
		}

		if (type == LogType.Exception)
		{
			m_TimeLastCrash = Time.time;
		}
	}

}
