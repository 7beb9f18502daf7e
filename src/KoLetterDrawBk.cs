/*
 * Builds KoLetterDraw shapes for numbers. A single digit loads the stroke file for that digit's
 * variant in the current display language's font, falling back to a default list. Numbers of 10 or
 * more are assembled digit by digit with horizontal offsets.
 */
using UnityEngine;
using System.Collections.Generic;

public class KoLetterDrawBk {
	private static Dictionary<TextMgr.Language, List<string>> m_LConutryNbr = new Dictionary<TextMgr.Language, List<string>>{
		{ TextMgr.Language.French, new List<string> {"0", "1bis", "2quad", "3", "4ter", "5", "6", "7", "8", "9"} },
		{ TextMgr.Language.English, new List<string> {"0", "1bis", "2quad", "3", "4bis", "5", "6", "7bis", "8", "9"} },
		{ TextMgr.Language.Norwegian, new List<string> {"0", "1", "2quad", "3", "4bis", "5", "6", "7bis", "8", "9bis"} },
		{ TextMgr.Language.Finnish, new List<string> {"0", "1", "2quad", "3", "4bis", "5", "6", "7", "8", "9bis"} }
	};
	private static List<string> m_LDefaultNbr = new List<string> {"0", "1bis", "2quad", "3", "4bis", "5", "6", "7bis", "8", "9"};

	public static KoLetterDraw GetLetter(int _Num) {
		if(_Num >= 10) {
			return GetCompositeNumber_LL (_Num);
		}
		TextMgr.Language Lg = FontNbrSetter.GetFontCorrespondingToLanguage(PrefMgr.GetCurrentLanguage());
		if(m_LConutryNbr.ContainsKey(Lg)) {
			return GetLetter_LL(m_LConutryNbr[Lg][_Num]);
		}
		return GetLetter_LL(m_LDefaultNbr[_Num]);
	}

	private static KoLetterDraw GetLetter_LL(string _Name) {
		KoLetterDraw KL = new KoLetterDraw ();
		KL.m_Name = _Name;
		KL.LoadLPnt ();
		return KL;
	}

	private static KoLetterDraw GetCompositeNumber_LL(int _Num) {
		KoLetterDraw KL = new KoLetterDraw ();
		KL.m_Name = "" + _Num;

		// Digit count from log10. Example: 25 → floor(1.39) + 1 = 2.
		int NbrOfDigit = (int)(Mathf.FloorToInt(Mathf.Log10(_Num))+1);

		int Probe = 10;
		int Num = _Num%10;
		KoLetterDraw KL2 = GetLetter (Num);
		// The units digit sits 100 source units to the right.
		KL.Concat (KL2, new Vector2 (100.0f, 0.0f));

		int DecalInitial = 200;
		// Numbers from 10 to 19 use a narrower spacing, since their leading 1 is thin.
		if((_Num/10) == 1) {
			DecalInitial = 150;
		}
		// Each higher digit goes DecalInitial/2 − DecalInitial·i from center. Example: for 25 the
		// 2 sits at −100, for 123 the 2 at −100 and the 1 at −300. Concat puts each digit in
		// front, so the strokes run from the most significant digit on.
		for(int i=1;i<NbrOfDigit;i++) {	
			Num = _Num / Probe % 10;
			Probe *= 10;
			KoLetterDraw KL3 = GetLetter(Num);
			// Only a tens digit of 1 is drawn black.
			if(i==1 && Num==1) {
				KL3.SetAllStrokeColor(Color.black);
			}
			KL.Concat (KL3, new Vector2 ((DecalInitial/2) - DecalInitial*i, 0.0f));
		}

		return KL;
	}
}
