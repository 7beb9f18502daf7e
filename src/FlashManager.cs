/*
 * Keeps an ordered list of SWF animations and turns list order into z depth. ShowOnTop moves an
 * entry to index 0, which takes effect at the next UpdatePriority. Each constructor call replaces
 * the static m_Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashManager
{

    public static FlashManager m_Instance;

    public FlashManager()
    {
        m_Instance = this;

    }

    public List<SWF_Animation> m_LTetriblock = new List<SWF_Animation>();

    public void UpdatePriority()
    {
        for (int i = 0; i < m_LTetriblock.Count; i++)
        {
            if (m_LTetriblock[i] != null && m_LTetriblock[i].GetComponentInChildren<SWF_Animation>())
            {
                Vector3 _position = m_LTetriblock[i].GetComponentInChildren<SWF_Animation>().transform.position;
                // The first 20 entries get z from 0 to 0.19 in 0.01 steps, and every later one
                // shares 0.19999999. The z is set on the first SWF_Animation found on the entry or
                // its children.
                if (i < 20)
                {
                    _position.z = i * 0.01f;
                }
                else
                {
                    _position.z = 0.19999999f;
                }
                m_LTetriblock[i].GetComponentInChildren<SWF_Animation>().transform.position = _position;
            }
        }
    }

    public void Add(SWF_Animation t)
    {
        m_LTetriblock.Add(t);
    }

    public void Remove(SWF_Animation t)
    {
        m_LTetriblock.Remove(t);
    }

    public void ShowOnTop(SWF_Animation t)
    {
        if (t == null)
        {
            return;
        }

        m_LTetriblock.Remove(t);
        m_LTetriblock.Insert(0, t);
    }
}
