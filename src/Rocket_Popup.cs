/*
 * Goal popup that PlanetManager fills and shows; a click hides it.
 */
using UnityEngine;


public class Rocket_Popup : MonoBehaviour {
    public TextMesh m_TextMesh;


	void Start () {
	
	}
	
	void Update () {
	
	}
    void OnMouseDown()
    {
        gameObject.SetActive(false);
    }
}
