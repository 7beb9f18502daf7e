/*
 * Stretches the trail from y 0 up to the rocket's height at z 30, and it only ever grows.
 */
using UnityEngine;

public class RocketTrailScript : MonoBehaviour 
{
	void Update () 
    {
        GameObject g = GameObject.Find("Rocket");

        if (g.transform.position.y > transform.localScale.y)
        {
            float x = transform.position.x;
            transform.localScale = new Vector3(1.5f, g.transform.position.y, 0f);
            transform.position = new Vector3(x, g.transform.position.y/2f, 30f);
        }

    }
    
}
