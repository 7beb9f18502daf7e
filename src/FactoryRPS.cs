/*
 * Maps each configuration type to the factory that builds its objects, registering every pair when
 * the registry is constructed. Two config types share the generic FactoryPrefab, and the nums
 * accessory config reuses the base accessory factory with a fixed name argument.
 */
using UnityEngine;

public class FactoryRPS : FactoryRegister<IConfigurable>
{
    public FactoryRPS()
    {
        RegisterFactory(typeof(MovablePropsConfig), new FactoryMovable());
        // NumConfig uses the shared NumFactory instance rather than a new factory.
        RegisterFactory(typeof(NumConfig), NumFactory.Instance);
        RegisterFactory(typeof(CardinetteConfig), new FactoryCardinette());
        RegisterFactory(typeof(ToolBoxConfig), new FactoryToolBoxState());
        RegisterFactory(typeof(PropsConfig), new FactoryProps());
        RegisterFactory(typeof(AccessoireConfig), new FactoryAccessoires());
        RegisterFactory(typeof(AccessoireNumsConfig), new FactoryAccessoiresBase("AccessoiresNooms"));
        RegisterFactory(typeof(AccessoireBaseConfig), new FactoryAccessoiresBase());
        RegisterFactory(typeof(FlecheAnimConfig), new FactoryPrefab());
        RegisterFactory(typeof(TutoSliceConfig), new FactoryPrefab());
        RegisterFactory(typeof(PreSchoolConfig), new FactoryLvlPS());
        RegisterFactory(typeof(ProgressionDisplayerConfig), new FactoryProgressionDisplayer());
        RegisterFactory(typeof(MainMapConfig), new FactoryFindAndConfigure<BT_MapMain>());
    }
}
