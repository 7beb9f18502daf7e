/*
 * One output slot of a BuildingGenerator. Do spawns its m_Output item at the slot, keeps it in
 * m_Slot, and plays fireworks and a cash-register sound. Update counts the slot as full while that
 * object stays within one unit of it. When the object is moved away, the slot clears m_Slot and
 * raises AskReset once. The generator reads isFull and AskReset and destroys m_Particle when it
 * resets.
 */
using UnityEngine;

public class BuildingGeneratorSlot : BuildingBase {

	void Start ()
	{
		Fill();
	}
	public GameObject m_Slot;
	public bool AskReset = false;
	public bool isFull = false;
	/// <summary>
	/// Last frame's isFull value, so AskReset is raised only on the change from full to empty, not
	/// on every empty frame.
	/// </summary>
	private bool lastIsFull = false;
	
	// FX

	public GameObject m_Particle;

	/** What receive this building */
	public EconomicData m_Output = new EconomicData(1, "Star");
	
	void Update ()
	{
		if(m_Slot == null)
		{
			isFull = false;
		}
		else
		{
			float distMax = 1.0f;
			isFull = true;
			// Vector2.Distance ignores z. A slot at (0,0,0) and an item at (0.6,0.8,-5) are 1.0
			// apart, so the slot is still full.
			if (Vector2.Distance(m_Slot.transform.position, transform.position) > distMax)
			{
				m_Slot = null;
				isFull = false;
			}
		}

		if(lastIsFull && !isFull)
		{
			AskReset = true;
		}

		lastIsFull = isFull;
	}

	private void Firework()
	{
		GameObject pref = (GameObject)Resources.Load("Prefab/Fx/Firework");						
		Vector3 pos = transform.position; 
		pos.z += -600; 
		// -10 == camera pos, so we put position to camera max + plus, so they are INSIDE the camera (we don't change the axis)
		GameObject goFireWork = (GameObject)Instantiate(pref, pos, Quaternion.Euler(270,0,0));
		goFireWork.GetComponent<ParticleSystem> ().Play ();
	}

	private void FireworkLoop()
	{
		GameObject pref = (GameObject)Resources.Load("Prefab/Fx/FireworkLoop");						
		Vector3 pos = transform.position; 
		pos.z += -600; 
		// Kept so the generator can destroy it on reset; a second Do before a reset replaces this
		// reference.
		m_Particle = (GameObject)Instantiate(pref, pos, Quaternion.Euler(270,0,0)); 
		m_Particle.GetComponent<ParticleSystem> ().Play ();
	}

	public override void Do()
	{
		AskReset = false;
		isFull = true;
		// The lookup throws if Fill has not run yet or the output has no prefab entry, such as
		// "Brique".
		string pathPref = m_LPrefab[m_Output.m_Object];
		for(int i = 0; i< m_Output.m_Quantity; i++)
		{
			GameObject pref = (GameObject)Resources.Load(pathPref);
			GameObject goOutBase = (GameObject)Instantiate(pref, new Vector3(transform.position.x, transform.position.y,0), Quaternion.identity);
			// Gravity is turned off so the item stays within range of the slot until it is moved.
			goOutBase.GetComponentInChildren<Rigidbody>().useGravity = false;
			// With a quantity above 1, only the last copy spawned is tracked.
			m_Slot = goOutBase;
		}
		Firework ();

		FireworkLoop ();

		MonoExtension.PlaySound(this, "Sound/CaisseEnregistreuse", 1f, false);
	}
}
