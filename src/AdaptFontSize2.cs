/*
 * Shrinks a TextMesh's character size in proportion when its longest line goes over m_NbrBase
 * letters. The size never drops below 70% of the size read at Start and never rises above it. The
 * check runs again only when the text changes, and ComputeSizeOri can take the base count from
 * another TextMesh.
 */
using UnityEngine;

public class AdaptFontSize2 : MonoBehaviour
{
    #region members
    float m_Min; // taille mini font
    float m_Max; // taille maxi font
    float m_SizeOri; // taille font originale
    public int m_NbrBase; // nbr de lettre mini
    TextMesh m_Txt; // component TextMesh
    string m_CurrentText = string.Empty; // text precendent pr detection clg text
    #endregion members

    #region Monobehaviour

    void Start()
    {
        m_Txt = GetComponent<TextMesh>();
        m_SizeOri = m_Txt.characterSize;
        m_Min = m_SizeOri * 0.7f;
        m_Max = m_SizeOri * 1f;
    }
     
    #endregion Monobehaviour

 

    #region private

    /// <summary>
    /// Both \n and \r reset the count and are not counted themselves, so "ab\r\ncde" gives 3.
    /// </summary>
    int BiggestLine(string _str)
    {
        int maxLength = 0;
        int currentLength = 0;
        for (int i = 0; i < _str.Length; i++)
        {
            if(_str[i] == '\n' || _str[i] == '\r')
            {
                currentLength = 0;
            }
            else
            {
                currentLength++;

                if (currentLength > maxLength)
                    maxLength = currentLength;
            }
        }
        return maxLength;
    }

    void ComputeSize()
    {
        int nLine = BiggestLine(m_Txt.text);
        // Empty text, or text made only of line breaks, leaves the size untouched and avoids
        // dividing by zero.
        if(nLine == 0) return;
      
        float newSize = Mathf.Clamp((m_SizeOri * m_NbrBase)/ nLine, m_Min, m_Max);
        m_Txt.characterSize = newSize;
    }

    void Update()
    {
        if (m_CurrentText != m_Txt.text)
        {
            ComputeSize();
            m_CurrentText = m_Txt.text;
        }
    }

    #endregion private
    /// <summary>
    /// A null or destroyed TextMesh fails the Unity object check and is ignored; the new base only
    /// takes effect at the next text change.
    /// </summary>
    public void ComputeSizeOri(TextMesh tm)
    {
        if (tm)
        {
            m_NbrBase = BiggestLine(tm.text);
        }
    }
}
