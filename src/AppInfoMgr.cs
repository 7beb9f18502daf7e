/*
 * Keeps per-device app information in an IDataStorage under keys prefixed "AppInfos/":
 * first-opening date and version, last player name, parent mail, current user id, device id,
 * session count, analytics strings already declared and the last sync date. The constructor loads
 * the stored values, or resets them when none exist, and then selects the save slot whose player
 * name matches the last one. Setters write everything back through SaveData, but only when the
 * value really changes. Update counts a play session after a minute of play. Every ten minutes it
 * also stamps a sync date and asks the knowledge sender to send data when a user is set. UnPause
 * restarts the one-minute wait after a pause of more than an hour.
 */
using System;
using UnityEngine;
using VALROVIA.Persistence;
using System.Collections.Generic;
using VALROVIA;

public class AppInfoMgr
{
    private IDataStorage m_DataStorer;
    private String m_AppInfoDataPath = "AppInfos";

    public bool m_FirstOpeningOnThisDevice = true;
    public DateTime m_FirstOpeningDate;
    public String m_FirstOpeningVersion;
    public String m_LastPlayerName = String.Empty;
    public String m_MailOfParent = String.Empty;
    /// <summary>
    /// Changed only by SetCurrentUserID, LoadData and Reset, and read through CurrentUserID.
    /// </summary>
    private String m_CurrentUserID = String.Empty;
    public String DeviceID = String.Empty;

    /// <summary>
    /// Invoked by SetCurrentUserID after the id changes, even if saving throws, because the call
    /// sits in a finally block.
    /// </summary>
    public Action m_UserHasChanged;

    private bool m_HasOpenTheScenePuzzle = false;

    /// <summary>
    /// Stored as JSON under "LDeclaredString"; DeclareString keeps the entries unique.
    /// </summary>
    private List<String> m_LDeclaredStringForGameAnalytics = new List<string>();

    /// <summary>
    /// Cleared once the first session has been counted; while it is true, UnPause never reopens a
    /// session.
    /// </summary>
    private bool m_GameIsJustStarting = true;
    private bool SessionIsJustStarting = true;

    public int m_NbPlaySession = 0; // The session is incremented one minute after the start

    /// <summary>
    /// Time.time at the last resume, 0 at first, so the first session is counted once Time.time
    /// passes 60.
    /// </summary>
    private float m_LastStartTime;
    /// <summary>
    /// The value -1 means the first sync is not yet scheduled; Update then places it one minute
    /// ahead.
    /// </summary>
    private float m_LastSaveTime = -1;
    private float m_TimeBetweenSave = 600; // 10 minutes

    /// <summary>
    /// Updated on every Update call so that UnPause can measure how long the app stayed paused.
    /// </summary>
    private float m_LastCurrentTime;

    public DateTime m_LastSyncDate;
    public bool m_FirstSyncDone = false;

    /// <summary>
    /// LoadData must run before the slot scan, because the scan compares slot names with the loaded
    /// m_LastPlayerName. If no slot matches, slot 0 is chosen and its name is adopted, but it is
    /// not saved here.
    /// </summary>
    public AppInfoMgr(IDataStorage _Storer, SlotMgr _SlotMgr)
    {
        m_DataStorer = _Storer;

        LoadData();

        int NbSlot = _SlotMgr.GetNbSlot();
        bool FoundPlayerName = false;
        for (int k1 = 0; k1 < NbSlot; k1++)
        {
            if (_SlotMgr.GetSlotPlayerName(k1) == this.m_LastPlayerName)
            {
                _SlotMgr.SetCurrentSlot(k1);
                FoundPlayerName = true;
                break;
            }
        }
        if (!FoundPlayerName)
        {
            _SlotMgr.SetCurrentSlot(0);
            this.m_LastPlayerName = _SlotMgr.CurrentSlot_GetPlayerName();
        }
    }

    public String CurrentUserID
    {
        get
        {
            return m_CurrentUserID;
        }
    }

    /// <summary>
    /// LoadData calls this when no first-opening date is stored. Nothing is saved here, so the
    /// values reach storage on the next SaveData. Format "N" gives 32 hex digits without hyphens.
    /// </summary>
    public void Reset()
    {
        m_FirstOpeningDate = DateTime.Now;
        m_FirstOpeningVersion = BuildEnv.instance.GetBuildVersion();
        m_FirstOpeningOnThisDevice = true;
        m_CurrentUserID = String.Empty;
        m_LastPlayerName = String.Empty;
        m_MailOfParent = String.Empty;
        DeviceID = Guid.NewGuid().ToString("N");
    }

