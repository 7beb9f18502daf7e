/*
 * Removes the lasting "PermaLevel" object and leaves for the numbers world map. It passes 1 to
 * ExitScene when LevelFinished is set, and -1 when it is not.
 */
using UnityEngine;

public class BT_Hub : MonoBehaviour
{
    public bool LevelFinished = true;

    void OnMouseDown()
    {
        GameObject perma = GameObject.Find("/PermaLevel");
        if (perma != null)
        {
            Destroy(perma);
        }
        MapLoader.NextScene = "ScNumbers_WorldMap";


        // lvl finished
        if (!LevelFinished)
        {
            MapLoader.ExitScene( -1);
        }else
        {
            MapLoader.ExitScene(1);
        }
    }
}
