/*
 * Each frame moves the object to the world x and z of a viewport point on m_Cam, keeping its own
 * height.
 */
using UnityEngine;

public class GraduationPositionner : MonoBehaviour {

    public Camera m_Cam;
    public Vector3 m_ViewportPosition = Vector3.zero;

  
	void Start () {
	
	}

    void Update()
    {

        
        Vector3 v = m_Cam.ViewportToWorldPoint(m_ViewportPosition );

        v.y = transform.position.y;

        transform.position = v;
    }
}
