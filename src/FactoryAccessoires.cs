/*
 * Builds an accessory from an AccessoireConfig. It loads the prefab called PrefabName from
 * Resources under m_SubDir, instantiates it, names the instance after the prefab and applies the
 * config to its configurable.
 */
using UnityEngine;

public class FactoryAccessoires : IFactory<IConfigurable>
{

  public FactoryAccessoires()
  {

  }

  public FactoryAccessoires(string _subDir)
  {
      m_SubDir = _subDir;
  }

  private string m_SubDir = "Accessoires";

    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        AccessoireConfig c = _config as AccessoireConfig;

        var model = (GameObject)Resources.Load(m_SubDir + "/" + c.PrefabName);

        var c1 = (GameObject)GameObject.Instantiate(model);

        // Renaming replaces the "(Clone)" suffix that Instantiate adds, so the object's name
        // equals its prefab name.
        c1.name = c.PrefabName;

        IConfigurable conf = c1.GetConfigurable();
        conf.Configure(c);

        return conf;
    }
}
