/*
 * Resizes a TextMesh whenever its text changes, comparing the longest line with a base letter
 * count. Lines shorter than the base grow the character size, and longer ones shrink it, clamped
 * between m_Min and m_Max.
 */
using UnityEngine;

public class AdaptFontSize : MonoBehaviour
{
    #region members
    public float m_Min; // taille mini font
    public float m_Max; // taille maxi font
    public float m_SizeOri; // taille font originale
    public int m_NbrBase; // nbr de lettre mini
    TextMesh m_Txt; // component TextMesh
    public float m_Coef = 1; // coef
    string m_CurrentText = string.Empty; // text precendent pr detection clg text
    #endregion members

    #region Monobehaviour

    void Start()
    {
        m_Txt = GetComponent<TextMesh>();
    }
     
    #endregion Monobehaviour

 

    #region private

    /// <summary>
    /// The counter starts at -1, and each newline is counted with its own line. Example: "ab\ncde"
    /// returns 2.
    /// </summary>
    int BiggestLine(string _str)
    {
        int max = 0;
        int curr = -1;
        for (int i = 0; i < _str.Length; i++)
        {
            curr++;
            if (curr > max)
                max = curr;
            if (_str[i] == '\n')
                curr = -1;
        }

        if (curr > max)
            max = curr;

        return max;
    }

    void ComputeSize()
    {
        int nLine = BiggestLine(m_Txt.text);
        int letterDiff = m_NbrBase - nLine;
        // Example: with base 10, longest 6, m_Min 0.5, m_Max 1.5, m_Coef 1 and m_SizeOri 1, the
        // raw size is 1 + 4/1 = 5, clamped to 1.5.
        float newSize = Mathf.Clamp(m_SizeOri + (((float)letterDiff) / (m_Max - m_Min)) * m_Coef, m_Min, m_Max);
        m_Txt.characterSize = newSize;
    }

    void Update()
    {
        // Comparing with the last seen text limits resizing to frames where the text actually
        // changed.
        if (m_CurrentText != m_Txt.text)
        {
            ComputeSize();
            m_CurrentText = m_Txt.text;
        }
    }

    #endregion private
}
