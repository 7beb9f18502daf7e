/*
 * Supplies a configured Props component, creating a copy of Prefab/<PrefabName> renamed to that
 * name so later name lookups can find it.
 */
using UnityEngine;

public class FactoryProps : IFactory<IConfigurable>
{
    public FactoryProps()
    { }
    
    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        PropsConfig config = _config as PropsConfig;
        string name = config.PrefabName;

        Props props = null;
        GameObject go = GameObject.Find(name);

        // A new copy is made unless UniqueInstance is set and a same-named object that has a Props
        // component already exists.
        if (!config.UniqueInstance || (go == null || go.GetComponent<Props>() == null))
        {
            GameObject prefab = (GameObject)Resources.Load("Prefab/" + name);
            go = Object.Instantiate(prefab);
            go.name = name;
        }
        props = go.GetComponent<Props>();
        props.Configure(_config);
        return props;
    }
}
