/*
 * Finds the Data folder beside the application and lists the files in one of its subfolders. It
 * also converts recorded drawings (Info) to and from a line-based text format and writes them to
 * timestamped files. Info.ToString and Info.Parse must agree on field order. Parse also moves the
 * loaded points so that their centroid lands at a fixed offset.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class KoFile
{
	public List<string> m_LFiles;
	
	/// <summary>
	/// On macOS, Application.dataPath lies inside the bundle at .app/Contents, so going up two
	/// levels reaches the bundle's parent. Other platforms go up one level from the _Data folder.
	/// </summary>
	public string GetDir()
	{
		if (Application.dataPath.Contains(".app"))
		{
			return Application.dataPath + "/../../Data"; //Data dans le dossier qui contient le .app
		}
		else
			return Application.dataPath + "/../Data";
	}
	
	public void StartFiles(string _DirName)
	{
		// Scans the folder only while the list is null or empty, so a folder that is missing or
		// empty gets rescanned on the next call.
		if (m_LFiles == null || m_LFiles.Count==0)
		{
			m_LFiles = new List<string>();
			
			string[] Files = null;
			
			string FullDirName = GetDir();
			
			FullDirName += "/" + _DirName;
			
			if (Directory.Exists(FullDirName))
			{
				Files = Directory.GetFiles(FullDirName);
				for(int n = 0; n<Files.Length; n++)
				{
					// Leaves out the macOS Finder metadata files.
					if (!Files[n].Contains("DS_Store"))
						m_LFiles.Add(Files[n]);
				}
			}
			else 
			{
				Debug.Log("Directory inexistant: " + FullDirName);
		    }
		}
		
	}
	
	public static string m_LastSavedFileName = string.Empty;
	
	/// <summary>
	/// One recorded drawing: a list of strokes, each stroke a list of points, plus the recognition
	/// result and the target.
	/// </summary>
	public class Info {
		public static string Version = "V1";
		
		public List<List<Vector2>> m_LLPnt = new List<List<Vector2>>();
		public bool m_LetterFound = false;
		public string m_NameLetterFound = string.Empty;
		public float m_ScaleLetterFound;
		
		public System.DateTime m_TimeOfWriting;
		
		public string m_NameLetterTarget = "-1";
		public int m_ReadabilityTarget = 0;
		
		/// <summary>
		/// Writes one value per CRLF line: the version, the stroke count, then for each stroke a
		/// point count and a line such as "(1.5000,.2500);(3.0000,-.5000)". The format "#.0000"
		/// drops a leading zero, and float.Parse still accepts the result.
		/// </summary>
		override public string ToString() {
			string s = string.Empty;
			s+=Version.ToString()+"\r\n";
			
			s+=m_LLPnt.Count+"\r\n";
			for(int i = 0; i< m_LLPnt.Count; i++)
			{
				s+=m_LLPnt[i].Count+"\r\n";
				for(int j = 0; j<m_LLPnt[i].Count; j++)
				{
					if (j!=0)
						s+=";";
					s+="(";
					s+=m_LLPnt[i][j].x.ToString("#.0000", System.Globalization.CultureInfo.InvariantCulture) + "," + m_LLPnt[i][j].y.ToString("#.0000", System.Globalization.CultureInfo.InvariantCulture);
					s+=")";
				}
				s+="\r\n";
			}
			
			s+=m_LetterFound.ToString()+"\r\n";
			
			s+=m_NameLetterFound+"\r\n";
			
			// Scale and time use the current culture, unlike the points, so they round-trip only
			// under the same culture.
			s+=m_ScaleLetterFound.ToString()+"\r\n";
			
			s+=m_TimeOfWriting.ToString()+"\r\n";
			
			s+=m_NameLetterTarget+"\r\n";
			s+=m_ReadabilityTarget.ToString()+"\r\n";
			return s;
		}
		
		/// <summary>
		/// Strips every '\r' so that splitting on '\n' leaves no trailing carriage returns.
		/// </summary>
		public string RemoveSlashR(string Src){
			string Ret = string.Empty;
			for(int n = 0; n <Src.Length; n++) {
				if (Src[n] != '\r') Ret += Src[n];	
			}
			return Ret;
		}
		
		public void MoveLetter(float _X, float _Y) {
			for(int i = 0; i< m_LLPnt.Count; i++)
			{
				for(int j = 0; j<m_LLPnt[i].Count; j++)
				{
					Vector2 V = m_LLPnt[i][j];
					V.x += _X;
					V.y += _Y;
					// Vector2 is a struct, so the changed copy has to be written back into the
					// list.
					m_LLPnt[i][j] = V;
				}
			}
		}
		public void Parse(string Src)
		{
			char[] CA = new char[1]{'\n'};
			Src = RemoveSlashR(Src);
			string[] LSrc = Src.Split(CA);
			char[] CA2 = new char[]{';'};
			char[] CA3 = new char[]{'(',')',',',';'};
			
			int n = 0;
			
			string StrVersion = LSrc[n];
			// A file without a "V1" first line starts straight with the stroke count, and its
			// target fields are not read.
			if (StrVersion == "V1") {
				n+=1;
			}
			int NbPnt = int.Parse(LSrc[n++]);
			m_LLPnt.Clear();	
			Vector2 sum = Vector2.zero;
			int NbTotalPnt = 0;
			for (int i = 0; i < NbPnt; i++)
			{
				int NbStrkPnt = int.Parse(LSrc[n++]);
				List<Vector2> LPnt = new List<Vector2>();
				string[] LPnts = LSrc[n++].Split(CA2);
				// A mismatch is only logged; the loop below still reads the declared number of
				// points.
				if (LPnts.Length != NbStrkPnt) {
					Debug.Log("Error in reading NbPnt NbPnt = " + NbStrkPnt + " Pnt.Lentgh = " + LPnts.Length);	
				}
				for (int j = 0; j< NbStrkPnt; j++)
				{
					// Splitting "(1.5,2)" on the delimiters gives ["", "1.5", "2", ""], so the
					// coordinates sit at indexes 1 and 2.
					string[] LPoint = LPnts[j].Split(CA3);
					Vector2 P; P = new Vector2();
					P.x = float.Parse(LPoint[1], System.Globalization.CultureInfo.InvariantCulture);
					P.y = float.Parse(LPoint[2], System.Globalization.CultureInfo.InvariantCulture);
					sum.x += P.x;
					sum.y += P.y;
					NbTotalPnt++;
					LPnt.Add(P);
				}
				m_LLPnt.Add(LPnt);
			}
			// Moves the centroid to (-2, 10). For points (0,0) and (4,2) the centroid is (2,1),
			// the shift is (-4, 9), and the points become (-4,9) and (0,11).
			MoveLetter(-sum.x/NbTotalPnt -2  , -sum.y/NbTotalPnt +10);
			
			m_LetterFound = bool.Parse(LSrc[n++]);
			
			m_NameLetterFound = LSrc[n++];
			
			m_ScaleLetterFound = float.Parse(LSrc[n++]);
			
			m_TimeOfWriting =  System.DateTime.Parse(LSrc[n++]);
			
			if (StrVersion == "V1") {
				m_NameLetterTarget = LSrc[n++];
				m_ReadabilityTarget = int.Parse(LSrc[n++]);
			}
		}
		
	}
	
	public void SaveInfo(string _DirName, Info _Info) {
		
		string s = _Info.ToString();
		
		string fileName = string.Empty;
		if (_Info.m_NameLetterTarget != string.Empty) {
			fileName = _Info.m_NameLetterTarget;
			// An int formatted with "#.0" gives "2.0" for 2 and ".0" for 0. The default target
			// "-1" is not empty, so it is also used here.
			fileName = fileName + "_" + _Info.m_ReadabilityTarget.ToString("#.0")+"_";
		}
		else {
			fileName = "Nope_";	
		}
		
		fileName += System.DateTime.Now;
		
		// Replaces the separators the current time string may contain, which keeps the name usable
		// as a file name.
		fileName = fileName.Replace(" ", "_");
		fileName = fileName.Replace("/", "_");
		fileName = fileName.Replace(":", "_");
		
		m_LastSavedFileName = GetDir() + "/" + _DirName + "/" +  fileName + ".txt";
		
		SaveTxtInFile(s, m_LastSavedFileName);
	}
	
	public static void SaveTxtInFile(string _Txt, string _FileName) {
		// Overwrites any file that already exists at this path.
		using (StreamWriter sw = new StreamWriter(_FileName))
		{
		  sw.Write(_Txt);
		}
	}
	public static string ReadTxtInFile(string _FileName) {
		using (StreamReader sr = new StreamReader(_FileName))
		{
		  return sr.ReadToEnd();
		}
	}
}
