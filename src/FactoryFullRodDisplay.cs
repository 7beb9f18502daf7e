/*
 * Instantiates the "Prefab/Rod" prefab and configures it with the given config.
 */
using UnityEngine;

public class FactoryFullRodDisplay : IFactory<GameObject>
{
	public GameObject FindOrInstantiate(IConfig _config)
	{
		GameObject OrgTetris = Resources.Load ("Prefab/Rod") as GameObject;
		GameObject go = GameObject.Instantiate(OrgTetris) as GameObject;

		IConfigurable c = go.GetConfigurable();
		c.Configure(_config);
		return go;
	}
}
