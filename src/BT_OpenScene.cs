/*
 * On click, sets MapLoader's next scene to m_ToOpen and exits with 0.
 */
using UnityEngine;

public class BT_OpenScene : MonoBehaviour
{
    public string m_ToOpen = string.Empty;

    void OnMouseDown()
    {
        MapLoader.NextScene = m_ToOpen;
        MapLoader.ExitScene(0);
    }
}
