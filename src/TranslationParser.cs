/*
 * Parses key=value translation text into a dictionary, one entry per line. Comment lines starting
 * with # or // and blank lines are skipped. Lines without '=' and repeated keys are logged and
 * skipped. The two-character sequence backslash-n in values becomes a newline.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class TranslationParser {

	internal static  Dictionary<string,string>  parse(string text)
	{
		Dictionary<string,string> dico = new Dictionary<string,string> ();

		TextReader reader = new StringReader(text);
		while (true)
		{
			string str = reader.ReadLine();
			if (str == null)
			{
				break;
			}

			// Comment markers count only at the start of the line; an indented # line is parsed as
			// data.
			if (str.StartsWith("#") || str.StartsWith("//"))
			{
				continue;
			}
			if (str.Trim().Length == 0)
			{
				continue;
			}

			string[] strs = SplitLine(str);
			if (strs.Length != 2)
			{
				Debug.Log("Failed to parse <" + str + ">");
				continue;
			}
			// The first definition of a key wins; later duplicates are only logged.
			if(dico.ContainsKey(strs[0]))
			{
				Debug.Log("Key already in dictionnary : "+ strs[0]);
				continue;
			}

			dico.Add(strs[0], strs[1].Replace("\\n", "\n"));

			
		}
		return dico;

	}
	internal static string[] SplitLine(string str)
	{
		// Splits at the first '=', so values may contain '='; "a=b=c" gives key "a" and value
		// "b=c". Neither part is trimmed.
		int index = str.IndexOf('=');
		if (index == -1)
		{
			return new string[0];
		}
		string[] strArray = new string[2];
		strArray[0] = str.Substring(0, index);
		strArray[1] = str.Substring(index + 1);
		return strArray;
	}

}
