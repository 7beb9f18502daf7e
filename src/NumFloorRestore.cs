/*
 * On each Update, pushes every BT_TetriBlock_Item that is not held back up if its bottom, half its
 * m_Value below its position, lies under a ground level half a unit above the "Cube_Down" object.
 * For example, with ground y 0.5 and m_Value 2, an item at y 1.2 is lifted to 1.5.
 */
using UnityEngine;

public class NumFloorRestore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    void Update()
    {

        Vector3 GroundPos = GameObject.Find("Cube_Down").transform.position + new Vector3(0, 0.5f, 0);
        BT_TetriBlock_Item[] LBalls = FindObjectsOfType<BT_TetriBlock_Item>();
        for (int k1 = 0; k1 < LBalls.Length; k1++)
        {
            if (!LBalls[k1].isHold)
            {
                if (LBalls[k1].transform.position.y - LBalls[k1].m_Value * 0.5f < GroundPos.y)
                {
                    Vector3 newP = LBalls[k1].transform.position;
                    newP.y = GroundPos.y + LBalls[k1].m_Value * 0.5f;
                    LBalls[k1].transform.position = newP;
                }
            }
        }
    }
}
