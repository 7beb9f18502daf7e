/*
 * Destroys the props object of any movable item that enters its trigger and spawns particles at
 * the bin.
 */
using UnityEngine;

public class TrashItem : MonoBehaviour {
	public GameObject m_Particles;
    
	void OnTriggerEnter(Collider other) {
		if (other.GetComponent<MovableItem>())
		{
			MovableProps newItem = other.GetComponent<MovableItem>().m_MvPps;
			Instantiate(m_Particles, transform.position, Quaternion.identity);
			Destroy(newItem.gameObject);
		}
	}
}
