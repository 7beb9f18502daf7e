using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

 /// <summary>
 //Contains all information about  puzzle (price content ....)
 /// </summary>
public class PuzzleDataMgr {
#region class
	public class PuzzleDataInfo{
		public BT_ListPuzzle.LevelPto	m_PzLPto	;
		public ScPuzzleConfig			m_PzlConf	;
		public string m_Category = string.Empty;
		public PuzzleDataInfo(){
			m_PzLPto = new BT_ListPuzzle.LevelPto ();
			m_PzlConf = new ScPuzzleConfig();
		}
	};
#endregion
	
	List<PuzzleDataInfo> m_LPDI = new List<PuzzleDataInfo> ();

	public PuzzleDataMgr (){
		Load ();
	}

#region PuzzleMgr

	public PuzzleDataInfo GetDataInfoFromLevelName(string s){
		for(int i =0 ; i <m_LPDI.Count;++i){
			if(m_LPDI[i].m_PzLPto.m_Filename ==s)return m_LPDI[i];
		}return null;
	}

#endregion

#region CSV Related
	/// <summary>
	/// Import of a CSV file , this CSV is in Resources and contains all information about puzzle.
	/// </summary>
	private void Load() {
		m_LPDI.Clear ();
		string path = "Puzzle/PuzzleProgression";
		// The active scene picks the spreadsheet; any scene not listed reads the puzzle
		// progression file.
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ScGoose")path = "Goose/CSV/GooseProgression";
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ScRunnerMain")path = "Runner/CSV/RunnerProgression";
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ScQuizz")path = "Quizz/CSV/QuizzProgression";
		// data is null if the resource is missing, and the next line then throws.
		TextAsset data = Resources.Load<TextAsset>(path);
		
		string textToRead = data.text;
		
		List<string> LTypeAnimation = new List<string>();
		// Splitting on both CR and LF with empty entries removed handles either line ending and
		// skips blank lines.
		LTypeAnimation = textToRead.Split( new char[]{'\n','\r'} , System.StringSplitOptions.RemoveEmptyEntries).ToList() ;
		List<string> lSkinAlreadyRead = new List<string>();
		bool ErrorFound = false;
		// Starts at 1 to skip the header row.
		for ( int i = 1; i < LTypeAnimation.Count; ++i ){
			List<string> DecompositeStr = new List<string>();
			// Both comma and semicolon act as separators, so no field may contain either.
			DecompositeStr = LTypeAnimation[i].Split(',',';').ToList();
		

			if(DecompositeStr[0] == string.Empty)continue;
			// Rows whose second field repeats are logged and skipped, except those containing
			// "Empty", which may repeat freely.
			if(lSkinAlreadyRead.Contains(DecompositeStr[1]) && DecompositeStr[1].Contains("Empty")==false){
				Debug.LogError(DecompositeStr[1] +" IS DOUBLED IN CSV (line " +(i+1) +")");
				ErrorFound = true;
				continue;
			}
			lSkinAlreadyRead.Add(DecompositeStr[1]);
			PuzzleDataInfo p = null;

			// The quiz file is read with the runner column layout.
			if( path.ToUpper().Contains("RUNNER")){
				p = ComputePDIRunner(DecompositeStr);
			}else if(path.ToUpper().Contains("QUIZZ")){
				p = ComputePDIRunner(DecompositeStr);
			}else{
				p = ComputePDI(DecompositeStr);
			}
			if(p!=null)m_LPDI.Add(p);
		}
	}
	private PuzzleDataInfo ComputePDI(List<string> _dt){
		PuzzleDataInfo PDI = new PuzzleDataInfo();
		int curInd = 0;
		PDI.m_Category 					= _dt[curInd++];
		if(PDI.m_Category == string.Empty)return null;
		// Field 1 must hold directory/filename; without a slash the [1] index throws.
		PDI.m_PzLPto.m_Directory		= _dt[curInd].Split('/')[0]				;// directory TXT 
		PDI.m_PzLPto.m_Filename 		= _dt[curInd++].Split('/')[1]			;// filename TXT 
		PDI.m_PzLPto.m_Price			= int.Parse(_dt[curInd++])				;// Price in game currency 
		PDI.m_PzLPto.m_GainMoney		= int.Parse(_dt[curInd++])				;// Gain in Game currency when success 
		PDI.m_PzLPto.m_LockLevel		= int.Parse(_dt[curInd++])				;// Level required to unlock the level 

		// Tool and forced-value columns are read with pre-increment, so curInd must point at the
		// tool column before this line; reordering columns means moving both index styles.
		PDI.m_PzlConf.Tlbx.LTool.Add(_dt[curInd])								;//Tool 1 
		PDI.m_PzlConf.Tlbx.ForcedValue 	= int.Parse(_dt[++curInd])				;//Number taken in BT type 0 gain 30% money   

		PDI.m_PzlConf.Tlbx2.LTool.Add(_dt[++curInd])							;//Tool 2 
		PDI.m_PzlConf.Tlbx2.ForcedValue = int.Parse(_dt[++curInd])				;//Number taken in BT type 1 gain 10s   
		
		PDI.m_PzlConf.MaxSize 			= int.Parse(_dt[++curInd])				;//Max size by default 19 
		PDI.m_PzlConf.Area				= bool.Parse(_dt[++curInd])				;// True if puzzle are computed by area. 
		// Percentages are stored as whole numbers in the file and kept here as 0-1 fractions, e.g.
		// 25 becomes 0.25.
		PDI.m_PzlConf.WrittenNmbr		= int.Parse(_dt[++curInd])/100f			;// Percentage of pieces wrote numbers on it.   
		PDI.m_PzlConf.ColoredNmbr		= int.Parse(_dt[++curInd])/100f			;// Percentage of pieces colored numbers on it.  
		PDI.m_PzlConf.FaceNmbr			= int.Parse(_dt[++curInd])/100f			;// Percentage of pieces number on face piece.   
		PDI.m_PzlConf.PtNmbr			= int.Parse(_dt[++curInd])/100f			;// Percentage of pieces with points number on it. 
		PDI.m_PzlConf.PtFace			= int.Parse(_dt[++curInd])/100f			;// Percentage of pieces with points number on face. 

		PDI.m_PzLPto.m_GainLevel 		= int.Parse(_dt[++curInd])				;// Gain in Experience if succeeded 
	
		return PDI;
	}

