/*
 * Brick toolbox button: Refresh shows only the m_GOTenPow object at index m_TenPow and sets the
 * child ToolBoxBlocInfo head and the counter to the given value.
 */
using UnityEngine;

public class BT_ToolBox_Brick : BT_Toolbox_Bloc
{

    public string m_BrickKey = "Wood";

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
        GetComponentInChildren<ToolBoxBlocInfo>().SetHead(m_ForcedValue);

        m_CurrentCounter = m_ForcedValue;
    }
}
