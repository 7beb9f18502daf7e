/*
 * Each frame sets this object's x to Ecart past the right edge of m_TextOnSide's rendered bounds,
 * leaving y and z unchanged.
 */
using UnityEngine;

public class AutoOnTextSide : MonoBehaviour
{

	public TextMesh m_TextOnSide;

	public float Ecart = 0.1f;

	void Start ()
	{
	}
	
	void Update ()
	{
		if (m_TextOnSide)
		{
			Bounds _b = m_TextOnSide.GetComponent<Renderer>().bounds;
			Vector3 _pos = _b.max;
			Vector3 _Mypos = transform.position;

			_Mypos.x = _pos.x + Ecart;
			transform.position = _Mypos;
		}
	}
}
