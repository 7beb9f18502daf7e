/*
 * World map screen. Start shows clouds over the planets beyond the current one, gives the current
 * planet a portal, and lays out one level icon per level on each planet. Update pumps its touch
 * manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScWorldMap : MonoBehaviour {

	public GameObject m_IconLevel_ToDo;
	public GameObject m_IconLevel_Doing;
	public GameObject m_IconLevel_Done;
	public MultiTouchMgr2 m_MultiT = new MultiTouchMgr2();
	public List<GameObject> m_LCloud=new List<GameObject>();
	public List<GameObject> m_LPlanet=new List<GameObject>();

	void	Start()
	{
		m_MultiT.ManualStart();
		Debug.Log(LevelGenerator.CurrentMapZ);

		for(int i=0;i<m_LCloud.Count;i++)
		{
			// A cloud is active when its index is above CurrentMapZ: with Z at 1, clouds 0 and 1
			// are hidden and clouds 2 onward are shown.
			m_LCloud[i].SetActive(LevelGenerator.CurrentMapZ +1 <= i);
			if(LevelGenerator.CurrentMapZ == i)
			{
				m_LPlanet[i].AddComponent<BT_Portal>();
				Debug.Log("go "+i);
			}
		}
		SetupPlanet();
	}

	public void		SetupPlanet()
	{
		for(int l=0;l<m_LPlanet.Count;l++)
		{
			int NbLevel=LevelGenerator.Instance.m_LevelMap[l].Count;
			for(int i=0;i<NbLevel;i++)
			{
				GameObject go=m_IconLevel_ToDo;
				if(l == LevelGenerator.CurrentMapZ)
				{
					if( i< LevelGenerator.CurrentMapY)
					{
						go = m_IconLevel_Done;
					}
					else if(i==LevelGenerator.CurrentMapY)
					{
						go = m_IconLevel_Doing;
					}
				}
				if(l < LevelGenerator.CurrentMapZ)
				{
					go=m_IconLevel_Done;
				}
				GameObject o=(GameObject)Instantiate(go,Vector3.zero,Quaternion.identity);

				// Icons form a five-column grid centred on the planet at z -1. With 12 levels,
				// level 7 gets x 2-2=0 and y 1-1=0.
				Vector3 v=new Vector3((i%5),Mathf.Floor(i/5),-1);
				v.x-=2;
				v.y-=Mathf.Floor(NbLevel/5)/2;
				o.transform.position=m_LPlanet[l].transform.position+v;
				o.transform.parent=m_LPlanet[l].transform;
			}
		}
	}

	void	Update()
	{
		m_MultiT.ManualUpdate();
	}
}
