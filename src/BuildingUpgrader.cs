/*
 * Building that collects delivered items to pay for its next level. PreLoadAllUpgrade creates a
 * hidden copy of every level prefab in m_LPreloaded. Do shows the copy for the current level, and
 * Kill hides it. OnUserPay accepts objects whose name matches m_Input, counts down the quantity
 * and calls BuildingMan.Upgrade when it reaches zero. The Set and Disable methods edit a preloaded
 * level by index, so PreLoadAllUpgrade must have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingUpgrader : BuildingBase
{
	public BuildingMan m_Man;
	
	public int m_Level = 0;

	public GameObject cur = null;

	public BuildingOpportunityGameObject GetOpportunity()
	{
		// With three entries, level 1 returns entry 2, and level 2 returns null.
		if(m_Level + 1 >= m_LUpgrade.Count)
		{
			return null;
		}
		
		return m_LUpgrade[m_Level + 1];
	}

	[UnityEngine.SerializeField]
	public List<BuildingOpportunityGameObject> m_LUpgrade = new List<BuildingOpportunityGameObject>();

	// Current
	public EconomicData m_Input = new EconomicData(1, string.Empty);

	void Start ()
	{
		// If the first entry has been destroyed, the whole list is cleared.
		if(BuildingManager.Instance.m_LShop.Count != 0 && BuildingManager.Instance.m_LShop[0] == null)
		{
			BuildingManager.Instance.m_LShop.Clear();
		}
		// Fill, called next, adds this building to the list a second time.
		BuildingManager.Instance.m_LShop.Add(this);
		Fill ();
		Init ();
	}

	/*
	 * Gestion de mise a jour
	 */

	public void SetTotalStateCount(int _totalUpgrade)
	{
		// Keeps the first _totalUpgrade entries, e.g. 5 entries and a total of 3 removes the last
		// two. A list that is already shorter is left unchanged.
		int nbrDel = m_LUpgrade.Count - _totalUpgrade;
		if (nbrDel > 0)
		{
			for (int i = 0; i < nbrDel; i++)
			{
				m_LUpgrade.RemoveAt(m_LUpgrade.Count - 1);
			}
		}
	}

	public List<GameObject> m_LPreloaded = new List<GameObject>();

	public void PreLoadAllUpgrade()
	{
		for(int i =0 ; i < m_LUpgrade.Count; i ++)
		{
			GameObject go = m_LUpgrade[i].m_Output;
			// Entries without a prefab are skipped, so m_LPreloaded indices no longer match
			// m_LUpgrade indices once any m_Output is empty.
			if(go)
			{
				// Needs m_Man to be set, which BuildingMan.Pop does.
				Vector3 pos = m_Man.transform.position; // hide
				pos.z = 0;
				GameObject obm = (GameObject)Instantiate(go, pos, Quaternion.identity);
				obm.SetActive(false);
				m_LPreloaded.Add(obm);
			}
		}
	}

	public void SetGeneratorDuration(int _Level, float _duration)
	{
		// The level is briefly activated because GetComponentInChildren skips inactive objects by
		// default.
		m_LPreloaded[_Level].SetActive(true);
		BuildingGenerator gen = m_LPreloaded[_Level].GetComponentInChildren<BuildingGenerator>();
		gen.m_Duration = _duration;
		m_LPreloaded[_Level].SetActive(false);
	}

	public void SetGeneratorOutput(int _Level,int _Slot, string _Ressource)
	{
		m_LPreloaded[_Level].SetActive(true);
		BuildingGenerator gen = m_LPreloaded[_Level].GetComponentInChildren<BuildingGenerator>();
		m_LPreloaded[_Level].SetActive(false);
		gen.m_Slot[_Slot].m_Output.m_Object = _Ressource;
	}

	public void SetShopData(int _Level, int _Slot, EconomicData _Input, EconomicData _Output)
	{
		m_LPreloaded[_Level].SetActive(true);
		BuildingShop[] arShop = m_LPreloaded[_Level].GetComponentsInChildren<BuildingShop>();
		m_LPreloaded[_Level].SetActive(false);
		arShop[_Slot].m_Input = _Input;
		arShop[_Slot].m_InputModel.m_Object = _Input.m_Object;
		arShop[_Slot].m_InputModel.m_Quantity = _Input.m_Quantity;

		arShop[_Slot].m_Output = _Output;
		arShop[_Slot].UpdateGraphic();
	}

	public void DisableSlot(int _Level, int _Slot)
	{
		m_LPreloaded[_Level].SetActive(true);
		BuildingShop[] arShop = m_LPreloaded[_Level].GetComponentsInChildren<BuildingShop>();
		m_LPreloaded[_Level].SetActive(false);
		// Destroys the slot's parent object; the array is a local copy, so setting its element to
		// null has no effect elsewhere.
		GameObject.Destroy(arShop[_Slot].transform.parent.gameObject);
		arShop[_Slot] = null;
	}

	public virtual void Init()
	{

	}

	public void Kill()
	{
		if(cur)
		{
			cur.SetActive(false);
		}
	}

	/*
	 * Graphic 
	 */
	public void UpdateGraphic()
	{
		// Rebuilds the tables if the key is missing; a name that Fill does not add still throws.
		if(!m_LIcon.ContainsKey(m_Input.m_Object))
		{
			Fill ();
		}
		Material matMat = (Material)Resources.Load(m_LIcon[m_Input.m_Object]);
		transform.parent.FindChild("Type_From").GetComponent<Renderer>().material = matMat;
		transform.parent.FindChild("Val_From").GetComponent<TextMesh>().text = m_Input.m_Quantity.ToString();
	}

	public override void OnUserPay (GameObject g)
	{
		// Instantiated copies are named "Name(Clone)", so "Star(Clone)" becomes "Star" for the
		// comparison.
		string name = g.name.Replace("(Clone)", string.Empty);
		if( m_Input.m_Quantity > 0 && name == m_Input.m_Object)
		{
			m_Input.m_Quantity --;		
			GameObject.Destroy(g);

			if(m_Input.m_Quantity <= 0)
			{
				// Upgrade calls Pop, which loads the next level's price into m_Input, so the
				// UpdateGraphic below draws the new price.
				m_Man.Upgrade ();
			}
			else
			{
				MonoExtension.PlaySound(this, "Sound/moneyDrop", 1f, false);
			}
			UpdateGraphic();
		}
	}

	/**
	 * Function called during the spawn of this building (depending the level of the upgrader)
	 */
	public override void Do()
	{
		if(m_LPreloaded.Count == 0)
		{
			PreLoadAllUpgrade();
		}
		
		// Clamps the level to the preloaded range, e.g. level 5 with three copies shows index 2.
		int l = Mathf.Min(m_Man.m_Upgrader.m_Level, m_LPreloaded.Count - 1);
		m_LPreloaded[l].SetActive(true);
		// The previous level is not hidden here; Upgrade calls Kill before Do.
		cur = m_LPreloaded[l];

		MonoExtension.PlaySound(this, "Sound/ouais", 1f, false);
		Init();
	}
}
