/*
 * Plays the key unlock camera. For each target height in the BoardPartKey, it may pan up, then
 * unlocks that key and waits half a second. Each pan starts where the previous one ended, so the
 * camera climbs through the targets in list order. It pans back only if it moved, and it destroys
 * the key's parent object at the end. isPlaying is raised and cleared around the whole sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class Act_GooseKeyCam : ActionSerie
{
    public static bool isPlaying = false;

    public static Camera cam = null;

    public static BoardPartBase m_BoardPartB = null;

    BoardPartKey m_bpk;

    public Act_GooseKeyCam(Camera _cam, BoardPartKey _bpk)
    {
        cam = _cam;
        m_bpk = _bpk;

        var action1 = new ActionDelegate();
        action1.StartActionEvent += () =>
        {
            Step0();
        };
        AddAction(action1);

        float o1 = cam.orthographicSize;
        float o2 = o1;
        float o3 = 8;

        Vector3 v1 = cam.transform.position;
        Vector3 v2 = cam.transform.position;
        Vector3 v3 = cam.transform.position;
        bool once = false;

        for (int i = 0; i < m_bpk.m_KeyTarget.Count; i++)
        {
            v3.y = m_bpk.m_KeyTarget[i];
            // Keeps the camera from aiming below its starting height.
            v3.y = Mathf.Clamp(v3.y, v1.y, 99999);

            // Targets at 12 or below queue no pan, yet the start point and size still advance to
            // this target for the next pan.
            if (m_bpk.m_KeyTarget[i] > 12)
            {
                once = true;
                ScrollCam(v2, v3, 1f, InterpolateFct.Equations.QuadEaseInOut, o2, o3);
            }
            var action2 = new ActionDelegate();
            // Copied per iteration, so each queued unlock receives its own target value.
            int val = m_bpk.m_KeyTarget[i];

            action2.StartActionEvent += () =>
            {
                BoardPartKey.UnlockOne(val);
            };
            AddAction(action2);
            Wait(0.5f);
            v2 = v3;
            o2 = o3;
        }
        if (once)
        {
            // Returns to the starting position and size only when at least one pan ran.
            ScrollCam(v2, v1, 2f, InterpolateFct.Equations.QuadEaseInOut, o3, o1);
        }
        var action3 = new ActionDelegate();
        action3.StartActionEvent += () =>
        {
            Step10();
        };
        AddAction(action3);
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
        // The key's parent object is removed once the sequence ends.
        GameObject.Destroy(m_bpk.transform.parent.gameObject);

        Debug.Log("end");
    }
}
