/*
 * Only finds and never creates: configures the ProgressionDisplayer on the scene object named
 * "Progression" and returns it, or returns null when that object is absent.
 */
using UnityEngine;

public class FactoryProgressionDisplayer : IFactory<IConfigurable>
{
    public FactoryProgressionDisplayer ()
    { }

    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        GameObject go = GameObject.Find("Progression");
        if (go == null)
        {
            return null;
        }

        ProgressionDisplayer progy = go.GetComponent<ProgressionDisplayer>();
        progy.Configure(_config);
        return progy;
    }
}
