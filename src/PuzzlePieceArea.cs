/*
 * Turns a puzzle slot into an area piece. Its outline comes from a point list that SetListPnt
 * passes to the result display, along with a texture that SetTexture must set beforehand.
 * ComputeOBB then fits a box around the display's mesh, and GetOBB returns that cached box. Hit
 * tests use the collider's world bounds, and distance is measured to the piece's position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using VALROVIA.Geometry;

public class PuzzlePieceArea : PuzzlePiece {

    public List<Vector2> m_LPnt;
    public Texture2D m_Texture;
    public Rect      m_TextureRect;    


    protected override void Init()
    {
        base.Init();
        // Filling with the untyped event enabled also enables the result display component.
        m_FilledEvent += ShowDisplay;
    }

    public void SetTexture(Texture2D _Tex, Rect _RectTex)
    {
        m_Texture     = _Tex;
        m_TextureRect = _RectTex;
    }

    public void SetListPnt(List<Vector2> _LPnt, Color _col, Vector2 _ParentPos, bool _IsVertical)
    {
        m_LPnt = _LPnt;
        // m_Texture and m_TextureRect are read here, so a texture set after this call is not
        // passed on.
        m_ResultDisplay.ComputeLPnt(_LPnt, _col, _ParentPos, _IsVertical, m_Texture, m_TextureRect);
        ComputeOBB();
    }

    private void ShowDisplay()
    {
        m_ResultDisplay.enabled = true;
    }

    protected override void Match()
    {
        Filled();
    }


    protected override void ComputeCollider(int _Value)
    {
        ((BoxCollider)GetComponent<Collider>()).center = Vector3.zero;
        ((BoxCollider)GetComponent<Collider>()).size = new Vector3(1, 1, 15);
    }


    private Vector3 m_OBBCenter;
    private float m_OBBWidth;
    private float m_OBBHeight;
    private float m_OBBAngle;

    public override OBB2D GetOBB(float _factor = 1.2f)
    {
        return new OBB2D(m_OBBCenter, m_OBBWidth * _factor, m_OBBHeight *_factor, m_OBBAngle);
    }

    /// <summary>
    /// Takes the local min and max x,y of the display's mesh vertices and moves the centre to world
    /// space; width and height stay in local units. For example, x in [-1,3] and y in [0,2] give
    /// width 4, height 2 and local centre (1,1).
    /// </summary>
    public void ComputeOBB()
    {
        MeshFilter _MF = m_ResultDisplay.GetComponent<MeshFilter>();

        float _minX = Mathf.Infinity;
        float _maxX = -Mathf.Infinity;
        float _minY = Mathf.Infinity;
        float _maxY = -Mathf.Infinity;

        for (int i = 0; i < _MF.mesh.vertices.Length; ++i)
        {
            _minX = Mathf.Min(_minX, _MF.mesh.vertices[i].x);
            _maxX = Mathf.Max(_maxX, _MF.mesh.vertices[i].x);
            _minY = Mathf.Min(_minY, _MF.mesh.vertices[i].y);
            _maxY = Mathf.Max(_maxY, _MF.mesh.vertices[i].y);
        }

        Vector3 _VMin = new Vector3(_minX, _minY, 0);
        Vector3 _VMax = new Vector3(_maxX, _maxY, 0);

        m_OBBWidth  = _VMax.x - _VMin.x;
        m_OBBHeight = _VMax.y - _VMin.y;

        Vector3 _VCenter = (_VMin + _VMax) * 0.5f;
        m_OBBCenter = transform.TransformPoint(_VCenter);

        m_OBBAngle = this.transform.rotation.eulerAngles.z * Mathf.PI / 180;
    }

    /// <summary>
    /// Return true if the point is contain
    /// </summary>
    public override bool ContainPoint(Vector3 _pt)
    {
        Bounds b = GetComponent<Collider>().bounds;

        // Replaces the point's z with the bounds' centre z, so only x and y decide the result.
        return b.Contains(new Vector3(_pt.x, _pt.y, b.center.z));
    }

    public override float GetDistance(Vector3 _pnt)
    {
        Vector3 vPnt = _pnt;
        vPnt.z = this.transform.position.z;
        return Vector3.Distance(vPnt, this.transform.position);
    }
}
