/*
 * Spawns physics coins that add up to an amount. Each coin, when touched, plays a sound, goes to
 * the menu, and leaves m_LCoins. The constructor sets the static Instance, so the manager built
 * most recently is the one Instance refers to. m_LCoins holds coins that have not yet been
 * collected.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinManager
{
	public static CoinManager	Instance = null;

	public CoinManager(GameObject coinprefab, MenuP _menup)
	{
		m_CoinPrefab = coinprefab;
		m_MenuPzl = _menup;

		Instance = this;
	}

	public List<Coin> m_LCoins = new List<Coin>();

	private GameObject m_CoinPrefab;
	private MenuP m_MenuPzl;

	public void DestroyAllCoins()
	{
		for (int i = 0; i < m_LCoins.Count; ++i)
		{
			if (m_LCoins[i] != null)
				GameObject.Destroy(m_LCoins[i].gameObject);
		}

		m_LCoins.Clear();
	}

	public void GetAll()
	{
		// Works from a copy because each coin's touch handler removes that coin from m_LCoins
		// during the loop.
		var LCoinsCopy = new List<Coin>();
		LCoinsCopy.AddRange(m_LCoins);

		for (int i = 0; i < LCoinsCopy.Count; ++i)
		{
			LCoinsCopy[i].m_TchBle.OnTouchDown();
		}

		m_LCoins.Clear();
	}

	Coin GetCoin(int _Value, Vector3 p)
	{
		GameObject CoinGo = (GameObject)GameObject.Instantiate(m_CoinPrefab);
		Vector3 pos = p;
		CoinGo.transform.position = pos;

		// Gives a random upward push: x from -100 to 99 and y from 200 to 399, since the int Range
		// leaves out its upper bound.
		CoinGo.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-100, 100), Random.Range(200, 400), 0));

		var Tch = CoinGo.GetComponent<Touchable>();
		Tch.m_TouchDown += () =>
		{
			SoundMgr.PlaySoundOnCam("Sound/ting4Ok");
			m_MenuPzl.AddCoin(CoinGo.GetComponent<Coin>());
			// Removing the Touchable stops the coin from being collected twice.
			GameObject.Destroy(Tch);
			m_LCoins.Remove(CoinGo.GetComponent<Coin>());
		};

		var coin = CoinGo.GetComponent<Coin>();
		coin.SetValue(_Value);

		return coin;
	}

	public void PlopCoin(int _count, Vector3 p)
	{
		if (_count == 0)
			return;

		SoundMgr.PlaySoundOnCam("Sound/moneyDrop");

		// Splits the amount into digits. For example, 2345 gives 5 ones, 4 tens, 3 hundreds and 2
		// thousands. Digits above the thousands are dropped, so 12345 also gives 2 thousands.
		int units = _count % 10;
		int dizaine = (_count / 10) % 10;
		int centaine = (_count / 100) % 10;
		int millier = (_count / 1000) % 10;


		// Amounts below 15 are paid entirely in ones, so 12 makes twelve 1-coins instead of one
		// 10-coin and two 1-coins.
		if (_count < 15)
		{
			units = _count;
			dizaine = 0;
		}

		for (int i = 0; i < units; ++i)
		{
			m_LCoins.Add(GetCoin(1, p));
		}
		for (int i = 0; i < dizaine; ++i)
		{
			m_LCoins.Add(GetCoin(10, p));
		}
		for (int i = 0; i < centaine; ++i)
		{
			m_LCoins.Add(GetCoin(100, p));
		}
		for (int i = 0; i < millier; ++i)
		{
			m_LCoins.Add(GetCoin(1000, p));
		}


		// Every pair of coins in the list ignores collisions with each other, including coins from
		// earlier calls that are still uncollected.
		for (int i = 0; i < m_LCoins.Count; ++i)
		{
			for (int k = 0; k < m_LCoins.Count; ++k)
			{
				if (m_LCoins[i] != m_LCoins[k])
				{
					Physics.IgnoreCollision(m_LCoins[i].GetComponent<Collider>(), m_LCoins[k].GetComponent<Collider>());
				}
			}
		}
	}


	public int GetNbCoin()
	{
		return m_LCoins.Count;
	}
}
