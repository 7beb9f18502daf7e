/*
 * Splits a drawn stroke, a polyline of 2D points, into loops. FindAllLoop repeatedly cuts off the
 * smallest self-crossing loop with FindOneCrossing. When no crossing is left, it uses
 * FindOneEndLoop to cut a loop closed by a stroke end returning near an earlier segment. Each cut
 * keeps the rest of the stroke for the next round. LoopIsBigEnough rejects loops that do not span
 * KoRecoRelationFunc.m_DistNear in each of four directions. Every loop found then gets a centre
 * and radius from ComputeCenter.
 */
using System.Collections.Generic;
using UnityEngine;

public class KoStrokeLoop : KoStrokeBase {

    /// <summary>
    /// Indices of the two crossing segments, with i0 &lt; i1, plus their intersection point;
    /// segment k runs from point k-1 to point k.
    /// </summary>
    public struct DoubleID
    {
        public int i0;
        public int i1;
        public Vector2 PntIntersect;
    };

    public List<Vector2> LP = new List<Vector2>();//Point of the stroke

    public int ID1;// First ID of the Trace List
    public int ID2;// Last ID of the Trace List

    public float m_Radius;
    public Vector2 m_Center = Vector2.zero;

    public KoStrokeLoop(List<Vector2> _LP)
    {
        LP.AddRange(_LP);
    }

    /// <summary>
    /// Only the centre and radius are set; LP stays empty, so GetLength returns 0.
    /// </summary>
    public KoStrokeLoop(float _CenterX, float _CenterY, float _Radius) {
        m_Center = new Vector2(_CenterX, _CenterY);
        m_Radius = _Radius;
    }

    /// <summary>
    /// Sums the segment lengths; this is 0 when there are fewer than two points.
    /// </summary>
    public override float GetLength()
    {
        float Ret = 0;
        for (int ks = 1; ks < LP.Count; ks++)
        {
            Ret += Vector2.Distance(LP[ks - 1], LP[ks]);
        }
        return Ret;
    }

    public override Vector2 GetCenter()
    {
        return m_Center;
    }

    public override Vector2 GetEnd1()
    {
        return LP[0];
    }

    public override Vector2 GetEnd2()
    {
        return LP[LP.Count - 1];
    }

    /// <summary>
    /// The centre is the mean of the points, and m_Radius is the mean squared distance to it. For
    /// example, points (0,0) and (2,0) give centre (1,0) and m_Radius (1+1)/2 = 1. With no points,
    /// the centre stays zero and the radius becomes 0/0, which is NaN.
    /// </summary>
    public void ComputeCenter()
    {
        m_Center = Vector2.zero;
        for (int k1 = 0; k1 < LP.Count; k1++)
        {
            m_Center += LP[k1] / LP.Count;
        }
        float SqrD = 0;
        for (int k1 = 0; k1 < LP.Count; k1++)
        {
            SqrD += Vector2.SqrMagnitude(LP[k1] - m_Center);
        }
        m_Radius = SqrD / LP.Count;
    }

    public float IsValidForModel(KoStrokeLoop _ModelLoop)
    {
        return 1f;
    }

    static public List<KoStrokeLoop> FindAllLoop(List<Vector2> _LPnt)
    {
        List<KoStrokeLoop> LParts = new List<KoStrokeLoop>();

        // At first this aliases the caller's list; the cut methods only read it and build new
        // lists.
        List<Vector2> Remainder = _LPnt;
        bool DoMore = true;
        List<List<Vector2>> NewParts;
        // Every cut leaves a shorter remainder, so the loop ends. A crossing removes i1-i0 points,
        // at least 2, and adds one intersection point; an end loop drops points too.
        while (DoMore)
        {
            DoMore = false;
            NewParts = FindOneCrossing(Remainder);
            if (NewParts.Count == 2)
            {
                LParts.Add(new KoStrokeLoop(NewParts[0]));
                Remainder = NewParts[1];
                DoMore = true;
            }
            if (!DoMore)
            {
                // A loop that closes on the start point is tried before one that closes on the end
                // point.
                NewParts = FindOneEndLoop(Remainder, true);
                if (NewParts.Count == 0)
                {
                    NewParts = FindOneEndLoop(Remainder, false);
                }
                if (NewParts.Count == 2)
                {
                    LParts.Add(new KoStrokeLoop(NewParts[0]));
                    Remainder = NewParts[1];
                    DoMore = true;
                }
            }
        }


        for (int k1 = 0; k1 < LParts.Count; k1++)
        {
            LParts[k1].ComputeCenter();
        }

        return LParts;
    }

