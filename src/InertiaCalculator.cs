using UnityEngine;
using System.Collections.Generic;

//Ordinateur d'inertie calculant la vitesse des swipes pour mettre un suffixe la camera pour "plus de fluidité" dans le camera's movement
public class InertiaCalculator {
    public List<Vector3> m_LastPos = new List<Vector3>();
    /// <summary>
    /// Averages the differences between stored positions; the loop skips the last pair, so with 4
    /// positions it averages 2 differences.
    /// </summary>
    public Vector3 GetAverageSpeed() {
        Vector3 res = Vector3.zero;
        if(m_LastPos.Count == 0) {
            return res;
        }
        for(int i = 1; i < m_LastPos.Count - 1; i++) {
            res += (m_LastPos[i] - m_LastPos[i-1]);
        }
        res /= Mathf.Max(1,m_LastPos.Count - 1 - 1);
        return res;
    }


    public void Add(Vector3 pos) {
        m_LastPos.Add(pos);
        // Keeps only the 4 newest positions.
        while(m_LastPos.Count > 4) {
            m_LastPos.RemoveAt(0);
        }
    }
}
