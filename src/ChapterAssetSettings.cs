/*
 * Holds the background colour that ChapterAssetSelecter applies when this chapter is shown.
 */
using UnityEngine;

public class ChapterAssetSettings : MonoBehaviour
{
    public Color m_BGColor;
}
