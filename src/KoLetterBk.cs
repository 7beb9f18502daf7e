/*
 * Builds the library of digit prototypes from line, curve and loop strokes. Each call to
 * CreateLetter adds one variant to m_LLetter. A named field keeps only the last variant assigned
 * to it, while the list keeps them all. Each KoLetterPto puts its curve strokes first, adds up the
 * stroke lengths, and computes the relations between strokes.
 */
using System.Collections.Generic;
using UnityEngine;

public class KoLetterBk {
	
	/// <summary>
	/// Assigned only after CreateBk, so a non-null Inst means the library is complete.
	/// </summary>
	public static KoLetterBk Inst;
	
	public List<KoLetterPto> m_LLetter;

	
	public KoLetterPto m_0;
	public KoLetterPto m_1;
	public KoLetterPto m_2;
	public KoLetterPto m_3;
	public KoLetterPto m_4;
	public KoLetterPto m_42;
	public KoLetterPto m_5;
	public KoLetterPto m_6;
	public KoLetterPto m_7;
	public KoLetterPto m_72;
	public KoLetterPto m_8;
	public KoLetterPto m_9;
	public KoLetterPto m_A;
	public KoLetterPto m_E;
	public KoLetterPto m_F;
	public KoLetterPto m_H;
	public KoLetterPto m_I;
	public KoLetterPto m_K;
	public KoLetterPto m_K2;
	public KoLetterPto m_L;
	public KoLetterPto m_M;
	public KoLetterPto m_N;
	public KoLetterPto m_T;
	public KoLetterPto m_V;
	public KoLetterPto m_X;
	public KoLetterPto m_Y;
	public KoLetterPto m_Y2;
	public KoLetterPto m_Z;
	
	/// <summary>
	/// KoLetterBk is not a MonoBehaviour, so whoever owns it must call Start.
	/// </summary>
	public void Start() {
		m_LLetter = new List<KoLetterPto>();
		CreateBk();
		Inst = this;
	}
	
	KoLetterPto CreateLetter (string _Name, params KoStrokeBase [] AStroke  )
	{
		KoLetterPto NewL = new KoLetterPto(_Name, AStroke);
		m_LLetter.Add(NewL);
		return NewL;
	}
	
