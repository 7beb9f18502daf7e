/*
 * Draws a checkbox whose texture follows m_Value every frame. A click unchecks every Checkbox
 * under the same parent and then flips this one, so the siblings act as a radio group.
 */
using UnityEngine;

public class Checkbox : MonoBehaviour {

	public Texture m_Checked;
	public Texture m_Unchecked;
	public bool m_Value = true;


	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_Value)
			this.GetComponent<Renderer>().material.mainTexture = m_Checked;
		else
			this.GetComponent<Renderer>().material.mainTexture = m_Unchecked;
	}

	void OnMouseDown()
	{
		Checkbox[] checks = (Checkbox[])transform.parent.GetComponentsInChildren<Checkbox>();

		foreach(Checkbox ch in checks)
		{
			ch.m_Value = false;
		}

		// The loop above has just cleared this object's own value, so the flip always leaves the
		// clicked box checked.
		m_Value = !m_Value;

	}

}
