/*
 * Builds, for a list of strokes, a square matrix of KoRecoRelation values telling where each pair
 * of lines intersects along each line. Distances come from the static m_DistSame and m_DistNear,
 * which SetDistEquality sets and every reader shares, so it must run before ComputeLinks.
 */
using System.Collections.Generic;
using UnityEngine;

public class KoRecoRelationFunc
{
        
        public KoRecoRelationFunc() { }
        

        public static float m_DistSame;
        public static float m_DistNear;

        public void SetDistEquality(float _DistSame)
        {
            m_DistSame = _DistSame;
            m_DistNear = 2*m_DistSame;
        }


        /// <summary>
        /// Checks run in order. Within m_DistSame of either end is AtEnd. Within m_DistNear of an
        /// end is InsideNearEnd if the other end is closer than the line length, else
        /// OutSideNearEnd. Farther than the length from either end is OutSide; otherwise Inside.
        /// Example with P1=(0,0), P2=(10,0), same 0.4, near 0.8: (0.6,0) is InsideNearEnd, (-0.6,0)
        /// OutSideNearEnd, (12,0) OutSide and (5,0) Inside.
        /// </summary>
        KoRecoRelation.PntPos WhereIsPntInLine(Vector2 _P, Vector2 _P1, Vector2 _P2)
        {
            float dist1 = Vector2.Distance(_P, _P1);
            float dist2 = Vector2.Distance(_P, _P2);
            float dist_line = Vector2.Distance(_P1, _P2);
            
            if (dist1 <= m_DistSame || dist2 <= m_DistSame)
                return KoRecoRelation.PntPos.AtEnd;
            if (dist1 <= m_DistNear)
            {
                if (dist2 < dist_line)
                    return KoRecoRelation.PntPos.InsideNearEnd;
                else
                    return KoRecoRelation.PntPos.OutSideNearEnd;
            }
            if (dist2 <= m_DistNear)
            {
                if (dist1 < dist_line)
                    return KoRecoRelation.PntPos.InsideNearEnd;
                else
                    return KoRecoRelation.PntPos.OutSideNearEnd;
            }
            if (dist1 > dist_line || dist2 > dist_line)
                return KoRecoRelation.PntPos.OutSide;
            return KoRecoRelation.PntPos.Inside;
        }
        
        /// <summary>
        /// Pairs that involve a curve or loop, or lines for which IntersectLineLine returns false,
        /// get OutSide on both sides; CompareRelation then scores 1 against any relation that also
        /// has OutSide on either side.
        /// </summary>
        KoRecoRelation ComputeLink(List<KoStrokeBase> LStk, int S1, int S2)
        {       
            if ( !(LStk[S1] is KoStrokeLine) || !(LStk[S2] is KoStrokeLine) )
                return ( new KoRecoRelation(KoRecoRelation.PntPos.OutSide, KoRecoRelation.PntPos.OutSide, S1, S2) );
            KoStrokeLine L1= (KoStrokeLine) LStk[S1], L2= (KoStrokeLine) LStk[S2];
            Vector2 I;
            I = new Vector2(); 
            if ( !MathUtil.IntersectLineLine(ref I, L1.P1, L1.P2, L2.P1, L2.P2) ){
                return(new KoRecoRelation(KoRecoRelation.PntPos.OutSide, KoRecoRelation.PntPos.OutSide, S1, S2));
            }
            KoRecoRelation.PntPos PP1 = WhereIsPntInLine(I, L1.P1, L1.P2);
            KoRecoRelation.PntPos PP2 = WhereIsPntInLine(I, L2.P1, L2.P2);
            return( new KoRecoRelation(PP1, PP2, S1, S2) );
        }

        /// <summary>
        /// Only entries with i&lt;j are computed. The diagonal and lower half hold OutSide
        /// placeholders so that every [i][j] index exists, and CompareLinks reads only j&gt;i.
        /// </summary>
        public List<List<KoRecoRelation>> ComputeLinks(List<KoStrokeBase> LStk)
        {
            List<List<KoRecoRelation>> _LM = new List<List<KoRecoRelation>>();
            for (int i = 0; i < LStk.Count; i++ ) {
                List<KoRecoRelation> LKRRel = new List<KoRecoRelation>();
                for (int j = 0; j < LStk.Count; j++) {
                    if (i >= j) LKRRel.Add(new KoRecoRelation(KoRecoRelation.PntPos.OutSide, KoRecoRelation.PntPos.OutSide, i,j));
                    else 
                    LKRRel.Add(ComputeLink(LStk, i, j) );
                }
                _LM.Add(LKRRel);
            }
            return(_LM);
        }
}
