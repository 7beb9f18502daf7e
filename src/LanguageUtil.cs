/*
 * Converts a string to a TextMgr.Language by matching enum names, and returns the given default on
 * null or no match.
 */
using UnityEngine;

public class LanguageUtil 
{

	public static TextMgr.Language StringToLanguage( string languageVal , TextMgr.Language defaultLanguage)
	{
		TextMgr.Language language = defaultLanguage;
		
		if (languageVal != null)
		{
			// not null, we check in the enum
			for(int i = 0; i < 19; i++)
			{
				// Compares against ToString of the values 0 to 18 only; matching is exact and
				// case-sensitive.
				TextMgr.Language lang = (TextMgr.Language)i;
				if(lang.ToString() == languageVal)
				{
					language = lang;
					break;
				}
			}
		}
		return language;
	}
}
