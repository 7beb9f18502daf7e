/*
 * Drives tutorial steps by showing one GameObject of m_GO per step and reporting each step change
 * to analytics. WaitAndSet schedules a change after a delay through the Go coroutine, which shares
 * the request through the static askMode and askWait. Steps 10 and 11 are shown only if a
 * TutoIntro block count is nonzero; otherwise the next step is asked for five seconds later.
 * Escape marks the current slot's tutorial as done and loads another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StepManager : MonoBehaviour
{
    public List<GameObject> m_GO = new List<GameObject>();
    public float StartModeTime;

    /// <summary>
    /// -1 until SetMode runs; afterwards it holds the index of the visible entry in m_GO.
    /// </summary>
    public int CurrentMode = -1;
    /// <summary>
    /// Static request read by Go; Start resets it to 0, so WaitAndSet(x, 0) is ignored until
    /// another step has been asked for.
    /// </summary>
    public static int askMode;
    public static float askWait;

    public static StepManager Instance = null;
	// Use this for initialization
	void Start () 
    {
	    Instance = this;
	    askMode = 0;
	}


    public void WaitAndSet(float wait, int i)
    {
        // Asking again for the step already requested does nothing, so repeat calls do not start
        // extra coroutines.
        if (askMode == i)
            return;
        askWait = wait;
        askMode = i;
        // Go reads askMode only after its wait, so a different step requested in the meantime is
        // the one it applies.
        StartCoroutine("Go");
    }

    public IEnumerator Go()
    {
        yield return new WaitForSeconds(askWait);
        if (askMode == 10)
        {
            // Example: if countBlocks(4) is 0, step 11 is requested 5 s later; if
            // countBlocksMinOf(2) is then also 0, step 12 follows 5 s after that, unconditionally.
            if (TutoIntro.countBlocks(4) != 0)
                Instance.SetMode(askMode);
            else
                WaitAndSet(5, askMode + 1);
            yield break;
        }
        if (askMode == 11)
        {
            if (TutoIntro.countBlocksMinOf(2) != 0)
                Instance.SetMode(askMode);
            else
                WaitAndSet(5, askMode + 1);
            yield break;        
        }
            
        Instance.SetMode(askMode);
    }

    public void SetMode(int i)
    {
        // Every step after 0 closes the previous analytics level as won before entering "Step"
        // plus the index.
        if (i > 0)
            GameMgr.m_Instance.m_AnalyticsMgr.WinCurrentLevel();
        GameMgr.m_Instance.m_AnalyticsMgr.EnterALevel("Tuto","Intro","Step" + i.ToString());
        CurrentMode = i;
        StartModeTime = Time.time;

        TutoIntro.Instance.lastTick = 0;
        int j = 0;
        // Only the entry whose index equals i is active; -1 or an index past the list hides all of
        // them.
        foreach (GameObject go in m_GO)
        {
            go.SetActive(i == j ? true : false);
            ++j;
        }
    }
	// Update is called once per frame
	public void Update () 
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //tuto is done
            if (!GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsTutoDone())
            {
                GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetTutoDone(true);
                ScLoading.LoadLevel("ScIntroPuzzle");
            }
            
        }
	}
}
