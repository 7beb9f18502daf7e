/*
 * Sizes a flag: the pole's y scale grows with m_CoeffY and the cloth sits half that height above
 * it.
 */
using UnityEngine;

public class FlagScript : MonoBehaviour
{
	public FlagReceptorScript m_Receptor;
	public FlagStrechScript	m_Strech;

	public int m_CoeffX = 1;
	public int m_CoeffY = 1;

	Vector3 StartScaleBaton;

	// Use this for initialization
	void Start ()
	{
		Transform trModel = transform.FindChild("BatonCtrl");
		StartScaleBaton = trModel.localScale;
		Setup();
	}

	public void Setup()
	{
		// Uses the scale saved in Start, so Setup before Start gives a zero scale. Example:
		// m_CoeffY 5 gives half the starting y scale and puts the cloth 2.5 up.
		Transform trModel = transform.FindChild("BatonCtrl");
		Vector3 temp = StartScaleBaton;
		temp.y *= m_CoeffY * 0.1f;
		trModel.localScale = temp;
		transform.FindChild("Fleurs").position = GameObject.Find("FleurPos").transform.position;
		transform.FindChild("Drapeau").position = trModel.position + new Vector3(0f, m_CoeffY / 2f, 0);
	}

	// Update is called once per frame
	void Update ()
	{	
	}
}
