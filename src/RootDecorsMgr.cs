#region

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

public class RootDecorsMgr : MonoBehaviour
{
    public static RootDecorsMgr Instance = null;
    public int m_MaxMovingObjectCount = 2;
    public int m_MaxPlopedCoinCount = 5;
    public int m_PlopedCoinCount;

    public List<DecorsMoveScript> m_LMove = new List<DecorsMoveScript>();
    public float SpaceBetweenTick = 2f;
    public float LastTick;

    // Use this for initialization
    private void Start()
    {
        LastTick = Time.time;
        Instance = this;
        // Only decor objects already in the scene at Start are collected; objects spawned later
        // are never animated.
        m_LMove.AddRange(FindObjectsOfType<DecorsMoveScript>());
    }

    /// <summary>
    /// True while fewer coins than the cap have been placed; the count itself is kept by other
    /// code.
    /// </summary>
    public bool CanPlopCoin()
    {
        if (m_PlopedCoinCount >= m_MaxPlopedCoinCount)
        {
            return false;
        }
        return true;
    }

    // Update is called once per frame
    private void Update()
    {
        // A tick runs at most once every SpaceBetweenTick seconds: with 2, about every 2 seconds.
        if (Time.time - LastTick > SpaceBetweenTick)
        {
            LastTick = Time.time;
            // On veut savoir combien sont en état "Stay"
            List<DecorsMoveScript> l_dances =
                m_LMove.Where(x => x.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Stay")).ToList();
            // Si actuellement moins de x sont bougeants...
            if (l_dances.Count > 0 && l_dances.Count > m_LMove.Count - m_MaxMovingObjectCount)
            {
                // ... alors on en prend un au hasard
                var rank = Random.Range(0, l_dances.Count);

                // One idle decor is started per tick; with 5 decors and a cap of 2 this only
                // happens when 4 or more are idle.
                l_dances[rank].GetComponent<Animator>().SetTrigger("triggerActivated");
            }
        }
    }
}