    public void SetCurrentUserID(String _uid)
    {
        // Passing the current id again does nothing, so neither a save nor the event happens.
        if (m_CurrentUserID != _uid)
        {
            m_CurrentUserID = _uid;
            try
            {
                this.SaveData();
            } finally {
                if (m_UserHasChanged != null)
                {
                    m_UserHasChanged();
                }
            }
        }
    }

    public void SetLastPlayerName(String _Name)
    {
        if (this.m_LastPlayerName != _Name)
        {
            this.m_LastPlayerName = _Name;
            this.SaveData();
        }
    }

    /// <summary>
    /// Only whole days are counted: 1 day and 23 hours gives 1. The result is negative if the clock
    /// now reads earlier than the stored date.
    /// </summary>
    public int NbDaySinceFirstTime()
    {
        TimeSpan difference = DateTime.Now - this.m_FirstOpeningDate;
        int Ret = difference.Days;
        return Ret;
    }

    public void OpenTheScenePuzzle()
    {
        if (!this.m_HasOpenTheScenePuzzle)
        {
            this.m_HasOpenTheScenePuzzle = true;
            this.SaveData();
        }
    }

    public bool HasOpenTheScenePuzzle()
    {
        return this.m_HasOpenTheScenePuzzle;
    }

    public bool HasAlreadyDeclaredString(String MenuPageName)
    {
        return this.m_LDeclaredStringForGameAnalytics.Contains(MenuPageName);
    }

    public void DeclareString(String MenuPageName)
    {
        // A duplicate returns here, before any save.
        if (this.m_LDeclaredStringForGameAnalytics.Contains(MenuPageName))
        {
            return;
        }
        this.m_LDeclaredStringForGameAnalytics.Add(MenuPageName);
        this.SaveData();
    }

    public void Update()
    {
        // The real clock, which goes on while the app is in the background; Time.time does not.
        this.m_LastCurrentTime = Time.realtimeSinceStartup;

        // Only the first pass after a start or a long pause counts a session, and only after 60 s
        // of game time.
        if (this.SessionIsJustStarting) {
            if (Time.time > this.m_LastStartTime + 60) { // It has been more than one minute
                m_NbPlaySession++;
                this.SessionIsJustStarting = false;
                this.m_GameIsJustStarting = false;
                this.SaveData();
                GameMgr.m_Instance.m_AnalyticsMgr.SendEvent("Session:Nb" + m_NbPlaySession);
            }
        }

        if (this.m_LastSaveTime == -1)
        {
            // Example: with m_TimeBetweenSave at 600 and Time.time at 5, this gives -535, so the
            // test below first passes once Time.time exceeds 65. After that it passes every 600 s.
            this.m_LastSaveTime = Time.time - this.m_TimeBetweenSave + 60;
        }
        if (Time.time > this.m_LastSaveTime + this.m_TimeBetweenSave)
        {
            this.m_LastSaveTime = Time.time;
            this.m_LastSyncDate = DateTime.Now;
            this.m_FirstSyncDone = true;
            // Only this key is written, instead of a full SaveData.
            this.m_DataStorer.SetString(this.m_AppInfoDataPath + "/LastSyncDate", this.m_LastSyncDate.ToString());

            if (this.CurrentUserID != String.Empty)
            {
                GameMgr.m_Instance.m_KnowledgeDataSender.SendData();
            }
        }
    }

    public void UnPause()
    {
        // Restarts the one-minute wait that Update uses before it counts a session.
        this.m_LastStartTime = Time.time;
        
        // After more than an hour paused, a new session begins; a resume before the first session
        // was counted never counts.
        if (!this.m_GameIsJustStarting && Time.realtimeSinceStartup - m_LastCurrentTime > 3600)
        {
            this.SessionIsJustStarting = true;
        }
    }