    /// <summary>
    /// Example with 10 points and i0=2, i1=6: the loop is points 2..5 plus the intersection, and
    /// the remainder is points 0, 1, the intersection, then points 6..9.
    /// </summary>
    static public List<List<Vector2>> CutLPntIn2(List<Vector2> _LPnt, DoubleID DD)
    {
        List<List<Vector2>> Ret = new List<List<Vector2>>();
        List<Vector2> LNewSegment = new List<Vector2>();

        for (int k1 = DD.i0; k1 < DD.i1; k1++)
        {
            LNewSegment.Add(_LPnt[k1]);
        }
        LNewSegment.Add(DD.PntIntersect);
        Ret.Add(LNewSegment);
        LNewSegment = new List<Vector2>();
        for (int k1 = 0; k1 < DD.i0; k1++)
        {
            LNewSegment.Add(_LPnt[k1]);
        }
        LNewSegment.Add(DD.PntIntersect);
        for (int k1 = DD.i1; k1 < _LPnt.Count; k1++)
        {
            LNewSegment.Add(_LPnt[k1]);
        }
        Ret.Add(LNewSegment);
        return Ret;
    }

    static public List<List<Vector2>> FindOneCrossing(List<Vector2> _LPnt)
    {
        List<List<Vector2>> Ret = new List<List<Vector2>>();
        // First, we identify all potential crossing
        List<DoubleID> LDD = new List<DoubleID>();
        // Every ordered pair of segments is tested, and the pair is then put in order as i0 < i1.
        // The test skips a segment paired with itself and its direct neighbours, which share an
        // endpoint with it.
        for (int k1 = 1; k1 < _LPnt.Count; k1++)
        {
            for (int k2 = 1; k2 < _LPnt.Count; k2++)
            {
                if (k2 != k1 && k2 != k1 - 1 && k2 - 1 != k1)
                {
                    Vector2 PntIntersect = new Vector2();
                    bool Cross = MathUtil.IntersectSegmentSegment(ref PntIntersect, _LPnt[k1 - 1], _LPnt[k1], _LPnt[k2 - 1], _LPnt[k2]);
                    if (Cross)
                    {
                        DoubleID DD = new DoubleID();
                        DD.PntIntersect = PntIntersect;
                        if (k2 < k1)
                        {
                            DD.i0 = k2;
                            DD.i1 = k1;
                        }
                        else
                        {
                            DD.i0 = k1;
                            DD.i1 = k2;
                        }
                        if (LoopIsBigEnough(_LPnt, DD.i0, DD.i1))
                        {
                            LDD.Add(DD);
                        }
                    }
                }
            }
        }
        // The smaller loop is selected
        float MinL = float.MaxValue;
        int MinI = -1;
        for (int k1 = 0; k1 < LDD.Count; k1++)
        {
            // Loop size is measured by its point-index span, not by its length.
            float ThisL = (float)(LDD[k1].i1 - LDD[k1].i0);
            if (ThisL < MinL)
            {
                MinL = ThisL;
                MinI = k1;
            }
        }
        // If no crossing qualifies, the result is an empty list, which FindAllLoop reads as
        // "none".
        if (MinI != -1)
        {
            Ret = CutLPntIn2(_LPnt, LDD[MinI]);
        }

        return Ret;
    }

