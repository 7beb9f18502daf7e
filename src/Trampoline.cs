/*
 * Plays a boing sound when something hits it at a relative speed above 2.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour {  
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		if(collision.relativeVelocity.magnitude > 2)
		{
			this.PlaySound("Sound/boing29");
		}
	}
}
