/*
 * Builds polylines that sample smooth curves through 2D points. The two-point CreateSpline takes
 * the chord from P0 to P1 as an axis and pushes each sample sideways by a cubic in the chord
 * fraction, whose end slopes come from the end tangents. The list overloads chain such segments,
 * with inner tangents from CalcTangent, and drop each segment's last point so shared points are
 * not repeated. The tangent-free overload estimates the two end tangents from the first and last
 * three points.
 */
using System.Collections.Generic;
using UnityEngine;

public class SplineUtil
{

	public static List<Vector2> CreateSpline(Vector2 _P0, Vector2 _V0, Vector2 _P1, Vector2 _V1, float _LengthBetweenPoints)
	{
		var lPnt = new List<Vector2>();
		lPnt.Add(_P0);

		Vector2 normAxis = _P1 - _P0;
		Vector2 ortho = MathUtil.ComputeOrtho(normAxis);

		float baseAngle = Mathf.Atan2(normAxis.y, normAxis.x);

		float startTangentAngle = Mathf.Atan2(_V0.y, _V0.x);
		float stopTangentAngle = Mathf.Atan2(_V1.y, _V1.x);
		// These are the tangent slopes relative to the chord. tan has period π, so a tangent
		// pointing backwards gives the same slope as one pointing forwards.
		float t0 = Mathf.Tan(startTangentAngle - baseAngle);
		float t1 = Mathf.Tan(stopTangentAngle - baseAngle);

		// With f(a) = c1·a³ + c2·a² + c3·a, f(0) = 0 and f(1) = c1 + c2 + c3 = 0, so both ends lie
		// on the chord. f'(0) = c3 = t0 and f'(1) = 3c1 + 2c2 + c3 = t1.
		float c1 = t0 + t1;
		float c2 = -2.0f * t0 - t1;
		float c3 = t0;

		// For example, a chord of 10 with spacing 3 gives ceil(3.33) = 4 samples at alpha 0, 0.25,
		// 0.5 and 0.75, and P1 is appended after the loop. A zero-length chord gives no samples,
		// only P0 and P1.
		float nbPointSegment = Mathf.Ceil(normAxis.magnitude / _LengthBetweenPoints);
		for (int i = 0; i < nbPointSegment; i++)
		{
			float alpha = ((float)i) / nbPointSegment;
			float ortoDist = c1 * alpha * alpha * alpha + c2 * alpha * alpha + c3 * alpha;

			Vector2 curvPoint = new Vector2();
			curvPoint = _P0 + alpha * normAxis + ortoDist * ortho;

			lPnt.Add(curvPoint);
		}

		lPnt.Add(_P1);
		return lPnt;
	}

	public static List<Vector2> CreateSpline(List<Vector2> _LPnt, Vector2 _V0, Vector2 _VN, float _LengthBetweenPoints)
	{
		var RetSpline = new List<Vector2>();
		if (_LPnt.Count > 2)
		{
			//Debut
			List<Vector2> lTinySpline = CreateSpline(_LPnt[0], _V0, _LPnt[1], _LPnt[2] - _LPnt[0], _LengthBetweenPoints);
			// The end point of each segment is dropped because the next segment starts with that
			// same point.
			lTinySpline.RemoveAt(lTinySpline.Count - 1);
			RetSpline.AddRange(lTinySpline);
			//Milieu
			for (int i = 1; i < _LPnt.Count - 2; i++)
			{
				Vector2 tan1 = CalcTangent(_LPnt[i - 1], _LPnt[i], _LPnt[i + 1]);
				Vector2 tan2 = CalcTangent(_LPnt[i], _LPnt[i + 1], _LPnt[i + 2]);
				lTinySpline = CreateSpline(_LPnt[i], tan1, _LPnt[i + 1] , tan2, _LengthBetweenPoints);
				lTinySpline.RemoveAt(lTinySpline.Count - 1);
				RetSpline.AddRange(lTinySpline);
			}
			//End
			int iEnd = _LPnt.Count - 1;
			Vector2 tanEnd = CalcTangent(_LPnt[iEnd - 2], _LPnt[iEnd - 1], _LPnt[iEnd]);
			lTinySpline = CreateSpline(_LPnt[iEnd-1], tanEnd, _LPnt[iEnd], _VN, _LengthBetweenPoints);
			RetSpline.AddRange(lTinySpline);

		}

		// These branches only apply to fewer than 3 points, where the block above was skipped.
		if (_LPnt.Count == 0)
		{

		}
		else if (_LPnt.Count == 1)
		{
			RetSpline.Add(_LPnt[0]);
		}
		else if (_LPnt.Count == 2)
		{
			RetSpline = CreateSpline(_LPnt[0], _V0, _LPnt[1], _VN, _LengthBetweenPoints);
		}

		return RetSpline;
	}

