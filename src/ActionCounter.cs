/*
 * One-shot action that either adds or subtracts one from a shared Counter, or sets it to a fixed
 * value, then ends.
 */
using UnityEngine;

public class ActionCounter : ActionBase {
    public int m_ValueToSet;
    public Counter m_Counter;
    public bool m_DoRelative = true;
    public bool m_DoIncrease =true;

    public class Counter
    {
        public int m_Value;
    }

    public ActionCounter(bool _DoIncrease, Counter _Counter)
    {
        m_DoRelative = true;
        m_DoIncrease = _DoIncrease;
        m_Counter = _Counter;
    }

    public ActionCounter(int _ValueToSet, Counter _Counter)
    {
        m_DoRelative = false;
        m_ValueToSet = _ValueToSet;
        m_Counter = _Counter;
    }


    public override bool Update_LL()
    {
        if (m_DoRelative)
        {
            if (m_DoIncrease)
                m_Counter.m_Value++;
            else
                m_Counter.m_Value--;
        }
        else
        {
            m_Counter.m_Value = m_ValueToSet;
        }
        // Returning false makes the base Update end it after this single step, so each start
        // changes the counter exactly once.
        return false;
    }
}
