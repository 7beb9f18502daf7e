/*
 * Moves a panel through a set of states. SetState turns a requested state into one queued
 * animation on a private ActionMgr: it moves m_Root vertically to a fixed y for that state and
 * fades m_OmbreTirette, and around that move it switches puzzle input, the toolbox and the runner
 * category menus. While the tween runs, m_State is GoingUp or GoingDown, and the tween or a final
 * step then sets the target state. OnTouchUp toggles between the two ends, and ManualUpdate both
 * advances the animation and pauses or resumes the runner once the panel settles.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BT_Tirette : Touchable
{
    /// <summary>
    /// Down and Up are resting ends, GoingUp and GoingDown mark a tween in progress, and Coin is a
    /// middle position (y -7.0) reached through GoingDown.
    /// </summary>
    public enum State
    {
        Down, GoingUp, Up, GoingDown, Coin
    }

    [SerializeField]
    private GUIAnchor m_Menu;

    [SerializeField]
    private GameObject m_Root;

    [SerializeField]
    private SpriteRenderer m_OmbreTirette;

    public State m_State = State.Down;
    public ScPuzzle m_ScPzl;
    public BT_ListPuzzle m_BTLP;
    public GameObject m_BottomScreen;
    public GameObject m_CacheInput;
    public GameObject m_CacheRunnerWinAlpha;
    private ActionMgr m_ActMgr = new ActionMgr();

    /// <summary>
    /// True only after a Down animation has finished; every SetState call that gets past the Down
    /// guard clears it.
    /// </summary>
    private bool m_IsFulDown = false;
    public Action m_ActOnUp;

    public bool IsFullDown {
        get { return m_IsFulDown; }
    }

    /// <summary>
    /// Set in Start, so it refers to the most recently started instance.
    /// </summary>
    public static BT_Tirette Instance = null;

    #region Event Based

    private void Start()
    {
        Instance = this;

        m_ActMgr.Start();

        if (m_ScPzl && m_ScPzl.m_Pzl != null)
        {
            m_ScPzl.m_Pzl.PiecesInputResponsive(false);
        }

        // On Runner we need to cover the start level
        if (FindObjectOfType<RunnerLevelGenerator>())
        {
            StartCoroutine(DelayingTirette());
        }
    }

    private IEnumerator DelayingTirette()
    {
        // After 0.15 s this requests Down; if m_State is still Down or GoingDown at that moment,
        // the guard in SetState ignores the request.
        yield return new WaitForSeconds(0.15f);
        SetState(State.Down);
    }

    public void SetState(State _st)
    {
        // Down is ignored while the curtain is already down or going down, so a curtain already
        // on its way is not restarted.
        if (_st == State.Down && (m_State == State.Down || m_State == State.GoingDown))
            return;

        bool wSetState = true;

        // Read now, so a call made mid-tween starts the new tween from wherever m_Root is, and the
        // shadow ratio below is measured over that shorter distance.
        float StartPosY = m_Root.transform.localPosition.y;
        float PosToGoY = 0.0f;
        State StateToGo = State.Down;

        bool mUseSousTirette = true;
        // Tween duration in seconds; Coin shortens it to 0.5.
        float mTimeToAction = 1.4f;

        // BT_ListPuzzle decides on each call whether the SousTirette steps run.
        mUseSousTirette = BT_ListPuzzle.Inst.UseSousTirette();

        m_IsFulDown = false;

        switch (_st)
        {
            case State.Up:

                // m_State still holds the previous state here, so the callback is skipped when
                // leaving Coin.
                if (m_State != State.Coin && m_ActOnUp != null)
                    m_ActOnUp();

                SoundMgr.PlaySoundOnCam("Sound/MENU_Curtain_close_v3");

                PosToGoY = -4.5f;
                m_State = State.GoingUp;
                StateToGo = State.Up;
                if (m_ScPzl && m_ScPzl.m_Pzl != null)
                    m_ScPzl.m_Pzl.PiecesInputResponsive(true);
                if (m_ScPzl && m_ScPzl.m_Pzl != null && !m_ScPzl.m_Pzl.Finished)
                    m_ScPzl.ActiveToolBox(true);
                if (m_ScPzl != null)
                    m_ScPzl.LoadTutoSlice();

                if (m_BottomScreen && !m_CacheRunnerWinAlpha.activeInHierarchy)
                    m_BottomScreen.SetActive(true);

                Scene wSceneName = SceneManager.GetActiveScene();
                if (wSceneName.name == "ScRunnerMain")
                {
                     /* If I don't set that, "Level" in the Runner scene will change "too soon" (right when Up
                      * instead of After the animation */
                    RunnerLevelGenerator.Instance.RestartIfNeeded();
                }

                break;
            case State.Down:

                SoundMgr.PlaySoundOnCam("Sound/MENU_Curtain_open_v3");

                PosToGoY = -13.5f;
                m_State = State.GoingDown;
                StateToGo = State.Down;

                if (m_ScPzl && m_ScPzl.m_Pzl != null)
                    m_ScPzl.m_Pzl.PiecesInputResponsive(false);

                if (m_ScPzl)
                    m_ScPzl.ActiveToolBox(false);

                // Both series go to the scene-wide action manager rather than m_ActMgr, so the
                // Clear below does not cancel them; each waits 0.65 s, so the SousTirette shows
                // and m_RootTirette slides left at the same time.
                if (mUseSousTirette && SousTirette.Instance)
                {
                    ActionSerie wAct = new ActionSerie();
                    wAct.AddAction(new ActionWait(0.65f));
                    wAct.AddAction(SousTirette.Instance.Show());

                    NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(wAct);
                }

                if (mUseSousTirette && SousTirette.Instance)
                {
                    ActionSerie wAct = new ActionSerie();
                    wAct.AddAction(new ActionWait(0.65f));
                    // MainGoLeft reads m_RootTirette's x now, when SetState runs, not when the
                    // wait ends.
                    wAct.AddAction(MainGoLeft());

                    NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(wAct);
                }

                if (RunnerLevelGenerator.Instance)
                {
                    // Aligns the category list, its centring and the slot's saved runner-menu
                    // category with the level file the runner is playing.
                    int mCat = BT_ListPuzzle.Inst.GetCatIndex(RunnerLevelGenerator.Instance.m_CurrentPto.m_Filename);
                    m_BTLP.SetCategorie(mCat);
                    BT_ParseCategories.Instance.CenterOn_Immediate(mCat);
                    GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetRunnerMenu_CurrentCategory(mCat);
                }

                wSceneName = SceneManager.GetActiveScene();
                if (wSceneName.name == "ScQuizz")
                {
                    m_BTLP.SetCategorie(0);
                    BT_ParseCategories.Instance.CenterOn_Immediate(0);
                }

                break;

            case State.Coin:

                mTimeToAction = 0.5f;

                PosToGoY = -7.0f;
                m_State = State.GoingDown;
                StateToGo = State.Coin;

                if (m_ScPzl)
                {
                    if (m_ScPzl.m_Pzl != null)
                        m_ScPzl.m_Pzl.PiecesInputResponsive(false);
                    m_ScPzl.ActiveToolBox(false);
                }

                break;

            // GoingUp and GoingDown land here: nothing is queued, but m_IsFulDown has already been
            // cleared.
            default:
                wSetState = false;
                break;
        }

        if (wSetState == false)
            return;

        // Drops any tween still running, so the new one is the only one moving m_Root.
        m_ActMgr.Clear();

        ActionDelegate ActOpenPre = new ActionDelegate();
        ActOpenPre.StartActionEvent += () =>
        {
            if (SousTirette.Instance && mUseSousTirette)
                m_CacheInput.SetActive(true);
        };

        // ElasticEaseOut can overshoot the target, and the first overshoot switches m_State to the
        // target before the tween ends.
        ActionInterpolate ActInt = new ActionInterpolate(
            InterpolateFct.Equations.ElasticEaseOut,
            StartPosY, PosToGoY, mTimeToAction);

        ActInt.m_UpdateValue += () =>
        {
            Vector3 mTempV3 = m_Root.transform.localPosition;
            mTempV3.y = ActInt.GetValue();
            m_Root.transform.localPosition = mTempV3;

            float wTotalDistance = Mathf.Abs(StartPosY - PosToGoY);

            // Once the value passes the target the state switches early; ActOpenPost sets it again
            // at the end.
            if (Mathf.Abs(StartPosY - ActInt.GetValue()) > wTotalDistance)
                m_State = StateToGo;

            Color testColor = m_OmbreTirette.color;
            float wDistanceFromStart = Mathf.Abs(StartPosY - ActInt.GetValue());
            float wRatioDistance = wDistanceFromStart / wTotalDistance;

            // Moving down (y decreasing) fades the shadow in, and moving up fades it out. Example:
            // from -4.5 to -13.5 the total is 9, so at -11.25 the ratio is 0.75, which gives alpha
            // 0.75 going down and 0.25 going up.
            if (StartPosY > PosToGoY)
                testColor.a = wRatioDistance;
            else
                testColor.a = 1.0f - wRatioDistance;
            m_OmbreTirette.color = testColor;
        };

        ActionDelegate ActOpenPost = new ActionDelegate();
        ActOpenPost.StartActionEvent += () =>
        {
            m_State = StateToGo;
            if (StateToGo == State.Down)
                m_IsFulDown = true;

            if (SousTirette.Instance && mUseSousTirette)
                m_CacheInput.SetActive(false);
        };

        ActionSerie ActSerOpen = new ActionSerie();
        ActSerOpen.AddAction(ActOpenPre);

        // Going Up with the SousTirette, it hides while m_RootTirette slides back right in
        // parallel, and the vertical tween waits for both.
        if (_st == State.Up && mUseSousTirette && SousTirette.Instance)
        {
            ActionParallel ActParMain_Souter = new ActionParallel();

            ActParMain_Souter.AddAction(SousTirette.Instance.Hide());
            ActParMain_Souter.AddAction(MainGoRight());

            ActSerOpen.AddAction(ActParMain_Souter);
        }

        ActSerOpen.AddAction(ActInt);
        ActSerOpen.AddAction(ActOpenPost);
        m_ActMgr.Add(ActSerOpen);
    }

    public override void OnTouchUp()
    {
        base.OnTouchUp();

        if (m_ScPzl)
            m_ScPzl.canShowLevelListAt = 0f;

        // Coin is grouped with Up here, so a touch while in Coin sends the panel Down.
        if (m_State == State.Up || m_State == State.GoingUp || m_State == State.Coin)
        {
            SetState(State.Down);
        }
        else if (m_State == State.Down || m_State == State.GoingDown)
        {
            SetState(State.Up);
        }
    }

    public Transform m_RootTirette;

    /// <summary>
    /// Bounce-tweens m_RootTirette 2.2 units left over 0.5 s, starting from the x it has when this
    /// method is called.
    /// </summary>
    private ActionBase MainGoLeft()
    {
        InterpolateFct.Equations IntMain = InterpolateFct.Equations.BounceEaseOut;
        float fromValue, toValue;
        float time = 0.5f;
        ActionInterpolate ActIntV2 = new ActionInterpolate(IntMain,
            fromValue = m_RootTirette.localPosition.x,
            toValue = m_RootTirette.localPosition.x - 2.2f,
            time, null);

        ActIntV2.m_UpdateValue += () =>
        {
            Vector3 tempV3 = m_RootTirette.localPosition;
            tempV3.x = ActIntV2.GetValue();
            m_RootTirette.localPosition = tempV3;
        };

        return ActIntV2;
    }

    private ActionBase MainGoRight()
    {
        InterpolateFct.Equations IntMain = InterpolateFct.Equations.BounceEaseOut;
        float fromValue, toValue;
        float time = 0.5f;

        ActionSerie ActSer = new ActionSerie();

        // Slides 2.2 units right from the x read at call time; the step after the slide then
        // overrides that end point.
        ActionInterpolate ActIntV2 = new ActionInterpolate(IntMain,
            fromValue = m_RootTirette.localPosition.x,
            toValue = m_RootTirette.localPosition.x + 2.2f,
            time, null);

        ActIntV2.m_UpdateValue += () =>
        {
            Vector3 tempV3 = m_RootTirette.localPosition;
            tempV3.x = ActIntV2.GetValue();
            m_RootTirette.localPosition = tempV3;
        };

        ActSer.AddAction(ActIntV2);

        ActionDelegate EndAct = new ActionDelegate();
        EndAct.StartActionEvent += () =>
        {
            // Snaps to a fixed spot after the slide, so offsets cannot build up over repeated left
            // and right slides; z becomes 0.
            m_RootTirette.localPosition = new Vector3(0f, -4.5f);
        };

        ActSer.AddAction(EndAct);

        return ActSer;
    }




    /// <summary>
    /// Runs the tween manager, and in the runner pauses or resumes play only when the panel rests
    /// at Down or Up.
    /// </summary>
    public override void ManualUpdate()
    {
        m_ActMgr.Update();

        if (RunnerLevelGenerator.Instance)
        {
            if (m_State == State.Down)
            {
                // Refreshed on every frame spent at Down, not only once.
                RN_Keyboard.m_LastClickTime = Time.time;
                // lastPauseState makes the pause and SelectDifficulty calls fire once per settle
                // rather than every frame; the moving states and Coin leave it unchanged.
                if (!lastPauseState)
                {
                    NewPerso.Instance.SetPause(true);
                    SelectDifficulty.OnTiretteOpen();
                    lastPauseState = true;
                }
            }
            else if (m_State == State.Up)
            {
                if (lastPauseState)
                {
                    NewPerso.Instance.SetPause(false);
                    SelectDifficulty.OnTiretteClose();
                    lastPauseState = false;
                }
            }
        }
    }

    private bool lastPauseState = false;
    #endregion
}
