/*
 * Instantiates a new copy of Prefab/<PrefabName>, configures the component that the
 * GetConfigurable extension returns from it and returns that component.
 */
using UnityEngine;

public class FactoryPrefab : IFactory<IConfigurable>
{
    public FactoryPrefab()
    { }
    
    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefab/" + _config.PrefabName);
        GameObject go = Object.Instantiate(prefab);
        IConfigurable conf = go.GetConfigurable();
        conf.Configure(_config);
        return conf;
    }
}
