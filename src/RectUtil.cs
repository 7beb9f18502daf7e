using UnityEngine;

public static class RectUtil
{
	/// <summary>
	/// True if the two rectangles overlap; rectangles that only touch along an edge do not.
	/// </summary>
	public static bool RctCrossRct(Rect _R1, Rect _R2)
	{
		return _R1.Overlaps(_R2);
	}
}
