/*
 * Builds one decor mesh of 1x1 quads, one per given point, on a new instance of the
 * Prefab/DecorWall prefab. It also passes the level texture and its size to that instance's
 * material. CreateMesh runs the steps in a fixed order: build the arrays, replace the object and
 * fill its mesh, then set the shader values. The last step needs the object made by the step
 * before. Each call destroys the object made by the previous call.
 */
using UnityEngine;
using System.Collections.Generic;

public class RN_LevelDecor  {

    GameObject m_GOMesh;

    public RN_LevelDecor() {}

    public void CreateMesh(List<Vector3> _LPnt, Texture2D _LevelTex)
    {
        Vector3[] APos;
        Vector2[] AUV;
        int[] ATri;
        CreateArraysOfQuads(out APos, out AUV, out ATri, _LPnt, 0.5f);
        CreateMesh_LL(APos, AUV, ATri);
        SetTextureLevel( _LevelTex );
    }
    void SetTextureLevel(Texture2D _LevelTex)
    {
        MeshRenderer mr = m_GOMesh.GetComponent<MeshRenderer>();
        mr.material.SetTexture("_LevelTex", _LevelTex);
        mr.material.SetFloat("_LevelWidth", _LevelTex.width);
        mr.material.SetFloat("_LevelHeight", _LevelTex.height);
    }

    void CreateArraysOfQuads(out Vector3[] _APnt, out Vector2[] _AUV, out int[] _ATri, List<Vector3> _LPnt, float _QuadWidth)
    {
        // With half-size 0.5 the corners are p-(0.5,0.5), p+(-0.5,0.5), p+(0.5,0.5) and
        // p+(0.5,-0.5): bottom-left, top-left, top-right, bottom-right, matching the UVs below.
        Vector3 OffWidth = new Vector3(_QuadWidth, _QuadWidth, 0.0f);
        Vector3 OffHeight = new Vector3(_QuadWidth, -_QuadWidth, 0.0f);

        Vector2 UV00 = new Vector2(0.0f, 0.0f);
        Vector2 UV01 = new Vector2(0.0f, 1.0f);
        Vector2 UV11 = new Vector2(1.0f, 1.0f);
        Vector2 UV10 = new Vector2(1.0f, 0.0f);

        _APnt = new Vector3[_LPnt.Count * 4];
        _AUV = new Vector2[_LPnt.Count * 4];
        _ATri = new int[_LPnt.Count * 6];
        for (int i = 0; i < _LPnt.Count; i++)
        {
            _APnt[4 * i + 0] = _LPnt[i] - OffWidth;
            _APnt[4 * i + 1] = _LPnt[i] - OffHeight;
            _APnt[4 * i + 2] = _LPnt[i] + OffWidth;
            _APnt[4 * i + 3] = _LPnt[i] + OffHeight;

            _AUV[4 * i + 0] = UV00;
            _AUV[4 * i + 1] = UV01;
            _AUV[4 * i + 2] = UV11;
            _AUV[4 * i + 3] = UV10;

            // Two triangles, (0,1,3) and (1,2,3), share the diagonal from top-left to
            // bottom-right.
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
            // Object.Destroy takes effect at the end of the frame, so the old object stays visible
            // until then.
            MonoBehaviour.Destroy(m_GOMesh);
        }
        GameObject Prefab = (GameObject)Resources.Load("Prefab/DecorWall");
        m_GOMesh = MonoBehaviour.Instantiate(Prefab);
    }

    void CreateMesh_LL(Vector3[] _APnt, Vector2[] _AUV, int[] _ATri)
    {
        CreateGameObject();

        MeshFilter mf = m_GOMesh.GetComponent<MeshFilter>();
        Mesh mshTmp = mf.sharedMesh;
        // When the filter has no mesh a new one is made; otherwise the existing mesh is cleared
        // and refilled.
        if (mshTmp == null)
        {
            mshTmp = new Mesh();
            mf.mesh = mshTmp;
        }
        // Clearing first keeps old triangle indices from pointing past a shorter new vertex array
        // while the arrays are assigned.
        mshTmp.Clear();

        mshTmp.vertices = _APnt;
        mshTmp.uv = _AUV;
        mshTmp.triangles = _ATri;
        mshTmp.RecalculateBounds();
        mshTmp.RecalculateNormals();
        mshTmp.Optimize();
    }
}
