/*
 * On Start, saves the main camera position as BT_Progression's shared reference point and current
 * target.
 */
using UnityEngine;

public class BT_Progression_Patch : MonoBehaviour {

    void Start() {
        BT_Progression.CameraRefPos = Camera.main.transform.position;
        BT_Progression.m_Target = BT_Progression.CameraRefPos;
    }
}
