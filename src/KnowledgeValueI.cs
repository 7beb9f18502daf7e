/*
 * Named integer counter starting at zero, increased by a step of one by default.
 */
using UnityEngine;

public class KnowledgeValueI : KnowledgeBase
{
    public int m_Value;
    public KnowledgeValueI(string _name)
    {
        m_Name = _name;
    }

    public void Increase(int i = 1)
    {
        m_Value += i;
    }
}