	public static Vector2 CalcTangent(Vector2 _P0, Vector2 _P1, Vector2 _P2)
	{
		float a = Mathf.Atan2(_P0.y - _P1.y, _P0.x - _P1.x);
		float b = Mathf.Atan2(_P2.y - _P1.y, _P2.x - _P1.x);
		// cos(π/2) is about 0, so this branch is taken when the two arms leave P1 less than 90°
		// apart. It returns the unit direction of their averaged angle. Wider angles use the chord
		// P2 − P0. For example, three collinear points give b − a = π and return P2 − P0.
		if (Mathf.Cos(b - a) > Mathf.Cos(Mathf.PI / 2))
		{
			float angle = (a + b) / 2.0f;
			return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
		}
		else
			return _P2 - _P0;
	}

	public static List<Vector2> CreateSpline(List<Vector2> _LPnt, float _LengthBetweenPoints)
	{
		if (_LPnt.Count > 2)
		{
			//Debut
			Vector2 startFar = _LPnt[2] - _LPnt[0];
			float startFarAngle = Mathf.Atan2(startFar.y, startFar.x);
			Vector2 startNear = _LPnt[1] - _LPnt[0];
			float startNearAngle = Mathf.Atan2(startNear.y, startNear.x);
			// This equals near + (near − far) / 8, which moves the start angle an eighth of their
			// difference away from the far direction. For example, near 0 and far 0.8 rad give
			// −0.1 rad.
			float startAngle = (9.0f * startNearAngle - startFarAngle) / 8.0f;
			Vector2 v0 = new Vector2(Mathf.Cos(startAngle), Mathf.Sin(startAngle));
			//End
			int iEnd = _LPnt.Count - 1;
			// These vectors point back from the last point, but because the slope uses tan, vN
			// works as the arrival tangent.
			Vector2 endFar = _LPnt[iEnd - 2] - _LPnt[iEnd];
			float endFarAngle = Mathf.Atan2(endFar.y, endFar.x);
			Vector2 endNear = _LPnt[iEnd - 1] - _LPnt[iEnd];
			float endNearAngle = Mathf.Atan2(endNear.y, endNear.x);
			float endAngle = (9.0f * endNearAngle - endFarAngle) / 8.0f;
			Vector2 vN = new Vector2(Mathf.Cos(endAngle), Mathf.Sin(endAngle));

			return CreateSpline(_LPnt, v0, vN, _LengthBetweenPoints);
		}

		var RetSpline = new List<Vector2>();
		if (_LPnt.Count == 0)
		{

		}
		else if (_LPnt.Count == 1)
		{
			RetSpline.Add(_LPnt[0]);
		}
		else if (_LPnt.Count == 2)
		{
			// Both tangents lie along the chord, so t0 = t1 = 0 and the samples fall on a straight
			// line.
			RetSpline = CreateSpline(_LPnt[0], _LPnt[1] - _LPnt[0], _LPnt[1], _LPnt[1] - _LPnt[0], _LengthBetweenPoints);
		}

		return RetSpline;
	}

}