    private void LoadData()
    {
        // Whether a first-opening date exists decides between loading the stored values and
        // starting fresh.
        if (m_DataStorer.HasKey(m_AppInfoDataPath + "/FirstOpeningDate"))
        {
            int Version = int.Parse(m_DataStorer.GetString(m_AppInfoDataPath + "/Version_AppInfo", "1"));
            m_FirstOpeningOnThisDevice = false;
            // Parses the text that SaveData writes with DateTime.ToString.
            this.m_FirstOpeningDate = DateTime.Parse(m_DataStorer.GetString(m_AppInfoDataPath + "/FirstOpeningDate", String.Empty));
            this.m_FirstOpeningVersion = m_DataStorer.GetString(m_AppInfoDataPath + "/FirstOpeningVersion", String.Empty);
            this.m_LastPlayerName = m_DataStorer.GetString(m_AppInfoDataPath + "/LastPlayerName", String.Empty);
            this.m_MailOfParent = m_DataStorer.GetString(m_AppInfoDataPath + "/MailOfParent", String.Empty);
            this.m_CurrentUserID = m_DataStorer.GetString(m_AppInfoDataPath + "/CurrentUserID", String.Empty);
            this.DeviceID = m_DataStorer.GetString(m_AppInfoDataPath + "/DeviceID", String.Empty);
            // Data stored without a device id gets a new one, which is written on the next
            // SaveData.
            if (this.DeviceID == String.Empty)
            {
                this.DeviceID = Guid.NewGuid().ToString("N");
            }

            JsonSerializor ser = new JsonSerializor();
            String tmpHasOPTSP = m_DataStorer.GetString(m_AppInfoDataPath + "/HasOpenTheScenePuzzle", String.Empty);
            // Only the exact text "true" counts as opened.
            m_HasOpenTheScenePuzzle = (tmpHasOPTSP != null && tmpHasOPTSP == "true");
            m_LDeclaredStringForGameAnalytics = ser.Deserialize<List<String>>(m_DataStorer.GetString(m_AppInfoDataPath + "/LDeclaredString", String.Empty));
            // A null result is replaced with an empty list, so later Contains and Add calls work.
            if (m_LDeclaredStringForGameAnalytics == null)
            {
                m_LDeclaredStringForGameAnalytics = new List<string>();
            }

            String tmpNbPlaySession = m_DataStorer.GetString(m_AppInfoDataPath + "/NbPlaySession", String.Empty);
            if (tmpNbPlaySession != null && tmpNbPlaySession != String.Empty)
            {
                m_NbPlaySession = int.Parse(tmpNbPlaySession);
            }

            String tmpLSD = m_DataStorer.GetString(m_AppInfoDataPath + "/LastSyncDate", String.Empty);
            if (tmpLSD != null && tmpLSD != String.Empty)
            {
                m_LastSyncDate = DateTime.Parse(tmpLSD);
                m_FirstSyncDone = true;
            }
            else
            {
                m_FirstSyncDone = false;
            }
        }
        else
        {
            this.Reset();
        }
    }

    /// <summary>
    /// Rewrites every key on each call, so any single change stores the whole record again.
    /// </summary>
    private void SaveData()
    {
        m_DataStorer.SetString(m_AppInfoDataPath + "/Version_AppInfo", "1");
        this.m_DataStorer.SetString(this.m_AppInfoDataPath + "/FirstOpeningDate", this.m_FirstOpeningDate.ToString());
        this.m_DataStorer.SetString(this.m_AppInfoDataPath + "/FirstOpeningVersion", this.m_FirstOpeningVersion.ToString());
        this.m_DataStorer.SetString(this.m_AppInfoDataPath + "/LastPlayerName", this.m_LastPlayerName);
        this.m_DataStorer.SetString(this.m_AppInfoDataPath + "/MailOfParent", this.m_MailOfParent);
        this.m_DataStorer.SetString(this.m_AppInfoDataPath + "/CurrentUserID", this.m_CurrentUserID);
        this.m_DataStorer.SetString(this.m_AppInfoDataPath + "/DeviceID", this.DeviceID);

        JsonSerializor ser = new JsonSerializor();
        String tmpHasOPTSP = m_HasOpenTheScenePuzzle ? "true" : "false";
        m_DataStorer.SetString(m_AppInfoDataPath + "/HasOpenTheScenePuzzle", tmpHasOPTSP);
        m_DataStorer.SetString(m_AppInfoDataPath + "/LDeclaredString", ser.Serialize(m_LDeclaredStringForGameAnalytics));

        m_DataStorer.SetString(m_AppInfoDataPath + "/NbPlaySession", m_NbPlaySession.ToString());
        // The sync date is written only after a sync has happened, so no default date is stored.
        if (this.m_FirstSyncDone)
        {
            this.m_DataStorer.SetString(this.m_AppInfoDataPath + "/LastSyncDate", this.m_LastSyncDate.ToString());
        }
    }
}
