/*
 * Three-part stack like the grip, except the middle part keeps its starting scale as the base and
 * the whole stack hides at height zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardiOutput : MonoBehaviour {

	public List<GameObject> m_LPart = new List<GameObject>();
	List<Transform> m_LRenderPart = new List<Transform>();

	private Vector3 m_StartScale;
	private Renderer[] m_ARenderer;
	private Collider[] m_ACollider;

	public void Init() {
		m_StartScale = m_LPart[1].transform.localScale;
		for (int i =0; i < m_LPart.Count; i++) 
			m_LRenderPart.Add(m_LPart[i].transform.FindChild("Render"));
		// Renderers and colliders are cached once here, so SetVisible affects only children
		// present at Init.
		m_ARenderer = transform.GetComponentsInChildren<Renderer>();
		m_ACollider = transform.GetComponentsInChildren<Collider>();
		SetSize(0f);
	}


	float GetHeight(int i) {
		return m_LRenderPart[i].localScale.y;
	}

	public void SetVisible(bool state) {
		for (int i = 0; i < m_ARenderer.Length; i ++) {
			m_ARenderer[i].enabled = state;
		} 
		for (int i = 0; i < m_ACollider.Length; i ++) {
			m_ACollider[i].enabled = state;
		} 

	}

	public void SetSize(float _height) {
		// Zero hides renderers and disables colliders; any other value shows them. A height of 1
		// gives a middle scale of zero, and 3 gives twice the start.
		if (_height == 0)
			SetVisible(false);
		else
			SetVisible(true);

		if (_height >= 1)
			_height--;
		m_LPart[1].transform.localPosition = m_LPart[0].transform.localPosition + new Vector3(0, GetHeight(0), 0);
		Vector3 Pos = m_StartScale;
		Pos.y *= _height;
		m_LPart[1].transform.localScale =  Pos;

		m_LPart[2].transform.localPosition = m_LPart[0].transform.localPosition + new Vector3(0, GetHeight(0) + _height * GetHeight(1), 0);
	}

}
