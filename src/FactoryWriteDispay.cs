/*
 * Creates a "Prefab/Write" text object that shows FullValue with its leading zeros trimmed.
 */
using UnityEngine;

public class FactoryWriteDispay : IFactory<GameObject>
{
	public GameObject FindOrInstantiate(IConfig _config)
	{
		GameObject go = null;
		NumConfig nc = _config as NumConfig;
		
		string cvs = nc.FullValue.ToString();
		cvs = cvs.TrimStart(new char[]{ '0', });
		
		GameObject OrgCube = Resources.Load<GameObject>("Prefab/Write");
		go =  GameObject.Instantiate(OrgCube) as GameObject;
		go.name = "Write : " + cvs;
		go.GetComponent<TextMesh>().text = cvs;
		return go;
	}
}
