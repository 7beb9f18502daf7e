/*
 * Holds a planet's value and reached flag, both written by PlanetManager.
 */
using UnityEngine;


public class Planet_Script : MonoBehaviour
{
    public bool m_Reached = false;
    public int m_Value = 0;
	void Start () {
	
	}
	
	void Update () {
	
	}
}
