/*
 * Gathers IConfigurable components, dumps their configs and turns them into a string with a
 * JsonSerializor. The reverse path deserializes a config list and passes each config to the
 * factory register, which finds or creates a configurable. m_LInstantiated is the shared working
 * list. The Register methods add to it without duplicates, Dump reads it, and Serialize and
 * SerializeScene clear and refill it before dumping. The static overloads fill a list the caller
 * passes in instead.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using VALROVIA.Persistence;

public class ConfigSerializor : IConfigSerializor
{
    /// <summary>
    /// Registration order here sets the order of the configs that Dump returns.
    /// </summary>
    List<IConfigurable> m_LInstantiated = new List<IConfigurable>();
    FactoryRegister<IConfigurable> m_FactoryR;
    ISerializor<string> m_Serializor;

    public ConfigSerializor(FactoryRegister<IConfigurable> _factory)
    {
        m_Serializor = new JsonSerializor();
        m_FactoryR = _factory;
    }

    public static void RegisterConfigurable(GameObject _Root, ref List<IConfigurable> _LConf)
    {
        // GetComponentsInChildren also returns components on _Root itself, and by default skips
        // inactive objects.
        MonoBehaviour[] LMono = _Root.GetComponentsInChildren<MonoBehaviour>();
        for (int i = 0; i < LMono.Length; i++)
        {
            if (LMono[i] is IConfigurable)
                RegisterConfigurable_LL( LMono[i] as IConfigurable, ref _LConf);
        }
    }

    public static void RegisterConfigurable( ref List<IConfigurable> _LConf, params IConfigurable[] _conf)
    {
        for (int i = 0; i < _conf.Length; i++)
            RegisterConfigurable_LL(_conf[i], ref _LConf);
    }

    static private void RegisterConfigurable_LL(IConfigurable _conf, ref List<IConfigurable> _LConf)
    {
        // Contains compares with Equals, so a configurable that is already registered is not added
        // again.
        if (!_LConf.Contains(_conf))
            _LConf.Add(_conf);
    }

    public void RegisterAllConfigurable( ref List<IConfigurable> _LConf)
    {
        // Scans the active MonoBehaviours in the loaded scenes and adds the IConfigurable ones to
        // m_LInstantiated.
        MonoBehaviour[] LO = Object.FindObjectsOfType<MonoBehaviour>();
        for (int i = 0; i < LO.Length; i++)
        {
            if (LO[i] is IConfigurable)
                RegisterConfigurable_LL(LO[i] as IConfigurable, ref m_LInstantiated);
        }
    }

    public void RegisterConfigurable(GameObject _Root)
    {
        RegisterConfigurable(_Root, ref m_LInstantiated);     
    }
    public void RegisterConfigurable(params IConfigurable[] _conf)
    {
        RegisterConfigurable(ref m_LInstantiated, _conf);
    }

    public List<IConfig> Dump()
    {
        List<IConfig> lConfig = new List<IConfig>();
        foreach (IConfigurable c in m_LInstantiated)
        {
            lConfig.Add(c.GetConfig());
        }

        return lConfig;
    }

    public List<IConfigurable> Populate(List<IConfig> _lConfig)
    {
        List<IConfigurable> lConfigurable = new List<IConfigurable>();
        foreach (IConfig c in _lConfig)
        {
            // Returns one configurable per config, in input order. Whether an existing one is
            // reused or a new one is made depends on the factory register.
            IConfigurable conf = m_FactoryR.FindOrInstantiate(c);
            lConfigurable.Add(conf);
        }

        return lConfigurable;
    }

    public List<IConfigurable> Populate(string _data)
    {
        List<IConfig> lConfig = m_Serializor.Deserialize <List<IConfig>>(_data);
        // A failed or empty deserialization that yields null returns null here, not an empty list.
        if(lConfig != null)
            return this.Populate(lConfig);

        return null;
    }


    public List<IConfigurable> GetSceneConfigurable(List<string> _OnlyTypes = null, List<string> _NoTypes = null)
    {
        List<IConfigurable> lConf = new List<IConfigurable>();

        MonoBehaviour[] lMono = Object.FindObjectsOfType<MonoBehaviour>();
        for (int i = 0; i < lMono.Length; i++)
        {
            if (lMono[i] is IConfigurable)
            {
                // Filters compare the full, namespace-qualified type name. A null or empty list
                // turns that filter off. A type named in both lists is excluded.
                if (_OnlyTypes == null || _OnlyTypes.Count == 0 || _OnlyTypes.Contains(lMono[i].GetType().ToString()))
                {
                    if (_NoTypes == null || _NoTypes.Count == 0 || !_NoTypes.Contains(lMono[i].GetType().ToString()))
                    {
                        lConf.Add(lMono[i] as IConfigurable);
                    }
                }
            }
        }
        return lConf;
    }

    public string Serialize(List<IConfigurable> _lConfigurable)
    {
        // Clearing first means only the configurables passed in are dumped, and it drops anything
        // registered earlier.
        m_LInstantiated.Clear();
        this.RegisterConfigurable(_lConfigurable.ToArray());
        List<IConfig> lConfig = this.Dump();
        return m_Serializor.Serialize(lConfig );
    }

    public string SerializeScene(params string[] _doNotSerialze)
    {
       
        m_LInstantiated.Clear();
        this.RegisterAllConfigurable( ref m_LInstantiated);

        List<string> lDoNotSer = _doNotSerialze.ToList();
        for (int i = 0; i < m_LInstantiated.Count; i++ )
        {
            string className = m_LInstantiated[i].GetType().ToString();
            
            if ( lDoNotSer.Contains(className))
            {
                m_LInstantiated.RemoveAt(i);
                // RemoveAt moves the next element down into slot i, and the decrement makes the
                // loop check it. For example, removing at 2 shifts the old item 3 into 2, which is
                // tested next.
                i--;
            }
        }

        List<IConfig> lConfig = this.Dump();
        string serializedConfig = m_Serializor.Serialize(lConfig);
        return serializedConfig;
    }

    public void Clear()
    {
        m_LInstantiated.Clear();
    }

  }
