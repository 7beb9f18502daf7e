using UnityEngine;

public class SnapPoint : MonoBehaviour
{
	public Vector3 Offset = Vector3.zero;

	public virtual void ManualUpdate()
	{
	}

	void Update()
	{
		this.ManualUpdate();
	}

	/// <summary>
	/// Same nearest-child search as SlotScript.GetSnapped, using SlotScript's shared
	/// SnappingDistance.
	/// </summary>
	public BT_TetriBlock_Item GetSnapped()
	{
		GameObject world = GameObject.Find("World");

		if (world.transform.childCount == 0)
		{
			return null; //aucun
		}

		Vector3 p = this.transform.position;
		// The nearest child is chosen; it is kept only if it lies within snapping distance.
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
		if (Dist < SlotScript.SnappingDistance)
		{
			return world.transform.GetChild(n).GetComponentInChildren<BT_TetriBlock_Item>();
		}

		return null;
	}

}
