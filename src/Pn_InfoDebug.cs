/*
 * Debug panel that shows the current user ID and last sync date from GameMgr's AppInfoMgr, polled
 * in Update.
 */
using UnityEngine;

public class Pn_InfoDebug : MonoBehaviour
{

    public TextMesh m_UserIDValue;
    public TextMesh m_LastSyncDate;
    public GameObject m_YourAccount;

    public float m_LastUpdate = -1;
    // Use this for initialization
    void Start ()
    {
        m_UserIDValue.text = GameMgr.m_Instance.m_AppInfoMgr.CurrentUserID;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // With m_LastUpdate at -1, the first refresh waits until 9 s of play. The timer restarts
        // only once the first sync is done, so until then the check repeats every frame.
        if (Time.time > m_LastUpdate + 10)
        {
            if (GameMgr.m_Instance.m_AppInfoMgr.CurrentUserID != string.Empty)
            {
                m_UserIDValue.text = GameMgr.m_Instance.m_AppInfoMgr.CurrentUserID;
                if ( GameMgr.m_Instance.m_AppInfoMgr.m_FirstSyncDone)
                {
                    m_LastSyncDate.text = GameMgr.m_Instance.m_AppInfoMgr.m_LastSyncDate.ToString();
                    m_LastUpdate = Time.time;
                }
                m_YourAccount.SetActive(true);
            }
            else
            {
                m_UserIDValue.text = string.Empty;
                m_LastSyncDate.text = string.Empty;
                m_YourAccount.SetActive(false);
            }
            
        }	
	}
}
