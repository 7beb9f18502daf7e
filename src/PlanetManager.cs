/*
 * Owns the goal planets. NewGoal spawns planets at random heights, which also serve as their
 * values, and shows the popup. RocketScript asks for unreached planets and reports landings
 * through JustReach, then requests a fresh goal once every planet is reached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class PlanetManager : MonoBehaviour
{
    static public PlanetManager Instance = null;
    void Start()
    {
        Instance = this;
        NewGoal(4);
    }


    public GameObject m_PlanetPrefab;
    public Rocket_Popup m_Popup;
    public List< Planet_Script> m_LPlanet= new List<Planet_Script>();

    public Planet_Script CreatePlanet(float f){
        GameObject g = (GameObject)Instantiate(m_PlanetPrefab, new Vector3( 0f, f, 0f), Quaternion.identity);
        m_LPlanet.Add(g.GetComponent<Planet_Script>());
        Planet_Script ps = m_LPlanet.Last();

        // The value is the spawn height, so a planet at y 2500 is worth 2500.
        ps.m_Value = (int)f;

        return ps;
    }

    public void NewGoal(int nb)
    {
        for (int i = 0; i < nb; i++)
        {//popup

            // Integer Random.Range excludes 10000, so values have four digits; the popup text is
            // overwritten on each pass and ends up showing the last value.
            int rand = Random.Range(1000, 10000);

            Planet_Script ps = CreatePlanet(rand);

            if (i % 2 == 0)
            {
                ps.GetComponentInChildren<SpacePointDisplayer>().m_FadeMax = 30000f;
            }
     

            m_Popup.m_TextMesh.text = rand.ToString();


            m_Popup.gameObject.SetActive( true);
        }
    }

    public List<Planet_Script> GetUnreachedList()
    {
        return m_LPlanet.Where(x => x.m_Reached == false).ToList();
    }

    public void JustReach(int v)
    {
        for (int i = 0; i < m_LPlanet.Count; i++)
        {
            // Every planet with exactly this value is marked, so duplicates are reached together.
            if (m_LPlanet[i].m_Value == v)
            {
                m_LPlanet[i].m_Reached = true;
                m_LPlanet[i].GetComponentInChildren<TextMesh>().text = "X";
  
                m_LPlanet[i].transform.FindChild("Shadow").gameObject.SetActive(false);
            }
        }
    }
}
