/*
 * Loads an accessory prefab from a Resources subfolder chosen at construction, instantiates a
 * fresh copy renamed to the config's prefab name, and configures its AccessoireBase component.
 */
using UnityEngine;

public class FactoryAccessoiresBase : IFactory<IConfigurable>
{
    /// <summary>
    /// Default subfolder, replaced by the string constructor.
    /// </summary>
    string m_SubDir = "Accessoires";
    public FactoryAccessoiresBase() { }

    public FactoryAccessoiresBase(string _subDir)
    {
        m_SubDir = _subDir;
    }
    
    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        AccessoireBaseConfig config = _config as AccessoireBaseConfig;
        GameObject Prefab = Resources.Load<GameObject>(m_SubDir + "/" + config.PrefabName);
        GameObject go = Object.Instantiate(Prefab);
        go.name = config.PrefabName;
        AccessoireBase c = go.GetComponent<AccessoireBase>();
        c.Configure(config);
        return c;
    }
}
