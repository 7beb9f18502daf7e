/*
 * Describes where the intersection of two strokes falls on each of them, and scores how closely
 * two such descriptions agree; CompareLinks multiplies these scores over all stroke pairs.
 */
using UnityEngine;

public class KoRecoRelation
{
    public enum PntPos {Inside, InsideNearEnd, AtEnd, OutSideNearEnd, OutSide};
    public int m_Stroke1;
    public int m_Side;
    public int m_Stroke2;
    public float m_Strength;
    public PntPos m_PPos1;
    public PntPos m_PPos2;
    public KoRecoRelation() {
    }

    public static bool m_Verbose = false;
    public KoRecoRelation(KoRecoRelation.PntPos _PP1, KoRecoRelation.PntPos _PP2, int _Stroke1, int _Stroke2)
    {
        m_Stroke1 = _Stroke1;
        m_Stroke2 = _Stroke2;
        m_PPos1 = _PP1;
        m_PPos2 = _PP2;
        if (m_Verbose) Debug.Log("Line "+_Stroke1+","+_Stroke2 + " = "+_PP1 + " , "+_PP2);
    }

    /// <summary>
    /// Scores model position PP1 against candidate position PP2: equal gives 1, the listed
    /// near-misses give 0.9 and anything else gives 0. The order matters: (Inside, InsideNearEnd)
    /// gives 0.9, but the reverse gives 0.
    /// </summary>
    public static float ComparePntPos(PntPos PP1, PntPos PP2)
    {
        if (PP1 == PP2) return 1.0f;
        if (PP1 == PntPos.Inside && PP2 == PntPos.InsideNearEnd ) return 0.9f;
        if (PP1 == PntPos.AtEnd){
            if (PP2 == PntPos.InsideNearEnd || PP2 == PntPos.OutSideNearEnd )
                return 0.9f;
        }
        if (PP1 == PntPos.OutSide && PP2 == PntPos.OutSideNearEnd )
            return 0.9f;
        return 0;
    }
    
    /// <summary>
    /// An exact match gives 1, as does OutSide on the same side in both; otherwise the two position
    /// scores multiply, so AtEnd against InsideNearEnd on both sides gives 0.81.
    /// </summary>
    public float CompareRelation(KoRecoRelation KRR)
    {
        if (m_PPos1 == KRR.m_PPos1 && m_PPos2 == KRR.m_PPos2) return 1;

        // for outside near end or inside as B will accept problem

        if ( (m_PPos1 == PntPos.OutSide && KRR.m_PPos1 == PntPos.OutSide) ||
            (m_PPos2 == PntPos.OutSide && KRR.m_PPos2 == PntPos.OutSide) )
                return 1;

            float ResPPos1 = ComparePntPos(m_PPos1, KRR.m_PPos1);
            float ResPPos2 = ComparePntPos(m_PPos2, KRR.m_PPos2);
        return ResPPos1 * ResPPos2;
    }
}
