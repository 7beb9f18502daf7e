/*
 * Formats and sizes one numbered label on the graduated scale. Init runs after the text is set: it
 * groups the digits in threes, colours each digit, and picks a size limit from the largest power
 * of ten that divides the value. Update then sizes the text and its graduation mark from the
 * shared static coeff, clamped per label. It fades both as the size drops below its
 * camera-relative cap.
 */
using System;
using System.Globalization;
using UnityEngine;

public class SubTextScript : MonoBehaviour {
	private string oristring = string.Empty;

	public static float coeff = 0;
	TextMesh tm;
	
	public float v;
	public float m_Step;
	public float m_clampZoom;
	public float m_clampSize;
	
	float s;
	public float r;
	public GameObject m_Graduation;
	public float ConstCoeffSize = 1;
	
	/// <summary>
	/// Inserts a space before each following group of three digits: "1234567" becomes "1 234 567".
	/// </summary>
	public static string Format(string s) {
		String temps = string.Empty;
		for (int i = 0 ; i < s.Length ; i++)
		{
			int k = s.Length-i-1;
			temps += s[i];
			if (k != 0 && k%3 == 0)
				temps += " ";
		}
		return temps;

	}
	
	/// <summary>
	/// Rebuilds the text from oristring with each character wrapped in a rich-text colour tag, all
	/// at the given alpha. Digits take SWF_Ball's colour for that digit, and other characters take
	/// colour 0.
	/// </summary>
	public void ColorText(float alpha) {
	    string temps = string.Empty;
	    for (int i = 0 ; i < oristring.Length ; i++)
	    {
	        char c = oristring[i];
	        Color ca;
	        if (char.IsDigit(c)) {
	            ca = SWF_Ball.getColor(int.Parse(c.ToString()));
	        } else {
	            ca = SWF_Ball.getColor(0);
	        }
				ca.a = alpha;
				temps += "<color=#"+ColorToHex(ca)+">" + c + "</color>";
		}
    
    if (tm) {
        tm.text = temps;
    }
	}
	
	/// <summary>
	/// Only the last character gets its digit colour, or black for 0; every earlier character is
	/// opaque black.
	/// </summary>
	public static string CustomizedColorText(int n) {
		string text = n.ToString();
		string temps = string.Empty;
		for (int i = 0 ; i < text.Length ; i++)
		{
		    char c = text[i];
		    Color ca;
		    if (char.IsDigit(c)) {
		        ca = SWF_Ball.getColor(int.Parse(c.ToString()));
		    } else {
		        ca = SWF_Ball.getColor(0);
		    }
				ca.a = 1;
				if (c == '0')
				{
					ca = Color.black;
				}
				if (i == text.Length-1)
				temps += "<color=#"+ColorToHex(ca)+">"+c+"</color>";
				else
				temps += "<color=#"+ColorToHex(Color.black)+">"+c+"</color>";
		}
		return temps;
	}
	
