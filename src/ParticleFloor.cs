using UnityEngine;

public class ParticleFloor : MonoBehaviour {

	public float ERate;
	// Use this for initialization
	void Start () {
		// The rate set in the editor is kept here so it can be restored while the floor is locked;
		// emission starts off.
		ERate = GetComponent <ParticleSystem>().emissionRate;
		GetComponent <ParticleSystem>().emissionRate = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Emission is switched every frame, so it follows the lock flag as soon as it changes.
		if(NewPerso.Instance.isFloorLocked)
		{
			GetComponent <ParticleSystem>().emissionRate = ERate;
		}else
		{
			GetComponent <ParticleSystem>().emissionRate = 0;
		}
	}
}
