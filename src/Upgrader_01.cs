/*
 * Upgrader whose Init does nothing, both at start and after each level is shown.
 */
using UnityEngine;

public class Upgrader_01 : BuildingUpgrader
{
	public override void Init ()
	{

	}
}