    /// <summary>
    /// Projects every pairwise difference among points kloop0..kloop1-1 onto four unit directions,
    /// at 0, 45, 90 and 135 degrees, and keeps the largest extent along each. The loop is accepted
    /// only if every extent reaches m_DistNear, so a thin, line-like stretch fails on its cross
    /// direction. The cost grows with the square of the point count.
    /// </summary>
    static private bool LoopIsBigEnough(List<Vector2> _LPnt, int kloop0, int kloop1)
    {
        Vector2[] Direct = new Vector2[4];
        float[] MaxD = new float[Direct.Length];

        for (int kdir = 0; kdir < Direct.Length; kdir++)
        {
            Direct[kdir].x = Mathf.Cos(kdir * Mathf.PI / Direct.Length);
            Direct[kdir].y = Mathf.Sin(kdir * Mathf.PI / Direct.Length);
            MaxD[kdir] = 0;
        }

        for (int k1 = kloop0; k1 < kloop1; k1++)
        {
            for (int k2 = kloop0; k2 < kloop1; k2++)
            {
                for (int kdir = 0; kdir < Direct.Length; kdir++)
                {
                    float tD = Mathf.Abs(Vector2.Dot(Direct[kdir], _LPnt[k1] - _LPnt[k2]));
                    if (tD > MaxD[kdir])
                    {
                        MaxD[kdir] = tD;
                    }
                }
            }
        }
        for (int kdir = 0; kdir < Direct.Length; kdir++)
        {
            if (MaxD[kdir] < KoRecoRelationFunc.m_DistNear)
            {
                return false;
            }
        }

        return true;
    }

    static public List<List<Vector2>> FindOneEndLoop(List<Vector2> _LPnt, bool _FromStart)
    {
        List<List<Vector2>> Ret = new List<List<Vector2>>();

        // Fewer than four points cannot hold an end loop, so the result is empty.
        if (_LPnt.Count < 4)
        {
            return Ret;
        }

        Vector2 PntOrigine;

        int k1Start;
        int k1End;
        // From the start, the origin is point 0 and the test begins with segment 2-3, skipping the
        // segments next to the origin. From the end, the origin is the last point and the test
        // covers segments 0-1 up to those ending at point Count-3.
        if (_FromStart)
        {
            PntOrigine = _LPnt[0];
            k1Start = 3;
            k1End = _LPnt.Count;
        }
        else
        {
            PntOrigine = _LPnt[_LPnt.Count - 1];
            k1Start = 1;
            k1End = _LPnt.Count - 2;
        }

        float MinD = float.MaxValue;
        int kSelectedIndex = -1;
        for (int k1 = k1Start; k1 < k1End; k1++)
        {
            float ThisD = MathUtil.DistPntSegment(PntOrigine, _LPnt[k1 - 1], _LPnt[k1]);
            // The closest segment within m_DistNear whose loop is big enough wins.
            if (ThisD < MinD && ThisD < KoRecoRelationFunc.m_DistNear)
            {
                bool IsBigEnough = false;
                if (_FromStart)
                {
                    IsBigEnough = LoopIsBigEnough(_LPnt, 0, k1);
                }
                else
                {
                    IsBigEnough = LoopIsBigEnough(_LPnt, k1, _LPnt.Count - 1);
                }
                if (IsBigEnough)
                {
                    MinD = ThisD;
                    kSelectedIndex = k1;
                }
            }
        }
        if (MinD < KoRecoRelationFunc.m_DistNear)
        {
            List<Vector2> LNewSegment = new List<Vector2>();
            int k1Start2;
            int k1End2;
            int k2Star2;
            int k2End2;
            // Example with 10 points and kSelectedIndex 5. From the start, the loop is points 0..4
            // and the remainder is points 4..9. From the end, the loop is points 4..9 and the
            // remainder is points 0..4. Point 4 is shared in both cases.
            if (_FromStart)
            {
                k1Start2 = 0;
                k1End2 = kSelectedIndex;
                k2Star2 = kSelectedIndex - 1;
                k2End2 = _LPnt.Count;
            }
            else
            {
                k1Start2 = kSelectedIndex - 1;
                k1End2 = _LPnt.Count;
                k2Star2 = 0;
                k2End2 = kSelectedIndex;
            }
            for (int k1 = k1Start2; k1 < k1End2; k1++)
            {
                LNewSegment.Add(_LPnt[k1]);
            }
            Ret.Add(LNewSegment);

            LNewSegment = new List<Vector2>();
            for (int k2 = k2Star2; k2 < k2End2; k2++)
            {
                LNewSegment.Add(_LPnt[k2]);
            }
            Ret.Add(LNewSegment);
        }
        return Ret;
    }

}
