/*
 * A building whose Do does nothing when called.
 */
using UnityEngine;

public class BuildingPortal : BuildingBase
{
	public override void Do ()
	{
	}
}
