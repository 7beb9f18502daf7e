/*
 * A building whose Do does nothing when called.
 */
using UnityEngine;

public class BuildingBlocker : BuildingBase {

	public override void Do()
	{
	}
}
