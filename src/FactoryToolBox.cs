/*
 * Keeps one toolbox per toolbox name: it reuses the one ToolBoxMgr has registered under
 * config.ToolBoxName, or else instantiates Prefab/<PrefabName> and registers it, then configures
 * and returns it.
 */
using UnityEngine;

public class FactoryToolBox : IFactory<IConfigurable>
{
    public FactoryToolBox()
    {}

	public IConfigurable FindOrInstantiate (IConfig _config)
	{
        ToolBoxConfig config = _config as ToolBoxConfig;
        string name = config.PrefabName;

        ToolBox t = null;
        if ((t = ToolBoxMgr.GetToolBox(config.ToolBoxName)) == null)
        {
            GameObject prefab = (GameObject)Resources.Load("Prefab/" + name);
            GameObject go = Object.Instantiate(prefab);

            t = go.GetComponent<ToolBox>();
            ToolBoxMgr.RegisterToolBox(config.ToolBoxName, t);
        }

        t.Configure(config);
        return t;
	}

}
