/*
 * Touching this loads the "ScIntroPuzzle" scene.
 */
using UnityEngine;

public class LoadMenu : Touchable {

	public override void OnTouchDown()
	{
        Application.LoadLevel("ScIntroPuzzle");
    }
}
