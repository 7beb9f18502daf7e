/*
 * Turns numbers into chains of recorded voice clips and plays them one after another.
 * StartLanguage must run first: it picks the language folders, loads each folder's text listing of
 * clip names and clears the running sequences. A play call splits a number into pieces that each
 * have a clip, matched by FindNumberFile against a listing by option and regional suffix. It then
 * starts the first clip and returns a sequence id. Update, called every frame, starts the next
 * piece once the current clip is nearly over and drops finished sequences; Abort and the query
 * methods find sequences by that id.
 */
using UnityEngine;
using System.Collections.Generic;


public class NbrSoundMgr
{
	
	
	/// <summary>
	/// One spoken piece: its text, the style of clip wanted, and where FindNumberFile located it.
	/// </summary>
	public class NumberInfo
	{
		public string			m_Name;
		public Option			m_Option;
		
		/// <summary>
		/// Set only by FindNumberFile; m_DirName is the listing folder name ("Math", "int", "BASE",
		/// "WIN" or "LIAISON").
		/// </summary>
		public bool				m_FileFound = false;
		public string			m_FileName = null;
		public string			m_DirName = null;
		
		public NumberInfo(string _Name, Option _Option)
		{
			m_Name = _Name;
			m_Option = _Option;
		}
		
		/// <summary>
		/// For example, a piece found in the BASE listing as "70" gives "BASE/70"; PlaySimpleNumber
		/// adds the language folder in front.
		/// </summary>
		public string GetRelativeFileName()
		{
			return m_DirName + "/" + m_FileName;
		}
	}
	
	/// <summary>
	/// A running sequence of pieces. m_CurrentToPlay indexes the piece now sounding, and the start
	/// and end times are real-time seconds set when that piece started.
	/// </summary>
	public class ComplexNumber
	{
		/// <summary>
		/// Shared by all sequences and never reset, so ids stay unique even after StartLanguage
		/// clears the list.
		/// </summary>
		static public int		m_IDCount = 0;
		
		public List<NumberInfo> m_LToPlay = new List<NumberInfo>();
		public AudioSource		m_AudioSource;
		public int				m_ID;
		
		public float			m_CurrentStartTime;
		public float			m_CurrentEndTime;
		public int 				m_CurrentToPlay;
		public bool				m_IsPlayingListNum;
		
		/// <summary>
		/// The 0.05 s margin lets Update start the next piece just before the current clip ends. An
		/// end time of 0, as when no clip was found, reads as finished at once.
		/// </summary>
		public bool IsStillPlaying()
		{
			return (Time.realtimeSinceStartup < m_CurrentEndTime - 0.05f);
		}
	};
	
	/// <summary>
	/// The names also serve as listing folder names and, through ToString, as the last word of WIN
	/// and LIAISON clip names.
	/// </summary>
	public enum Option
	{
		BASE,
		WIN,
		LIAISON,
		MATH,
	}
	
		
	// Static part

	
	static private string[]	m_AllBaseFiles;
	static private string[]	m_AllWinFiles;
	static private string[]	m_AllLiaisonFiles;
	static private string[]	m_AllMathFiles;
	static private string[]	m_AllNoomsFiles;
	static private string[]	m_AllIntFiles;
	

	/// <summary>
	/// Language folder under Resources, e.g. "Sound/Numbers/fr"; the two secondary codes are
	/// suffixes tried before the plain clip name.
	/// </summary>
	private static string m_DirRelativName;
	private static string m_PrimaryLang;
	static private string m_SecundaryLang;
	static private string m_SecundaryLang2;

	private enum LanguageVoices
	{
		uk,
		no,
		fr,
		es,
		dk,
		se,
		fi,
		zhcn,
	}
	
	
	// Public Methods
	
