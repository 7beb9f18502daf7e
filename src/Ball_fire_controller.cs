/*
 * Spawns copies of a prefab as children, fanned evenly around z, and shows or hides all of them
 * together.
 */
using System.Xml.Serialization;
using UnityEngine;

public class Ball_fire_controller : MonoBehaviour
{
    public GameObject m_PrefabBase;
    // Use this for initialization
    public void Setup(int _tenPow)
    {
        // With _tenPow 4 the step is 90, so the copies sit at 0, 90, 180 and 270 degrees. With 0
        // the loop never runs.
        float step = 360f / _tenPow;
        for (int i = 0; i < _tenPow; i++)
        {
            GameObject g = (GameObject)Instantiate(m_PrefabBase, this.transform.position, Quaternion.Euler(0, 0, i * step));
            g.transform.parent = this.transform;
        }
    }
    public void Display(bool _value)
    {
        foreach(Transform o in this.transform)
        {
            // Every child transform must carry a Renderer.
            o.GetComponent<Renderer>().enabled = _value;
        }
    }

}
