using UnityEngine;


public class  PermaLevel: MonoBehaviour
{
	// use this for initialization
	
	void Start()
	{
		// Renamed so the object can be found under a fixed name, and kept across scene loads.
		name = "PermaLevel";
		DontDestroyOnLoad( this );
	}
	
	// update is called once per frame
	void Update()
	{
		
	}
}
