/*
 * Fades and shrinks a marker as SpaceManager's zoom rises from m_FadeMin to m_FadeMax. It also
 * scales the marker with the camera size relative to its start, so it keeps its on-screen size
 * while visible.
 */
using UnityEngine;

public class SpacePointDisplayer: MonoBehaviour {
	public Renderer r;
	public TextMesh tm;
	 
	void Start() {
		m_ScaleOri = transform.localScale;
		
		m_OrthoSizeOri = Camera.main.orthographicSize;
		if (m_ForcedOri != 0)
		{
			m_OrthoSizeOri = m_ForcedOri;
		}
	}
	
	public float m_ForcedOri = 0;
	private float m_OrthoSizeOri = 0;
	public float m_FadeMin;
	public float m_FadeMax;
	public float m_Alpha = 1;
	public float m_Scale = 1;
	
	Vector3 m_ScaleOri = Vector3.zero;
	
	void Update () {
		float zoom = SpaceManager.Instance.m_ZoomCoeff;
		zoom -= m_FadeMin;
		// Example: with fade limits 10 and 20 at zoom 15, alpha is 0.5; the text is black at that
		// alpha and the renderer tint is white at half of it.
		zoom /= (m_FadeMax - m_FadeMin);
		
		m_Alpha = Mathf.Clamp01(1-zoom);		
		m_Scale = m_Alpha;
		
		Color c = Color.black;
		c.a = m_Alpha;
		Color c2 = Color.white;
		c2.a = m_Alpha/2f;
		r.material.SetColor("_TintColor", c2);
		tm.color =  c;
		
		float coeff = Camera.main.orthographicSize / m_OrthoSizeOri;
		Vector3 original = coeff*  m_ScaleOri * m_Scale;
		original.z = m_ScaleOri.z;
		transform.localScale = original;
	}
}
