/*
 * Keeps the master toggle m_Toogle and the group m_LToogle exclusive. When the master is on, the
 * whole group is cleared; when it is off and m_Enableempty is false, the first group toggle is
 * forced on. An empty group is left alone.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MultiToogle : MonoBehaviour {

    [SerializeField]
    private bool m_Enableempty;
    [SerializeField]
    private Toggle m_Toogle;
    [SerializeField]
    private List<Toggle> m_LToogle;

    public void Refresh()
    {
        if( m_LToogle.Count > 0 )
        {
            if( m_Toogle.isOn )
            {
                for( int i = 0; i < m_LToogle.Count; i++ )
                {
                    m_LToogle[i].isOn = false;
                }
            }
            else if( !m_Enableempty )
            {
                m_LToogle[0].isOn = true;
            }
        }
    }
}
