/*
 * Keeps knowledge entries in a list and finds one by exact name with a linear scan, returning the
 * first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class KnowledgeMap
{
    protected List<KnowledgeBase> m_Map = new List<KnowledgeBase>();

    public KnowledgeBase GetKnowledge(string _name)
    {
        for(int i = 0; i < m_Map.Count; i++)
        {
            if(m_Map[i].m_Name == _name)
            {
                return m_Map[i];
            }
        }

        return null;
    }
}
