using UnityEngine;

public class SlotScript : MonoBehaviour
{
	public static float SnappingDistance = 1f;

	/// <summary>
	/// Returns the block under the child of World nearest this slot, but only within
	/// SnappingDistance. Null if World has no children.
	/// </summary>
	public BT_TetriBlock_Item GetSnapped()
	{
		GameObject world = GameObject.Find("World");

		if (world.transform.childCount == 0)
		{
			return null; //aucun
		}
		
		Vector3 p = this.transform.position;
		// The search starts from an unbounded distance, so the nearest child is always picked.
		float Dist = float.MaxValue;
		int n = 0;
		
		// On calcul la distance à vol d'oiseau entre le FloorSlot au tablier et les zones magnétiques
		for (int i = 0; i < world.transform.childCount; ++i)
		{
			Transform child = world.transform.GetChild(i).transform;
			float d = Vector3.Distance(p, child.position);
			if (d < Dist)
			{
				Dist = d;
				n = i;
			}
		}
		
		// Si c'est en dessous de notre valeur de snapping
		if (Dist < SnappingDistance)
		{
			return world.transform.GetChild(n).GetComponentInChildren<BT_TetriBlock_Item>();
		}

		return null;
	}

}
