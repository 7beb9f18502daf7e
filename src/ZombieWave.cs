/*
 * Runs a timed wave of enemies. Each element spawns once its m_Time has passed since Launch, as a
 * ReceptorFight prefab whose AntiNumbScript takes the element's number, speed, type and behaviour.
 * ZombieWaveManager ticks the current wave every frame.
 */
using System.Collections.Generic;
using UnityEngine;


public class ZombieWave{

    public List<WaveElement> m_LElement = new List<WaveElement>();

    public float m_StartTime = -1f;
    public List<GameObject> m_Instanciated = new List<GameObject>();


    public void Launch()
    {
        m_StartTime = Time.time;
    }

    public void Update()
    {
        // Drops entries whose objects Unity has destroyed, so the count reflects live enemies.
        for (int i = 0; i < m_Instanciated.Count; i++)
        {
            if (m_Instanciated[i] == null)
            {
                m_Instanciated.RemoveAt(i);
            }
        }

        float current_time = Time.time - m_StartTime;
        
        for (int i = 0; i < m_LElement.Count; i++)
        {
            // While no enemy is alive, the wave clock is pulled 0.05 seconds earlier for each
            // element checked, so the next spawn comes sooner.
            if (m_Instanciated.Count == 0)
            {
                m_StartTime -= 0.05f;
            }
            
            // Until Launch runs, m_StartTime is -1, so an element spawns once Time.time + 1
            // exceeds its m_Time.
            if(m_LElement[i].m_Time < current_time)
            {
                Create(m_LElement[i]);
                m_LElement.RemoveAt(i);
            }
        }
        
    }

    public void Create(WaveElement we)
    {
        Debug.Log("Create " + we.m_Value[0] +" ! ");
        GameObject g1 = (GameObject)Resources.Load("Receptor/ReceptorFight");
        Vector3 pos = we.m_PopPosition;

        if (we.m_Behaviour == AntiNumbScript.AntiNumbBehaviour.GoForwardAndStop)
        {
            // Enemies that stop line up to the left, 1.5 units per live enemy, so with two alive
            // the new one starts 3 units left.
            pos = we.m_PopPosition + m_Instanciated.Count * 1.5f * Vector3.left;
        }


        GameObject g2 = (GameObject)GameObject.Instantiate(g1,pos, Quaternion.identity);
        m_Instanciated.Add(g2);
        // Only the first entry of m_Value is used as the needed number.
        g2.GetComponentInChildren<AntiNumbScript>().m_NeededNumb = we.m_Value[0];
        g2.GetComponentInChildren<AntiNumbScript>().m_Speed = we.m_Speed;
        g2.GetComponentInChildren<AntiNumbScript>().m_Type = we.m_WaveType;
        g2.GetComponentInChildren<AntiNumbScript>().m_Behaviour = we.m_Behaviour;
        if (we.m_WaveType == WaveType.Ball)
        {
            g2.GetComponentInChildren<AntiNumbScript>().GetComponent<Rigidbody>().useGravity = false;
        }
        else if (we.m_WaveType == WaveType.Block)
        {
            g2.GetComponentInChildren<AntiNumbScript>().GetComponent<Rigidbody>().useGravity = false;
        }
    }
    
}

public class ZombieWaveManager : MonoBehaviour {
    public ZombieWave m_Current = new ZombieWave();
    public Vector3 m_PopPosition = Vector3.zero;

    static public ZombieWaveManager Instance = null;
	void Start () 
    {
        Instance = this;
	}
	
	void Update () 
    {
        m_Current.Update();
	}
}
