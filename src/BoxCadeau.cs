/*
 * Gift box that hands out a Reward when touched. CreateBox instantiates the "Prefab/Cadeau"
 * resource and gives it the reward and the factory. On touch, each reward config is placed at the
 * box position with z = 0 under the "World" root and found or instantiated through the factory.
 * Then the reward's event fires, and the box is destroyed and replaced by an explosion effect.
 */
using UnityEngine;

public class BoxCadeau : Touchable 
{
	[SerializeField]
	private GameObject m_BoxExplosionFxPrefab;
	
	protected Reward m_Reward;
	protected FactoryRegister<IConfigurable> m_Factory;
	
	private bool needOneUpdate = true;

	public override void OnTouchDown()
	{
		base.OnTouchDown();

		// Touches are ignored until the box has been through one Update, so a touch in the frame
		// the box appears does not open it.
		if (needOneUpdate)
			return;

		SoundMgr.PlaySoundOnCam("Sound/woodenBox");
		SoundMgr.PlaySoundOnCam("Sound/ouais");
		
		
		// récupérer les rewards
		for ( int i=0; i<m_Reward.LRewards.Count; i++)
		{
			Vector3 destination = transform.position;
			destination.z = 0;
			m_Reward.LRewards[i].Position = destination;
            m_Reward.LRewards[i].RootObject = "World";
			m_Factory.FindOrInstantiate( m_Reward.LRewards[i]);
		}
		
		if (m_Reward.m_Event != null)
			m_Reward.m_Event();
		
		// Destroy
		Destroy (gameObject);
		
		// action
		Instantiate( m_BoxExplosionFxPrefab, transform.position, Quaternion.identity);
	}
	
	public static BoxCadeau CreateBox( Reward _rwd, FactoryRegister<IConfigurable> _Factory)
	{
		GameObject boxPrefab = Resources.Load<GameObject>("Prefab/Cadeau");
		
		boxPrefab = (GameObject) GameObject.Instantiate(boxPrefab);
		
		BoxCadeau c = boxPrefab.GetComponent<BoxCadeau>();
		c.m_Factory = _Factory;
		c.m_Reward = _rwd;
		
		return c;
	}
	
	void Update ()
    {
		needOneUpdate = false;
    }
}
