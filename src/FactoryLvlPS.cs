/*
 * Configures the scene's ScPreSchool instance if one is found and returns it, or returns null;
 * nothing is instantiated.
 */
using UnityEngine;

public class FactoryLvlPS : IFactory<IConfigurable>
{
    public FactoryLvlPS()
    { }
    
    public IConfigurable FindOrInstantiate(IConfig _conf)
    {
        ScPreSchool schPS = Object.FindObjectOfType<ScPreSchool>();
        if (schPS != null)
        {
            schPS.Configure(_conf);
        }

        return schPS;
    }
}
