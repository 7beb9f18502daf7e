/*
 * Stacks three parts: the middle one sits on the bottom part and is stretched, and the top one
 * sits above it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardiGrip : MonoBehaviour {

	public List<GameObject> m_LPart;


	public void Init() {
		SetSize(1f);
	}

	public float GetHeight(int i) {
		return m_LPart[i].transform.FindChild("Render").transform.localScale.y;
	}

	/// <summary>
	/// Heights of 1 or more lose one (4 gives the middle part y scale 3); smaller ones are used as
	/// they are.
	/// </summary>
	public void SetSize(float _height) {
		if (_height >= 1)
			_height--;
		m_LPart[1].transform.localPosition = m_LPart[0].transform.localPosition + new Vector3(0, GetHeight(0), 0);
		Vector3 Pos = Vector3.one;
		Pos.y *= _height;
		m_LPart[1].transform.localScale =  Pos;

		m_LPart[2].transform.localPosition = m_LPart[0].transform.localPosition + new Vector3(0, GetHeight(0) + GetHeight(1) * _height, 0);
	}

}
