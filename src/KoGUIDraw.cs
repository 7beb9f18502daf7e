/*
 * Immediate-mode GUI helpers, so they must be called from OnGUI. Each one tints a shared white
 * texture with the requested color, draws it, and restores GUI.color.
 */
using UnityEngine;

public class KoGUIDraw
{
	/// <summary>
	/// Loaded from Resources on first use by any of the draw methods.
	/// </summary>
	static Texture2D m_TexWhite;
	static void InitTex() {
		m_TexWhite = (Texture2D)Resources.Load("2D/White64");
	}
	
	public static void DrawPnt(UnityEngine.Vector2 _Where, float _Width, UnityEngine.Color _col)
	{
		if (m_TexWhite == null) 
			InitTex();
		UnityEngine.Rect R = new Rect(_Where.x - _Width/2, _Where.y - _Width/2, _Width, _Width);
		Color col = GUI.color; GUI.color = _col;
		GUI.DrawTexture(R, m_TexWhite);
		GUI.color = col;
	}
	
	public static void DrawRect(UnityEngine.Rect _R, UnityEngine.Color _col)
	{
		if (m_TexWhite == null) 
			InitTex();
		Color col = GUI.color; GUI.color = _col;
		GUI.DrawTexture(_R, m_TexWhite);
		GUI.color = col;
	}
	
	
	public static void DrawLine(Vector2 _P1, Vector2 _P2, float _Width, Color _col)
	{
		if (m_TexWhite == null) InitTex();
		float dist = Vector2.Distance(_P1, _P2);
		
		// The rect is laid out flat from P1, then the GUI matrix is rotated around P1 to the
		// line's angle and rotated back after drawing. For (0,0) to (10,0) at width 2, the rect is
		// (-1,-1,12,2), which covers half the width past each end.
		float angle = Mathf.Atan2(_P2.y - _P1.y, _P2.x - _P1.x) * 180f/Mathf.PI;
		Rect R = new Rect(_P1.x - _Width/2, _P1.y - _Width/2, dist + _Width, _Width);
		GUIUtility.RotateAroundPivot(angle, _P1);
		Color col = GUI.color; GUI.color = _col;
		GUI.DrawTexture(R, m_TexWhite);
		GUIUtility.RotateAroundPivot(-angle, _P1);
		GUI.color = col;
	}
	
	public static void DrawCircle(Vector2 _Center, float _Radius, float _Width, Color _Color)
	{
		// Uses one segment per unit of radius: a radius of 10 gives 10 segments and 11 points, and
		// the last point returns to the first to close the circle.
		int Nb = Mathf.CeilToInt(_Radius);
		Vector2 Last;
		Last = new Vector2();
		for(int i = 0; i<Nb+1;i++)
		{
			float x = Mathf.Cos(i*Mathf.PI*2/Nb);
			float y = Mathf.Sin(i*Mathf.PI*2/Nb);
			Vector2 Pos;
			Pos.x = _Center.x + x*_Radius;
			Pos.y = _Center.y + y*_Radius;
			if (i>0)
			{
				DrawLine(Last, Pos, _Width, _Color);
			}
			Last = Pos;
		}
	}
}
