/*
 * Instantiates a new copy of Prefab/Item/<PrefabName> on every call, without renaming it or
 * reusing scene objects, then configures and returns its MovableProps component.
 */
using UnityEngine;

public class FactoryMovable : IFactory<IConfigurable>
{

    public FactoryMovable()
    { }
    
    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        string name = _config.PrefabName;
        GameObject prefab = (GameObject)Resources.Load("Prefab/Item/" + name);
        GameObject go = Object.Instantiate(prefab);

        MovableProps props = go.GetComponent<MovableProps>();
        props.Configure(_config);
        return props;
    }
}
