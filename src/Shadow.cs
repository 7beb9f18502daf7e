/*
 * Pins a shadow sprite at a fixed world height every frame and, when m_ComputeAlpha is on, fades
 * it as its root object rises. Start pushes the serialized values through the setters.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	[SerializeField] private SpriteRenderer m_SprtRdr = null;
	[SerializeField] private GameObject     m_Root = null;
	[SerializeField] private float          m_Hauteur = 0.8f;
	[SerializeField] private float          m_HauteurTreshold = 10.0f;
	[SerializeField] private float          m_Alpha = 1.0f;
	[SerializeField] private bool           m_ComputeAlpha = true;


	void Start()
	{
		SetAlpha(m_Alpha);
		SetHauteurBase(m_Hauteur);
		SetHauteurTreshold(m_HauteurTreshold);
	}

	public void SetHauteurTreshold(float _treshold)
	{
		// Only stored here; the next alpha computation uses it.
		m_HauteurTreshold = _treshold;
	}

	public void SetAlpha(float _alpha)
	{
		Color c = m_SprtRdr.color;
		c.a = _alpha;
		m_SprtRdr.color = c;
	}

	public void SetWidth(float _w)
	{
		Vector3 v = transform.localScale;
		v.x = _w;
		transform.localScale = v;
	}

	public void SetHauteurBase(float _h)
	{
		m_Hauteur = _h;
		ComputeHauteur();
	}

	void Update()
	{
		ComputeHauteur();
		if (m_ComputeAlpha)
		{
			ComputeAlpha();
		}
	}

	private void ComputeHauteur()
	{
		Vector3 tmpVec = transform.position;
		tmpVec.y    = m_Hauteur;
		transform.position = tmpVec;
	}

	private void ComputeAlpha()
	{
		if (m_Root != null)
		{
			// Alpha falls linearly with the root's height above the shadow: height 0.8, threshold
			// 10 and a root at y 5.8 give 0.5.
			float alpha = 1.0f - (m_Root.transform.position.y-m_Hauteur)/m_HauteurTreshold;
			SetAlpha(alpha);
		}
	}
}
