/*
 * Switches the visible chapter decor: RefreshAsset activates one chapter object and tints the
 * shared background with that chapter's colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChapterAssetSelecter : MonoBehaviour
{
    static public ChapterAssetSelecter Instance = null;

    public SpriteRenderer m_BackGround;

    public List<GameObject> m_LChapter = new List<GameObject>();

    void Start()
    {
        Instance = this;
    }

    public void RefreshAsset(int i)
    {
        foreach (GameObject GO in m_LChapter)
            GO.SetActive(false);
        // i must be a valid index, and the chapter object must carry a ChapterAssetSettings
        // component for the colour lookup below.
        m_LChapter[i].SetActive(true);

        m_BackGround.color = m_LChapter[i].GetComponent<ChapterAssetSettings>().m_BGColor;
    }
}
