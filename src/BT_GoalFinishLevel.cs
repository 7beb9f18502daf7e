/*
 * Receives mouse-down on this object's collider but performs no action.
 */
using UnityEngine;

public class BT_GoalFinishLevel : MonoBehaviour {

	void OnMouseDown () {
	}
}
