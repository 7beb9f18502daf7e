/*
 * Shows the value as a move-only, gravity-free tetri block at this spot; touching it releases it
 * to "World" and makes the controller empty its drop area.
 */
using UnityEngine;

public class CardiSpot : MonoBehaviour {


	public BT_TetriBlock_Item m_Bti;

	private CardiScript m_CardiScript;

	public void Init(CardiScript _CdScpt) {
		m_CardiScript = _CdScpt;
		Refresh(0);
	}

	void ItemTouchDown() {
		m_Bti.m_TouchDown -= ItemTouchDown;
		m_Bti.SetRootName("World");
		m_Bti.ApplyRoot(null);
		m_Bti = null;
		m_CardiScript.Clean();
	}

	public void Refresh(int _value) {
		// Values above 10 keep the current block; 0 or less only removes it.
		if (_value > 10)
			return ;
		if (m_Bti != null)
			m_Bti.Destroy(false);
		if (_value <= 0)
			return;

		m_Bti = NumFactory.Instance.Create<BT_TetriBlock_Item>(_value, transform.position, false);
		m_Bti.SetRootName("/");
		m_Bti.m_AllowOnlyMove = true;
		m_Bti.m_TouchDown += ItemTouchDown;
		m_Bti.GetComponent<Rigidbody>().useGravity = false;
	}


}
