/*
 * Reuses the scene object named "Cardinette" if one exists, otherwise instantiates
 * Prefab/Cardinette and renames it so later calls find it; either way its CardiScript is
 * reconfigured and returned.
 */
using UnityEngine;

public class FactoryCardinette : IFactory<IConfigurable>
{
    public FactoryCardinette()
    { }
    
    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        GameObject go = GameObject.Find("Cardinette");

        if (go == null)
        {
            GameObject prefab = (GameObject)Resources.Load("Prefab/Cardinette");
            go = Object.Instantiate(prefab);
            go.name = "Cardinette";
        }

        CardiScript cardi = go.GetComponent<CardiScript>();
        cardi.Configure(_config);
        return cardi;
    }
}
