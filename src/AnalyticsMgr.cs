/*
 * Measures how long the player stays on menu pages and in levels, and reports entries, exits,
 * wins, failures, button presses and purchases as custom events through GamingStatsMgr. One menu
 * page and one level are tracked at a time. Entering a page closes the previous page and fails any
 * open level, and entering a level fails the previous one. A level that is still open is therefore
 * reported as a failure when the next page or level starts. Durations are Time.time minus a start
 * time, and Pause/UnPause push that start time later by the paused span.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnalyticsMgr
{
    public bool m_ShowDummyAnalytics = false;

    /// <summary>
    /// The current page, its first-entry prefix and the game/chapter/level names are empty when
    /// nothing is open; the Leave, Win and Fail methods test for empty to decide whether to log.
    /// </summary>
    private string m_CurrentMenuPage            = string.Empty;
    private string m_CurrentFirstEntryFlag      = string.Empty;
    private string m_CurrentGameName            = string.Empty;
    private string m_CurrentChapterName         = string.Empty;
    private string m_CurrentLevelName           = string.Empty;

    /// <summary>
    /// Each start time holds the Time.time of the last EnterALevel or EnterMenuPage call and is -1
    /// until that first call.
    /// </summary>
    private float m_LevelStartTime              = -1f;
    private float m_MenuPageStartTime           = -1f;
    private float m_PauseStartTime              = -1f;

    public AnalyticsMgr()
    {

    }

    /// <summary>
    /// Call this before UnPause, because UnPause measures the pause as Time.time minus the value
    /// stored here.
    /// </summary>
    public void Pause()
    {
        m_PauseStartTime = Time.time;
    }

    /// <summary>
    /// Both start times are shifted, even if only one of them is in use. Example: a page is entered
    /// at 10, the game is paused at 15 and unpaused at 20. The start time moves to 15, so a
    /// LeaveMenuPage at 25 reports 10 seconds of unpaused time.
    /// </summary>
    public void UnPause()
    {
        // The paused time moves the start times later; clamped at 0.
        m_MenuPageStartTime += (Time.time - m_PauseStartTime);
        if (m_MenuPageStartTime < 0)
            m_MenuPageStartTime = 0;
        m_LevelStartTime += (Time.time - m_PauseStartTime);
        if (m_LevelStartTime < 0)
            m_LevelStartTime = 0;
    }

    /// <summary>
    /// The prefix is given only when it is asked for, the puzzle scene has not been opened and the
    /// page name has not yet been declared. Declaring the name here means the next request for the
    /// same page gets an empty string.
    /// </summary>
    private string FirstEntryFlag(string MenuPageName, bool AskForFirstEntry)
    {
        if (!AskForFirstEntry)
            return string.Empty;

        if (GameMgr.m_Instance.m_AppInfoMgr.HasOpenTheScenePuzzle())
            return string.Empty;

        if (GameMgr.m_Instance.m_AppInfoMgr.HasAlreadyDeclaredString(MenuPageName))
            return string.Empty;

        GameMgr.m_Instance.m_AppInfoMgr.DeclareString(MenuPageName);
        string flag = "FirstEntry:";
        return flag;
    }

    public void SendEvent(string EventName)
    {
        GamingStatsMgr.GetInstance().LogCustom(EventName, "Design");
    }

    public void SendEventValue(string EventName, float _Value)
    {
        GamingStatsMgr.GetInstance().LogCustomValue(EventName, "Design", _Value);
    }

    /// <summary>
    /// The event name is built as "&lt;active scene&gt;:ButtonUse:&lt;button&gt;" in the Design
    /// group.
    /// </summary>
    public void UseAButton(string ButtonName)
    {
        GamingStatsMgr.GetInstance().LogCustom(SceneManager.GetActiveScene().name + ":ButtonUse:" + ButtonName, "Design");
    }

    /// <summary>
    /// Calling this with no open page does nothing. Clearing both fields afterwards makes a second
    /// call a no-op, so a page is reported as quit at most once per entry.
    /// </summary>
    public void LeaveMenuPage()
    {
        if (m_CurrentMenuPage == string.Empty)
            return;

        float delta = Time.time - m_MenuPageStartTime;

       // The quit key carries the same first-entry prefix as the matching enter event, so the two
       // can be paired.
       GamingStatsMgr.GetInstance().LogCustomValue(m_CurrentFirstEntryFlag + SceneManager.GetActiveScene().name+ ":MenuQuit:"+ m_CurrentMenuPage , "Design", delta);

        m_CurrentMenuPage = string.Empty;
        m_CurrentFirstEntryFlag = string.Empty;
    }

    public void EnterMenuPage(string MenuPageName, bool AskForFirstEntry = false)
    {
        // The previous page must be closed before its name is overwritten, or its quit event and
        // duration would be lost. Any running level is also ended as a failure.
        LeaveMenuPage();
        FailCurrentLevel();
        m_CurrentMenuPage = MenuPageName;
        // The flag is computed once here and reused by LeaveMenuPage. This matters because
        // FirstEntryFlag declares the name and would return empty on a second call.
        m_CurrentFirstEntryFlag = FirstEntryFlag(MenuPageName, AskForFirstEntry);
        m_MenuPageStartTime = Time.time;

       GamingStatsMgr.GetInstance().LogCustom(m_CurrentFirstEntryFlag + SceneManager.GetActiveScene().name+ ":MenuEnter:"+ m_CurrentMenuPage , "Design");
    }

    public void EnterALevel(string GameName, string ChapterName, string LevelName)
    {
        // An unfinished previous level is logged as ProgressionFail with its own duration before
        // its names are replaced.
        FailCurrentLevel();

        m_CurrentGameName       = GameName;
        m_CurrentChapterName    = ChapterName;
        m_CurrentLevelName      = LevelName;

        m_LevelStartTime        = Time.time;

        // The progression key is "Game:Chapter:Level"; WinCurrentLevel and FailCurrentLevel
        // rebuild the same key from the stored names.
        GamingStatsMgr.GetInstance().LogCustom(GameName + ":" + ChapterName + ":" + LevelName, "ProgressionStart");
    }

    /// <summary>
    /// This does nothing if no level is open. Because the names are cleared afterwards, a Win
    /// followed by a Fail logs only the win.
    /// </summary>
    public void WinCurrentLevel()
    {
        if (m_CurrentLevelName == string.Empty)
            return;

        float delta = Time.time - m_LevelStartTime;

        GamingStatsMgr.GetInstance().LogCustomValue(m_CurrentGameName + ":" + m_CurrentChapterName + ":" + m_CurrentLevelName, "ProgressionComplete", delta);

        m_CurrentGameName     = string.Empty;
        m_CurrentChapterName  = string.Empty;
        m_CurrentLevelName    = string.Empty;
    }

    /// <summary>
    /// This works like WinCurrentLevel but uses the ProgressionFail group. It is also called by
    /// EnterMenuPage and EnterALevel to close an unfinished level.
    /// </summary>
    public void FailCurrentLevel()
    {
        if (m_CurrentLevelName == string.Empty)
            return;

        float delta = Time.time - m_LevelStartTime;

        GamingStatsMgr.GetInstance().LogCustomValue(m_CurrentGameName + ":" + m_CurrentChapterName + ":" + m_CurrentLevelName, "ProgressionFail", delta);

        m_CurrentGameName = string.Empty;
        m_CurrentChapterName = string.Empty;
        m_CurrentLevelName = string.Empty;
    }


    public void BuyItem(string currency, int amount, string itemId)
    {
        GamingStatsMgr.GetInstance().LogBuyEvent(currency, amount, itemId);
    }
}
