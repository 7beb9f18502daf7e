/*
 * Action that never ends by itself; only Abort or ToTheEnd stop it.
 */
using UnityEngine;
using System.Security.Cryptography;

public class ActionIdle : ActionBase
{
	public static ActionIdle actionIdle = new ActionIdle();

	public ActionIdle()
	{
	}
	
	public override bool Update_LL()
    {
		return true;
	}
}
