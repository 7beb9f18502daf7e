/*
 * Plays a short camera pulse. The orthographic size widens by ten percent with an elastic ease
 * over 0.3 seconds, then returns over 0.15 seconds. The position is interpolated between two equal
 * points, so it stays put. Static isPlaying is raised at the start and cleared at the end, and
 * Act_GooseIntroCam.IsSomeThingPlaying reads it. The camera is stored statically, so the
 * interpolation callbacks move whichever camera was passed most recently.
 */
using UnityEngine;
using UnityEngine.UI;

public class Act_GooseBombCam : ActionSerie
{
    public static bool isPlaying = false;

    public static Camera cam = null;
    public static BoardPartBase m_BoardPartB = null;

    public Act_GooseBombCam(Camera _cam)
    {
        cam = _cam;

        var action1 = new ActionDelegate();
        action1.StartActionEvent += () =>
        {
            Step0();
        };
        AddAction(action1);

        float o1 = cam.orthographicSize;
        float o2 = o1;
        float o3 = o1 * 1.1f;

        Vector3 v1 = cam.transform.position;
        Vector3 v2 = cam.transform.position;

        Vector3 v3 = cam.transform.position;

        ScrollCam(v1, v2, 0.3f, InterpolateFct.Equations.ElasticEaseOut,o1,o3);

        ScrollCam(v2, v1, 0.15f, InterpolateFct.Equations.QuadEaseIn,o3,o1);

        var action2 = new ActionDelegate();
        action2.StartActionEvent += () =>
        {
            Step10();
        };
        AddAction(action2);
    }
    /// <summary>
    /// Queues the position and zoom interpolations as one parallel step, so both finish together;
    /// the zoom rides in the x component of a vector.
    /// </summary>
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

    private void Wait(float t)
    {
        AddAction(new ActionWait(t));
    }

    public void Step0()
    {
        isPlaying = true;
        Debug.Log("go");
    }

    public void Step10()
    {
        isPlaying = false;
        Debug.Log("end");
    }
}
