/*
 * On touch release, hides the assigned year panel and then runs the base touch-up handling.
 */
using UnityEngine;

public class BTIM_CloseYearPannel : Touchable {
	public GameObject m_YearPannel;
	public override void OnTouchUp() {
		m_YearPannel.SetActive(false);
		base.OnTouchUp();
		
	}
}
