/*
 * On click, advances the goal to its next state, resets the zone camera to zoom in and move down
 * with upward motion blocked, clears the last max size and position to 1 and 0, and hides this
 * button.
 */
using UnityEngine;

public class BT_NextStep : MonoBehaviour {

	void OnMouseDown () {
        GoalBiggerZone.Instance.NextState();
        ScBiggerZone.Instance.m_ZoomState = ScBiggerZone.CamZoomState.ZoomIn;
        ScBiggerZone.Instance.m_State = ScBiggerZone.CamState.Down;
        ScBiggerZone.Instance.CanUp = false;
        ScBiggerZone.Instance.lastMaxSize = 1;
        ScBiggerZone.Instance.lastMaxPos = 0;
        gameObject.SetActive(false);

    }
}
