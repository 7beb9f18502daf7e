/*
 * Each frame, sets RocketScript.CurrentSelected to the shop item whose collider contains the
 * mouse, or to null when none does.
 */
using UnityEngine;
public class ScZoom : ScBase {
	
	// Use this for initialization
	void Start () 
	{
		BaseStart();
}

	// Update is called once per frame
	void Update () 
	{
		BaseUpdate();

		Vector3 v=Camera.main.ScreenToWorldPoint(Input.mousePosition+new Vector3(0,0,15));

		RocketScript.CurrentSelected=null;
		for(int i=0;i<RocketScript.m_LShop.Count;i++)
		{
			// The point's z is set to each collider's centre so only x and y decide a hit, and the
			// last matching shop wins.
			v.z=RocketScript.m_LShop[i].GetComponent<Collider>().bounds.center.z;
			if(RocketScript.m_LShop[i].GetComponent<Collider>().bounds.Contains(v))
			{
				RocketScript.CurrentSelected=RocketScript.m_LShop[i];
			}
		}
	}

	void FixedUpdate()
	{
		BaseFixedUpdate();
	}
}
