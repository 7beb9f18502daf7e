/*
 * Turns a set of drawn strokes into line, loop and curve primitives and scores them against the
 * letter models held by KoLetterBk.Inst, storing the best letter index, scale and score in public
 * fields. AnalyseLLPnt is the entry point: it copies the strokes, measures them, finds lines and
 * loops, then finds curves on the points left after loop points are removed, then runs
 * CompareShapeToModels. GUIDraw reads the same lists to draw the strokes and each kind of
 * primitive side by side. The SaveResult methods package the last result with its point lists for
 * KoFile.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class KoRecognition
{
	float m_LengthOfDrawing = 0f;

	/// <summary>
	/// Set by CompareShapeToModels. m_NumLetterFound indexes KoLetterBk.Inst.m_LLetter and is -1
	/// when no model scored above the threshold; m_ScaleLetterFound is then -1 too.
	/// </summary>
	public bool m_LetterFound  = false; 
	public float m_ScaleLetterFound = 1f;
	public float m_PercentLetterFound = 0f;

	public KoLetterBk m_LetterBk = new KoLetterBk();

	List<KoStrokeLine> m_AllLine = new List<KoStrokeLine>();
	List<KoStrokeCurve> m_AllCurve = new List<KoStrokeCurve>();
	List<KoStrokeLoop> m_AllLoop = new List<KoStrokeLoop>();

	public List<List<Vector2>> m_LLPnt = new List<List<Vector2>>();
	
	public int m_NumLetterFound = -1;
	
	public KoRecognition()
	{
		m_LetterBk.Start();
	}

	static KoFile m_KoFile = new KoFile();
	
	public void Clear()
	{
		m_AllLine.Clear(); 
		m_AllCurve.Clear(); 
		m_LLPnt.Clear(); 
	}
	
	public void Reset()
	{
		Clear();
		m_NumLetterFound = -1;
	}
	
	/// <summary>
	/// _WhichLetter 0 searches every letter and scale; a positive value is a 1-based letter index
	/// that is scored only at _WhichScale and _SmoothLevel. The strokes are copied into new inner
	/// lists, so the caller can change its own lists afterwards without touching m_LLPnt.
	/// </summary>
	public void AnalyseLLPnt(List<List<Vector2>> _LLPnt, int _WhichLetter=0, float _WhichScale=1f, int _SmoothLevel=3)
	{
		KoRecoRelationFunc RelationFunc = new KoRecoRelationFunc();
		RelationFunc.SetDistEquality(0.2f);
		m_LLPnt.Clear();
		for (int i=0; i<_LLPnt.Count; i++)
		{
			List<Vector2> le = new List<Vector2>();
			for (int j=0; j<_LLPnt[i].Count; j++)
			{
				le.Add(_LLPnt[i][j]);
			}
			m_LLPnt.Add(le);
		}

		ComputeLength(_LLPnt);
		
		// Loops must be found before curves, because RepereLesCourbes strips the points lying near
		// a loop before it looks for curves.
		RepereLesDroites();
		RepereLesLoops();
		
		if (_WhichLetter==0)
		{
			// Tries smoothing levels 1, 3 and 5 in turn and stops at the first level whose curves
			// let some letter pass the threshold.
			for (int i=1; i<6; i+=2)
			{
				RepereLesCourbes(i, m_AllLoop);
				
				CompareShapeToModels(_WhichLetter, _WhichScale);
			
				if (m_LetterFound) break;
			}
		}
		else
		{
			RepereLesCourbes(_SmoothLevel, m_AllLoop);
			
			CompareShapeToModels(_WhichLetter, _WhichScale);
		}
	}
	
	public void GUIDraw()
	{
		// A fixed seed gives every primitive the same random colour on each GUI frame.
		Random.seed = 10;

		for (int i=0; i<m_LLPnt.Count; i++)
		{
			for (int j=1; j<m_LLPnt[i].Count; j++)
			{
				Vector2 P1 = Camera.main.WorldToScreenPoint(m_LLPnt[i][j-1]);
				// World-to-screen points have y going up, while GUI drawing has y going down from
				// the top, so y is flipped.
				P1.y = Screen.height - P1.y;
				Vector2 P2 = Camera.main.WorldToScreenPoint(m_LLPnt[i][j]);
				P2.y = Screen.height - P2.y;
				KoGUIDraw.DrawLine(P1, P2, 3f, Color.white);
			}
		}
		for (int i=0; i<m_AllLine.Count; i++)
		{
			Vector2 P1 = Camera.main.WorldToScreenPoint(m_AllLine[i].P1);
			P1.y = Screen.height - P1.y;
			Vector2 P2 = Camera.main.WorldToScreenPoint(m_AllLine[i].P2);
			P2.y = Screen.height - P2.y;
			// Lines are shifted 100 pixels right, curves 300 right and loops 100 left, so each
			// kind can be seen beside the raw strokes.
			P1.x += 100f;
			P2.x += 100f;
			// The pen width grows with the segment's screen length, with a minimum width of 3.
			KoGUIDraw.DrawLine(P1, P2, Mathf.Max(3f,Vector2.Distance(P1, P2)/20f), new Color(1f, Random.Range(0f,1f), Random.Range(0f,1f)));
		}
		
		for (int i=0; i<m_AllCurve.Count; i++)
		{
			float PenSize = Mathf.Max(3f,m_AllCurve[i].GetLength()/20f);
			Color ColorUsed = new Color(1f, Random.Range(0f,1f), Random.Range(0f,1f));
			for (int j=0; j<m_AllCurve[i].LP.Count-1; j++)
			{
				Vector2 P1 = Camera.main.WorldToScreenPoint(m_AllCurve[i].LP[j]);
				P1.y = Screen.height - P1.y;
				Vector2 P2 = Camera.main.WorldToScreenPoint(m_AllCurve[i].LP[j+1]);
				P2.y = Screen.height - P2.y;
				P1.x += 300f;
				P2.x += 300f;
				KoGUIDraw.DrawLine(P1, P2, PenSize, ColorUsed);
			}
		}
		
		for (int i=0; i<m_AllCurve.Count; i++)
		{
			// For each curve, rays of length m_Radius are drawn from its centre: green toward
			// m_AlphaMin, blue toward m_AlphaMax and cyan toward the angle between them.
			Vector2 V1 = new Vector2(Mathf.Cos(m_AllCurve[i].m_AlphaMin), Mathf.Sin(m_AllCurve[i].m_AlphaMin))*m_AllCurve[i].m_Radius;
			Vector2 P1 = Camera.main.WorldToScreenPoint(m_AllCurve[i].m_Center);
			P1.y = Screen.height - P1.y;
			Vector2 P2 = Camera.main.WorldToScreenPoint(m_AllCurve[i].m_Center + V1);
			P2.y = Screen.height - P2.y;
			P1.x += 300f;
			P2.x += 300f;
			KoGUIDraw.DrawLine(P1, P2, 3f, Color.green);

			V1 = new Vector2(Mathf.Cos(m_AllCurve[i].m_AlphaMax), Mathf.Sin(m_AllCurve[i].m_AlphaMax))*m_AllCurve[i].m_Radius;
			P1 = Camera.main.WorldToScreenPoint(m_AllCurve[i].m_Center);
			P1.y = Screen.height - P1.y;
			P2 = Camera.main.WorldToScreenPoint(m_AllCurve[i].m_Center + V1);
			P2.y = Screen.height - P2.y;
			P1.x += 300f;
			P2.x += 300f;
			KoGUIDraw.DrawLine(P1, P2, 3f, Color.blue);

			float A = KoStrokeCurve.MiddleAngle(m_AllCurve[i].m_AlphaMax, m_AllCurve[i].m_AlphaMin);
			V1 = new Vector2(Mathf.Cos(A), Mathf.Sin(A))*m_AllCurve[i].m_Radius;
			P1 = Camera.main.WorldToScreenPoint(m_AllCurve[i].m_Center);
			P1.y = Screen.height - P1.y;
			P2 = Camera.main.WorldToScreenPoint(m_AllCurve[i].m_Center + V1);
			P2.y = Screen.height - P2.y;
			P1.x += 300f;
			P2.x += 300f;
			KoGUIDraw.DrawLine(P1, P2, 3f, Color.cyan);
		}
		
		for (int i=0; i<m_AllLoop.Count; i++)
		{
			float PenSize = Mathf.Max(3f,m_AllLoop[i].GetLength()/20f);
			Color ColorUsed = new Color(1f, Random.Range(0f,1f), Random.Range(0f,1f));
			for (int j=0; j<m_AllLoop[i].LP.Count-1; j++)
			{
				Vector2 P1 = Camera.main.WorldToScreenPoint(m_AllLoop[i].LP[j]);
				P1.y = Screen.height - P1.y;
				Vector2 P2 = Camera.main.WorldToScreenPoint(m_AllLoop[i].LP[j+1]);
				P2.y = Screen.height - P2.y;
				P1.x -= 100f;
				P2.x -= 100f;
				KoGUIDraw.DrawLine(P1, P2, PenSize, ColorUsed);
			}
			// Marks the loop centre with a short horizontal bar 0.2 world units wide.
			Vector2 PP1 = Camera.main.WorldToScreenPoint(m_AllLoop[i].m_Center - new Vector2(0.1f, 0f));
			PP1.y = Screen.height - PP1.y;
			Vector2 PP2 = Camera.main.WorldToScreenPoint(m_AllLoop[i].m_Center + new Vector2(0.1f, 0f));
			PP2.y = Screen.height - PP2.y;
			PP1.x -= 100f;
			PP2.x -= 100f;
			KoGUIDraw.DrawLine(PP1, PP2, PenSize, ColorUsed);
		}
	}
		
	void ComputeLength(List<List<Vector2>> _LLPnt)
	{
		m_LengthOfDrawing = 0f;
		for (int i=0; i<_LLPnt.Count; i++)
		{
			m_LengthOfDrawing += MathUtil.GetLength(_LLPnt[i]);
		}
	}
	
	void RepereLesDroites()
	{
		m_AllLine.Clear();
		for (int i=0; i<m_LLPnt.Count; i++)
		{
			// The line threshold is a quarter of the stroke's widest extent, so a stroke whose two
			// farthest points are 8 apart only yields lines longer than 2.
			float ThreshLength = BiggestDist(m_LLPnt[i]);
			
			List<KoStrokeLine> ls = KoStrokeLine.FindLines(m_LLPnt[i], ThreshLength/4f);
			m_AllLine.AddRange(ls);
		}
	}
	
	void RepereLesLoops()
	{
		m_AllLoop.Clear();
		for (int i=0; i<m_LLPnt.Count; i++)
		{
			List<KoStrokeLoop> ls = KoStrokeLoop.FindAllLoop(m_LLPnt[i]);
			m_AllLoop.AddRange(ls);
		}
	}
	
	/// <summary>
	/// With _AddPnt true, returns the first point, the midpoint of every neighbouring pair and the
	/// last point, so 5 points become 6. With false it skips the first and last midpoints, so 5
	/// points become 4. The input must hold at least one point.
	/// </summary>
	List<Vector2> SmoothLPnt(List<Vector2> _LPnt, bool _AddPnt)
	{
		List<Vector2> Nlist = new List<Vector2>();
		Nlist.Add(_LPnt[0]);
		
		int debut = 1;
		int fin = _LPnt.Count;
		if (!_AddPnt)
		{
			debut = debut + 1;
			fin = fin - 1;
		}
		for (int i=debut; i<fin; i++)
		{
			Nlist.Add((_LPnt[i-1] + _LPnt[i])*0.5f);
		}
		
		Nlist.Add(_LPnt[_LPnt.Count-1]);
		return Nlist;

	}

	/// <summary>
	/// Drops every point lying within KoRecoRelationFunc.m_DistSame of any point of any loop, so
	/// that curves are searched only on the parts outside loops.
	/// </summary>
	List<Vector2> GetLPntRemovingLoops(List<Vector2> _LPnt, List<KoStrokeLoop> LLoop)
	{
		List<Vector2> Nlist = new List<Vector2>();
		
		for (int i=0; i<_LPnt.Count; i++)
		{
			Vector2 PP = _LPnt[i];
			bool PP_isNotInALoop = true;
			for (int j=0; j<LLoop.Count && PP_isNotInALoop; j++)
			{
				KoStrokeLoop L = LLoop[j];
				for (int p=0; p<L.LP.Count; p++)
				{
					if (Vector2.Distance(PP, L.LP[p])<KoRecoRelationFunc.m_DistSame)
					{
						PP_isNotInALoop = false;
					}
				}
			}
			
			if (PP_isNotInALoop)
				Nlist.Add(PP);
		}
		
		return Nlist;
	}
	
	void RepereLesCourbes(int _SmoothLevel, List<KoStrokeLoop> LLoop)
	{
		m_AllCurve.Clear();
		for (int i=0; i<m_LLPnt.Count; i++)
		{
			List<Vector2> NNNList = GetLPntRemovingLoops(m_LLPnt[i], LLoop);
			
			// Strokes with 2 or fewer points after loop removal yield no curves.
			if (NNNList.Count>2)
			{
				List<Vector2> NList;
				List<Vector2> MyList = new List<Vector2>();

				NList = SmoothLPnt(NNNList, true);
				
				// Each round shrinks by one point and grows by one again, so MyList always returns
				// to the loop-free point count. With _SmoothLevel 0 the loop does not run, MyList
				// stays empty and no curves are found.
				for (int j=0; j<_SmoothLevel; j++)
				{
					MyList = SmoothLPnt(NList, false);
					NList = SmoothLPnt(MyList, true);
				}
				
				List<KoStrokeCurve> ls = KoStrokeCurve.FindCurves(MyList);
				m_AllCurve.AddRange(ls);
			}
		}
	}
	
	/// <summary>
	/// Checks every pair of points; returns 0 when there are fewer than two points.
	/// </summary>
	float BiggestDist(List<Vector2> _LPnt)
	{
		float DistMax = 0f;
		for (int i=0; i<_LPnt.Count-1; i++)
		{
			for (int j=i+1; j<_LPnt.Count; j++)
			{
				float dist = Vector2.Distance(_LPnt[i], _LPnt[j]);
				if (dist > DistMax)
				{
					DistMax = dist;
				}
			}
		}
		return DistMax;
	}
	
	void CompareShapeToModels(int _WhichLetter=0, float _WhichScale=1f)
	{
		// A model must score above 0.85 to count. The comparison is strict, so on a tie the
		// earlier letter and the smaller scale are kept.
		float DistMin = 0.85f;
		m_NumLetterFound = -1;
		m_ScaleLetterFound = -1f;
		
		if (_WhichLetter==0)
		{
			for (int L=0; L<KoLetterBk.Inst.m_LLetter.Count; L++)
			{
				// Each letter is tried at scales from 0.5 to about 2.0 in steps of 0.1.
				for (float scale=0.5f; scale<=2.0f; scale+=0.1f)
				{
					KoRecoModel Mod = new KoRecoModel(KoLetterBk.Inst.m_LLetter[L], m_AllLine, m_AllCurve, m_AllLoop, m_LLPnt, scale);
					float dist = Mod.ComputeRecognition(false);
					
					if (dist > DistMin)
					{
						DistMin = dist;
						m_NumLetterFound = L;
						m_ScaleLetterFound = scale;
						m_PercentLetterFound = DistMin;
					}
				}
			}
		}
		else
		{
			// With a given letter, its score is accepted whatever its value, so m_LetterFound ends
			// up true. The line endpoints are logged before scoring.
			KoRecoModel Mod = new KoRecoModel(KoLetterBk.Inst.m_LLetter[_WhichLetter-1], m_AllLine, m_AllCurve, m_AllLoop, m_LLPnt, _WhichScale);
			
			{
				string Text = "AllLine ";
				for (int i=0; i<m_AllLine.Count; i++)
				{
					Text = Text + " : " + m_AllLine[i].P1 + m_AllLine[i].P2;
				}
				Debug.Log(Text);
			}
			float dist = Mod.ComputeRecognition(true);
			{
				DistMin = dist;
				m_NumLetterFound = _WhichLetter-1;
				m_ScaleLetterFound = _WhichScale;
				m_PercentLetterFound = DistMin;
			}
		}

		if (m_NumLetterFound==-1)
		{
			m_LetterFound = false;
			Debug.Log("Pas de lettre trouvée");
		}
		else
		{
			m_LetterFound = true;
			Debug.Log("DistMax = "+DistMin + "   pour " + KoLetterBk.Inst.m_LLetter[m_NumLetterFound].m_Name+"  scale = "+m_ScaleLetterFound);
		}
	}
	
	/// <summary>
	/// The record holds a reference to m_LLPnt, not a copy, so a later Clear or AnalyseLLPnt also
	/// changes the point lists in the record. When no letter was found, the name is the string
	/// "null" and the scale is 1.
	/// </summary>
	public KoFile.Info SaveResult_LL(string _NameTarget, int _ReadabilityTarget)
	{
		KoFile.Info info = new KoFile.Info();

		info.m_LLPnt = m_LLPnt;
		info.m_LetterFound = m_LetterFound;
		if (m_LetterFound)
		{
			info.m_NameLetterFound = m_LetterBk.m_LLetter[m_NumLetterFound].m_Name;
			info.m_ScaleLetterFound = m_ScaleLetterFound;
		}
		else
		{
			info.m_NameLetterFound = "null";
			info.m_ScaleLetterFound = 1;
		}
		info.m_TimeOfWriting = System.DateTime.Now;
		info.m_NameLetterTarget = _NameTarget;
		info.m_ReadabilityTarget = _ReadabilityTarget;

		return info;
	}
	
	public void SaveResultLocal(string _DirName, string _NameTarget, int _ReadabilityTarget)
	{
		KoFile.Info info = SaveResult_LL(_NameTarget, _ReadabilityTarget);
		m_KoFile.SaveInfo(_DirName, info);
	}

	/// <summary>
	/// Builds the same record with target "null" and readability 0, then formats it as a string.
	/// </summary>
	public void SaveResultOnLine()
	{
		KoFile.Info info = SaveResult_LL("null", 0);
		string Info = info.ToString();
	}
}
