/*
 * Builds a column of background tiles for one layer chosen by m_Key, loading that key's floor and
 * warp prefabs from Resources. It fades the tiles out as SpaceManager's zoom moves from m_Min to
 * m_Max. Start places an optional floor tile, then stacks enough warp tiles to span the parent
 * SpaceManager's MaxScroll. Update retints every created instance each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubSpaceManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		m_ListGO.Add(((GameObject)Resources.Load("Zoom/Sub_"+m_Key.ToString()+"_Floor")));
		m_ListGO.Add(((GameObject)Resources.Load("Zoom/Sub_"+m_Key.ToString()+"_Warp")));
		
		// Instances are scaled by 7 and by m_Key, and GetHeight already includes the key, so this
		// spacing matches one scaled warp tile's height.
		float height =GetHeight(m_ListGO[1])*7f;
		
		Vector3 origin = transform.position + new Vector3(0,height/2f,0);
		
		// Only layers with a key up to 10 get a floor tile under the column.
		if (m_Key <= 10)
		{
			GameObject stock = (GameObject.Instantiate(m_ListGO[0], transform.position + new Vector3(0,7*GetHeight(m_ListGO[0])/2f,-1), Quaternion.identity) as GameObject);
			Vector3 scaleStock = stock.transform.localScale*7f;
			scaleStock*=(float)m_Key;
			
			stock.transform.localScale =scaleStock;
			stock.transform.parent = this.transform;
			m_ListInstance.Add(stock);
		}
		// Reads whatever MaxScroll the parent holds at this moment; the tile count is MaxScroll /
		// (53.76 * key), rounded up.
		float MaxScroll =transform.parent.GetComponent<SpaceManager>().MaxScroll;
		MaxScroll/=53.76f* m_Key;
		MaxScroll = Mathf.Ceil(MaxScroll);
		
		for (int i = 0 ; i < MaxScroll ; i++)
		{
			GameObject gmb = (GameObject.Instantiate(m_ListGO[1], origin + new Vector3(0, i*height, 0), Quaternion.identity) as GameObject);
			Vector3 scaleActu =gmb.transform.localScale*7f;
			scaleActu*=(float)m_Key;
			
			gmb.transform.localScale = scaleActu;
			gmb.transform.parent = this.transform;
			
			m_ListInstance.Add(gmb);
		}
	}
	
    public List<GameObject> m_ListGO = new List<GameObject>();
    public List<GameObject> m_ListInstance = new List<GameObject>();
	
	public float GetHeight(GameObject g) {
		return g.transform.localScale.y * m_Key;
    }
	
	public float m_Min;
	public float m_Max;
	public int m_Key = 1;
    	
    public float coeffAlpha;
	public float percent;
	public float valalpha;
	// Update is called once per frame
	void Update () {
		float zoom = SpaceManager.Instance.m_ZoomCoeff;
		
		float range = (m_Max - m_Min);
		percent = (zoom-m_Min)/ range;
		 
		// Alpha runs from 0.5 at zoom m_Min down to 0 at m_Max, for example 0.25 halfway between.
		coeffAlpha = (zoom-m_Min)/ range * 0.5f;
		coeffAlpha = Mathf.Clamp(coeffAlpha, 0 , 0.5f);
		
		valalpha = 0.5f - coeffAlpha;
		
		for(int i = 0 ; i < m_ListInstance.Count;i++)
		{
			m_ListInstance[i].GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f, valalpha));
		}
	}
}
