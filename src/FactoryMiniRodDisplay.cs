/*
 * Picks a mini-number prefab from the leading non-zero digit of FullValue, looking at its four
 * lowest digits.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactoryMiniRodDisplay : IFactory<GameObject>
{
	public GameObject FindOrInstantiate(IConfig _config)
	{
		GameObject go = null;
		NumConfig nc = _config as NumConfig;

		//convert Val into correct head
		int GoodHead = 0;
		
		int v = nc.FullValue;
		
		//get digits
		List<int> l = new List<int>();
		string cvs = nc.FullValue.ToString();
		cvs = cvs.TrimStart(new char[]{ '0', });
		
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
		GameObject OrgCube = Resources.Load<GameObject>("Prefab/mininumb" + GoodHead.ToString("00"));
		go = GameObject.Instantiate(OrgCube) as GameObject;
		go.name = "Mininumb : " + nc.Value;
		
		return go;
	}
}
