/*
 * Builds a Puzzle from the pixels of a pattern texture in one of two modes, with both modes
 * sharing a bool claim grid and registering each piece on a new Puzzle object. ComputePatron scans
 * the texture column by column. At each opaque pixel not yet claimed, it measures the same-colour
 * runs upward and to the right and makes a straight rod from the longer run. It then places the
 * rod and claims its cells. ComputeNumberPerArea instead flood-fills a same-colour region, up to a
 * size drawn from PosibleSizeForArea, and builds one area piece from it. Both modes reseed Random
 * from the texture name, so the same name reproduces the same layout.
 */
using UnityEngine;
using System.Collections.Generic;


public class PuzzleCreator : MonoBehaviour {
	public Texture2D m_Patron;
	public Texture2D m_PatronReal;
	[SerializeField]private GameObject m_Particles;
	public PuzzlePieceColor m_PuzzlePiece;
	public PuzzlePieceArea	m_PuzzlePieceArea;

	public Puzzle m_PuzzleCreated;

	public ScPuzzle				m_ScPuzzleConf;


	/// <summary>
	/// Offsets of the four edge neighbours, paired by index, used by the flood fill in CountArea.
	/// </summary>
	private int [] VoisinX = {0,-1,1,0};
	private int [] VoisinY = {-1,0,0,1};

	/// <summary>
	/// Count clamps measured runs to this value, PosibleSizeForArea uses it as the upper size, and
	/// it is copied to the config's MaxSlotSize.
	/// </summary>
	public int m_MaxRodSize = 19;
	public int m_Pipe1Value =2;//Blue
	public int m_Pipe2Value = 5;//yellow

	private PosibleSizeForArea m_PosibleSizeForArea;
	public Puzzle ComputePatron(){
		if(m_Patron!=null){
			//generation of seed
			int seed = 0;char[] s = m_Patron.name.ToCharArray();
			// The seed is the sum of the name's character codes, so "ab" gives 97+98=195, and
			// anagrams share a seed.
			for(int i =0; i < s.Length; ++i)seed+=s[i];
			Random.seed = seed;//END
			GameObject control = new GameObject (m_Patron.name);
			control.transform.position = new Vector3 (0, 5, 0);
			Puzzle puz = control.AddComponent<Puzzle>();
			puz.m_Particles = m_Particles;
			// Claim grid indexed [x,y]; a cell turns true once it is transparent or covered by a
			// piece.
			bool [,] ar = new bool[m_Patron.width,m_Patron.height];
			bool vertical = true;
			for (int j = 0; j < m_Patron.width; ++j) {
				for (int i = 0; i < m_Patron.height; ++i) {
					if (ar [j, i] == false) {
						Color targetCol = m_Patron.GetPixel (j, i);
						// A fully transparent pixel is claimed and gets no piece.
						if(targetCol.a ==0)ar[j,i]=true;
						else{
							int v = 0;
							int h = 0;
							
							Count (j, i, ar, m_Patron, out v, out h);
							// On a tie the rod is vertical.
							vertical = (v >= h);
							int taille = Mathf.Max(v,h);
							// Runs longer than 10 are shortened by up to 30%. A run of 19 with a
							// draw of 0.2 gives 3.8, cast to 3, so the rod length is 16.
							if(taille>10){//rand to have some varria
								float aleat = taille * Random.Range(0,0.3f);
								taille-=(int)aleat;
							}
							PuzzlePiece pz = CreatePiece(taille,targetCol,vertical);
							pz.transform.parent = control.transform;
							ComputePos(j,i,pz,vertical);
							// Only the cells of the possibly shortened rod are claimed, so the
							// rest of the run is left for later pieces.
							FillIndex(ref ar,j,i,taille,vertical);
							puz.RegisterPieces(pz);
						}
					}
				}
			}
			m_PuzzleCreated = puz;
			m_ScPuzzleConf.MaxSlotSize = m_MaxRodSize;
			return puz;
		}else{
			Debug.Log("Pas de patron present");
			return null;
		}

	}

