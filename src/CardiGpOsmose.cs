/*
 * Scales the front and back render objects uniformly to m_Size on start.
 */
using UnityEngine;

public class CardiGpOsmose : MonoBehaviour {

	public GameObject m_RenderFront;
	public GameObject m_RenderBack;
	public float m_Size;

	// Use this for initialization
	void Start () {
		m_RenderBack.transform.localScale = Vector3.one * m_Size;
		m_RenderFront.transform.localScale = Vector3.one * m_Size;
	}
}
