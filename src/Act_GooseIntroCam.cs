/*
 * Runs the level intro camera. For tall levels it pans up toward the target height while zooming
 * out and back, triggers the board's intro animation and sound, holds, then pans back down. When
 * BubbleGoalScript has a non-empty goal, the constructor only calls its Tilt and queues nothing.
 * isPlaying brackets the sequence, and IsSomeThingPlaying also checks the key and bomb camera
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Act_GooseIntroCam : ActionSerie
{
    public static bool isPlaying = false;
    /// <summary>
    /// Target height in world units, set on each construction and shared statically.
    /// </summary>
    public static int m_max = 0;

    public static Camera cam = null;
    public static BoardPartBase m_BoardPartB = null;

    public Act_GooseIntroCam(Camera _cam, int _max)
    {
        cam = _cam;
        m_max = _max;
        if (BubbleGoalScript.Instance.m_Goal != string.Empty)
        {
            BubbleGoalScript.Instance.Tilt();
            return;
        }

        var action1 = new ActionDelegate();
        action1.StartActionEvent += () =>
        {
            Step0();
        };
        AddAction(action1);

        float o1 = 4;
        float o2 = cam.orthographicSize;
        // Zoom that fits half the height plus a base size of 4, with a ten percent margin: m_max
        // 20 gives 14, then 15.4.
        float o3 = m_max / 2f + o1;
        o3 += o3 * 0.1f;

        Vector3 v1 = cam.transform.position;
        // Top camera stop at the target height, with z kept at -10.
        Vector3 v2 = new Vector3(0, m_max, -10);
        // Midpoint between start and top; with o1 at 4 the subtracted offset is zero.
        Vector3 v3 = (v1 + v2) / 2f - new Vector3(0, 4 - o1, 0);
        // Heights of 12 or less skip the pans and only wait.
        if (m_max > 12)
        {
            // Zooms out on the way to the midpoint, then back to the starting size while reaching
            // the top.
            ScrollCam(v1, v3, 1f, InterpolateFct.Equations.QuadEaseInOut, o2, o3);

            ScrollCam(v3, v2, 3f, InterpolateFct.Equations.QuadEaseInOut, o3, o2);
        }
        else
        {
            Wait(1.5f);
        }
        Appear();
        Wait(1.5f);
        if (m_max > 12)
            ScrollCam(v2, v1, 2f, InterpolateFct.Equations.QuadEaseInOut, o2, o2);
        var action2 = new ActionDelegate();
        action2.StartActionEvent += () =>
        {
            Step10();
        };
        AddAction(action2);
    }

    public static bool IsSomeThingPlaying()
    {
        if (isPlaying)
            return true;
        if (Act_GooseKeyCam.isPlaying)
            return true;
        if (Act_GooseBombCam.isPlaying)
            return true;
        return false;
    }

    private void ScrollCam(Vector3 pos1, Vector3 pos2, float dur, InterpolateFct.Equations eq, float fromortho, float toortho)
    {
        var action = new ActionParallel();

        var ActIntV = new ActionInterpolateVec3(eq, pos1, pos2, dur);

        ActIntV.m_UpdateValue += () =>
        {
            cam.transform.position = ActIntV.GetValue();
        };
        action.AddAction(ActIntV);
        var ActIntV2 = new ActionInterpolateVec(eq, new Vector3(fromortho, 0, 0), new Vector3(toortho, 0, 0), dur);

        ActIntV2.m_UpdateValue += () =>
        {
            cam.orthographicSize = ActIntV2.GetValue().x;
        };
        action.AddAction(ActIntV2);
        AddAction(action);
    }

    private void Tilt()
    {
        var action1 = new ActionDelegate();
        action1.StartActionEvent += () =>
        {
            if (m_BoardPartB != null)
                m_BoardPartB.Wave2();
            SoundMgr.PlaySoundOnCam("Sound/StarsEffect", 1f);
        };
        AddAction(action1);
    }

    private void Appear()
    {
        var action1 = new ActionDelegate();
        action1.StartActionEvent += () =>
        {
            // Does nothing when no board part has been assigned.
            if (m_BoardPartB)
            {
                var anim = m_BoardPartB.GetComponentInParent<Animator>();
                if (anim)
                {
                    anim.SetTrigger("triggerIntro");
                }
                SoundMgr.PlaySoundOnCam("Sound/StarsEffect", 1f);
            }
        };
        AddAction(action1);
    }

    private void Wait(float t)
    {
        AddAction(new ActionWait(t));
    }

    public void Step0()
    {
        isPlaying = true;
    }

    public void Step10()
    {
        isPlaying = false;
    }
}
