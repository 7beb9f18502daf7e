/*
 * Single shared count table keyed by item name. Add and Remove strip "(Clone)" so instantiated
 * objects count under their prefab name; GetQuantity does not.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Inventory
{

    private Inventory()
    {
    }

    public static Inventory Instance = new Inventory();

    public Dictionary<string, int> m_Stock = new Dictionary<string, int>();

    public void Add (string s, int n)
    {
        s = s.Replace("(Clone)", string.Empty);
        if (! m_Stock.ContainsKey(s))
        {
            m_Stock.Add(s, n);
        }
        else
        {
            m_Stock[s] += n;
        }
    }
    public void Remove (string s,int n)
    {
        s = s.Replace("(Clone)", string.Empty);
        if (!m_Stock.ContainsKey(s))
        {
            // Removing from a missing key stores a negative count; for example, Remove("Star", 1)
            // on an empty stock gives -1.
            m_Stock.Add(s, - n);
        }
        else
        {
            m_Stock[s] -= n;
        }
    }
    public int GetQuantity (string s)
    {
        if (!m_Stock.ContainsKey(s))
        {
            return 0;
        }
        return m_Stock[s];
    }
    public List <string> GetKeyList ()
    {
        return m_Stock.Keys.ToList ();
    }
}
