/*
 * Destroys any item that enters its trigger, removing whole chains for balls and tetri blocks. It
 * then spawns particles at the bin and plays one of two guitar sounds.
 */
using UnityEngine;

public class Trash : MonoBehaviour {
	public GameObject m_Particles;
    
	void OnTriggerEnter(Collider other) {
		if (other.GetComponent<BT_Generic_Item>()){
            BT_Generic_Item bt_item = other.GetComponent<BT_Generic_Item>();
            if(bt_item is BT_Ball_Item) {
                ((BT_Ball_Item)bt_item).DestroyAllChain();
            } else if(bt_item is BT_TetriBlock_Item) {
                ((BT_TetriBlock_Item)bt_item).DestroyAllChain();
            } else {
                bt_item.Destroy();
            }
            
            Instantiate(m_Particles, transform.position, Quaternion.identity);
            string soundName = "13";
            // Each of the two sounds is chosen about half the time.
            if(Random.value > 0.5f) {
                soundName = "16";
            }
            
            this.PlaySound("Sound/guitar" + soundName, 0.3f);
		}
	}
}
