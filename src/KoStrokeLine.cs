/*
 * Finds straight segments in a stroke and offers geometric checks on them. FindLines calls
 * FindLine at every start index and keeps only segments not covered by one already kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class KoStrokeLine : KoStrokeBase
{
	public Vector2 P1;
	public Vector2 P2;
	public int ID1 = 0;
	public int ID2 = 0;
	
	public KoStrokeLine(float _P1X, float _P1Y, float _P2X, float _P2Y)
	{
		P1 = new Vector2(_P1X, _P1Y);
		P2 = new Vector2(_P2X, _P2Y);
	}
	
	public KoStrokeLine(Vector2 _P1, Vector2 _P2)
	{
		P1 = _P1;
		P2 = _P2;
	}
	
	public override float GetLength()
	{
		return Vector2.Distance(P1, P2);
	}
	
	public override Vector2 GetCenter()
	{
		return (P1 + P2)*0.5f;
	}
	
	public override Vector2 GetEnd1()
	{
		return P1;
	}
	
	public override Vector2 GetEnd2()
	{
		return P2;
	}

	public float CompareAngle(KoStrokeLine _Line)
	{
		// Takes the smaller angle against either direction of the other line, so the result lies
		// between 0 and 90 degrees.
		float angle1 = Mathf.Abs(Vector2.Angle(P2 - P1, _Line.P2 - _Line.P1));
		float angle2 = Mathf.Abs(Vector2.Angle(P2 - P1, _Line.P1 - _Line.P2));
		return Mathf.Min(angle1, angle2);
	}
	
	public bool IsVertical()
	{
		return Mathf.Abs(P1.x-P2.x)<0.00001f;
	}
	
	public bool IsHorizontal()
	{
		return Mathf.Abs(P1.y-P2.y)<0.00001f;
	}
	
	public static List<KoStrokeLine> FindLines(List<Vector2> _LPnt, float ThreshLength)
	{
		List<KoStrokeLine> NewList = new List<KoStrokeLine>();
		for (int i=0; i<_LPnt.Count - 2; i++)
		{
			KoStrokeLine NewLine = KoStrokeLine.FindLine(_LPnt, i, ThreshLength);
			if (NewLine!=null)
			{
				bool IsInTheNewList = true;
				if (NewList.Count>0)
				{
					for (int j=0; j<NewList.Count; j++)
					{
						KoStrokeLine P = NewList[j] as KoStrokeLine;
						
						if (P.ID1<=NewLine.ID1 && P.ID2>=NewLine.ID2)
						{
							IsInTheNewList = false;
						}
					}
				}

				if (IsInTheNewList)
				{
					NewList.Add(NewLine);
				}
			}
		}
		return NewList;
	}
	
	public static KoStrokeLine FindLine(List<Vector2> _LPnt, int _startI, float ThreshLength)
	{
		Vector2 P1 = _LPnt[_startI];
		Vector2 P2;
		int i;
		// Intermediate points must lie within a tenth of the length threshold, e.g. 0.2 for a
		// threshold of 2.
		float ThreshToLine = ThreshLength/10f;
		
		int IMax = -1;
		
		for (i=_startI+2; i<_LPnt.Count; i++)
		{
			P2 = _LPnt[i];
			if (Vector2.Distance(P1, P2) > ThreshLength)
			{
				bool IsLine = true;
				for (int j=_startI+1; j<i; j++)
				{
					float DistLine = MathUtil.DistPntLine(_LPnt[j], P1, P2);
					if (DistLine > ThreshToLine)
					{
						IsLine = false;
					}
				}
				if (IsLine)
				{
					// Keeps the farthest qualifying end point, even when closer end points failed
					// the test.
					IMax = i;
				}
			}
		}
		
		if (IMax==-1)
		{
			return null;
		}
		
		KoStrokeLine T = new KoStrokeLine(P1, _LPnt[IMax]);
		T.ID1 = _startI;
		T.ID2 = IMax;
		return T;
	}
}
