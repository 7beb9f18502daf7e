using UnityEngine;

public class DragonIdleAnim : MonoBehaviour {
    public float Amplitude = 0.1f;
    public float frequence = 4;
    
    
    private Vector3 basePosition;

	void Start () {
        basePosition = transform.localPosition;
	    
	}
	
	void LateUpdate () {
        // Applies a sine offset to the base position each frame, so the position oscillates around it.
        transform.localPosition = basePosition + new Vector3(0, Amplitude*Mathf.Sin(Time.time*frequence), 0);
	}
}
