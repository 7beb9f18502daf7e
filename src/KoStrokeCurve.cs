/*
 * Finds runs of points that keep turning the same way, fits each run with a centre, radius and
 * angular span, and tests the spans against model curves. FindCurves calls FindCurve at each start
 * index, and FindCurve then calls ComputeCenter before ComputeAlphaMinMax, because the angles are
 * measured around that centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class KoStrokeCurve : KoStrokeBase
{
	/// <summary>
	/// Indices of the first and last source point covered by the curve; FindCurves uses them to
	/// drop nested runs.
	/// </summary>
	public int ID1 = 0;
	public int ID2 = 0;
	
	public List<Vector2> LP = new List<Vector2>();
	
	public float m_Radius = 0f;
	public float m_Orientation = 0f;
	public float m_AlphaMin = 0f;
	public float m_AlphaMax = 0f;
	public Vector2 m_Center = Vector2.zero;
	public bool m_CompleteTurn = false;
	
	public KoStrokeCurve(List<Vector2> _LP)
	{
		LP.AddRange(_LP);
	}
	
	/// <summary>
	/// Model constructor: the angles are given in degrees and stored in radians.
	/// </summary>
	public KoStrokeCurve(float _CenterX, float _CenterY, float _AMin, float _AMax)
	{
		m_Center = new Vector2(_CenterX, _CenterY);
		m_AlphaMin = _AMin * Mathf.Deg2Rad;
		m_AlphaMax = _AMax * Mathf.Deg2Rad;
	}
	
	public override float GetLength()
	{
		float length = 0f;
		for (int i=1; i<LP.Count; i++)
		{
			length = length + Vector2.Distance(LP[i-1], LP[i]);
		}
		return length;
	}
	
	public override Vector2 GetCenter()
	{
		return m_Center;
	}
	
	public override Vector2 GetEnd1()
	{
		return LP[0];
	}
	
	public override Vector2 GetEnd2()
	{
		return LP[LP.Count-1];
	}
	
	/// <summary>
	/// The centre is the midpoint of each segment weighted by its length, and the radius is the
	/// root-mean-square distance of the points from that centre.
	/// </summary>
	public void ComputeCenter()
	{
		m_Center = Vector2.zero;
		float D = 0f;
		for (int i=1; i<LP.Count; i++)
		{
			float dd = (LP[i] - LP[i-1]).magnitude;
			D = D + dd;
			m_Center = m_Center + dd*(LP[i] + LP[i-1])*0.5f;
		}
		m_Center = m_Center / D;
		
		float mv = 0f;
		for (int i=0; i<LP.Count; i++)
		{
			mv = mv + (LP[i] - m_Center).sqrMagnitude;
		}
		mv = mv / (float)LP.Count;
		
		m_Radius = Mathf.Sqrt(mv);
	}

	public void ComputeAlphaMinMax()
	{
		if (LP.Count >= 3)
		{
			// The sign of the cross product of the first two segments gives the turn direction. A
			// clockwise run swaps the two angles, so the span always runs counterclockwise from
			// m_AlphaMin to m_AlphaMax.
			m_Orientation = CurvValue(LP[0], LP[1], LP[2]);
			m_AlphaMin = Mathf.Atan2(LP[0].y - m_Center.y, LP[0].x - m_Center.x);
			m_AlphaMax = Mathf.Atan2(LP[LP.Count-1].y - m_Center.y, LP[LP.Count-1].x - m_Center.x);
			if (m_Orientation < 0f)
			{
				float A = m_AlphaMax;
				m_AlphaMax = m_AlphaMin;
				m_AlphaMin = A;
			}

			m_CompleteTurn = false;
			for (int i=3; i<(LP.Count-2); i++)
			{
				Vector2 V1 = LP[i] - LP[i-1];
				// The segment direction rotated a quarter turn counterclockwise; if it falls
				// outside the span at every 2π shift, the curve is marked a complete turn.
				float Angl = Mathf.Atan2(V1.x, -V1.y);
				
				bool bck1 = (Angl>m_AlphaMin && Angl<m_AlphaMax);
				if (!bck1)
				{
					bool bck2 = ((Angl + Mathf.PI*2f)>m_AlphaMin && (Angl + Mathf.PI*2f)<m_AlphaMax);
					if (!bck2)
					{
						bool bck3 = ((Angl - Mathf.PI*2f)>m_AlphaMin && (Angl - Mathf.PI*2f)<m_AlphaMax);
						if (!bck3 && !bck3)
						{
							m_CompleteTurn = true;
						}
					}
				}
			}
		}
	}
		
	public static float MiddleAngle(float A1, float A2)
	{
		// Adds the two unit vectors, so 350° and 10° give 0° rather than 180°.
		float X = Mathf.Cos(A1) + Mathf.Cos(A2);
		float Y = Mathf.Sin(A1) + Mathf.Sin(A2);
		return Mathf.Atan2(Y, X);
	}
	
	public float Dist2Angles(float A1, float A2)
	{
		// Shortest gap with wrap-around, e.g. 0.1 and 6.2 give 0.183 rather than 6.1.
		float DistA1A2 = Mathf.Abs(A1 - A2);
		float DistA1A2_PlusTwoPi = Mathf.Abs(A1 + Mathf.PI*2f - A2);
		float DistA1A2_MinusTwoPi = Mathf.Abs(A1 - A2 - Mathf.PI*2f);
		float A1A2 = Mathf.Min(DistA1A2, Mathf.Min(DistA1A2_PlusTwoPi, DistA1A2_MinusTwoPi));
		
		return A1A2;
	}
	
	public float IsValidCompleteLoop()
	{
		if (m_CompleteTurn)
		{
			return 1f;
		}

		float Dif = m_AlphaMax - m_AlphaMin;
		if (Dif > Mathf.PI*3f/2f)
		{
			return 1f;
		}
		
		return 0f;
	}
	
	public float IsValidForModel(KoStrokeCurve _ModelCurve)
	{
		float DifModel = _ModelCurve.m_AlphaMax - _ModelCurve.m_AlphaMin;
		// A model spanning within 1.8° of a full circle accepts only loops.
		if (DifModel >= Mathf.PI*2 - Mathf.Deg2Rad*1.8f)
		{
			return IsValidCompleteLoop();
		}
		
		
		float A1A2 = Dist2Angles(m_AlphaMin, m_AlphaMax);
		// Ends more than 0.9π apart are rejected; otherwise the middle angle of the curve must
		// fall inside the model span at some 2π shift.
		if (A1A2 > Mathf.PI*0.9f)
		{
			return 0f;
		}


		float middle = MiddleAngle(m_AlphaMin, m_AlphaMax);
		bool C1 = (middle>_ModelCurve.m_AlphaMin && middle<_ModelCurve.m_AlphaMax);
		if (C1)
		{
			return 1f;
		}
		{
			bool C2 = ((middle + Mathf.PI*2f)>_ModelCurve.m_AlphaMin && (middle + Mathf.PI*2f)<_ModelCurve.m_AlphaMax);
			if (C2)
			{
				return 1f;
			}
		}
		{
			bool C3 = ((middle - Mathf.PI*2f)>_ModelCurve.m_AlphaMin && (middle - Mathf.PI*2f)<_ModelCurve.m_AlphaMax);
			if (C3)
			{
				return 1f;
			}
		}

		return 0f;
	}
	
	public static List<KoStrokeCurve>FindCurves(List<Vector2> _LPnt)
	{
		List<KoStrokeCurve> NewList = new List<KoStrokeCurve>();
		for (int i=0; i<_LPnt.Count - 2; i++)
		{
			KoStrokeCurve NewCurv = KoStrokeCurve.FindCurve(_LPnt, i);
			if (NewCurv!=null)
			{
				bool IsInTheNewList = true;
				if (NewList.Count>0)
				{
					for (int j=0; j<NewList.Count; j++)
					{
						KoStrokeCurve P = NewList[j] as KoStrokeCurve;
						
						// A curve whose index range lies inside one already kept is skipped.
						if (P.ID1<=NewCurv.ID1 && P.ID2>=NewCurv.ID2)
						{
							IsInTheNewList = false;
						}
					}
				}
				
				if (IsInTheNewList)
				{
					NewList.Add(NewCurv);
				}
			}
		}
		return NewList;
	}

	public static float CurvValue(Vector2 P0, Vector2 P1, Vector2 P2)
	{
		Vector2 V1 = P1-P0;
		Vector2 V2 = P2-P1;
		return VectorProduct(V1,V2);
	}
	
	public static float VectorProduct(Vector2 P1, Vector2 P2)
	{
		return P1.x * P2.y - P1.y * P2.x; 
	}
	
	public static KoStrokeCurve FindCurve(List<Vector2> _LPnt, int _startI)
	{
		int endI = -1;
		
		if ((_startI+2)>=_LPnt.Count)
		{
			return null;
		}
		
		Vector2 NewP0 = _LPnt[_startI  ];
		Vector2 NewP1 = _LPnt[_startI+1];
		Vector2 NewP2 = _LPnt[_startI+2];
		float TheCurv = CurvValue(NewP0, NewP1, NewP2);
		List<Vector2> L = new List<Vector2>();
		L.Add(_LPnt[_startI  ]);
		L.Add(_LPnt[_startI+1]);
		L.Add(_LPnt[_startI+2]);
		
		
		// Grows while each following triple turns the same way; a zero or opposite turn stops it.
		// At least one extra point is needed, so a curve holds four or more points.
		for (int i=_startI+1; i<_LPnt.Count-2; i++)
		{
			Vector2 P0 = _LPnt[i  ];
			Vector2 P1 = _LPnt[i+1];
			Vector2 P2 = _LPnt[i+2];
			float TheNewCurv = CurvValue(P0, P1, P2);
			if (TheCurv * TheNewCurv > 0)
			{
				L.Add(_LPnt[i+2]);
				endI = i+2;
			}
			else
			{
				break;
			}
		}
		
		if (endI==-1)
		{
			return null;
		}
		
		KoStrokeCurve T = new KoStrokeCurve(L);
		T.ID1 = _startI;
		T.ID2 = endI;
		T.ComputeCenter();
		T.ComputeAlphaMinMax();
		return T;
	}
}