	public void CreateBk() {
		
		// The first character of a name is the digit and any later characters mark a variant, so
		// "22", "23" and "24" all count as 2.
		m_0 = CreateLetter("0",
			new KoStrokeLoop(0, 0.75f, 0.6f)
		);
		
		m_1 = CreateLetter("1", 
			new KoStrokeLine(0, 0, 0, 1.5f),
			new KoStrokeLine(0, 1.5f, -0.3f, 1.2f)		
		);
		// m_1 now refers to "12", but "1" stays in m_LLetter.
		m_1 = CreateLetter("12", 
			new KoStrokeLine(0, 0, 0, 1.5f)
		);
		
		m_2 = CreateLetter("2", 
			new KoStrokeLine(-0.5f, 0, 0.5f, 0),
			new KoStrokeLine(-0.5f, 0, 0, 0.5f),
			new KoStrokeCurve(0, 1, 150, 270)
		);
		m_2 = CreateLetter("22", 
			new KoStrokeLine(-0.5f, 0, 0.5f, 0),
			new KoStrokeLine(-0.5f, 0, 0, 0.5f),
			new KoStrokeLoop(0, 1, 0.3f)
		);
		m_2 = CreateLetter("23", 
			new KoStrokeCurve(0.3f, 0.3f, 0, 90),
			new KoStrokeCurve(0, 1, 150 , 280)
		);
		m_2 = CreateLetter("24", 
			new KoStrokeLoop(-0.5f, 0, 0.2f),
			new KoStrokeLine(-0.5f, 0, 0, 0.5f),
			new KoStrokeCurve(0, 1, 150, 280)
		);
		
		
		m_3 = CreateLetter("3", 
			new KoStrokeCurve(0.2f, 0.4f, 110, 225),
			new KoStrokeCurve(0.2f, 1.1f, 135, 250)
		);
		

		m_4 = CreateLetter("4",
			new KoStrokeLine(-0.5f, 0.5f, 0.25f, 1.5f),
			new KoStrokeLine(0.25f, 1.5f, 0.25f, 0),
			new KoStrokeLine(-0.5f, 0.5f, 0.5f, 0.5f)		
		);
		
		m_4 = CreateLetter("41",
			new KoStrokeLoop(0, 1, 0.4f),
			new KoStrokeLine(-0.5f, 0.5f, 0.25f, 1.5f),
			new KoStrokeLine(0.25f, 1.5f, 0.25f, 0),
			new KoStrokeLine(-0.5f, 0.5f, 0.5f, 0.5f)
		);
		
		m_42 = CreateLetter("42",
			new KoStrokeLine(-0.5f, 0.5f, 0, 1.5f),
			new KoStrokeLine(0.25f, 0.8f, 0.25f, 0),
			new KoStrokeLine(-0.5f, 0.5f, 0.5f, 0.5f)		
		);
		m_42 = CreateLetter("43",
			new KoStrokeLine(-0.5f, 0.5f, 0, 1.5f),
			new KoStrokeLine(0.5f, 0.8f, 0.5f, 0),
			new KoStrokeLine(-0.5f, 0.5f, 0.5f, 0.5f)		
		);
		m_42 = CreateLetter("44",
			new KoStrokeLine(-0.5f, 0.5f, 0, 1.5f),
			new KoStrokeLine(0.5f, 0.5f, 0.5f, 0),
			new KoStrokeLine(-0.5f, 0.5f, 0.5f, 0.5f)		
		);	
		
		m_42 = CreateLetter("45",
			new KoStrokeCurve(-0.3f, 0.6f, 0, 90),			
			new KoStrokeLine(-0.35f, 0.6f, 0, 1.5f),
			new KoStrokeLine(0.25f, 0.8f, 0.25f, 0)		
		);	
		
			
		m_5 = CreateLetter("5",
			new KoStrokeLine(-0.5f, 1.5f, 0.5f, 1.5f),
			new KoStrokeLine(-0.5f, 1.5f, -0.5f, 1f),
			new KoStrokeCurve(0, 0.5f, 135, 225)
		);
		
		m_5 = CreateLetter("52",
			new KoStrokeCurve(0, 1, -60, 45),
			new KoStrokeCurve(0, 0.5f, 120, 225),
			new KoStrokeLine(-0.4f, 1.5f, 0.4f, 1.5f)
		);
		
		
		
		m_6 = CreateLetter("6",
			new KoStrokeLoop(0, 0.35f, 0.3f),
			new KoStrokeCurve(0, 1.1f, -90, 0)
		);
		
		m_6 = CreateLetter("62",
			new KoStrokeLoop(0, 0.35f, 0.3f),
			new KoStrokeLine(-0.3f, 0.65f, 0, 1.5f)
		);
		
		m_7 = CreateLetter("7",
			new KoStrokeLine(-0.3f, 0, 0.3f, 1.5f),
			new KoStrokeLine(-0.3f, 1.5f, 0.3f, 1.5f)		
		);
		m_72 = CreateLetter("72",
			new KoStrokeLine(-0.3f, 0, 0.3f, 1.5f),
			new KoStrokeLine(-0.3f, 1.5f, 0.3f, 1.5f),
			new KoStrokeLine(-0.3f, 0.7f, 0.3f, 0.7f)
		);
		
		m_8 = CreateLetter("8",
			new KoStrokeLoop(0, 0.35f, 0.3f),
			new KoStrokeLoop(0, 1.15f, 0.3f)
		);
		
		m_9 = CreateLetter("9",
			new KoStrokeLoop(0, 1.15f, 0.3f),
			new KoStrokeCurve(0.2f, 0.35f, 90, 180)
		);
		
		m_9 = CreateLetter("92",
			new KoStrokeLoop(0, 1.15f, 0.3f),
			new KoStrokeLine(0.3f, 0.85f, 0, 0.45f)
		);
		
		m_9 = CreateLetter("93",
			new KoStrokeLoop(0, 1.15f, 0.3f),
			new KoStrokeLine(0.3f, 1.15f, 0.3f, 0.2f)
		);
		
	}
}

public class KoLetterPto
{
	public string m_Name;
	
	public List<KoStrokeBase> m_LStroke = new List<KoStrokeBase>();
	/// <summary>
	/// Computed once in the constructor over the reordered m_LStroke, with a distance-equality
	/// tolerance of 0.05, so its indexes follow that order.
	/// </summary>
	public List<List<KoRecoRelation>> m_LLStrokeLink;
	
	public float m_Length;
	
	public KoLetterPto(string _Name, params KoStrokeBase [] AStroke) {
		m_Name = _Name;
		for(int n = 0; n<AStroke.Length; n++)
		{
			// Two passes put curves first and keep the given order within each group: "5", given
			// as Line, Line, Curve, is stored as Curve, Line, Line.
			if (AStroke[n] is KoStrokeCurve)
				m_LStroke.Add(AStroke[n]);
		}
		for(int n = 0; n<AStroke.Length; n++)
		{
			if (!(AStroke[n] is KoStrokeCurve))
				m_LStroke.Add(AStroke[n]);
		}
		m_Length = 0;
		for(int n = 0; n < m_LStroke.Count; n++)
		{
			m_Length += m_LStroke[n].GetLength();
		}
		
		KoRecoRelationFunc RRF = new KoRecoRelationFunc();
		RRF.SetDistEquality(0.05f);
		m_LLStrokeLink = RRF.ComputeLinks(m_LStroke);
	}

	public int GetNum() {
		// Parses only the first character: "45" gives 4, an empty name gives -1, and a name
		// starting with anything other than a digit throws FormatException.
		if (m_Name.Length < 1) return -1;
		return int.Parse(m_Name[0] + "");		
	}
}