	public Puzzle ComputeNumberPerArea(){
		if(m_Patron!=null){
			//generation of seed
			int seed = 0;char[] s = m_Patron.name.ToCharArray();
			for(int i =0; i < s.Length; ++i)seed+=s[i];
			Random.seed = seed;//END
			m_PosibleSizeForArea = new PosibleSizeForArea(m_Pipe1Value,m_Pipe2Value,m_MaxRodSize);
			GameObject control = new GameObject (m_Patron.name);
			control.transform.position = new Vector3 (0, 5, 0);
			Puzzle puz = control.AddComponent<Puzzle>();
			puz.m_Particles = m_Particles;
			bool [,] ar = new bool[m_Patron.width,m_Patron.height];
			bool vertical = true;
			for (int j = 0; j < m_Patron.width; ++j) {
				for (int i = 0; i < m_Patron.height; ++i) {
					if (ar [j, i] == false) {
						Color targetCol = m_Patron.GetPixel (j, i);
						if(targetCol.a ==0)ar[j,i]=true;
						else{
							int v = 0;
							int h = 0;


							// The fill stops at the drawn size, so a large region is split into
							// several pieces over later loop steps.
							List<Vector2>lCol = CountArea (j, i, ar, m_Patron, m_PosibleSizeForArea.GetNextSize());
							int taille = lCol.Count;
							PuzzlePieceArea pz = CreatePieceArea(control,lCol,targetCol);
							// Overrides the ValueColor display that CreatePieceArea set.
							pz.SetDisplayType(PuzzlePiece.DisplayType.None);
							puz.RegisterPieces(pz);
						}
					}
				}
			}
			m_PuzzleCreated = puz;
			m_ScPuzzleConf.MaxSlotSize = m_MaxRodSize;
			return puz;
		}else{
			Debug.Log("Pas de patron present");
			return null;
		}
		
	}
	/// <summary>
	/// Breadth-first fill from (_x,_y) over edge-connected, unclaimed pixels of exactly the start
	/// colour, claiming each cell as it is queued. The size check runs after each added neighbour,
	/// and the start cell is always included.
	/// </summary>
	List<Vector2> CountArea(int _x, int _y, bool[,] _filled, Texture2D _tex , int SizeLimit){
		Color col = _tex.GetPixel (_x,_y);
		List<Vector2> lCol = new List<Vector2> ();
		lCol.Add (new Vector2 (_x, _y));
		_filled[_x,_y] = true;int i =0;
		int xSzeTex = _tex.width;
		int ySzeTex = _tex.height;
		while(i < lCol.Count){
			int x = Mathf.RoundToInt(lCol[i].x);
			int y = Mathf.RoundToInt(lCol[i].y);
			++i;
			for(int VInd=0;VInd<VoisinX.Length;++VInd){
				int CX = x + VoisinX[VInd];
				int CY = y+VoisinY[VInd];
				if(CX>=0 && CY>=0 && CX < xSzeTex && CY < ySzeTex &&  _filled[CX,CY]==false){
					if(_tex.GetPixel(CX,CY)==col){
						_filled[CX,CY]=true;
						lCol.Add(new Vector2(CX,CY));
						if(lCol.Count >= SizeLimit)return lCol;
					}
				}
			}
		}
		return lCol;
	}

	void FillIndex(ref bool[,]_index , int _x , int _y, int _size, bool _isVertical){

		// Claims _size cells from the start, going up in y for a vertical rod or along x
		// otherwise, cut off at the texture edge.
		int depart = (_isVertical)?_y:_x;
		int limite = (_isVertical)? _index.GetLength(1):_index.GetLength(0);
		limite = Mathf.Min (limite,depart+_size);
		for (int CInd=depart;CInd<limite;++CInd) {//on fed previous Depart part
			Vector2 Pos = (_isVertical)?new Vector2(_x,CInd):new Vector2(CInd,_y);
			_index[(int)Pos.x,(int)Pos.y]= true;
		}
	}
	/// <summary>
	/// Each run is clamped to m_MaxRodSize before ComputePatron compares the two directions.
	/// </summary>
	void Count(int _x,int _y,bool [,] _filled, Texture2D _tex, out int _vertical, out int _horizontal){
		_vertical = Mathf.Min(m_MaxRodSize,Count_LL(_x,_y,_filled,_tex,true));
		_horizontal = Mathf.Min(m_MaxRodSize,Count_LL(_x,_y,_filled,_tex,false));
	}

