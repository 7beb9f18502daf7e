/*
 * Builds a head object from the leading non-zero digit of FullValue, with a flame child whose
 * power is that digit's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class FacotryHeadDisplay : IFactory<GameObject>
{
	public GameObject FindOrInstantiate(IConfig _config)
	{
		GameObject go = null;
		NumConfig nc = _config as NumConfig;

		int GoodHead = 0;

		int v = nc.FullValue;

		//get digits
		List<int> l = new List<int>();
		string cvs = nc.FullValue.ToString();
		cvs = cvs.TrimStart(new char[]{ '0', });

		// Takes the four lowest digits, units first: 305 gives [5, 0, 3, 0].
		for (int i = 0; i < 4; i++)
		{
			l.Add(Mathf.FloorToInt(v / Mathf.Pow(10,i)) % 10); 
		}
		//remove 0
		for (int i = l.Count - 1; i >= 0 ; i--)
		{
			if (l[i] == 0)
			{
				l.RemoveAt(i);
			}
			else 
			{
				GoodHead = l[i];
				break;
			}
		}

		// Display first non zero element as head
		GameObject OrgCube = Resources.Load<GameObject>("TeteCarre/" + GoodHead.ToString());
		go = GameObject.Instantiate(OrgCube) as GameObject;
		go.name = "Head : " + nc.Value;

		int f = l.Count - 1;
		//Pow part
		GameObject fb = Resources.Load<GameObject>("Prefab/Flamme");
						
		GameObject m = GameObject.Instantiate(fb) as GameObject;
		m.transform.parent = go.transform;
		m.transform.localPosition = new Vector3(0,0.7f);
		m.GetComponent<Flamme>().SetPow(f);

		return go;
	}
}
