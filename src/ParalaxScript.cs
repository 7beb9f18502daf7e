/*
 * Shifts this object along x by the main camera's x displacement since Start, scaled by
 * m_DepthCoeff, and keeps its starting y and z.
 */
using UnityEngine;

public class ParalaxScript : MonoBehaviour {

	public bool m_ComputeDepthAndZ = false;
	public float m_DepthCoeff = 1.0f;

	Vector3 m_OriPos = Vector3.zero;
	Vector3 m_OriCamPos = Vector3.zero;

	// Use this for initialization
	void Start () 
	{

		m_OriPos = transform.position;

		if(m_ComputeDepthAndZ)
		{
			// Optional setup from the starting height: y=1 gives z=2.5 and a coefficient of
			// (6.7/7)*0.75-0.25, about 0.468.
			float off = (m_OriPos.y);
			m_OriPos.z = (off - 0.5f) *(5f);
			float off2 = (off + 5.7f) / 7f;
			m_DepthCoeff = (off2) * (0.75f) - 0.25f;
		}

		m_OriCamPos = Camera.main.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 deltaCam = Camera.main.transform.position - m_OriCamPos;

		Vector3 newPos = m_OriPos;

		float depMov = 1.0f * m_DepthCoeff;
		newPos.x = m_OriPos.x + deltaCam.x * depMov;
		
		transform.position = newPos;

	}
}
