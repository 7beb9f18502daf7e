/*
 * Starts the item chosen by LevelGenerator's index when the scene starts. An out-of-range index
 * returns to the menu, a non-level item skips ahead by loading the next index, and a level item is
 * built by calling its generator with 0. Next and Replay both reload the template scene; Next
 * increments the index first.
 */
using UnityEngine;
using System.Collections;

public class LevelGenerator_Player : MonoBehaviour
{
    public static LevelGenerator_Player Instance = null;

    void Start()
    {
        Instance = this;

        LevelGenerator.Instance.m_NSDS = FindObjectOfType<NumSceneDirectoryServices>();

        Debug.Log(LevelGenerator.Instance.GetNbItems());
        Debug.Log("current " + LevelGenerator.Instance.Index );
        // The early return here means last-played information is not recorded for an invalid
        // index.
        if (LevelGenerator.Instance.Index < 0 || LevelGenerator.Instance.Index >= LevelGenerator.Instance.GetNbItems())
        {
            StartCoroutine(AfterCurtain(() => ScLoading.LoadLevel("ScMenuProf")));
            return;
        }
        else if ( !LevelGenerator.Instance.IsItemALevel( LevelGenerator.Instance.Index ) )
        {
            StartCoroutine(AfterCurtain(Next));
        }
        else
        {
            LevelGenerator.Instance.GetCurrentLevel()(0);
        }

        ScIntroScript.LastPlayed = LevelGenerator.Instance.GetCurrentItemName();
        ScIntroScript.LastPlayedIndex = LevelGenerator.Instance.Index;
    }

    // A load asked while the curtain that brought this scene is still lifting would be ignored.
    IEnumerator AfterCurtain(System.Action _Load)
    {
        while (ScLoading.IsLoading)
            yield return null;
        _Load();
    }

    public void Next()
    {
        LevelGenerator.Instance.Index++;
        ScLoading.LoadLevel("ScTest_Template");
    }

    public void Replay()
    {
        ScLoading.LoadLevel("ScTest_Template");
    }

}