	static public void StartLanguage(TextMgr.Language _lang, TextMgr.SubLanguage _subL)
	{
		m_PrimaryLang = GetPrimaryLang(_lang);
		m_SecundaryLang = GetSecondaryLang(_lang, _subL);
        m_SecundaryLang2 = GetSecondaryLang2(_lang, _subL);

		// Each listing comes from a List text asset in that folder; the int listing is shared by
		// all languages.
		m_DirRelativName = "Sound/Numbers/" + m_PrimaryLang;
		m_AllBaseFiles = ReadListing(m_DirRelativName + "/BASE");
		m_AllWinFiles = ReadListing(m_DirRelativName + "/WIN");
		m_AllLiaisonFiles = ReadListing(m_DirRelativName + "/LIAISON");
		m_AllMathFiles = ReadListing(m_DirRelativName + "/MATH");
		m_AllNoomsFiles = ReadListing(m_DirRelativName + "/NOOMS");
		m_AllIntFiles = ReadListing("Sound/Numbers/int");
		

		// Must follow the NOOMS listing load, since the buckets are built from it.
		FillArray_NoomsFiles_PerNumber();


		// Sequences started under the previous language are forgotten, so their ids no longer
		// match any query.
		m_LComplexNumber.Clear();
	}

	/// <summary>
	/// Languages not listed return the empty string, which leaves the folder as "Sound/Numbers/".
	/// </summary>
	static public string GetPrimaryLang(TextMgr.Language _lang)
	{
		string result = string.Empty;
		
		switch(_lang)
		{
		    case TextMgr.Language.French:
		        result = "fr";
		        break;
		    case TextMgr.Language.Norwegian:
		        result = "no";
		        break;
		    case TextMgr.Language.English:
		        result = "uk";
		        break;
		    case TextMgr.Language.Spanish:
		        result = "es";
		        break;
		    case TextMgr.Language.Danish:
		        result = "dk";
		        break;
		    case TextMgr.Language.Swedish:
		        result = "se";
		        break;
		    case TextMgr.Language.Finnish:
		        result = "fi";
		        break;
		    case TextMgr.Language.ChineseSimplified:
		        result = "zhcn";
		        break;
		}
		
		return result;
	}

	/// <summary>
	/// French Belgium gives "B", French Switzerland "S", and Norwegian with no sub-language "ALT".
	/// Every other case, Riksmal included, gives the empty string.
	/// </summary>
	static public string GetSecondaryLang(TextMgr.Language _lang, TextMgr.SubLanguage _subL)
	{
		string result = string.Empty;
		
		switch(_lang)
		{
		case TextMgr.Language.French:
			switch(_subL)
			{
				case TextMgr.SubLanguage.Belgium:
					result = "B";
					break;
				case TextMgr.SubLanguage.Switzerland:
					result = "S";
					break;
			}
			break;
		case TextMgr.Language.Norwegian:
			switch(_subL)
			{
				case TextMgr.SubLanguage.Riksmal:
					result = string.Empty;
					break;
				case TextMgr.SubLanguage.None:
					result = "ALT";
					break;
			}
			break;
		}
		
		return result;
	}

    /// <summary>
    /// Only French Switzerland gets a second suffix, "B". So when no "S" clip exists,
    /// FindNumberFile tries the "B" clip before the plain one.
    /// </summary>
    static public string GetSecondaryLang2(TextMgr.Language _lang, TextMgr.SubLanguage _subL)
    {
        string result = string.Empty;

        switch (_lang)
        {
            case TextMgr.Language.French:
                switch (_subL)
                {
                    case TextMgr.SubLanguage.Switzerland:
                        result = "B";
                        break;
                }
                break;
        }

        return result;
    }

	/// <summary>
	/// Advances each sequence whose current clip is nearly over; when the index passes the last
	/// piece, the sequence is marked finished instead.
	/// </summary>
	static public void Update ()
	{
		// update
		for(int ix = 0 ; ix < m_LComplexNumber.Count ; ++ix)
		{
			ComplexNumber CN = m_LComplexNumber[ix];
			
			if(CN.m_IsPlayingListNum)
			{
				if(CN.IsStillPlaying() == false)
				{
					CN.m_CurrentToPlay++;
					if(CN.m_CurrentToPlay >= CN.m_LToPlay.Count)
					{
						CN.m_IsPlayingListNum = false;
					}
					else
					{
						PlaySimpleNumber(CN, CN.m_LToPlay[CN.m_CurrentToPlay]);
					}
				}
			}
		}
		
		// Clean list
		for(int ix = 0 ; ix < m_LComplexNumber.Count ; ++ix)
		{
			ComplexNumber CN = m_LComplexNumber[ix];
			
			if(CN.m_IsPlayingListNum == false)
			{
				// Only the first finished sequence is removed per call, which keeps RemoveAt from
				// shifting an unvisited entry under the loop; later ones go on following calls.
				m_LComplexNumber.RemoveAt(ix);
				break;
			}
		}
	}
	
