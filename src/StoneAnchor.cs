/*
 * Moves this object onto the stone grid at the detected ground height, snapping it as a size 1
 * vertical stone.
 */
using UnityEngine;

public class StoneAnchor : MonoBehaviour {

	public void Snap () {


        Vector3 pos = transform.position;
        float fGround = StoneMgr.DetectGround_LL();
        Vector3 end = StoneMgr.SnapPos_LL(1, true, pos, fGround);
        transform.position = end;
    }
}
