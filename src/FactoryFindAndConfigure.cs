/*
 * Looks up the first scene object of type U and configures it only when that component also
 * implements IConfigurable; otherwise it returns null and instantiates nothing.
 */
using UnityEngine;

public class FactoryFindAndConfigure<U> : IFactory<IConfigurable> where U : MonoBehaviour
{
    public FactoryFindAndConfigure()
    { }
    
    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        MonoBehaviour obj = Object.FindObjectOfType<U>();
        IConfigurable conf = null;
        if (obj != null && obj is IConfigurable)
        {
            conf = obj as IConfigurable;
            conf.Configure(_config);
        }

        return conf;
    }
}
