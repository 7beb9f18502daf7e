/*
 * A per-frame state machine that walks three hints in order: eating, slicing and scrolling. Each
 * hint instantiates the TrouTaupe prefab under /World and selects one named child through
 * TutoSelection. Progress is judged from the child count of /World and from named timestamps in
 * the timers dictionary. A timer must be stamped with CreateStartingTime before
 * GetElapsedTimeSince reads it. The Min and Max objects are placed at start and moved again before
 * scrolling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutoFirst : MonoBehaviour {

    private enum enumState
    {
        INIT,
        TRIGGER_TUTOEATING,
        START_TUTOEATING,
        TUTOEATING,
        END_TUTOEATING,
        TRIGGER_TUTOSLICING,
        START_TUTOSLICING,
        TUTOSLICING,
        END_TUTOSLICING,
        TRIGGER_TUTOSCROLLING,
        START_TUTOSCROLLING,
        TUTOSCROLLING,
        END_TUTOSCROLLING,
    }

    /// <summary>
    /// Starts at INIT, the enum's default, so the first Update begins the sequence.
    /// </summary>
    private enumState state;

    /// <summary>
    /// Maps a state name to the Time.time stamped for it; re-stamping overwrites.
    /// </summary>
    private IDictionary<string, float> timers = new Dictionary<string, float>();

    /// <summary>
    /// Looked up in Start; Update reads its child count and pushes its children.
    /// </summary>
    private GameObject world;
    public float durationBeforeTutoEating = 1.0f;
    public float durationBeforeTutoSlicing = 1.0f;
    public float durationBeforeTutoScrolling = 1.0f;
    /// <summary>
    /// Used as the hiding delay for both the eating and the slicing hint.
    /// </summary>
    public float durationBeforeHidingTuto = 1.0f;

    private GameObject animTuto;

	// Use this for initialization
	void Start () {
        world = GameObject.Find("/World");
	}
	
	// Update is called once per frame
	void Update () {
        
        switch (state)
        {
            case enumState.INIT:
                // Stamps "INIT" for TRIGGER_TUTOEATING; with durationBeforeTutoEating at 1, the
                // eating hint appears on the first frame after 1 s.
                CreateStartingTime("INIT");
                state = enumState.TRIGGER_TUTOEATING;
                GameObject.Find("Min").transform.position = new Vector3(0, 0, 0);
                GameObject.Find("Max").transform.position = new Vector3(0, 30, 0);
                break;

            case enumState.TRIGGER_TUTOEATING:
                if (GetElapsedTimeSince("INIT") > durationBeforeTutoEating)
                {
                    state = enumState.START_TUTOEATING;
                }
                break;

            case enumState.START_TUTOEATING:
                GameObject prefab = (GameObject)Resources.Load("Prefab/TrouTaupe");
                // The hint is parented under /World and so counts among its children in later
                // checks.
                animTuto = (GameObject)Instantiate(prefab, new Vector3(-7.5f, 0.5f, 0), Quaternion.identity);
                animTuto.transform.parent = GameObject.Find("/World").transform;
                animTuto.transform.localScale = Vector3.one;
                animTuto.GetComponent<TutoSelection>().Select("eat");
                state = enumState.TUTOEATING;
                break;

            case enumState.TUTOEATING:
                // The count includes the hint itself, so eating ends when /World has three or
                // fewer children in total.
                if (world.transform.childCount <= 3)
                {
                    CreateStartingTime("TUTOEATING");
                    state = enumState.END_TUTOEATING;
                }
                break;

            case enumState.END_TUTOEATING:
                if (GetElapsedTimeSince("TUTOEATING") > durationBeforeHidingTuto)
                {
                    // Destroy takes effect at the end of the frame, so the hint drops out of the
                    // count before the slicing check runs.
                    Destroy(animTuto);
                    state = enumState.TRIGGER_TUTOSLICING;
                }
                break;

            case enumState.TRIGGER_TUTOSLICING:
                // Stamps the first frame with exactly one child, then needs more than 7 s past
                // that stamp while the count is 1. The stamp is not reset if the count changes,
                // e.g. stamped at 20 s gives START at any later frame after 27 s with one child.
                if (world.transform.childCount == 1)
                {
                    if (!IsTimerInitialized("TRIGGER_TUTOSLICING"))
                    {
                        CreateStartingTime("TRIGGER_TUTOSLICING");
                    }
                    else if (GetElapsedTimeSince("TRIGGER_TUTOSLICING") > 7)
                    {
                        state = enumState.START_TUTOSLICING;
                    }
                }
                break;

            case enumState.START_TUTOSLICING:
                prefab = (GameObject)Resources.Load("Prefab/TrouTaupe");
                animTuto = (GameObject)Instantiate(prefab, new Vector3(-7.5f, 0.5f, 0), Quaternion.identity);
                animTuto.transform.parent = GameObject.Find("/World").transform;
                animTuto.transform.localScale = Vector3.one;
                animTuto.GetComponent<TutoSelection>().Select("slice");
                state = enumState.TUTOSLICING;
                break;

            case enumState.TUTOSLICING:
                // Three or more children, the hint included.
                if (world.transform.childCount >= 3)
                {
                    CreateStartingTime("TUTOSLICING");
                    state = enumState.END_TUTOSLICING;
                }
                break;

            case enumState.END_TUTOSLICING:
                if (GetElapsedTimeSince("TUTOSLICING") > durationBeforeHidingTuto)
                {
                    Destroy(animTuto);
                    // Stamped here for the scrolling delay read in TRIGGER_TUTOSCROLLING.
                    CreateStartingTime("END_TUTOSLICING");
                    state = enumState.TRIGGER_TUTOSCROLLING;
                }
                break;

            case enumState.TRIGGER_TUTOSCROLLING:
                if (GetElapsedTimeSince("END_TUTOSLICING") > durationBeforeTutoScrolling)
                {
                    state = enumState.START_TUTOSCROLLING;
                }
                break;

            case enumState.START_TUTOSCROLLING:
                // First frame: widens Min and Max and stamps. For the next 4 s every child of
                // /World gets a force of (10, 10, 0) each frame, then the scroll hint is shown.
                if (!IsTimerInitialized("START_TUTOSCROLLING"))
                {
                    GameObject.Find("Min").transform.position = new Vector3(-1, 0, 0);
                    GameObject.Find("Max").transform.position = new Vector3(20, 30, 0);
                    CreateStartingTime("START_TUTOSCROLLING");
                }
                else if (GetElapsedTimeSince("START_TUTOSCROLLING") < 4)
                {
                    foreach(Transform go in world.transform)
                    {
                        go.GetComponentInChildren<Rigidbody>().AddForce(new Vector3(1, 1, 0) * 10);
                    }
                }
                else
                {
                    prefab = (GameObject)Resources.Load("Prefab/TrouTaupe");
                    animTuto = (GameObject)Instantiate(prefab, new Vector3(-7.5f, 0.5f, 0), Quaternion.identity);
                    animTuto.transform.parent = GameObject.Find("/World").transform;
                    animTuto.transform.localScale = Vector3.one;
                    animTuto.GetComponent<TutoSelection>().Select("scroll");
                    state = enumState.TUTOSCROLLING;
                }
                break;

            case enumState.TUTOSCROLLING:
                // Moves straight on to END_TUTOSCROLLING, which does nothing, so the scroll hint
                // stays shown.
                state = enumState.END_TUTOSCROLLING;
                break;

            case enumState.END_TUTOSCROLLING:
                break;

        }
	}

    private void CreateStartingTime(string name)
    {
        timers[name] = Time.time;
    }

    private float GetElapsedTimeSince(string name)
    {
        // Throws KeyNotFoundException if the name was never stamped.
        return Time.time - timers[name];
    }

    private bool IsTimerInitialized(string name)
    {
        return timers.ContainsKey(name);
    }
}
