/*
 * Builds the table of factories by registering one factory per config type; the receptor container
 * passed in goes only to the receptor factory, which registers each receptor it creates.
 */
using UnityEngine;

public class FactoryRDesign : FactoryRegister<IConfigurable>
{

    public FactoryRDesign(ReceptorContainers _rctMgr)
    {
        RegisterFactory(typeof(MovablePropsConfig), new FactoryMovable());
        // The number factory is a shared singleton instance rather than a new object.
        RegisterFactory(typeof(NumConfig), NumFactory.Instance);
        RegisterFactory(typeof(CardinetteConfig), new FactoryCardinette());
        RegisterFactory(typeof(ToolBoxConfig), new FactoryToolBox());
        RegisterFactory(typeof(PropsConfig), new FactoryProps());
        RegisterFactory(typeof(ReceptorConfig), new FactoryReceptors(_rctMgr));
        RegisterFactory(typeof(AccessoireConfig), new FactoryAccessoires());
        // AccessoireNumsConfig loads from the "AccessoiresNooms" subfolder, while
        // AccessoireBaseConfig uses the default "Accessoires" subfolder.
        RegisterFactory(typeof(AccessoireNumsConfig), new FactoryAccessoiresBase("AccessoiresNooms"));
        RegisterFactory(typeof(AccessoireBaseConfig), new FactoryAccessoiresBase());
        RegisterFactory(typeof(FlecheAnimConfig), new FactoryPrefab());
        RegisterFactory(typeof(TutoSliceConfig), new FactoryPrefab());
        RegisterFactory(typeof(PreSchoolConfig), new FactoryLvlPS());
        RegisterFactory(typeof(ProgressionDisplayerConfig), new FactoryProgressionDisplayer());
        RegisterFactory(typeof(MainMapConfig), new FactoryFindAndConfigure<BT_MapMain>());
    }
}
