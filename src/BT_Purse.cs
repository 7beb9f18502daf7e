/*
 * Shows a coin total as six stacks, one per decimal digit, each stack holding as many coins as its
 * digit. Update watches m_NumberCoin, and on a change it pushes the total to the slot manager,
 * saves it and redraws. Only the purses up to the highest nonzero digit are shown, and they slide
 * into a centred row with an elastic ease run by m_ActionMgr. The total is saved per player path
 * and loaded in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using VALROVIA.Persistence;

public class BT_Purse : MonoBehaviour {

	public static BT_Purse Instance = null;

	public List<GameObject> m_LCoin1;
	public List<GameObject> m_LCoin10;
	public List<GameObject> m_LCoin100;
	public List<GameObject> m_LCoin1000;
	public List<GameObject> m_LCoin10000;
	public List<GameObject> m_LCoin100000;
	AudioSource m_SoundCaisse;
	
	public GameObject[] m_APurse = new GameObject[6];
	public TextMesh[] m_AText = new TextMesh[6];
	/// <summary>
	/// Stack lists indexed by power of ten, filled in Start.
	/// </summary>
	List<GameObject>[] m_ALCoin = new List<GameObject>[6];
	
	public float[] m_DecalYBetweenCoins = new float[6];
	public float m_DecalZBetweenCoins = 0.05f;
	public int m_NumberCoin = 3;
	public int m_NumberCoinPrec = -1;
	ActionMgr m_ActionMgr = new ActionMgr();

	//
	void ShowCoins(int whichMultiple, int howmany)
	{
		m_AText[whichMultiple].text = howmany.ToString();

		// The first coin of each stack is the template for clones, so each list needs at least one
		// entry; clones are offset by their index, and the lists never shrink.
		for (int i = m_ALCoin[whichMultiple].Count; i < howmany; i++)
		{
			Vector3 p = m_ALCoin[whichMultiple][0].transform.position;
			Vector3 s = m_ALCoin[whichMultiple][0].transform.localScale;
			GameObject go = (GameObject)Instantiate(m_ALCoin[whichMultiple][0], p, Quaternion.identity);
			go.transform.parent = m_ALCoin[whichMultiple][0].transform.parent;
			Vector3 v = go.transform.localPosition;
			v.y += i * m_DecalYBetweenCoins[whichMultiple];
			v.z += i * m_DecalZBetweenCoins;
			go.transform.localPosition = v;
			go.transform.localScale = s;
			m_ALCoin[whichMultiple].Add(go);
		}

		for (int i = 0; i < howmany; i++)
		{
			m_ALCoin[whichMultiple][i].SetActive(true);
		}
		//-----------
		for (int i = howmany; i < m_ALCoin[whichMultiple].Count; i++)
		{
			m_ALCoin[whichMultiple][i].SetActive(false);
		}
	}

	/// <summary>
	/// Returns the number of digits minus one, capped at 5: 1234 gives 3 and 0 gives 0, so purse 0
	/// always shows.
	/// </summary>
	int GetLog(int _Num)
	{
		int base10 = 10;
		for (int m = 0; m < 6; m++)
		{
			if (_Num / base10 == 0)
			{
				return m;
			}
			base10 *= 10;
		}
		return 5;
	}
	public void SetNumberCoin(int _NumberCoin)
	{
		// Saves m_NumberCoin as it stands, before the cap below.
		SavePurse();
		if (_NumberCoin > 999999)
		{
			_NumberCoin = 999999;
		}

		ShowCoins(0, _NumberCoin % 10);
		ShowCoins(1, (_NumberCoin / 10) % 10);
		ShowCoins(2, (_NumberCoin / 100) % 10);
		ShowCoins(3, (_NumberCoin / 1000) % 10);
		ShowCoins(4, (_NumberCoin / 10000) % 10);
		ShowCoins(5, (_NumberCoin / 100000) % 10);

		// Coins held by the pointer are counted when choosing how many purses to show.
		int m = GetLog(_NumberCoin + BT_Coin.m_ACoinIsInMouse);
		for (int i = 0; i <= m && i < m_APurse.Length; i++)
		{
			m_APurse[i].SetActive(true);
			Vector3 v = m_APurse[i].transform.localPosition;
			// For 1234, m is 3, so purses 0 to 3 slide to 1.05, 0.35, -0.35 and -1.05: a row
			// centred on zero.
			float fVale = (m * 0.35f) - (i * 0.7f);
			ActionInterpolate AInt = new ActionInterpolate(InterpolateFct.Equations.ElasticEaseOut, v.x, fVale, 1.5f);
			GameObject Go = m_APurse[i];

			AInt.m_UpdateValue += () =>
			{
				Vector3 v2 = Go.transform.localPosition;
				v2.x = AInt.GetValue();
				Go.transform.localPosition = v2;
			};
			m_ActionMgr.Add(AInt);
		}
		for (int i = m + 1; i < m_APurse.Length; i++)
		{
			m_APurse[i].SetActive(false);
		}
	}

	public Vector3 GetPursePosition(int PowerOfTen)
	{
		return m_ALCoin[PowerOfTen][0].transform.position;
	}

	public void AddCoin(int _Value, bool playsound = true)
	{
		m_NumberCoin += _Value;
		// A new drop sound starts only while no source is held; Unity's null check is also true
		// for a destroyed source.
		if (m_SoundCaisse == null && playsound)
		{
			m_SoundCaisse = SoundMgr.PlaySoundOnCam("Sound/moneydrop", 1, false);
		}
	}

	void Start()
	{
		BT_Purse.Instance = this;
		m_ALCoin[0] = m_LCoin1;
		m_ALCoin[1] = m_LCoin10;
		m_ALCoin[2] = m_LCoin100;
		m_ALCoin[3] = m_LCoin1000;
		m_ALCoin[4] = m_LCoin10000;
		m_ALCoin[5] = m_LCoin100000;

		LoadPurse();

		m_ActionMgr.Start();
	}

	void Update()
	{
		if (m_NumberCoin != m_NumberCoinPrec)
		{
			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetMoney(m_NumberCoin);
			SetNumberCoin(m_NumberCoin);
			m_NumberCoinPrec = m_NumberCoin;
		}

		m_ActionMgr.Update();
	}

	//-----------
	void SavePurse()
	{
		IDataStorage ds = GameMgr.m_Instance.m_DataStorer;
		SlotMgr sm = GameMgr.m_Instance.m_SlotMgr;
		string path = sm.GetCurrentPlayerPath() + "PurseCount";
		ds.SetString(path, m_NumberCoin.ToString());
	}
	public void Refound(int _value)
	{
		m_NumberCoin = _value;
		SavePurse();
	}
	void LoadPurse()
    {
		IDataStorage ds = GameMgr.m_Instance.m_DataStorer;
		SlotMgr sm = GameMgr.m_Instance.m_SlotMgr;
		string path = sm.GetCurrentPlayerPath() + "PurseCount";

		if (ds.HasKey(path))
		{
			// The stored value is parsed as an integer.
			m_NumberCoin = int.Parse(ds.GetString(path, string.Empty));
		}
		else
		{
			// Without a saved value the purse starts at 12000 in the editor and at 0 elsewhere.
			m_NumberCoin = Application.isEditor ? 12000 : 0;
		}

		// This slot flag overrides any loaded value with 12000.
		if (GameMgr.m_Instance.m_SlotMgr.CurrentSlot_Has1000Coins())
		{
			m_NumberCoin = 12000;
		}
	}
}
