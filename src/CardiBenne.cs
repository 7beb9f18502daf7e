/*
 * Stretches a three-part vertical gauge so its height follows a value from a CardiDropArea every
 * frame. Part 0 is the base, part 1 the middle scaled from its starting scale, and part 2 the cap
 * placed at the middle's top. Init must run before Update because it stores the drop area, the
 * Render children and the middle's base scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardiBenne : MonoBehaviour
{
    public List<GameObject> m_LPart = new List<GameObject>();
    private List<Transform> m_LRenderPart = new List<Transform>();

    private Vector3 m_StartScale;

    private CardiDropArea m_CardiDropArea;

    Vector3 m_DebugStartPosInfo = Vector3.zero;
    Vector3 m_DebugEndPosInfo = Vector3.zero;

    public void Init(CardiDropArea _dropArea)
    {
        m_CardiDropArea = _dropArea;

        for (int i = 0; i < m_LPart.Count; i++)
        {
            // Each part needs a child named Render. Its y scale is used as that part's unit
            // height.
            m_LRenderPart.Add(m_LPart[i].transform.FindChild("Render"));
        }

        m_StartScale = m_LPart[1].transform.localScale;
        Debug.Log(m_StartScale);
        SetSize(3);
    }

    private float GetHeight(int i)
    {
        return m_LRenderPart[i].localScale.y;
    }

    void Update()
    {
        Debug.DrawLine(m_DebugStartPosInfo, m_DebugEndPosInfo);

        SetAutoSize();
    }

    public void SetAutoSize()
    {
        float goal = m_CardiDropArea.GetPartBoundaries();
        m_DebugStartPosInfo = transform.position;
        m_DebugEndPosInfo = m_DebugStartPosInfo + new Vector3(0, goal, 0);

        // Subtracts a 5-unit margin and clamps at zero, then converts the result to a scale
        // multiple. Example: 11 becomes 6, and 6 / 0.03 / 2 = 100.
        goal -= 5f;
        if (goal <= 0)
        {
            goal = 0;
        }

        SetSize(goal / 0.03f / 2);

    }

    /// <summary>
    /// The middle starts at the base's top and its y scale becomes _height times the start scale.
    /// The cap goes at the middle's position plus _height times the middle's Render height. At
    /// least three parts are required.
    /// </summary>
    public void SetSize(float _height)
    {
        //Positionnement de la partie qui suit le premier bouton
        m_LPart[1].transform.localPosition = m_LPart[0].transform.localPosition + new Vector3(0, GetHeight(0), 0);

        Vector3 newScale = m_StartScale;
        newScale.y *= _height;
        m_LPart[1].transform.localScale = newScale;

        //Positionnement du boutton de fin
        m_LPart[2].transform.localPosition = m_LPart[1].transform.localPosition + new Vector3(0, _height * GetHeight(1), 0);
    }
}
