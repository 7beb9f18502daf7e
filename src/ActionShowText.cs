/*
 * Holds a text with its position, alpha and timing, and moves or fades it along a list of
 * PosTarget keyframes over m_HowLong seconds. Every constructor goes through Create, which adds
 * two keyframes at the start position, at time 0 and at m_HowLong. Some constructors then change
 * the second keyframe's position or both keyframes' alphas. Update_LL interpolates position and
 * alpha each frame. OnGUI builds a rectangle centred on m_Pos, the colour, and, when
 * letter-by-letter is on, the visible prefix of the text.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionShowText : ActionBase
{
    //Text
    public string m_Text;
    public Vector2 m_Pos;
    public Color m_TextColor;
    /// <summary>
    /// Current alpha, rewritten by ComputePos from the keyframes on each update.
    /// </summary>
    public float m_Alpha;
    public float m_HowLong;
    public float m_StartTime;
    public float m_TexteAlpha;
    public int m_SkinSize;
	public bool m_UseTextMgr = true;
    public bool m_LetterByLetter = true;
    /// <summary>
    /// Example: at 30 letters per second, 0.5 s after the start OnGUI keeps the first 15
    /// characters.
    /// </summary>
    public float m_NbLetterPerSec = 30;
    public string m_StyleName = "Basic";
    public TextAnchor m_Anchor = TextAnchor.MiddleCenter;
    /// <summary>
    /// Size of the text box that OnGUI centres on m_Pos; the Rect constructor replaces it with the
    /// rect's size.
    /// </summary>
    float m_Width = 500;
    float m_Height = 300;
    public List<PosTarget> m_LPosTarget = new List<PosTarget>();

    public ActionShowText(Vector2 _Pos, int _SkinSize, string _Text, float _HowLong, string _StyleName = "Basic")
    {
        Create(_Pos, _SkinSize, _Text, _HowLong, Color.clear);
        m_StyleName = _StyleName;
    }

	public ActionShowText(Vector2 _Pos,int _SkinSize,string _Text,float _HowLong,Color _TextColor,bool _LetterByLetter = true, string _StyleName = "Basic")
    {
		Create(_Pos,_SkinSize,_Text,_HowLong,_TextColor);
		m_LetterByLetter = _LetterByLetter;
        m_StyleName = _StyleName;
	}
	
    public ActionShowText(Vector2 _StartPos,Vector2 _EndPos,int _SkinSize,string _Text,float _HowLong, string _StyleName = "Basic")
    {
        Create(_StartPos,_SkinSize,_Text,_HowLong, Color.clear);

        PosTarget pT = new PosTarget(_EndPos,_HowLong,1);
        // Replaces the end keyframe, so the text slides from _StartPos to _EndPos over _HowLong.
        m_LPosTarget[1] = pT;

        m_StyleName = _StyleName;
    }
	
    public ActionShowText(Vector2 _Pos, int _SkinSize, float _StartAlpha, float _EndAlpha, string _Text, float _HowLong, string _StyleName = "Basic")
    {
        Create(_Pos,_SkinSize,_Text,_HowLong, Color.clear);
        
		// Sets alpha on the two keyframes that Create added, so the text fades from the start
		// alpha to the end alpha.
		m_LPosTarget[0].m_Alpha = _StartAlpha;
		m_Alpha = _StartAlpha;
		m_LPosTarget[1].m_Alpha = _EndAlpha;
        
        m_StyleName = _StyleName;
    }

    public ActionShowText(Rect _Rect, int _SkinSize, string _Text, float _HowLong, Color _TextColor, bool _LetterByLetter = true, string _StyleName = "Basic")
    {
        // The rect's corner becomes m_Pos, which OnGUI treats as the centre of the box.
        Vector2 _Pos = new Vector2(_Rect.x, _Rect.y);
        m_Width = _Rect.width;
        m_Height = _Rect.height;
        Create(_Pos, _SkinSize, _Text, _HowLong, _TextColor);
        m_LetterByLetter = _LetterByLetter;
        m_StyleName = _StyleName;
    }

    void Create(Vector2 _Pos,int _SkinSize,string _Text,float _HowLong,Color _TextColor)
    {
        m_Pos = _Pos;
        m_Alpha = 1.0f;
        m_Text = _Text;
        m_HowLong = _HowLong;
        m_TextColor = _TextColor;
        m_SkinSize = _SkinSize;

        // Clearing first leaves exactly two keyframes, start and end, in the list.
        m_LPosTarget.Clear();
        PosTarget pTDef = new PosTarget(_Pos,0,1);
        m_LPosTarget.Add(pTDef);
        pTDef = new PosTarget(_Pos,_HowLong,1);
        m_LPosTarget.Add(pTDef);
    }

    public void SetStartingPos(Vector2 _P)
    {
        PosTarget pT = new PosTarget(_P,0,1);
        m_LPosTarget[0] = pT;
        m_Pos = _P;
    }

    /// <summary>
    /// Picks the last keyframe whose time is before the elapsed time, leaving out the final one so
    /// that _iSeg+1 stays valid with Create's two keyframes. It then returns the fraction through
    /// that segment, passed through MathUtil.AsPercent. Example: keyframes at 0 and 2 with 0.5 s
    /// elapsed give segment 0 and 0.25.
    /// </summary>
    public void ComputeInter(ref int _iSeg,ref float _InterT,float _T)
    {
        float temp = _T-m_StartTime;
        _iSeg = 0;

        for(int a = 1;a<(m_LPosTarget.Count-1);a++)
        {
            if(m_LPosTarget[a].m_Time < temp)
                _iSeg = a;
        }

        _InterT = ((float)(temp-m_LPosTarget[_iSeg].m_Time)/(float)(m_LPosTarget[_iSeg+1].m_Time-m_LPosTarget[_iSeg].m_Time));
        _InterT = MathUtil.AsPercent(_InterT);
    }

    public void ComputePos(float _T)
    {
        int iSeg = 0;
        float InterT = 0;

        ComputeInter(ref iSeg,ref InterT,_T);

        // Linear blend of position and alpha between the two keyframes of the segment.
        m_Pos = m_LPosTarget[iSeg].m_P*((float)(1.0f-InterT))+m_LPosTarget[iSeg+1].m_P*InterT;
        m_Alpha = m_LPosTarget[iSeg].m_Alpha*((float)(1.0f-InterT))+m_LPosTarget[iSeg+1].m_Alpha*InterT;
    }

    public override void StartAction()
    {
        m_StartTime = Time.time;
    }

    public override bool Update_LL()
    {
        // Once m_HowLong has passed, the action ends without a final position update.
        if (Time.time-m_StartTime >= m_HowLong)
            return false;

        ComputePos(Time.time);
        
        return true;
    }

    public override void OnGUI()
    {
        if (Time.time-m_StartTime >= m_HowLong)
            return;
        
        Rect tRect;
        tRect = new Rect();
        tRect.x = m_Pos.x-m_Width/2;
        tRect.y = m_Pos.y-m_Height/2;
        tRect.width = m_Width;
        tRect.height = m_Height;

        Color col = GUI.color;
        if (m_TextColor != Color.clear)
            col = m_TextColor;
        col.a = m_Alpha;

        string dispText = m_Text;
        if (m_LetterByLetter)
        {
            // A negative count, or one at or beyond the text length, leaves the full text.
            int nbLetter = (int)(m_NbLetterPerSec * (Time.time - m_StartTime));

            if (nbLetter >= 0 && nbLetter < dispText.Length)
                dispText = dispText.Substring(0, nbLetter);
        }

  	}
}
