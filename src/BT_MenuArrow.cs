/*
 * On click, shifts the GridDisplayer's ScreenNumber by MoveValue and refreshes it. A move that
 * would go below screen zero is ignored.
 */
using UnityEngine;

public class BT_MenuArrow : MonoBehaviour
{
	public int MoveValue;
	
	void OnMouseDown()
	{
		if(GameObject.FindObjectOfType<GridDisplayer>().ScreenNumber + MoveValue >= 0)
		{
			GameObject.FindObjectOfType<GridDisplayer>().ScreenNumber += MoveValue;
			GameObject.FindObjectOfType<GridDisplayer>().Refresh();
		}
	}
}
