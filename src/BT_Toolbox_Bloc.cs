/*
 * On Start, activates only the m_GOTenPow object whose index equals m_TenPow and hides the others.
 */
using UnityEngine;

public class BT_Toolbox_Bloc : BT_Toolbox_Warp
{
    [SerializeField]
    protected GameObject[] m_GOTenPow;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < m_GOTenPow.Length; i++)
        {
            m_GOTenPow[i].SetActive(m_TenPow == i);
        }
    }
}