	/// <summary>
	/// Counts the start pixel plus the following pixels toward higher y (or x) that have the same
	/// colour and are unclaimed, stopping at the first mismatch. For example, a start at y=3 where
	/// y=4 and y=5 match but y=6 differs gives 3.
	/// </summary>
	int Count_LL(int _x,int _y, bool[,]_filled , Texture2D _tex,bool _isVertical){
		int limite =  (_isVertical)? _tex.height:_tex.width;
		int depart = (_isVertical)?_y:_x;
		int ret = 1;
		
		Color targetCol = _tex.GetPixel (_x, _y);
		for (int CInd=depart+1;CInd<limite;++CInd) {
			Vector2 Pos = (_isVertical)?new Vector2(_x,CInd):new Vector2(CInd,_y);
			Color col =_tex.GetPixel((int)Pos.x,(int)Pos.y);
			if(col==targetCol && _filled[(int)Pos.x,(int)Pos.y]==false){
				ret+=1;
			}
			else{
				break;
			}
			
		}
		return ret;
	}
	/// <summary>
	/// Uses the piece's Value as its length. A horizontal piece is shifted half its length in x. A
	/// vertical one is shifted half its length minus 0.5 in y and 0.5 in x, so a length-4 vertical
	/// piece at (2,3) lands at (2.5,4.5,0).
	/// </summary>
	void ComputePos(int _x, int _y , PuzzlePiece _piece, bool _IsVertical){
		int taille = _piece.Value;
		Vector3 Pos = new Vector3(_x, _y,0);
		Vector3 mod = Vector3.zero;
		bool pair = taille%2 == 0;
		float demi = taille/2f;
		if(!_IsVertical){
			mod.x+=demi;
		}else{
			mod.y+=demi;mod.y-=0.5f;mod.x+=0.5f;
		}
		_piece.transform.localPosition = Pos+mod;
	}

	/// <summary>
	/// Clones the rod prefab and sets its value and colour; horizontal rods are turned -90 degrees
	/// about z.
	/// </summary>
	PuzzlePiece CreatePiece(int _size, Color _col, bool _isVertical){
		GameObject Obj = (GameObject.Instantiate (m_PuzzlePiece.gameObject, Vector3.zero, Quaternion.identity) as GameObject);
		PuzzlePieceColor pz = Obj.GetComponent<PuzzlePieceColor>();
		pz.SetValue (_size);
		pz.m_Color = _col;
		if (!_isVertical) Obj.transform.rotation = Quaternion.Euler (0, 0, -90);
		return pz;
	}

