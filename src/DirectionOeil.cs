using UnityEngine;

public class DirectionOeil : MonoBehaviour {

	Animator animator;
	public float ddd;
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Rounds the inspector float so fractional values drive the integer parameter, e.g. 1.6
		// gives 2.
		animator.SetInteger("Direction", Mathf.RoundToInt(ddd));
	}
}
