/*
 * Builds one mesh of wide, flat quads, one per point, on a new Prefab/DecorShadow instance, with a
 * vertex alpha that fades with the point's height. Each point's y is replaced by a fixed 0.5, so
 * all shadows lie on one row, and the source y only sets their transparency. As in RN_LevelDecor,
 * each call destroys the object made by the previous call.
 */
using UnityEngine;
using System.Collections.Generic;

public class RN_LevelShadow  {

    GameObject m_GOMesh;

    public RN_LevelShadow() {}

    public void CreateMesh(List<Vector3> _LPnt)
    {
        Vector3[] APos;
        Vector2[] AUV;
        Color[] ACol;
        int[] ATri;
        CreateArraysOfQuads(out APos, out AUV, out ACol, out ATri, _LPnt, 1.2f);
        CreateMesh_LL(APos, AUV, ACol, ATri);
    }

    void CreateArraysOfQuads(out Vector3[] _APnt, out Vector2[] _AUV, out Color[] _ACol, out int[] _ATri, List<Vector3> _LPnt, float _QuadWidth)
    {
        // Half-sizes are 1.2 across and 1.2 * 0.08 = 0.096 up, so each quad is 2.4 by 0.192.
        Vector3 OffWidth = new Vector3(_QuadWidth, _QuadWidth * 0.08f, 0.0f);
        Vector3 OffHeight = new Vector3(_QuadWidth, -_QuadWidth * 0.08f, 0.0f);
        Vector3 Offpos = new Vector3(0.0f, -0.65f, 0.1f);

        Vector2 UV00 = new Vector2(0.0f, 0.0f);
        Vector2 UV01 = new Vector2(0.0f, 1.0f);
        Vector2 UV11 = new Vector2(1.0f, 1.0f);
        Vector2 UV10 = new Vector2(1.0f, 0.0f);

        _APnt = new Vector3[_LPnt.Count * 4];
        _AUV = new Vector2[_LPnt.Count * 4];
        _ACol = new Color[_LPnt.Count * 4];
        _ATri = new int[_LPnt.Count * 6];

        for (int i = 0; i < _LPnt.Count; i++)
        {
            // Offpos's y is overwritten next, so only its z shift of 0.1 remains: point (3, 4, 0)
            // becomes (3, 0.5, 0.1).
            Vector3 pos = _LPnt[i] + Offpos;
            pos.y = 0.5f;

            _APnt[4 * i + 0] = pos - OffWidth;
            _APnt[4 * i + 1] = pos - OffHeight;
            _APnt[4 * i + 2] = pos + OffWidth;
            _APnt[4 * i + 3] = pos + OffHeight;

            _AUV[4 * i + 0] = UV00;
            _AUV[4 * i + 1] = UV01;
            _AUV[4 * i + 2] = UV11;
            _AUV[4 * i + 3] = UV10;

            float f = _LPnt[i].y;
            float alpha;
            // Alpha falls linearly from y 0 (1.0) through y 5 (0.5); above 9.9 or below -0.1 it is
            // 0, and between -0.1 and 0 it is slightly over 1 (y -0.05 gives 1.005).
            if (f < -0.1f || f > 9.9f)
            {
                alpha = 0.0f;
            } else
            {
                alpha = 1 - f / 10;
            }


            _ACol[4* i+0] = new Color(1.0f, 1.0f, 1.0f, alpha);
            _ACol[4 * i + 1] = new Color(1.0f, 1.0f, 1.0f, alpha);
            _ACol[4 * i + 2] = new Color(1.0f, 1.0f, 1.0f, alpha);
            _ACol[4 * i + 3] = new Color(1.0f, 1.0f, 1.0f, alpha);

            _ATri[6 * i + 0] = 4 * i + 0;
            _ATri[6 * i + 1] = 4 * i + 1;
            _ATri[6 * i + 2] = 4 * i + 3;

            _ATri[6 * i + 3] = 4 * i + 1;
            _ATri[6 * i + 4] = 4 * i + 2;
            _ATri[6 * i + 5] = 4 * i + 3;
        }

    }

    void CreateGameObject()
    {
        if (m_GOMesh != null)
        {
            MonoBehaviour.Destroy(m_GOMesh);
        }
        GameObject Prefab = (GameObject)Resources.Load("Prefab/DecorShadow");
        m_GOMesh = MonoBehaviour.Instantiate(Prefab);
    }

    void CreateMesh_LL(Vector3[] _APnt, Vector2[] _AUV, Color[] _ACol, int[] _ATri)
    {
        CreateGameObject();

        MeshFilter mf = m_GOMesh.GetComponent<MeshFilter>();
        Mesh mshTmp = mf.sharedMesh;
        if (mshTmp == null)
        {
            mshTmp = new Mesh();
            mf.mesh = mshTmp;
        }
        mshTmp.Clear();

        mshTmp.vertices = _APnt;
        mshTmp.uv = _AUV;
        mshTmp.triangles = _ATri;
        // The colour array has one entry per vertex, as Mesh.colors requires.
        mshTmp.colors = _ACol;
        mshTmp.RecalculateBounds();
        mshTmp.RecalculateNormals();
        mshTmp.Optimize();
    }
}
