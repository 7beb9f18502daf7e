/*
 * Button that activates the skip-account confirmation window when released.
 */
using UnityEngine;

public class BTIM_SkipAccountOpen : Touchable
{
	[SerializeField]
	private GameObject m_ConfirmationWindow;

	public override void OnTouchUp ()
	{
		m_ConfirmationWindow.SetActive(true);
	}
}
