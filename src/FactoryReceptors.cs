/*
 * Instantiates a receptor prefab chosen by the config's receptor type, configures its ReceptorBase
 * component and registers it with the receptor container supplied at construction, so the
 * container knows of each receptor this factory creates.
 */
using UnityEngine;

public class FactoryReceptors : IFactory<IConfigurable>
{

    ReceptorContainers m_RcptMgr;

    public FactoryReceptors(ReceptorContainers _rcptMgr)
    {
        m_RcptMgr = _rcptMgr;
    }

    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        ReceptorConfig config = _config as ReceptorConfig;
        GameObject Prefab = null;
        // ROD loads Receptor/ReceptorRod and BALL loads Receptor/ReceptorBall.
        switch (config.RType)
        {
            case ReceptorBase.ReceptorType.ROD:
                Prefab = Resources.Load<GameObject>("Receptor/ReceptorRod");
                break;
            case ReceptorBase.ReceptorType.BALL:
                Prefab = Resources.Load<GameObject>("Receptor/ReceptorBall");
                break;
        }

        GameObject go = Object.Instantiate(Prefab);

        ReceptorBase rcpt = go.GetComponent<ReceptorBase>();
        rcpt.Configure(config);
        m_RcptMgr.RegisterReceptor(rcpt);
        return rcpt;
    }
}
