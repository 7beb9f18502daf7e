/*
 * Fills a TextMesh, or else a UI Text, on the same object with TextMgr's string for Key after
 * BreakLine has wrapped it. Update fetches the string again whenever PrefMgr's language or
 * sub-language differs from the pair stored by the last SetText. With m_UseTextMgr false, neither
 * Start nor Update touches the text, and callers use SetText directly.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class AutoMultiligual : MonoBehaviour
{

    public int NbrMaxCharPerLine = 0;
    protected TextMgr.Language m_LastLanguage;
    protected TextMgr.SubLanguage m_LastSubLanguage;

    public string Key = string.Empty;
	public bool m_UseTextMgr = true;

    public virtual void Start()
    {
		if (m_UseTextMgr)
		{
			SetText(TextMgr.Get(Key));
		}
    }

    public virtual void Update()
    {
		if (m_UseTextMgr)
		{
			if (m_LastLanguage != PrefMgr.GetCurrentLanguage()
				|| m_LastSubLanguage != PrefMgr.GetCurrentSubLanguage()
				)
			{
				SetText(TextMgr.Get(Key));
			}
		}
    }

    public virtual void SetText(string _Text)
    {
		// The language pair is stored before the component lookup, so Update stops refetching even
		// when the object has no text component.
		m_LastLanguage = PrefMgr.GetCurrentLanguage ();
		m_LastSubLanguage = PrefMgr.GetCurrentSubLanguage ();

        string _broken = BreakLine(_Text, NbrMaxCharPerLine);
        TextMesh _tm = GetComponent<TextMesh>();
        if (_tm)
        {
            _tm.text = _broken;
            return;
        }

        Text _text = GetComponent<Text>();
        if (_text)
        {
            _text.text = _broken;
            return;
        }
    }

    /// <summary>
    /// Wraps at word boundaries: a space or newline becomes a line break when the current line plus
    /// the next word reaches maxCharsInLine, and any other newline still breaks. A limit of 0 or
    /// less turns wrapping off. For example, 'aa bbb cc' with a limit of 5 comes out as 'aa', 'bbb'
    /// and 'cc' on three lines.
    /// </summary>
    public string BreakLine(string text, int maxCharsInLine)
    {
        
        int charCount = 0;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        int _nextWordCount = 1;
        string[] _ssuffix = text.Split(new char[] { ' ', '\n' });
        bool _ForceEachNChar = false;
		// Languages flagged for forced splitting halve the limit and break after every that many
		// characters, ignoring word boundaries.
		if (TextMgr.IsLanguageWithRequiresForceSplitLine ())
		{
            _ForceEachNChar = true;
            maxCharsInLine /= 2;
        }

        for (int i = 0; i < text.Length; i++)
        {
            var c = text[i];
            int _Delta = 0;
            if (_ssuffix.Length > _nextWordCount )
            {
                _Delta = _ssuffix[_nextWordCount].Length;
            }
            if (char.IsWhiteSpace(c))
            { _nextWordCount++; }
            if ((char.IsWhiteSpace(c) || c == '\n') &&  (!_ForceEachNChar && charCount + _Delta >= maxCharsInLine) &&  maxCharsInLine > 0) //If Whitespace is not necessary here
            {
                sb.AppendLine();
                charCount = 0;
            }
            else if (c == '\n') 
            {
                sb.AppendLine();
                charCount = 0;
            }
            else 
            {
                sb.Append(c);
                charCount++;
            }

            if(_ForceEachNChar && charCount >= maxCharsInLine && maxCharsInLine > 0)
            {
                sb.AppendLine();
                charCount = 0;
            }
        }
        return sb.ToString();
    }

}
