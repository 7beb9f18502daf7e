/*
 * Plays the end-of-win sequence. ComputeEndAction fades out the ambiance and plays a win sound.
 * Once that sound passes 3 seconds, two GUIAnchor numbers slide in, hold and slide back out. When
 * the win sound stops, a looping sound starts unless Kill was called in the meantime. Kill
 * destroys both sounds, fades the ambiance back in and parks the anchors at their start offsets.
 * The static flags carry a kill from Kill to the loop delegate, and all actions run on
 * NumSceneDirectoryServices.m_Instance.m_ActionMgr.
 */
using UnityEngine;

public class AnimNoomWin : MonoBehaviour
{
    /// <summary>
    /// AudioSources returned by SoundMgr; Kill destroys whichever ones exist.
    /// </summary>
    AudioSource m_SndEnd;
    AudioSource m_SndBoucle;

    /// <summary>
    /// Set by Start, so it holds whichever instance started last.
    /// </summary>
    public static AnimNoomWin Instance = null;

    void Start()
    {
        Instance = this;
    }

    public SoundAmbiance m_ambiance;

    /// <summary>
    /// Resets both anchors to viewport zero, refreshes their positions and hides them. It does
    /// nothing if either anchor is unassigned.
    /// </summary>
    public void CleatAnim()
    {
        if (!m_NumLeft)
        {
            return;
        }
        if (!m_NumRight)
        {
            return;
        }
        m_NumRight.m_ViewportPosition = Vector3.zero;
        m_NumLeft.m_ViewportPosition = Vector3.zero;
        m_NumLeft.RefreshPos();
        m_NumRight.RefreshPos();
        m_NumRight.gameObject.SetActive(false);
        m_NumLeft.gameObject.SetActive(false);
    }

    /// <summary>
    /// Final viewport position of the right number. x is 0.87 when a RunnerLevelGenerator instance
    /// exists and 0.75 otherwise; z stays 7.5.
    /// </summary>
    Vector3 GetRValue()
    {
        if (RunnerLevelGenerator.Instance)
        {
            return new Vector3(0.87f, 0.3f, 7.5f);
        }
        else
        {
            return new Vector3(0.75f, 0.3f, 7.5f);

        }
    }
    /// <summary>
    /// Final viewport position of the left number. x is 0.15 with a runner and 0.22 otherwise.
    /// </summary>
    Vector3 GetLValue()
    {
        if (RunnerLevelGenerator.Instance)
        {
            return new Vector3(0.15f, 0.25f, 7.5f);
        }
        else
        {
            return new Vector3(0.22f, 0.25f, 7.5f);
        }
    }

    /// <summary>
    /// Builds a series of steps: show both numbers, slide them in together over 0.25 s, wait 1.5 s,
    /// slide them out over 0.15 s, then hide them. That is about 1.9 s in all.
    /// </summary>
    ActionBase ComputeActNumsYeah()
    {
        ActionSerie m_ActSerieYeah = new ActionSerie();

        Vector3 REnd = GetRValue();
        Vector3 LEnd = GetLValue();

        // Start points sit one unit outward in x and one unit down. With a runner, right goes from
        // (1.87,-0.7) to (0.87,0.3) and left from (-0.85,-0.75) to (0.15,0.25).
        Vector3 RStart = REnd + new Vector3(1f, -1f, 0f);
        Vector3 LStart = LEnd + new Vector3(-1f, -1f, 0f);

        ActionDelegate ActDelShow = new ActionDelegate();
        ActDelShow.StartActionEvent += delegate()
        {
            m_NumRight.gameObject.SetActive(true);
            m_NumLeft.gameObject.SetActive(true);
        };
        ActionInterpolateVec ActIntRight = new ActionInterpolateVec(
            InterpolateFct.Equations.QuadEaseIn,
            RStart,
            REnd,
            0.25f
       );
        ActIntRight.m_UpdateValue += delegate()
        {


            m_NumRight.m_ViewportPosition = ActIntRight.GetValue();

            // z is forced back to the end depth each frame after the vector tween writes the
            // position.
            m_NumRight.m_ViewportPosition.z = REnd.z;


        };
        ActionInterpolateVec ActIntLeft = new ActionInterpolateVec(
            InterpolateFct.Equations.QuadEaseIn,
            LStart,
            LEnd,
            0.25f
        );
        ActIntLeft.m_UpdateValue += delegate()
        {


            m_NumLeft.m_ViewportPosition = ActIntLeft.GetValue();
            m_NumLeft.m_ViewportPosition.z = LEnd.z;

        };
        ActionParallel ActParA = new ActionParallel();
        ActParA.AddAction(ActIntRight);
        ActParA.AddAction(ActIntLeft);


        ActionInterpolateVec ActIntRightD = new ActionInterpolateVec(
            InterpolateFct.Equations.QuadEaseIn,
            REnd,
            RStart,
            0.15f
        );
        ActIntRightD.m_UpdateValue += delegate()
        {


            m_NumRight.m_ViewportPosition = ActIntRightD.GetValue();

            m_NumRight.m_ViewportPosition.z = REnd.z;


        };
        ActionInterpolateVec ActIntLeftD = new ActionInterpolateVec(
            InterpolateFct.Equations.QuadEaseIn,
            LEnd,
            LStart,
            0.15f
        );
        ActIntLeftD.m_UpdateValue += delegate()
        {


            m_NumLeft.m_ViewportPosition = ActIntLeftD.GetValue();

            m_NumLeft.m_ViewportPosition.z = LEnd.z;


        };
        ActionParallel ActParD = new ActionParallel();
        ActParD.AddAction(ActIntRightD);
        ActParD.AddAction(ActIntLeftD);

        ActionDelegate ActDelH = new ActionDelegate();
        ActDelH.StartActionEvent += delegate()
        {
            m_NumRight.gameObject.SetActive(false);
            m_NumLeft.gameObject.SetActive(false);
        };


        m_ActSerieYeah.AddAction(ActDelShow);
        m_ActSerieYeah.AddAction(ActParA);
        m_ActSerieYeah.AddAction(new ActionWait(1.5f));
        m_ActSerieYeah.AddAction(ActParD);
        m_ActSerieYeah.AddAction(ActDelH);

        return m_ActSerieYeah;
    }

