/*
 * Closes its parent object when touched, or when Escape is pressed during ManualUpdate.
 */
using UnityEngine;

public class BTIM_SkipAccountYes : Touchable
{
	public override void OnTouchUp ()
	{
		transform.parent.gameObject.SetActive(false);
	}

	public override void ManualUpdate ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnTouchUp();
		}
	}
}
