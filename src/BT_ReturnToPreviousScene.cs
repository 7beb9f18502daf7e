/*
 * On click, picks Pyramid, Moss or Ice from LevelGenerator.CurrentMapZ (0, 1, or any other value)
 * and exits with -1.
 */
using UnityEngine;

public class BT_ReturnToPreviousScene : MonoBehaviour 
{
	void OnMouseDown()
	{
	if (LevelGenerator.CurrentMapZ == 0)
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
	MapLoader.ExitScene(-1);
	}
}
