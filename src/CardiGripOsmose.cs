/*
 * Shows a value as a centred row of grip copies, one per decimal digit, with a fresh ball chain
 * for the value under the last copy. Touching the chain hands it to "World" and makes the
 * controller empty its drop area.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardiGripOsmose : MonoBehaviour {

	public CardiGpOsmose m_OsmoseGripBase;
	public BT_Ball_Item m_Balls;
	public int m_Num = 0;

	private List<GameObject> m_LOsGp = new List<GameObject>();




	private CardiScript m_CardiScript;

	public void Init(CardiScript _CdScpt) {
		m_CardiScript = _CdScpt;
	}

	public void Refresh(int _value) {
		ComputeLGpO(_value);
		ComputeGripPos();
		ComputeBalls(_value);
	}


	void ComputeBalls(int _value) {
		if (m_Balls != null) {
			m_Balls.DestroyAllChain();
		}

		if (_value != 0) {
			// The chain starts at the last copy with z zeroed and wandering turned off; any
			// earlier chain was destroyed above.
			Vector3 Pos = m_LOsGp[m_LOsGp.Count - 1].transform.position;
			Pos.z = 0;
			m_Balls = (BT_Ball_Item)Act_CreateBallList.Action(_value, Pos, false);
			m_Balls.SetWanderingRecursivly(false);
			m_Balls.m_TouchDown += ItemTouchDown;
			m_Balls.SetRootName("/");
		}
	}

	void ItemTouchDown()  {
		m_Balls.SetWanderingRecursivly(true);
		m_Balls.SetRootName("World");
		m_Balls.ApplyRoot(null);
		m_Balls.m_TouchDown -= ItemTouchDown;
		m_Balls = null;
		m_CardiScript.Clean();
	}

	void ComputeLGpO(int _value) {
		// Example: 42 gives two copies and 0 gives none; surplus copies are removed from the
		// front.
		int nbrEl = _value == 0 ? 0 : _value.ToString().Length;

		for (int i = m_LOsGp.Count; i < nbrEl; i++) {
			GameObject go = (GameObject)Instantiate(m_OsmoseGripBase.gameObject);
			go.transform.parent = transform;
			m_LOsGp.Add(go);
		}

		while (m_LOsGp.Count > nbrEl) {
			GameObject go = m_LOsGp[0];
			m_LOsGp.Remove(go);
			Destroy(go);
		}
	}

	void ComputeGripPos() {
		int nbrEl = m_LOsGp.Count;
		if (nbrEl == 0)
			return;
		float px = m_OsmoseGripBase.m_Size * 0.8f;
		Vector3 Pos = transform.position;
		// Example with spacing p: three copies land at -p, 0 and p, and two land at -p/2 and p/2.
		Pos.x -= Mathf.FloorToInt(nbrEl / 2f) * px;
		Pos.x += nbrEl % 2 == 0 ? px / 2f : 0f;
		for (int i = 0; i < nbrEl; i ++) {
			Vector3 temp = Pos;
			temp.x += i * px;
			m_LOsGp[i].transform.position = temp;
		}

	}
}
