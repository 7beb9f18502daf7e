/*
 * Refresh shows only the m_GOTenPow object at index m_TenPow and sets the serialized
 * ToolBoxBlocInfo head and the counter to the given value.
 */
using UnityEngine;

public class BT_ToolBox_Specific : BT_Toolbox_Bloc
{

    [SerializeField]
    ToolBoxBlocInfo m_TlbInfo;

    // Use this for initialization
    void Start ()
    {
        Refresh (m_ForcedValue);		
	}
	
    public void Refresh (int f)
    {
        m_ForcedValue = f;
        for (int i = 0; i < m_GOTenPow.Length; i++)
        {
            m_GOTenPow[i].SetActive(m_TenPow == i);
        }
        m_TlbInfo.SetHead(m_ForcedValue);
        m_CurrentCounter = m_ForcedValue;
    }
}
