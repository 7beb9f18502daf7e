/*
 * A sign that shows a number. Display turns the board and its text on or off together, and
 * SetValue writes the integer as text.
 */
using UnityEngine;

public class Receptor_Panneau : MonoBehaviour {
	[SerializeField]
	private TextMesh m_TextMesh;

	//---------------------------------------------------//
	//---------------------------------------------------//
	public void Display( bool _value ) {
		m_TextMesh.GetComponent<Renderer>().enabled = _value;
		GetComponent<Renderer>().enabled = _value;
	}

	//---------------------------------------------------//
	public void SetValue( int _value ) {
		m_TextMesh.text = _value.ToString();
	}
}
