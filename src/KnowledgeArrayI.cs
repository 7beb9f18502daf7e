/*
 * Holds a named, fixed-size row of integer counters starting at zero; GetData hands out the live
 * array, so writes through it change the stored values.
 */
using UnityEngine;

public class KnowledgeArrayI : KnowledgeBase
{
    private int[] m_Data;
    public KnowledgeArrayI(string _name, int _ArraySize)
    {
        m_Name = _name;
        m_Data = new int[_ArraySize];
    }
    public void Increase(int _Which, int _HowMuch = 1)
    {
        m_Data[_Which] += _HowMuch;
    }

    public void SetValue(int _Which, int _HowMuch = 1)
    {
        m_Data[_Which] = _HowMuch;
    }

    public int GetLength()
    {
        return m_Data.Length;
    }

    public int[] GetData()
    {
        return m_Data;
    }
}
