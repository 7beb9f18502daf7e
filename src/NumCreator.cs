/*
 * At start, asks NumFactory to create the configured number at this object's position, then
 * destroys itself.
 */
using UnityEngine;

public class NumCreator : MonoBehaviour {

    [SerializeField] NumFactory.NumType m_Type;
    [SerializeField] int m_Value;
    [SerializeField] bool m_TenPow;

	void Start ()
    {
        NumFactory.Instance.Create(m_Value, m_Type, transform.position, m_TenPow);

        Destroy(gameObject);
    }
}