	/// <summary>
	/// Every word except the last is looked up as a LIAISON clip, and the last one uses
	/// _EndingStyle. Each word must match a clip or parse as an int, and the list must not be
	/// empty, since LToPlay[lastIndex] is read. For {"12","PLUS","3","15"}, only "15" gets the
	/// ending style.
	/// </summary>
	static public int PlayNumberSentence(List<string> LToPlay, Option _EndingStyle = Option.BASE)
	{
		List<NumberInfo> LNumInfo = new List<NumberInfo>();
		
		int lastIndex = LToPlay.Count-1;
		for(int ix=0 ; ix<lastIndex ; ++ix)
		{
			LNumInfo.AddRange(DecomposeNumber(new NumberInfo(LToPlay[ix], Option.LIAISON)));
		}
		LNumInfo.AddRange(DecomposeNumber(new NumberInfo(LToPlay[lastIndex], _EndingStyle)));
		
		return PlayNumberSentence(LNumInfo);
	}
	
	static public bool IsStillPlayingSentence(int SequenceID)
	{
		for(int ix = 0 ; ix < m_LComplexNumber.Count ; ++ix)
		{
			ComplexNumber CN = m_LComplexNumber[ix];
						
			if(CN.IsStillPlaying())
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Counts the pieces after the current one: with 5 pieces and index 2, 2 remain. An unknown or
	/// already removed id gives 0.
	/// </summary>
	static public int GetNbStillToPlayInSentence(int SequenceID)
	{
		for(int ix = 0 ; ix < m_LComplexNumber.Count ; ++ix)
		{
			ComplexNumber CN = m_LComplexNumber[ix];
			
			if(CN.m_ID == SequenceID)
			{
				return CN.m_LToPlay.Count - 1 - CN.m_CurrentToPlay;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Drops the last _HowManyWordsToCut pieces and appends the new words as LIAISON pieces. These
	/// words are not split, so each needs its own clip or it is skipped when reached. A cut larger
	/// than the piece count makes RemoveRange throw, and an unknown id does nothing.
	/// </summary>
	static public void ReplaceEndWithNewSequence(int SequenceID, int _HowManyWordsToCut, List<string> _LNewEndToPlay)
	{
		for(int ix = 0 ; ix < m_LComplexNumber.Count ; ++ix)
		{
			ComplexNumber CN = m_LComplexNumber[ix];
			
			if(CN.m_ID == SequenceID)
			{
				CN.m_LToPlay.RemoveRange(CN.m_LToPlay.Count-_HowManyWordsToCut, _HowManyWordsToCut);
				for(int nbr = _LNewEndToPlay.Count, ixNbr=0 ; ixNbr < nbr ; ++ixNbr)
				{
					CN.m_LToPlay.Add(new NumberInfo(_LNewEndToPlay[ixNbr], Option.LIAISON));
				}
				return;
			}
		}
	}
	
	/// <summary>
	/// Stops the current clip of the matching sequence and removes it, so Update never starts its
	/// remaining pieces; an unknown id does nothing.
	/// </summary>
	static public void Abort(int IDNumber)
	{
		for(int ix = 0 ; ix < m_LComplexNumber.Count ; ++ix)
		{
			if(m_LComplexNumber[ix].m_ID == IDNumber)
			{
				if(m_LComplexNumber[ix].m_AudioSource != null)
					m_LComplexNumber[ix].m_AudioSource.Stop();
				m_LComplexNumber.RemoveAt(ix);
				break;
			}
		}
	}

	static public void AbortAll()
	{
		for(int ix = 0 ; ix < m_LComplexNumber.Count ; ++ix)
		{
			if(m_LComplexNumber[ix].m_AudioSource != null)
				m_LComplexNumber[ix].m_AudioSource.Stop();
		}

		m_LComplexNumber.Clear();
	}
	
	// Public with Option
	
	static public int PlayNumber(int Num, Option _option = Option.BASE)
	{
		// The int is written out in decimal and split like any other piece; the returned id works
		// with Abort and the query methods.
		List<NumberInfo> LNumInfo = DecomposeNumber(new NumberInfo(Num.ToString(), _option));
		
		return PlayNumberSentence(LNumInfo);
	}
	
	static private int PlayNumber(string Num, Option _option = Option.BASE)
	{
		List<NumberInfo> LNumInfo = DecomposeNumber(new NumberInfo(Num, _option));
		
		return PlayNumberSentence(LNumInfo);
	}
	
	// Private methods
	
	private static List<NumberInfo> DecomposeNumber(NumberInfo _NumInfo)
	{
		// Chinese counts large numbers in groups of ten thousand, so it has its own split.
		if(m_PrimaryLang == "zhcn")
		{
			return DecomposeNumber_zhcn(_NumInfo);
		}
		
		List<NumberInfo> LResult = new List<NumberInfo>();

		// A whole value with its own clip is kept as one piece.
		if(FindNumberFile(_NumInfo))
		{
			LResult.Add(_NumInfo);
			return LResult;
		}
		
		// Otherwise m_Name must parse as an int. Each variable holds one decimal digit times its
		// place value.
		int _value = int.Parse(_NumInfo.m_Name);
		int unity  = (_value%10);
		int dizaine= (_value/10)%10 * 10;
		int hundred= (_value/100)%10 * 100;
		int mil	   = (_value/1000)%10 * 1000;
		int dmil   = (_value/10000)%10 * 10000;
		int cmil   = (_value/100000)%10 * 100000;

		// special thousand cases
		if(_value >= 10000)
		{
			// For 123456, cmil is 100000, dmil 20000 and mil 3000, so tmpthousand is 23. The
			// pieces are "100", "23", "1000 MILLIER", "400", "56". A piece takes LIAISON unless
			// nothing follows it in the number.
			int tmpthousand = (dmil+mil)/1000;
			if(cmil != 0)
			{
				// The hundred-thousands digit is spoken as a hundreds value, e.g. "100" for
				// 100000, with the thousands word added after it.
				NumberInfo info = new NumberInfo((cmil/1000).ToString(), (tmpthousand == 0)? Option.BASE : Option.LIAISON);
				LResult.Add(info);
			}
			if(tmpthousand != 0)
			{
				NumberInfo info = new NumberInfo(tmpthousand.ToString(), ((_value%1000) == 0)? Option.BASE : Option.LIAISON);
				LResult.Add(info);
			}
			// The thousands word follows whatever came before it, e.g. 200000 gives "200", "1000
			// MILLIER", both BASE since 200000 % 1000 is 0.
			LResult.Add(new NumberInfo("1000 MILLIER", ((_value%1000) == 0)? Option.BASE : Option.LIAISON));
		}
		else if(mil != 0)
		{
			// Below 10000 the whole thousands value is one piece, e.g. 2005 gives "2000" then "5".
			NumberInfo info = new NumberInfo(mil.ToString(), ((_value%1000) == 0)? Option.BASE : Option.LIAISON);
			LResult.Add(info);
		}





		// Normal cents
		if(hundred != 0)
		{			
			// Swedish 100 to 199 uses a separate hundred clip named "100 CENTAINE".
			if(m_PrimaryLang == "se" && hundred == 100 && _value < 200)
			{
				LResult.Add(new NumberInfo("100 CENTAINE", ((_value%100) == 0)? Option.BASE : Option.LIAISON));
			}
			else
			{
				NumberInfo info = new NumberInfo(hundred.ToString(), ((_value%100) == 0)? Option.BASE : Option.LIAISON);
				LResult.Add(info);
			}
		}
		// The last two digits stay together and carry the caller's option, so the ending style
		// lands on them. When they are 0, the ending falls on the previous piece, which gets BASE;
		// a bare 0 with no clip yields an empty list.
		if((dizaine + unity) != 0)
		{
			NumberInfo info = new NumberInfo((dizaine + unity).ToString(), _NumInfo.m_Option);
			LResult.Add(info);
		}


		return LResult;
	}
	
	private static List<NumberInfo> DecomposeNumber_zhcn(NumberInfo _NumInfo)
	{
		List<NumberInfo> LResult = new List<NumberInfo>();
		
		if(FindNumberFile(_NumInfo))
		{
			LResult.Add(_NumInfo);
			return LResult;
		}
		
		int _value = int.Parse(_NumInfo.m_Name);
		int unity  = (_value%10);
		int dizaine= (_value/10)%10 * 10;
		int hundred= (_value/100)%10 * 100;
		int mil	   = (_value/1000)%10 * 1000;
		int dmil   = (_value/10000)%10 * 10000;
		int cmil   = (_value/100000)%10 * 100000;
		
		// special thousand cases
		if(_value >= 10000)
		{
			// Below 100000 the ten-thousands are one piece, e.g. 45000 gives "40000" (LIAISON)
			// then "5000" (BASE).
			if(cmil == 0)
			{
				NumberInfo info = new NumberInfo(dmil.ToString(), ((_value%10000) == 0)? Option.BASE : Option.LIAISON);
				LResult.Add(info);
			}
			else
			{
				// From 100000 on, the count of ten-thousands comes before "10000 MILLIER": 120305
				// gives "12", "10000 MILLIER", "0", "300", "5".
				int tmpthousand = (cmil+dmil)/10000;
				if(tmpthousand != 0)
				{
					LResult.Add(new NumberInfo(tmpthousand.ToString(), Option.LIAISON));
					LResult.Add(new NumberInfo("10000 MILLIER", ((_value%10000) == 0)? Option.BASE : Option.LIAISON));
				}
			}

		}
		
		
		if(mil != 0)
		{
			NumberInfo info = new NumberInfo(mil.ToString(), ((_value%1000) == 0)? Option.BASE : Option.LIAISON);
			LResult.Add(info);
		}
		else if(mil == 0 && _value >= 10000 && (_value%1000) != 0)
		{
			LResult.Add(new NumberInfo("0", Option.LIAISON));
		}
		
		// Normal cents
		if(hundred != 0)
		{			
			NumberInfo info = new NumberInfo(hundred.ToString(), ((_value%100) == 0)? Option.BASE : Option.LIAISON);
			LResult.Add(info);
		}
		else if(hundred == 0 && _value >= 1000 && mil != 0 && (_value%100) != 0)
		{
			LResult.Add(new NumberInfo("0", Option.LIAISON));
		}
		
		if((dizaine + unity) != 0)
		{
			NumberInfo info = new NumberInfo((dizaine + unity).ToString(), _NumInfo.m_Option);
			LResult.Add(info);
		}
		
		
		return LResult;
	}
	
	/// <summary>
	/// Checks the Math listing and the shared int listing by bare name first. For WIN or LIAISON it
	/// then tries the option's listing with "name suffix OPTION", "name suffix2 OPTION" and "name
	/// OPTION". Last it tries BASE with "name suffix", "name suffix2" and the bare name. The first
	/// hit fills the piece's file fields. For French Belgium, "70" LIAISON tries "70 B LIAISON"
	/// before "70 LIAISON"; with an empty suffix the built name has two spaces, so only a later try
	/// can match.
	/// </summary>
	private static bool FindNumberFile(NumberInfo _NumInfo)
	{
		if(System.Array.IndexOf(m_AllMathFiles, _NumInfo.m_Name) != -1)
		{
			_NumInfo.m_FileFound = true;
			_NumInfo.m_FileName = _NumInfo.m_Name;
			_NumInfo.m_DirName = "Math";
			return true;
		}
		if(System.Array.IndexOf(m_AllIntFiles, _NumInfo.m_Name) != -1)
		{
			_NumInfo.m_FileFound = true;
			_NumInfo.m_FileName = _NumInfo.m_Name;
			_NumInfo.m_DirName = "int";
			return true;
		}
		
		
		string FileName;
		if(_NumInfo.m_Option == Option.WIN || _NumInfo.m_Option == Option.LIAISON)
		{
			string[] AllFiles = m_AllWinFiles;
			if(_NumInfo.m_Option == Option.LIAISON)
			{
				AllFiles = m_AllLiaisonFiles;
			}
			
			FileName = _NumInfo.m_Name + " " + m_SecundaryLang + " " + _NumInfo.m_Option.ToString();
			if(System.Array.IndexOf(AllFiles, FileName) != -1)
			{
				_NumInfo.m_FileFound = true;
				_NumInfo.m_FileName = FileName;
				_NumInfo.m_DirName = _NumInfo.m_Option.ToString();
				return true;
			}
			FileName = _NumInfo.m_Name + " " + m_SecundaryLang2 + " " + _NumInfo.m_Option.ToString();
			if(System.Array.IndexOf(AllFiles, FileName) != -1)
			{
				_NumInfo.m_FileFound = true;
				_NumInfo.m_FileName = FileName;
				_NumInfo.m_DirName = _NumInfo.m_Option.ToString();
				return true;
			}
			FileName = _NumInfo.m_Name + " " + _NumInfo.m_Option.ToString();
			if(System.Array.IndexOf(AllFiles, FileName) != -1)
			{
				_NumInfo.m_FileFound = true;
				_NumInfo.m_FileName = FileName;
				_NumInfo.m_DirName = _NumInfo.m_Option.ToString();
				return true;
			}
		}
		
		FileName = _NumInfo.m_Name + " " + m_SecundaryLang;
		if(System.Array.IndexOf(m_AllBaseFiles, FileName) != -1)
		{
			_NumInfo.m_FileFound = true;
			_NumInfo.m_FileName = FileName;
			_NumInfo.m_DirName = "BASE";
			return true;
		}
        FileName = _NumInfo.m_Name + " " + m_SecundaryLang2;
        if (System.Array.IndexOf(m_AllBaseFiles, FileName) != -1)
        {
            _NumInfo.m_FileFound = true;
            _NumInfo.m_FileName = FileName;
            _NumInfo.m_DirName = "BASE";
            return true;
        }
		FileName = _NumInfo.m_Name;
		if(System.Array.IndexOf(m_AllBaseFiles, FileName) != -1)
		{
			_NumInfo.m_FileFound = true;
			_NumInfo.m_FileName = FileName;
			_NumInfo.m_DirName = "BASE";
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Sequences in progress, in start order; Update, the queries and Abort all search it.
	/// </summary>
	static List<ComplexNumber>	m_LComplexNumber = new List<ComplexNumber>();
	
	
	/// <summary>
	/// Returns false without touching CN when the piece has no clip. Its old end time stays, so
	/// Update moves past it on its next call.
	/// </summary>
	private static bool PlaySimpleNumber(ComplexNumber CN, NumberInfo Num)
	{
		if(FindNumberFile(Num))
		{			
			string StrDir = m_DirRelativName;
			string StrFile = Num.GetRelativeFileName();
			
			// Clips from the int listing live outside the language folder.
			if(StrFile.Contains("int/"))
				StrDir = "Sound/Numbers";
			
			AudioSource NewAudio = SoundMgr.PlaySoundOnCam(StrDir + "/" + StrFile, 1f, false);
			
			if(NewAudio == null || NewAudio.clip == null)
			{
				Debug.Log("PlaySimpleNumber : Can't find sound => " + StrDir + "/" + StrFile);
			}
			
			if(CN != null)
			{
				CN.m_AudioSource = NewAudio;
				CN.m_CurrentStartTime = Time.realtimeSinceStartup;
				// A missing clip counts as zero length, so the sequence moves on at the next
				// Update.
				CN.m_CurrentEndTime = CN.m_CurrentStartTime + ((NewAudio != null && NewAudio.clip != null) ? NewAudio.clip.length : 0f);
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The list needs at least one piece, because the first is started at once; the id is assigned
	/// after that start.
	/// </summary>
	private static int PlayNumberSentence(List<NumberInfo> LNumInfo)
	{
		ComplexNumber CN = new ComplexNumber();
		CN.m_CurrentToPlay = 0;
		CN.m_IsPlayingListNum = true;
		CN.m_LToPlay = LNumInfo;
		PlaySimpleNumber(CN, CN.m_LToPlay[0]);

		CN.m_ID = ComplexNumber.m_IDCount++;
		m_LComplexNumber.Add(CN);


		return CN.m_ID;
	}

	/// <summary>
	/// Eleven buckets, indexes 0 to 10, filled by FillArray_NoomsFiles_PerNumber.
	/// </summary>
	private static List<string>[] m_NoomsFiles_PerNumber = new List<string>[11];

	/// <summary>
	/// Returns the stored list itself. whichNum must be 0 to 10, and buckets stay null until
	/// StartLanguage has run.
	/// </summary>
	public static List<string> GetNoomsReactionsFiles(int whichNum)
	{
		return m_NoomsFiles_PerNumber[whichNum];
	}

    private static void FillArray_NoomsFiles_PerNumber()
    {
        // Fresh lists on each call, so repeated StartLanguage calls do not pile up entries.
        for (int i = 0; i < m_NoomsFiles_PerNumber.Length; i++)
        {
            m_NoomsFiles_PerNumber[i] = new List<string>();
        }

        for (int i = 0; i < m_AllNoomsFiles.Length; i++)
        {
            // Each name is bucketed by the two characters at index 5, parsed as an int. Every name
            // must have at least 7 characters, and those two must give 0 to 10; e.g. "07" goes to
            // bucket 7.
            string numberDigit = m_AllNoomsFiles[i].Substring(5, 2);
            int number = int.Parse(numberDigit);
            m_NoomsFiles_PerNumber[number].Add("Sound/Numbers/" + m_PrimaryLang + "/NOOMS/" + m_AllNoomsFiles[i]);
        }
    }
	
	/// <summary>
	/// Loads "&lt;dir&gt;/List" as a text asset and returns its non-empty lines. A missing asset
	/// gives an empty array, so every lookup in that listing fails.
	/// </summary>
	private static string[] ReadListing(string _DirName)
	{
        TextAsset listTextAsset = Resources.Load(_DirName + "/List") as TextAsset;
        if (listTextAsset == null)
            return new string[0];
		string       text  = listTextAsset.text;

        string[] Tmp = text.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);

 
		return Tmp;
	}
	
	/// <summary>
	/// Writes the List.txt that ReadListing loads: each file name without folder or extension, one
	/// per line, skipping .meta files and List.txt itself. For ".../BASE/70.wav" the entry is "70";
	/// a missing folder does nothing.
	/// </summary>
	private static void CreateListing(string _DirName)
	{
		if(System.IO.Directory.Exists(_DirName) == false)
			return;
		
		string AllFile = string.Empty;
		
		string[] Files = System.IO.Directory.GetFiles(_DirName);
		for(int ix=0 ; ix<Files.Length ; ++ix)
		{
			bool isGoodFile = true;
			if(Files[ix].Contains(".meta") == true)
				isGoodFile = false;
			if(Files[ix].Contains("List.txt") == true)
				isGoodFile = false;
				
			if(isGoodFile == true)
			{
				int beginIx = Files[ix].LastIndexOfAny(new char[]{'/', '\\'});
				int endIx = Files[ix].LastIndexOf('.');
				AllFile += Files[ix].Substring(beginIx+1, endIx-beginIx-1) + "\r\n";
			}
		}
		
		FileSystemUtil.SaveTxtInFile(AllFile, _DirName + "/List.txt");
	}

    
}