	//Attention center z=5
	private bool PieceIsSpecialHorizontal(List<Vector2> _LPnt){
		// True only when the cells span more than one x but a single y, that is, a one-row strip.
		float deb_x = float.MaxValue;float deb_y = float.MaxValue,fin_x = float.MinValue,fin_y=float.MinValue;
		for(int indPnt=0;indPnt<_LPnt.Count;++indPnt){
			deb_x = Mathf.Min(deb_x,_LPnt[indPnt].x);deb_y = Mathf.Min(deb_y,_LPnt[indPnt].y);
			fin_x = Mathf.Max(fin_x,_LPnt[indPnt].x);fin_y = Mathf.Max(fin_y,_LPnt[indPnt].y);
		}
		if(deb_x<fin_x && deb_y == fin_y)return true;
		return false;
	}
	/// <summary>
	/// Places the piece at the central cell with local z 5 and uses the cell count as its value. It
	/// draws from the real texture when one is set, otherwise from the pattern, over the pattern's
	/// full size. One-row strips are rotated and passed with a false flag.
	/// </summary>
	PuzzlePieceArea CreatePieceArea(GameObject _Parent,List<Vector2> _LPnt, Color _col){
		GameObject Obj = (GameObject.Instantiate (m_PuzzlePieceArea.gameObject, Vector3.zero, Quaternion.identity) as GameObject);
		PuzzlePieceArea pz = Obj.GetComponent<PuzzlePieceArea>();
		pz.SetDisplayType(PuzzlePiece.DisplayType.ValueColor);
		pz.transform.parent = _Parent.transform;
		Vector2 logix = FindCentralPnt(_LPnt);
		pz.transform.localPosition = new Vector3(logix.x,logix.y,5);

		pz.SetValue (_LPnt.Count);
		if(m_PatronReal!=null)
			pz.SetTexture(m_PatronReal,new Rect(0,0,m_Patron.width,m_Patron.height));
		else pz.SetTexture(m_Patron,new Rect(0,0,m_Patron.width,m_Patron.height));
		bool vertcal = PieceIsSpecialHorizontal(_LPnt);
		if(vertcal)Obj.transform.rotation = Quaternion.Euler (0, 0, -90);
		pz.SetListPnt(_LPnt,_col,pz.transform.localPosition,vertcal==false);
		return pz;
	}
	/// <summary>
	/// Averages the cells. If some cell lies within 0.9 of the mean, the mean itself is returned;
	/// otherwise the nearest cell is. Cells (0,0) and (2,0) have mean (1,0) at distance 1, so (0,0)
	/// is returned.
	/// </summary>
	Vector2 FindCentralPnt(List<Vector2> _LPnt){
		Vector2 moyenne = Vector2.zero;
		for (int IndPnt=0;IndPnt<_LPnt.Count;++IndPnt) {
			moyenne+=_LPnt[IndPnt];
		}
		moyenne/=_LPnt.Count;
		//Nearest to moyenne
		float dist = float.MaxValue;
		int indPlusproche = 0;
		for (int IndPnt=0;IndPnt<_LPnt.Count;++IndPnt) {
			float distanceToMoyenne = Vector2.Distance(moyenne,_LPnt[IndPnt]);
			if(distanceToMoyenne<dist){
				dist = distanceToMoyenne;
				indPlusproche = IndPnt;
			}
		}
		if(dist < 0.9f)return moyenne;
		else return _LPnt[indPlusproche];
	}
	public void CreatePrefab(){
	}
	/// <summary>
	/// Lists candidate area sizes: each distinct Pipe1*a+Pipe2*b, with a and b below MaxRodSize,
	/// that falls in 10..MaxRodSize. With 2, 5 and 19 this gives every value from 10 to 19, and 19
	/// is then appended a second time.
	/// </summary>
	private  class PosibleSizeForArea{
		int m_Pipe1;
		int m_Pipe2;
		int m_MaxRodSize;
		List<int> m_LPossibleSize;
		public PosibleSizeForArea(int Pipe1, int Pipe2 , int MaxRodSze){
			m_LPossibleSize = new List<int>();
			m_MaxRodSize = MaxRodSze;
			// A value of 1 or less drops that pipe; if both are dropped, MaxRodSize is the only
			// size.
			m_Pipe1 = (Pipe1>1)?Pipe1:0;
			m_Pipe2 = (Pipe2>1)?Pipe2:0;
			if(m_Pipe1==0 && m_Pipe2 == 0){//default value
				m_LPossibleSize.Add(m_MaxRodSize);
				return;
			}
			for(int ind1 = 0 ; ind1 < m_MaxRodSize ;++ind1){
				for(int ind2 =0; ind2 < m_MaxRodSize;++ind2){
					int curVal = m_Pipe1*ind1+ m_Pipe2*ind2;
					if(curVal>=10 && curVal <= m_MaxRodSize && m_LPossibleSize.Contains(curVal)==false){
						m_LPossibleSize.Add(curVal);
					}
				}
			}
			m_LPossibleSize.Add(m_MaxRodSize);


		}
		public int GetNextSize(){
			// Uniform pick by index, so repeated sizes are weighted by how often they appear; the
			// sequence follows the seed set by the caller.
			int icanBe = Random.Range(0,m_LPossibleSize.Count);
			return m_LPossibleSize[icanBe];
		}
	}

}
