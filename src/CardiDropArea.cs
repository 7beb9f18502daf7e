/*
 * Each frame, gathers the objects of five component types under "World" whose x and y fall inside
 * this collider. Two types are always kept; the others are kept or ejected per the controller's
 * accept flags. The controller's Refresh is called whenever the kept count changes. It also
 * stretches its parent vertically with the CardiBenne's part gap, so Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardiDropArea : MonoBehaviour {

	public CardiScript m_CardiScript;

	private GameObject m_PartUp;
	private GameObject m_PartDown;

	private float m_InitCoeff;
	private float m_NewCoeff;

	public List<GameObject> m_LOwned = new List<GameObject>();

	private int m_LastCountInArea = -1; 

	public void Init(CardiScript _cdSpt) {
		m_CardiScript = _cdSpt;
		m_PartDown = m_CardiScript.GetComponentInChildren<CardiBenne>().m_LPart[0];
		m_PartUp = m_CardiScript.GetComponentInChildren<CardiBenne>().m_LPart[2];
		// Starting gap between top and bottom parts; Update divides by it, so a zero gap gives an
		// infinite scale.
		m_InitCoeff = m_PartUp.transform.position.y + m_PartUp.GetComponentInChildren<Renderer>().transform.localScale.y;
		m_InitCoeff -= m_PartDown.transform.position.y;
	}

	/// <summary>
	/// Highest renderer top among owned objects, with tetri blocks lowered by one; 0 when nothing
	/// is owned.
	/// </summary>
	public float GetPartBoundaries() {
		float max = 0;
		for (int i = 0; i < m_LOwned.Count; i++) {
			if (m_LOwned[i] == null)
				continue;
			Renderer[] lRenderer = m_LOwned[i].transform.GetComponentsInChildren<Renderer>();
			for (int j = 0; j < lRenderer.Length; j++) {
				Vector3 bounds = lRenderer[j].bounds.max;
				if (m_LOwned[i].GetComponent<BT_TetriBlock_Item>())
					bounds.y--;
				if (bounds.y > max)
					max = bounds.y;
			}
		}

		return max;
	}

	public void Clean() {
		Clean_LL(m_LOwned);
		m_LOwned.Clear();
	}

	private void Clean_LL(List<GameObject> _Lgo) {
		for (int i = 0; i < _Lgo.Count; i++) {
			if (_Lgo[i] == null)
				continue;
			// Lifts each object by the current gap plus one and kicks it up with a random sideways
			// push; each non-null entry needs a Rigidbody.
			Vector3 pos = _Lgo[i].transform.position;
			pos.y += m_NewCoeff + 1f;
			_Lgo[i].transform.position = pos;
			_Lgo[i].GetComponent<Rigidbody>().AddForce((UnityEngine.Random.value - 0.5f) * 500, 500, 0f);
		}

	}

	private List<GameObject> FindObjectInArea<T>() where T : MonoBehaviour { 
		T[] lAccess = GameObject.Find("World").transform.GetComponentsInChildren<T>();
		List<GameObject> tmpLobj = new List<GameObject>();

		for (int i = 0; i < lAccess.Length; i++) {
			Vector3 pos = lAccess[i].transform.position;
			// z is flattened onto the collider's centre, so only x and y decide containment.
			pos.z = GetComponent<Collider>().bounds.center.z;
			if (GetComponent<Collider>().bounds.Contains(pos)) {
				tmpLobj.Add(lAccess[i].gameObject);
			}
		}
		return tmpLobj;
	}

	void AddOrReject(List<GameObject> _LGo, bool _add) {
		if (_add)
			m_LOwned.AddRange(_LGo);
		else 
			Clean_LL(_LGo);

	}


	// Update is called once per frame
	void Update () {
		m_LOwned.Clear();

		AddOrReject(FindObjectInArea<Accessoire>(), true);
		AddOrReject(FindObjectInArea<MovableItem>(), true);
		AddOrReject(FindObjectInArea<BT_TetriBlock_Item>(), m_CardiScript.m_AcceptRod);
		AddOrReject(FindObjectInArea<BT_Ball_Item>(), m_CardiScript.m_AcceptOsmose);
		AddOrReject(FindObjectInArea<BT_Blob_Item>(), m_CardiScript.m_AcceptBlob);


		// Starting at -1 forces a Refresh on the first frame, even when the area is empty.
		if (m_LastCountInArea != m_LOwned.Count) {
			m_CardiScript.Refresh();
			m_LastCountInArea = m_LOwned.Count;
		}


		m_NewCoeff = m_PartUp.transform.position.y + m_PartUp.GetComponentInChildren<Renderer>().transform.localScale.y;
		m_NewCoeff -= m_PartDown.transform.position.y;

		// Example: a gap grown from 2 to 3 gives 1.5 times the fixed y factor.
		float coeff = m_NewCoeff / m_InitCoeff;

		transform.parent.localScale = new Vector3(transform.parent.localScale.x, coeff * 0.5319149f, transform.parent.localScale.z) * 1f;
			 
	}
}