    public GUIAnchor m_NumLeft;
    public GUIAnchor m_NumRight;
    /// <summary>
    /// These flags are static, so they are shared by all instances.
    /// </summary>
    public static bool m_EndAnimHasBeenStarted = false;
    public static bool m_HasBeenKilled = false;
    /// <summary>
    /// Queues the win sound followed by the loop sound, and marks the sequence as started.
    /// </summary>
    public void ComputeEndAction()
    {
        m_EndAnimHasBeenStarted = true;
        if (m_ambiance != null)
        {
            m_ambiance.FadeOut(false);
        }

        ActionParallel ActWainAllSound = new ActionParallel();
        ActionDelegate ActDelSuperWin = new ActionDelegate();
        ActDelSuperWin.StartActionEvent += delegate()
        {
            m_SndEnd = SoundMgr.PlaySoundOnCam("Sound/superWinn", 1, false);

        };
        bool Yeah = false;
        // Each frame this returns whether the win sound is still playing. It returns false when
        // the source is absent, which includes after Kill destroys it.
        ActDelSuperWin.DoActionEvent += delegate()
        {
            if (m_SndEnd == null)
            {
                return false;
            }
            if (!Yeah)
            {
                // The Yeah flag queues the number animation only once, on the first frame the
                // sound passes 3 seconds.
                if (m_SndEnd.time > 3)
                {
                    Yeah = true;
                    NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(ComputeActNumsYeah());
                }
            }

            return m_SndEnd.isPlaying;
        };

        ActionDelegate ActDelLoop = new ActionDelegate();
        // Skips the loop when Kill ran during the sequence, then clears both flags so the next
        // sequence starts fresh.
        ActDelLoop.StartActionEvent += delegate()
        {
            if (!m_HasBeenKilled)
            {
                m_SndBoucle = SoundMgr.PlaySoundOnCam("Sound/boucleGen", 0.3f, true);
            }
            m_HasBeenKilled = false;
            m_EndAnimHasBeenStarted = false;
        };





        ActionSerie ActSerieSoundWin = new ActionSerie();
        ActSerieSoundWin.AddAction(ActDelSuperWin);
        ActSerieSoundWin.AddAction(ActDelLoop);

        ActWainAllSound.AddAction(ActSerieSoundWin);
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(ActWainAllSound);
    }


    /// <summary>
    /// Sets the killed flag only while a sequence is pending, so a Kill with nothing running does
    /// not suppress a later loop.
    /// </summary>
    public void Kill()
    {
        if (m_EndAnimHasBeenStarted) {
            m_HasBeenKilled = true;
        }

        if (m_SndEnd != null)
        {
            GameObject.Destroy(m_SndEnd);
        }
        if (m_SndBoucle != null)
        {
            GameObject.Destroy(m_SndBoucle);


            // A closing sound plays only when a loop source existed to destroy.
            SoundMgr.PlaySoundOnCam("Sound/GamePlay/Nums Virgule 2 Full", 1, false);
        }
        if (m_ambiance != null)
        {
            m_ambiance.FadeIn();
        }


        // The anchors are moved to their slide-in start points; they are not hidden here.
        Vector3 REnd = GetRValue();
        Vector3 LEnd = GetLValue();

        Vector3 RStart = REnd + new Vector3(1f, -1f, 0f);
        Vector3 LStart = LEnd + new Vector3(-1f, -1f, 0f);

        m_NumLeft.m_ViewportPosition = LStart;
        m_NumRight.m_ViewportPosition = RStart;
    }
}
