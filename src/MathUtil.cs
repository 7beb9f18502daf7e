using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 2-D geometry helpers and small number utilities.
/// </summary>
public static class MathUtil
{
	/// <summary>
	/// Distance from _P to the segment [_A, _B]; a zero-length segment gives the distance to _A.
	/// </summary>
	public static float DistPntSegment(Vector2 _P, Vector2 _A, Vector2 _B)
	{
		float abx = _B.x - _A.x;
		float aby = _B.y - _A.y;
		float apx = _P.x - _A.x;
		float apy = _P.y - _A.y;
		float len2 = abx * abx + aby * aby;
		float t = 0f;
		if (len2 > 0f)
			t = Mathf.Clamp01((apx * abx + apy * aby) / len2);
		float dx = apx - t * abx;
		float dy = apy - t * aby;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>
	/// Distance from _P to the infinite line through _A and _B; if _A equals _B, the distance to _A.
	/// </summary>
	public static float DistPntLine(Vector2 _P, Vector2 _A, Vector2 _B)
	{
		float abx = _B.x - _A.x;
		float aby = _B.y - _A.y;
		float apx = _P.x - _A.x;
		float apy = _P.y - _A.y;
		float len = Mathf.Sqrt(abx * abx + aby * aby);
		if (len <= 0f)
			return Mathf.Sqrt(apx * apx + apy * apy);
		return Mathf.Abs(abx * apy - aby * apx) / len;
	}

	/// <summary>
	/// The vector turned a quarter turn counter-clockwise, same length: (x, y) gives (-y, x).
	/// </summary>
	public static Vector2 ComputeOrtho(Vector2 _V)
	{
		return new Vector2(-_V.y, _V.x);
	}

	/// <summary>
	/// Length of the polyline through the points, in order.
	/// </summary>
	public static float GetLength(List<Vector2> _LPnt)
	{
		float length = 0f;
		for (int i = 1; i < _LPnt.Count; i++)
		{
			float dx = _LPnt[i].x - _LPnt[i - 1].x;
			float dy = _LPnt[i].y - _LPnt[i - 1].y;
			length += Mathf.Sqrt(dx * dx + dy * dy);
		}
		return length;
	}

	/// <summary>
	/// True if the segments [_A1, _A2] and [_B1, _B2] cross (ends included); _I is then set to the
	/// crossing point. Parallel segments give false and leave _I unchanged.
	/// </summary>
	public static bool IntersectSegmentSegment(ref Vector2 _I, Vector2 _A1, Vector2 _A2, Vector2 _B1, Vector2 _B2)
	{
		float ta, tb;
		if (!Intersect(_A1, _A2, _B1, _B2, out ta, out tb))
			return false;
		if (ta < 0f || ta > 1f || tb < 0f || tb > 1f)
			return false;
		_I = new Vector2(_A1.x + ta * (_A2.x - _A1.x), _A1.y + ta * (_A2.y - _A1.y));
		return true;
	}

	/// <summary>
	/// True if the infinite lines through (_A1, _A2) and (_B1, _B2) meet; _I is then set to the
	/// meeting point. Parallel lines give false and leave _I unchanged.
	/// </summary>
	public static bool IntersectLineLine(ref Vector2 _I, Vector2 _A1, Vector2 _A2, Vector2 _B1, Vector2 _B2)
	{
		float ta, tb;
		if (!Intersect(_A1, _A2, _B1, _B2, out ta, out tb))
			return false;
		_I = new Vector2(_A1.x + ta * (_A2.x - _A1.x), _A1.y + ta * (_A2.y - _A1.y));
		return true;
	}

	/// <summary>
	/// Parameters along A1->A2 and B1->B2 of the meeting point of the two lines; false when they
	/// are parallel (or a segment has no length).
	/// </summary>
	private static bool Intersect(Vector2 _A1, Vector2 _A2, Vector2 _B1, Vector2 _B2, out float _ta, out float _tb)
	{
		float rx = _A2.x - _A1.x;
		float ry = _A2.y - _A1.y;
		float sx = _B2.x - _B1.x;
		float sy = _B2.y - _B1.y;
		float denom = rx * sy - ry * sx;
		_ta = 0f;
		_tb = 0f;
		if (Mathf.Abs(denom) < 1e-8f)
			return false;
		float qx = _B1.x - _A1.x;
		float qy = _B1.y - _A1.y;
		_ta = (qx * sy - qy * sx) / denom;
		_tb = (qx * ry - qy * rx) / denom;
		return true;
	}

	/// <summary>
	/// Decimal digits of a number, units first: 472 gives {2, 7, 4}, 0 gives {0}. The sign is
	/// ignored.
	/// </summary>
	public static int[] GetArrayFromNumber(int _Number)
	{
		int n = Mathf.Abs(_Number);
		List<int> digits = new List<int>();
		do
		{
			digits.Add(n % 10);
			n /= 10;
		}
		while (n > 0);
		return digits.ToArray();
	}

	/// <summary>
	/// The factor limited to the range 0 to 1.
	/// </summary>
	public static float AsPercent(float _Value)
	{
		return Mathf.Clamp01(_Value);
	}
}
