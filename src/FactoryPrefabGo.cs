/*
 * Instantiates a prefab under Prefab/ and configures its configurable component, but returns the
 * GameObject itself rather than the component.
 */
using UnityEngine;

public class FactoryPrefabGo : IFactory<GameObject>
{
    string m_PrefabName = string.Empty;

    public FactoryPrefabGo() {}

    public FactoryPrefabGo(string _prefabName)
    {
        m_PrefabName = _prefabName;
    }

    public GameObject FindOrInstantiate(IConfig _config)
    {
        // A prefab name fixed at construction overrides the config's; the empty default means
        // _config.PrefabName is used.
        string prefN = m_PrefabName == string.Empty ? _config.PrefabName : m_PrefabName;


        GameObject prefab = (GameObject)Resources.Load("Prefab/" + prefN);
        GameObject go = Object.Instantiate(prefab);
        IConfigurable conf = go.GetConfigurable();
        conf.Configure(_config);
        return go;
    }
}