	/// <summary>
	/// Runner layout: category, dir/file, price, money gain, experience gain, speed; no unlock
	/// level or tools.
	/// </summary>
	private PuzzleDataInfo ComputePDIRunner(List<string> _dt){
		PuzzleDataInfo PDI = new PuzzleDataInfo();
		int curInd = 0;
		PDI.m_Category 					= _dt[curInd++]			;
		if(PDI.m_Category == string.Empty)return null;
		PDI.m_PzLPto.m_Directory		= _dt[curInd].Split('/')[0]	;// directory TXT 
		PDI.m_PzLPto.m_Filename 		= _dt[curInd++].Split('/')[1];// filename TXT 
		PDI.m_PzLPto.m_Price			= int.Parse(_dt[curInd++])	;// Price in game currency 
		PDI.m_PzLPto.m_GainMoney		= int.Parse(_dt[curInd++])	;// Gain in Game currency when success 
		
		PDI.m_PzLPto.m_GainLevel 		= int.Parse(_dt[curInd++])	;// Gain in Experience if succeeded  
		
		// float.Parse follows the current culture, so a decimal comma or point in the file must
		// match it.
		PDI.m_PzlConf.m_Speed 			= float.Parse(_dt[curInd++]);// Speed  
		
		return PDI;
	}
#endregion
#region Specific for Puzzle
	/// <summary>
	/// Returns the first match, or null when no level has that filename.
	/// </summary>
	public ScPuzzleConfig GetPuzzleConfig(string _filname){
		ScPuzzleConfig ret = null;
		for (int Ind = 0; Ind < m_LPDI.Count; ++Ind) {
			if(m_LPDI[Ind].m_PzLPto.m_Filename==_filname){
				ret = m_LPDI[Ind].m_PzlConf;
				break;
			}
		}
		return ret;
	}

	public List<BT_ListPuzzle.Categorie> ComputeLCategorie(){
		List<BT_ListPuzzle.Categorie> ret = new List<BT_ListPuzzle.Categorie> ();
		List<string> LCtgrName = new List<string> ();
		
		for (int CLPuzInd = 0; CLPuzInd < m_LPDI.Count; ++CLPuzInd) {
			if(LCtgrName.Contains(m_LPDI[CLPuzInd].m_Category) ==false){
				BT_ListPuzzle.Categorie ctgr = new BT_ListPuzzle.Categorie();
				ctgr.m_Name = m_LPDI[CLPuzInd].m_Category;
				LCtgrName.Add(ctgr.m_Name);
				ret.Add(ctgr);
			}

			// The puzzle is added to every category with a matching name; names are unique in ret,
			// so that is one.
			for(int RetInd = 0 ; RetInd < ret.Count;++RetInd){
				if(ret[RetInd].m_Name == m_LPDI[CLPuzInd].m_Category)
					ret[RetInd].m_LOnePuzzle.Add(m_LPDI[CLPuzInd].m_PzLPto);
			}
		}
		for(int RetInd = 0 ; RetInd < ret.Count;++RetInd){
			// Each category is padded with nulls up to 9 entries; categories already holding 9 or
			// more are left as they are.
			for(int InitInd = ret[RetInd].m_LOnePuzzle.Count ; InitInd < 9; ++InitInd){
				ret[RetInd].m_LOnePuzzle.Add(null);
			}
		}
		return ret;
	}


#endregion
}
