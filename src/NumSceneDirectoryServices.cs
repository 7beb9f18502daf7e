/*
 * Scene-wide service hub reached through a static instance. Awake registers every ReceptorBase
 * found in the scene and builds two factories over that registry. It then wraps each factory in
 * its own config serializer. Per-frame Update drives the action, sound and flash managers, and
 * FixedUpdate drives the action manager's physics step.
 */
using UnityEngine;

public class NumSceneDirectoryServices : MonoBehaviour
{

	public static NumSceneDirectoryServices m_Instance;

	/// <summary>
	/// FindObjectsOfType only sees objects active at this moment, so receptors enabled later are
	/// not registered here.
	/// </summary>
	void Awake() {
		m_Instance = this;

		m_ActionMgr.Start();
		m_RcptMgr = new ReceptorContainers();
		m_RcptMgr.RegisterReceptor(GameObject.FindObjectsOfType<ReceptorBase>());

		m_DesignFactory = new FactoryRDesign(m_RcptMgr);
		m_StateFactory = new FactoryRDesign(m_RcptMgr);

		m_ConfigSerializorDesgin = new ConfigSerializor(m_DesignFactory);
		m_ConfigSerializorState = new ConfigSerializor(m_StateFactory);
	}
	
	
	public FactoryRegister<IConfigurable> m_DesignFactory;
	public FactoryRegister<IConfigurable> m_StateFactory;
	
	public IConfigSerializor m_ConfigSerializorDesgin;
	public IConfigSerializor m_ConfigSerializorState;
	
	public ReceptorContainers m_RcptMgr;
	public ActionMgr m_ActionMgr = new ActionMgr();
	public FlashManager m_NumbManager = new FlashManager();
	public StoneMgr m_StoneMgr = new StoneMgr();

	void Update() {
		m_ActionMgr.Update();
		NbrSoundMgr.Update ();
		m_NumbManager.UpdatePriority();
	}
	
	void FixedUpdate() {
		m_ActionMgr.FixedUpdate();
	}


}