	public void Init(int n) {
		v = n;
		tm = GetComponent<TextMesh>();
		// oristring keeps the grouped, uncoloured text so ColorText can recolour it every frame
		// without nesting tags.
		tm.text = Format(tm.text);
		oristring = tm.text;
		ColorText(1);
		// m_Step is the largest power of ten, up to 10^12, that divides v. For 3000 it is 1000,
		// which gives an m_clampSize of 4. A value of 0 matches the first branch.
		if (v % 1000000000000.0f == 0)
			m_Step = 1000000000000.0f;
		else if (v % 100000000000.0f == 0)
			m_Step = 100000000000f;
		else if (v % 10000000000.0f == 0)
			m_Step = 10000000000f;
		else if (v % 1000000000.0f == 0)
			m_Step = 1000000000f;
		else if (v % 100000000.0f == 0)
			m_Step = 100000000f;
		else if (v % 10000000.0f == 0)
			m_Step = 10000000f;
		else if (v % 1000000.0f == 0)
			m_Step = 1000000f;
		else if (v % 100000.0f == 0)
			m_Step = 100000f;
		else if (v % 10000.0f == 0)
			m_Step = 10000f;
		else if ( v % 1000.0f == 0)
			m_Step = 1000;
		else if ( v % 100.0f == 0)
			m_Step = 100;
		else if (v%10 == 0)
			m_Step = 10;
		else
			m_Step = 1f;
		if (m_Step == 10000000000000.0f)
			m_clampSize = 40000000000.0f;
		else if (m_Step == 1000000000000.0f)
			m_clampSize = 4000000000.0f;
		else if (m_Step == 100000000000.0f)
			m_clampSize = 400000000.0f;
		else if (m_Step == 10000000000f)
			m_clampSize = 40000000.0f;
		else if (m_Step == 1000000000f)
			m_clampSize = 4000000.0f;
		else if (m_Step == 100000000f)
			m_clampSize = 400000.0f;
		else if (m_Step == 10000000f)
			m_clampSize = 40000.0f;
		else if (m_Step == 1000000f)
			m_clampSize = 4000.0f;
		else if (m_Step == 100000)
			m_clampSize = 400.0f;
		else if (m_Step == 10000)
			m_clampSize = 40.0f;
		else if ( m_Step == 1000)
			m_clampSize = 4.0f;
		else if (m_Step == 100)
			m_clampSize = 0.4f;
		else if (m_Step == 10)
			m_clampSize = 0.04f;
		else
		{
			m_clampSize = 0.014f;
		}
		

		if (m_Step == 1000000000000.0f)
			m_clampZoom = 10000000000.0f;
		else if (m_Step == 700000000000.0f)
			m_clampZoom = 7000000000.0f;
		else if (m_Step == 10000000000f)
			m_clampZoom = 700000000.0f;
		else if (m_Step == 1000000000f)
			m_clampZoom = 70000000.0f;
		else if (m_Step == 100000000f)
			m_clampZoom = 7000000.0f;
		else if (m_Step == 10000000f)
			m_clampZoom = 700000.0f;
		else if (m_Step == 1000000f)
			m_clampZoom = 70000.0f;
		else if (m_Step == 100000)
			m_clampZoom = 7000.0f;
		else if (m_Step == 10000)
			m_clampZoom = 700;
		else if ( m_Step == 1000)
			m_clampZoom = 70.0f;
		else if (m_Step == 100)
			m_clampZoom = 7.0f;
		else if (m_Step == 10)
			m_clampZoom = 0.7f;
		else
		{
			m_clampZoom = 0.07f;
		}
		
		// Gives the graduation its own copy of the material, so the alpha set in Update affects
		// only this label.
		m_Graduation.GetComponentInChildren<Renderer>().material
		   = new Material(m_Graduation.GetComponentInChildren<Renderer>().material);
	}
	
	/// <summary>
	/// Returns lowercase RRGGBBAA; for example, opaque white is ffffffff.
	/// </summary>
	public static string ColorToHex(Color32 color) {
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
		hex = hex.ToLower();
		return hex;
	}
	
	static Color HexToColor(string hex) {
		byte r = byte.Parse(hex.Substring(0,2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), NumberStyles.HexNumber);
		byte a = byte.Parse(hex.Substring(6,2), NumberStyles.HexNumber);
		return new Color32(r, g, b, a);
	}
	
	
	/// <summary>
	/// Size s is coeff clamped to [0.014, m_clampSize], times 7, then capped at 0.014 times the
	/// camera size. r is s divided by that cap. Example: with camera size 10 and coeff 0.01, s =
	/// 0.098 and r = 0.7.
	/// </summary>
	void Update () {
		s = coeff;
		s = Mathf.Clamp(s, 0.014f, m_clampSize);
		s *= 7f;
		s = Mathf.Clamp(s, 0, 0.014f*Camera.main.orthographicSize);
		
		r = s / (0.014f*Camera.main.orthographicSize);
		
		if (tm)
		{
			tm.characterSize = s;
		}
		ColorText(r); //fondu aux bords
		// The graduation mark scales at ten times the text character size.
		m_Graduation.transform.localScale = new Vector3(1f * s * 10f, 1f * s * 10f, 1);
		
		if (m_Graduation.GetComponentInChildren<Renderer>())
			m_Graduation.GetComponentInChildren<Renderer>().material
				.SetColor("_TintColor", new Color(1, 1, 1, r));
	}
}
