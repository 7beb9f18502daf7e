using UnityEngine;

public class DragonIdleAnim : MonoBehaviour {
    public float Amplitude = 0.1f;
    public float frequence = 4;
    
    
	void Start () {
	    
	}
	
	void LateUpdate () {
        // Adds a sine offset each frame without resetting, so the position drifts by the running
        // sum.
        transform.localPosition += new Vector3(0, Amplitude*Mathf.Sin(Time.time*frequence), 0);
	}
}
