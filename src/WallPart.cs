/*
 * Any collision with this object loads the ScRunnerGameOver scene.
 */
using UnityEngine;

public class WallPart : MonoBehaviour 
{
	void OnCollisionEnter(Collision c)
	{
		Application.LoadLevel("ScRunnerGameOver");
	}
}
