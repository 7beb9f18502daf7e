/*
 * Deactivates m_ToDisable once, when this component starts.
 */
using UnityEngine;


public class AutoDisable : MonoBehaviour
{
    public GameObject m_ToDisable;
    void Start()
    {
        m_ToDisable.SetActive(false);
    }
    void Update()
    {

    }
}
