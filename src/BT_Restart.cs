/*
 * Touching this button reloads the "ScRunnerMain" scene from scratch.
 */
using UnityEngine;

public class BT_Restart : Touchable
{

    public override void OnTouchDown()
    {
        base.OnTouchDown();
        Application.LoadLevel("ScRunnerMain");
    }
}
