/*
 * Draws an integer value on screen in two ways. ValueDisplayer clamps the value to 1–19 in
 * SetValue and hands it to the ComputeValue hook, which ValueDisplayerColor uses to stretch and
 * tint a sprite. ValueDisplayerArea instead takes a list of point positions and builds a mesh with
 * one textured quad per point, mapping each point into a texture rectangle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ValueDisplayer : MonoBehaviour
{
    [SerializeField]
    protected int m_Value;

    [SerializeField]
    protected SpriteRenderer m_SpriteRd;

    public void SetValue(int _value)
    {
        // Out-of-range input is clamped, not rejected: 0 or a negative value becomes 1, and 25
        // becomes 19.
        m_Value = Mathf.Clamp(_value, 1, 19);
        ComputeValue();
    }

    protected virtual void ComputeValue()
    {
    }

    public virtual void ComputeLPnt( List<Vector2> _LPnt,
                                     List<Color> _LCol, Vector2 _ParentPos,
                                     bool _IsVertical, Texture2D _Tex, Rect _RTex)
    {

    }

    public virtual void ComputeLPnt(List<Vector2> _LPnt, Color _Col, Vector2 _ParentPos,
                                    bool _IsVertical, Texture2D _Tex, Rect _RTex)
    {

    }
}

public class ValueDisplayerArea : ValueDisplayer
{
    public Texture2D m_Texture;
    public Rect m_TextureRect;

    [SerializeField]
    MeshFilter m_TheMesh;

    [SerializeField]
    Material m_Material;

    List<Vector2> m_LPnt = new List<Vector2>();
    List<Color> m_LColor = new List<Color>();

    void Start()
    {

    }

 

    public override void ComputeLPnt(List<Vector2> _LPnt, List<Color> _LCol, Vector2 _ParentPos,
                                     bool _IsVertical, Texture2D _Tex, Rect _RTex)
    {
        m_LPnt = _LPnt;
        m_LColor = _LCol;
        // Each call clones the current material, so the texture set next changes only this
        // displayer's renderer.
        m_Material = Instantiate<Material>(m_Material);
        m_Material.SetTexture("_MainTex", _Tex);
        m_TheMesh.GetComponent<Renderer>().material = m_Material;
        m_Texture = _Tex;
        m_TextureRect = _RTex;
        ComputeVB(_ParentPos, _IsVertical);
    }

    public override void ComputeLPnt(List<Vector2> _LPnt, Color _Col, Vector2 _ParentPos,
                                     bool _IsVertical, Texture2D _Tex, Rect _RTex)
    {
        // Expands the single color into one entry per point, then delegates to the list overload.
        m_LColor = new List<Color>(_LPnt.Count);

        for (int i = 0; i < _LPnt.Count; ++i)
            m_LColor.Add(_Col);

        ComputeLPnt(_LPnt, m_LColor, _ParentPos, _IsVertical, _Tex, _RTex);
    }

    /// <summary>
    /// Needs m_LPnt and m_TextureRect set first, which ComputeLPnt does. Each point becomes a unit
    /// quad of 4 vertices and 6 indices, placed relative to _ParentPos.
    /// </summary>
    public void ComputeVB(Vector2 _ParentPos, bool _IsVertical)
    {
        Vector3[] lVertex = new Vector3[m_LPnt.Count * 4];
        Color[] lColor = new Color[m_LPnt.Count * 4];
        Vector2[] lUv = new Vector2[m_LPnt.Count * 4];
        int[] lTriangle = new int[m_LPnt.Count * 6];

        for (int i = 0; i < m_LPnt.Count; ++i)
        { 
            Vector2 globalPos = m_LPnt[i];
            Vector2 localPos = globalPos - _ParentPos;

            if (!_IsVertical)
            {
                // Horizontal layout rotates the local offset a quarter turn, mapping (x, y) to
                // (−y, x), and uses a different corner order from the vertical case.
                float swapLocalPos = localPos.x;
                localPos.x = -localPos.y;
                localPos.y = swapLocalPos;

                lVertex[i * 4 + 0] = localPos + new Vector2(0.5f, -0.5f);
                lVertex[i * 4 + 1] = localPos + new Vector2(-0.5f, -0.5f);
                lVertex[i * 4 + 2] = localPos + new Vector2(0.5f, 0.5f);
                lVertex[i * 4 + 3] = localPos + new Vector2(-0.5f, 0.5f);
            }
            else
            {
                lVertex[i * 4 + 0] = localPos + new Vector2(-0.5f, -0.5f);
                lVertex[i * 4 + 1] = localPos + new Vector2(-0.5f, 0.5f);
                lVertex[i * 4 + 2] = localPos + new Vector2(0.5f, -0.5f);
                lVertex[i * 4 + 3] = localPos + new Vector2(0.5f, 0.5f);
            }

            // All vertices share the depth z = 20.
            lVertex[i*4+0].z = 20f;
            lVertex[i * 4 + 1].z = 20f;
            lVertex[i * 4 + 2].z = 20f;
            lVertex[i * 4 + 3].z = 20f;

            // UVs locate the point inside the texture rectangle. With rect x 0 and width 10, a
            // point at x 3 gets u = 0.3 and a UV width of 0.099, just under one cell of the rect.
            float u = ((m_LPnt[i].x - m_TextureRect.x) / m_TextureRect.width);
            float deltaU = 0.99f / m_TextureRect.width;
            float v = ((m_LPnt[i].y - m_TextureRect.y) / m_TextureRect.height);
            float deltaV = 0.99f / m_TextureRect.height;

            lUv[i * 4 + 0] = new Vector2(u, v);
            lUv[i * 4 + 1] = new Vector2(u, v + deltaV);
            lUv[i * 4 + 2] = new Vector2(u + deltaU, v);
            lUv[i * 4 + 3] = new Vector2(u + deltaU, v + deltaV);

            // Every vertex gets a fixed mid-grey color, whatever colors were passed in.
            lColor[i*4+0] = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            lColor[i * 4 + 1] = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            lColor[i * 4 + 2] = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            lColor[i * 4 + 3] = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }

        for (int i = 0; i < lTriangle.Length/6; ++i)
        {
            int indexAdd = 0;

            // Two triangles per quad, (0,1,2) and (2,1,3), counted from the quad's first vertex;
            // indexAdd is always 0.
            lTriangle[i * 6 + indexAdd + 0] = i * 4 + indexAdd + 0;
            lTriangle[i * 6 + indexAdd + 1] = i * 4 + 1 + indexAdd;
            lTriangle[i * 6 + indexAdd + 2] = i * 4 + 2 + indexAdd;
            lTriangle[i * 6 + indexAdd + 3] = i * 4 + 2 + indexAdd;
            lTriangle[i * 6 + indexAdd + 4] = i * 4 + 1 + indexAdd;
            lTriangle[i * 6 + indexAdd + 5] = i * 4 + 3 + indexAdd;
        }

        // Clearing the mesh first drops the old triangles before the new vertex array is assigned.
        m_TheMesh.mesh.Clear();
        m_TheMesh.mesh.vertices = lVertex;
        m_TheMesh.mesh.colors = lColor;
        m_TheMesh.mesh.uv = lUv;
        m_TheMesh.mesh.triangles = lTriangle;
    }
}

public class ValueDisplayerColor : ValueDisplayer
{
    [SerializeField]
    List<Color> m_LColor;

    [SerializeField]
    public Color m_ForcedColor;

    [SerializeField]
    public bool m_UseForcedColor;

    protected override void ComputeValue()
    { 
        // The sprite's vertical scale equals the value, so a value of 7 is drawn seven times its
        // base height.
        m_SpriteRd.gameObject.transform.localScale = new Vector3(1.0f, m_Value, 1.0f);

        int newValue = m_Value;

        // Values above 10 reuse the palette: 13 maps to index 2 and 10 to index 9, so m_LColor
        // needs at least 10 entries.
        if (newValue > 10)
            newValue -= 10;

        Color toApply = m_LColor[newValue - 1];

        // A forced color replaces the palette color, and alpha is then set to 1 in either case.
        if(m_UseForcedColor)
            toApply = m_ForcedColor;

        toApply.a = 1.0f;
        m_SpriteRd.color = toApply;
    }
}
