/*
 * Scene prop that saves itself to and restores itself from a PropsConfig through IConfigurable.
 * GetConfig records the name without (Clone), the position, the parent's name and the uniqueness
 * flag. Configure applies these back and reparents under the named object when one exists. The
 * virtual _LL methods let subclasses extend both directions.
 */
using UnityEngine;

public class Props : MonoBehaviour , IConfigurable
{
    public GameObject m_Render;
    public bool m_UniqueInstance;
    [SerializeField]
    private string m_RootObjName = string.Empty;
    // Use this for initialization

    void Start()
    {
        // On start the prop reattaches to the stored root name, which comes from the inspector or
        // from an earlier Configure or GetConfig. If no object has that name, the parent is left
        // unchanged.
        if (m_RootObjName != string.Empty && GameObject.Find(m_RootObjName))
        {
            gameObject.transform.parent = GameObject.Find(m_RootObjName).transform;
        }
    }
     public bool CanConfig(IConfig _conf)
    {
        return CanConfig_LL(_conf);
    }
    protected virtual bool CanConfig_LL(IConfig _conf)
    {
        return _conf is PropsConfig;
    }
    public void Configure(IConfig _config)
    {
        Config_LL(_config);
    }
    protected virtual void Config_LL(IConfig _config)
    {
        // The as cast yields null for other config types, and the next line would then throw, so
        // callers check CanConfig first.
        PropsConfig conf = _config as PropsConfig;
        if (conf.RootObject != string.Empty)
        {
            m_RootObjName = conf.RootObject;
            // Attaches to the named parent when an object of that name exists.
            GameObject root = GameObject.Find(conf.RootObject);
            if (root != null)
            {
                gameObject.transform.parent = root.transform;
            }
        }
        // Using PrefabName as the object name means a later GetConfig returns the same name.
        gameObject.name = conf.PrefabName;
        gameObject.transform.position = conf.Position;
        m_UniqueInstance = conf.UniqueInstance;
    }
    protected virtual IConfig GetConfig_LL()
    {
        PropsConfig conf = new PropsConfig();
        // Removes the (Clone) suffix that Instantiate appends, so the saved name matches the
        // prefab name.
        conf.PrefabName = gameObject.name.Replace("(Clone)", string.Empty);
        conf.Position = gameObject.transform.position;
        if (transform.parent != null)
        {
            // Reading the config also refreshes m_RootObjName. With no parent, RootObject stays
            // empty, so restoring it skips reparenting.
            m_RootObjName = transform.parent.name;
            conf.RootObject = m_RootObjName;
        }
        conf.UniqueInstance = m_UniqueInstance;
        return conf;
    }
    public IConfig GetConfig()
    {
        return GetConfig_LL();
    }
}

public class PropsConfig : IConfig
{
    /// <summary>
    /// Empty strings are the "not set" markers that Config_LL and Start test against.
    /// </summary>
    public PropsConfig() {
        RootObject = string.Empty;
        PrefabName = string.Empty;
        Position = Vector3.zero;
        UniqueInstance = false;
    }

    public string PrefabName { get; set; }
    public string RootObject { get; set; }
    public Vector3 Position { get; set; }
    public bool UniqueInstance { get; set; }
   
}
