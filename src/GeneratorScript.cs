/*
 * Spawns a prefab chosen by the absolute value of a signed code, offset along x from this object
 * and parented under World. A code of 0 creates nothing; a negative code rotates the first child
 * 180 degrees and negates the spawned item's value.
 */
using UnityEngine;
using System.Collections.Generic;

//Instanciation de prefabs
public class GeneratorScript : MonoBehaviour {

    public List<GameObject> m_LPrefab = new List<GameObject>();

    public static GeneratorScript Instance = null;
	void Start () {
        Instance = this;
	}

    public void Create(int i, int offset) {
        bool isNeg = false;
        if(i < 0) {
            isNeg = true;
        }
        // Code 3 uses m_LPrefab[2], and code 0 returns before any indexing.
        if(Mathf.Abs(i) - 1 == -1) {
            return;
        }
        GameObject go = (GameObject)Instantiate(m_LPrefab[Mathf.Abs(i) - 1], transform.position + new Vector3(offset, 0, 0), Quaternion.identity);
        
        if(isNeg) {
            go.transform.GetChild(0).transform.Rotate(new Vector3(0, 0, 180));
        }
        GameObject World = GameObject.Find("World");
        go.transform.parent = World.transform;
        BT_TetriBlock_Item item = go.GetComponentInChildren<BT_TetriBlock_Item>();
        if(isNeg) {
            item.m_Value *= -1;
        }
    }
	
	
}
