/*
 * Holds a named, fixed-size two-dimensional grid of integer counters, all starting at zero, which
 * callers increase, overwrite, measure per dimension or read as the live array.
 */
using UnityEngine;

public class KnowledgeArray2I : KnowledgeBase
{
    private int[,] m_Data;
    public KnowledgeArray2I(string _name, int _ArraySize1, int _ArraySize2)
    {
        m_Name = _name;
        m_Data = new int[_ArraySize1,_ArraySize2];
    }
    public void Increase(int _X, int _Y, int _HowMuch = 1)
    {
        m_Data[_X,_Y] += _HowMuch;
    }

    public void SetValue(int _X, int _Y, int _HowMuch)
    {
        m_Data[_X, _Y] = _HowMuch;
    }
    public int GetLength(int _Dim)
    {
        return m_Data.GetLength(_Dim);
    }

    public int[,] GetData()
    {
        return m_Data;
    }
}
