/*
 * On release, picks the next scene: the numbers map for a home portal, and otherwise by
 * LevelGenerator.CurrentMapZ. A value of 0 gives Pyramid, 1 gives Moss, and any other value gives
 * Ice. It then exits with 1.
 */
using UnityEngine;

public class BT_Portal : MonoBehaviour {


    public bool isHome;

    void OnMouseUp()
    {
        if (isHome)
        {
            MapLoader.NextScene = "ScNumbers_Map";
        }
        else if (LevelGenerator.CurrentMapZ == 0)
        {
            MapLoader.NextScene = "ScNumbers_Pyramid";
        }
        else if (LevelGenerator.CurrentMapZ == 1)
        {
            MapLoader.NextScene = "ScNumbers_Moss";
        }
        else
        {
            MapLoader.NextScene = "ScNumbers_Ice";
        }
        MapLoader.ExitScene( 1);
    }



    
}
