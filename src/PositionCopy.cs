using UnityEngine;
/// <summary>
/// 
/// Copie la position d'un GameObject avec des offsets
/// 
/// </summary>
public class PositionCopy : MonoBehaviour {
	
	public GameObject m_GO;
	public Vector3 offset = Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows m_GO every frame. m_GO must be set, and it is read only, never changed.
		transform.position = m_GO.transform.position + offset;
	}
}
