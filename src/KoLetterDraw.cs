/*
 * Stores a letter as strokes of hand-placed frame points in the 2D source space. Each stroke is
 * expanded into evenly spaced spline points. Strokes can be saved to and loaded from JSON text
 * resources, or copied with an offset from another letter to build multi-digit numbers. Spline
 * points can be read per stroke or by one global index that runs through the strokes in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class KoLetterDraw {
	public string m_Name;
	/// <summary>
	/// Number of letters merged into this drawing; starts at 1 and grows through Concat.
	/// </summary>
	private int m_NbLetter = 1;

	public int GetNbStroke() {
		return m_LStroke.Count;
	}

	public class Stroke {
		public Color m_Color;
		public List<Vector2> m_LPntFrame = new List<Vector2>();
		public List<Vector2> m_LPntSpline = new List<Vector2>();

		/// <summary>
		/// Collects points from _FromID onward while each turn stays gentle. The dot product of
		/// consecutive unit directions must be at least 0.1, roughly an 84° turn, so a right angle
		/// (dot 0) ends the run. The first two points are always taken, and the run ends on the
		/// corner point.
		/// </summary>
		public List<Vector2> DecomposeLPointUntilNextAngle(List<Vector2> LP, int _FromID) {
			List<Vector2> LPa = new List<Vector2>();
			if(_FromID < LP.Count) {
				LPa.Add(LP[_FromID]);
			}
			if(_FromID+1 < LP.Count) {
				LPa.Add(LP[_FromID+1]);
			}
			if(LP.Count <= _FromID+2) {
				return LPa;
			}

			for(int i=_FromID+2; i<LP.Count; i++) {
				Vector2 Dir1 = LP[i-1]-LP[i-2];
				Vector2 Dir2 = LP[i  ]-LP[i-1];
				Dir1.Normalize();
				Dir2.Normalize();
				float Angle = Vector2.Dot (Dir1, Dir2);
				if(Angle < 0.1f ) {
					break;
				} else {
					LPa.Add(LP[i]);
				}
			}

			return LPa;
		}

		/// <summary>
		/// Splits the path at sharp corners. Each run starts at the previous run's last point,
		/// hence the step of Count-1, so corners are shared. A list of fewer than two points yields
		/// no runs.
		/// </summary>
		public List<List<Vector2>> DecomposeLPointWithAngle(List<Vector2> LP) {
			List<List<Vector2>> LLRet = new List<List<Vector2>> ();
			int i = 0;
			while (i < LP.Count-1) {
				List<Vector2> NExt = DecomposeLPointUntilNextAngle(LP, i);
				i += NExt.Count-1;
				LLRet.Add(NExt);
			}
			return LLRet;
		}

		/// <summary>
		/// Each corner-free run is splined separately, so the curve keeps sharp corners instead of
		/// rounding them; points are spaced by the shared 10-unit length.
		/// </summary>
		public void ComputeSpline() {
			List<List<Vector2>> Ll = DecomposeLPointWithAngle (m_LPntFrame);
			m_LPntSpline.Clear ();
			for(int i=0;i<Ll.Count;i++) {
				m_LPntSpline.AddRange(SplineUtil.CreateSpline(Ll[i], m_LengthBetweenPoints));
			}
		}

		/// <summary>
		/// Shifts both frame and spline points by _Decal, so the copy needs no spline
		/// recomputation.
		/// </summary>
		public Stroke Copy(Vector2 _Decal) {
			Stroke CopyS = new Stroke ();
			CopyS.m_Color = m_Color;
			for(int i=0;i<m_LPntFrame.Count;i++) {
				CopyS.m_LPntFrame.Add(m_LPntFrame[i]+_Decal);
			}
			for(int i=0;i<m_LPntSpline.Count;i++) {
				CopyS.m_LPntSpline.Add(m_LPntSpline[i]+_Decal);
			}	
			return CopyS;
		}
	}
	private List<Stroke> m_LStroke = new List<Stroke>();
	private static float m_LengthBetweenPoints = 10.0f;
	public Stroke GetStroke(int _N) {
		return m_LStroke[_N];
	}

	public void ClearLStroke() {
		m_LStroke.Clear();
		m_NbLetter = 1;
	}

	/// <summary>
	/// On an empty letter, returns the origin and leaves _PntColor unchanged.
	/// </summary>
	public Vector2 GetFirstSplinePnt(ref Color _PntColor) {
		if(m_LStroke.Count == 0 || m_LStroke[0].m_LPntSpline.Count == 0) {
			return Vector2.zero;
		}
		_PntColor = m_LStroke [0].m_Color;
		return m_LStroke[0].m_LPntSpline[0];
	}

	public int GetNbSplinePntInStroke(int _WhichStroke) {
		return m_LStroke[_WhichStroke].m_LPntSpline.Count;
	}
	public Vector2 GetSplinePntInStroke(int _WhichStroke, int _WhichPnt) {
		return m_LStroke[_WhichStroke].m_LPntSpline[_WhichPnt];
	}
	public Color GetStrokeColor(int _WhichStroke) {
		return m_LStroke [_WhichStroke].m_Color;
	}

	public void SetAllStrokeColor(Color col) {
		for (int i = 0; i < m_LStroke.Count; i++) {
			m_LStroke [i].m_Color = col;
		}
	}

	public int GetNbSplinePnt() {
		int NbP = 0;
		for(int i=0;i<m_LStroke.Count;i++) {
			NbP += m_LStroke[i].m_LPntSpline.Count;
		}
		return NbP;
	}
	
	/// <summary>
	/// Maps a global index to a stroke by subtracting earlier strokes' point counts. Example:
	/// strokes of 5 and 8 points, index 7 → stroke 1, point 2. Out of range returns the origin and
	/// leaves the color unchanged.
	/// </summary>
	public Vector2 GetSplinePnt(int _Nb, ref Color _PntColor) {
		int PPOS = 0;
		for(int i=0;i<m_LStroke.Count;i++) {
			if(_Nb < PPOS + m_LStroke[i].m_LPntSpline.Count) {
				_PntColor = m_LStroke[i].m_Color;
				return m_LStroke[i].m_LPntSpline[_Nb-PPOS];
			}
			PPOS += m_LStroke[i].m_LPntSpline.Count;
		}
		return Vector2.zero;
	}
	
	public int GetStrokeNum(int _NthPoint) {
		int PPOS = 0;
		for(int i=0;i<m_LStroke.Count;i++) {
			if(_NthPoint < PPOS + m_LStroke[i].m_LPntSpline.Count) {
				return i;
			}
			PPOS += m_LStroke[i].m_LPntSpline.Count;
		}
		return -1;
	}

	/// <summary>
	/// Creates empty strokes up to _CurrentStroke as needed, then rebuilds that stroke's whole
	/// spline after each added point.
	/// </summary>
	public void AddPnt(Vector2 _P, int _CurrentStroke) {
		while (_CurrentStroke >= m_LStroke.Count) {
			m_LStroke.Add(new Stroke());
		}

		m_LStroke [_CurrentStroke].m_LPntFrame.Add (_P);
		m_LStroke [_CurrentStroke].ComputeSpline ();
	}

	public class Point {
		public float x;
		public float y;
		public Vector2 ToVector2() {
			return new Vector2(x, y);
		}
		public static Point FromVector2(Vector2 V) {
			return new Point(){ x = V.x, y = V.y };
		}
		public static List<Point> LPointFromLVec(List<Vector2> _LVec) {
			List<Point> LP = new List<Point> ();
			for(int i=0;i<_LVec.Count;i++) {
				LP.Add(Point.FromVector2(_LVec[i]));
			}
			return LP;
		}
		public static List<Vector2> LVecFromLPoint(List<Point> _LP) {
			List<Vector2> LV = new List<Vector2> ();
			for(int i=0;i<_LP.Count;i++) {
				LV.Add(_LP[i].ToVector2());
			}
			return LV;
		}
	}
	/// <summary>
	/// Only frame points are written; LoadLPnt rebuilds the splines. The file lands under the
	/// project's Resources folder, where LoadLPnt reads it by the same name.
	/// </summary>
	public void SaveLPnt() {
		List<List<Point>> LLP = new List<List<Point>> ();
		for (int i = 0; i < m_LStroke.Count; i++) {
			LLP.Add(Point.LPointFromLVec(m_LStroke[i].m_LPntFrame));
		}
		string strs = Newtonsoft.Json.JsonConvert.SerializeObject(LLP);
		string fin = Application.dataPath + "/Resources/RecoNumber/Lines/" + m_Name + ".txt";

		FileSystemUtil.SaveTxtInFile (strs, fin);
	}
	
	public void LoadLPnt() {
		string ok = "RecoNumber/Lines/" + m_Name;

		TextAsset txtAsset = Resources.Load(ok) as TextAsset;

		List<List<Point>> LLP = Newtonsoft.Json.JsonConvert.DeserializeObject<List<List<Point>>>(txtAsset.text);

		m_LStroke.Clear ();
		Color col = Color.black;
		// The color depends only on the first character of the name, which must be a digit: 0
		// draws black, any other digit takes its ball color.
		int nbr = int.Parse (m_Name.Substring (0, 1));
		if (nbr == 0) {
			col = Color.black;
		} else {
			col = SWF_Ball.getColor(nbr % 10);
		}
		for (int i = 0; i < LLP.Count; i++) {
			Stroke S = new Stroke ();
			S.m_Color = col;

			S.m_LPntFrame = Point.LVecFromLPoint(LLP[i]);

			S.ComputeSpline();
			m_LStroke.Add(S);
		}
	}

	/// <summary>
	/// Inserts copies at the front, keeping their order, so the added letter's strokes come before
	/// the existing ones. When this letter is empty, its count is replaced rather than added to.
	/// </summary>
	public void Concat(KoLetterDraw _KLD, Vector2 _Decal) {
		bool wasEmpty = m_LStroke.Count == 0;
		for (int i = 0; i < _KLD.m_LStroke.Count; i++) {
			m_LStroke.Insert(i, _KLD.m_LStroke [i].Copy (_Decal));
		}
		m_NbLetter = wasEmpty ? _KLD.m_NbLetter : m_NbLetter + _KLD.m_NbLetter;
	}

	public int GetNbLetter() {
		return m_NbLetter;
	}
}
