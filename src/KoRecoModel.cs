/*
 * Scores how well a set of drawn line, curve and loop strokes matches a model letter made of
 * strokes. For each model stroke, ComputeLHypotPerFeature gathers candidate Hypot objects from the
 * drawn strokes of the same kind, and nearby parallel drawn lines merge into one.
 * ComputeRecognition then builds GlobalHypot combinations one model stroke at a time, keeping only
 * those whose centers stay close once taken relative to the model stroke centers scaled by
 * m_Scale. Each surviving combination is rebuilt as strokes, its pairwise line relations are
 * compared with the model's links, its loop count is checked and the share of drawn path length it
 * covers is measured; the result is that share, or -1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KoRecoModel
{
    /// <summary>
    /// One candidate match for a single model stroke: a Line spanning P1..P2, built from one or
    /// more drawn lines, or a Curve or Loop placed at m_Center with one drawn ID. The ID lists hold
    /// indices into the drawn stroke lists given to KoRecoModel.
    /// </summary>
    public class Hypot
    {
        public enum Type {Line, Curve, Loop};
        public Type m_Type = Type.Line;

        public KoStrokeBase m_ModelStroke; // model stroke linked
        public Vector2 P1 = Vector2.zero;  // only for Line now
        public Vector2 P2 = Vector2.zero;
        public List<int> m_LHLineID = new List<int>(); // stroke num in the model list m_LStroke of KoLetterPto Model
        /// <summary>
        /// For Line hypots this is recomputed from P1 and P2 on each center query; for curves and
        /// loops it is set once from the drawn stroke.
        /// </summary>
        public Vector2 m_Center = Vector2.zero;
        public List<int> m_LHCurveID = new List<int>();
        public List<int> m_LHLoopID = new List<int>();

        public Hypot() { }
        
        public Vector2 GetCenter() {
            if (m_Type == Type.Line) m_Center = (P1 + P2) / 2;
            return m_Center;
        }
        /// <summary>
        /// Gives the center in the frame of the linked model stroke by subtracting that stroke's
        /// center times _Scale. Example: P1=(0,0), P2=(2,0), model center (0.5,0) and scale 2 give
        /// (1,0)-(1,0)=(0,0).
        /// </summary>
        public Vector2 GetRelativCenter(float _Scale){
            if (m_Type == Type.Line) m_Center = (P1 + P2) / 2;
            return m_Center - m_ModelStroke.GetCenter()*_Scale;
        }
        /// <summary>
        /// For a Line, P1 is weighted by _Percent and P2 by 1-_Percent, so 0.25 gives the point
        /// three quarters of the way from P1 to P2, shifted as in GetRelativCenter; other types
        /// return m_Center as stored.
        /// </summary>
        public Vector2 GetRelativCenterPercent(float _Percent, float _Scale){
            if (m_Type == Type.Line) return ( P1*_Percent+P2*(1-_Percent) - m_ModelStroke.GetCenter()*_Scale ) ;
            return m_Center;
        }
    }

    /// <summary>
    /// One combination choosing one Hypot per model stroke processed so far: m_LNumHypot[k] is the
    /// index of the chosen Hypot in the k-th per-stroke list, the ID lists gather the drawn strokes
    /// those hypots use, and RelativCenter is their averaged relative center.
    /// </summary>
    public class GlobalHypot
    {
          public Vector2 RelativCenter = Vector2.zero;
          public List<int> m_LGHLineID = new List<int>();
          public List<int> m_LGHCurveID = new List<int>();
          public List<int> m_LGHLoopID = new List<int>();
          public List<int> m_LNumHypot = new List<int>();
          public GlobalHypot() { }
          /// <summary>
          /// Copies each list into a new one, so a clone can be extended in AddToGlobalHypot
          /// without changing the source combination that other clones also start from.
          /// </summary>
          public GlobalHypot(GlobalHypot _Model)
          {
                RelativCenter=_Model.RelativCenter;
                m_LGHLineID = new List<int>(); m_LGHLineID.AddRange(_Model.m_LGHLineID);
                m_LGHCurveID = new List<int>(); m_LGHCurveID.AddRange(_Model.m_LGHCurveID);
                m_LGHLoopID = new List<int>(); m_LGHLoopID.AddRange(_Model.m_LGHLoopID);
                m_LNumHypot = new List<int>(); m_LNumHypot.AddRange(_Model.m_LNumHypot);
          }
    }

    private KoLetterPto m_Model;

    private List<KoStrokeLine> m_LLine;
    private List<KoStrokeCurve> m_LCurve;
    private List<KoStrokeLoop> m_LLoop;
    private List<List<Vector2>> m_LLPnt;

    /// <summary>
    /// Angle limits are in degrees; the Dist values are multiplied by m_Scale before use, and
    /// ThresholdPercent is compared with the covered fraction from ComputePercentLetterUsed.
    /// </summary>
    private float ThresholdAlphaTwoLines = 30.0f;
    private float ThresholdAlphaTwoVertLines = 20.0f;
    private float ThresholdAlphaContinueLine = 20.0f;
    private float DistTwoLinesAreSame = 0.05f;
    private float DistHypotAcceptable = 0.25f;
    private float DistHypotCurveAcceptable = 0.5f;
    private float ThresholdPercent = 0.8f;

    private bool m_Verbose = false;
    /// <summary>
    /// Factor applied to model stroke centers and to distance thresholds; the constructor argument
    /// replaces it.
    /// </summary>
    private float m_Scale = 2.0f;


    /// <summary>
    /// Keeps references to the given lists rather than copies; m_LLPnt holds the drawn point
    /// sequences that ComputePercentLetterUsed measures.
    /// </summary>
    public KoRecoModel(KoLetterPto _Model, List<KoStrokeLine> _LLine, List<KoStrokeCurve> _LCurve, List<KoStrokeLoop> _LLoop, List<List<Vector2>> _LLPnt, float _Scale)
    {
        m_Model = _Model;
        m_LLine = _LLine;
        m_LCurve = _LCurve;
        m_LLoop = _LLoop;
        m_LLPnt = _LLPnt;
        m_Scale = _Scale;

    }

    /// <summary>
    /// Rotates the unit direction of _P1 to _P2 by 90 degrees, so (x,y) becomes (-y,x), and
    /// projects _Pnt-_P1 onto it, giving the distance to the infinite line. Example: P1=(0,0),
    /// P2=(2,0), Pnt=(1,3) gives normal (0,1) and distance 3.
    /// </summary>
    float PerpendicularDist(Vector2 _Pnt, Vector2 _P1, Vector2 _P2)
    {
        Vector2 D = _P2 - _P1;
        D.Normalize();

        float Pa = D.x;
        D.x = -D.y;
        D.y = Pa;

        return Mathf.Abs(Vector2.Dot(_Pnt - _P1, D));
    }

    /// <summary>
    /// Grows one span from the listed line strokes. The first valid line sets P1 and P2; each later
    /// line is projected onto the current span as fractions and moves an end only when it reaches
    /// past it. IDs out of range or pointing at non-line strokes are skipped, and with none valid
    /// P1 and P2 keep their incoming values.
    /// </summary>
    void ComputeGlobalLine (ref Vector2 P1, ref Vector2 P2, List<KoStrokeBase> _LLine, List<int> _LLineID)
    {
        int Counter = 0;
        for (int L = 0; L < _LLineID.Count; L++ ){
            int i = _LLineID[L];
            if (i >= 0 && i < _LLine.Count){
                if (_LLine[i] is KoStrokeLine){
                   KoStrokeLine _Line = _LLine[i] as KoStrokeLine;
                   Counter++;
                   if (Counter == 1){ P1 = _Line.P1;  P2 = _Line.P2; }
                   else {
                       // Divided by |P2-P1| squared, so it is a 0..1 fraction along the line; the
                       // <0 and >1 tests below compare it against that.
                       float Percent2 = Vector2.Dot( _Line.P1 - P1, P2 - P1 ) / (P2 - P1).sqrMagnitude;
                       float Percent1 = Vector2.Dot( _Line.P2 - P1, P2 - P1 ) / (P2 - P1).sqrMagnitude;
                       // The comparison finds which end of the new line lies nearer P1 along the
                       // span, so a line drawn in reverse still extends the correct end.
                       if (Percent2 < Percent1){
                           if (Percent2 < 0) P1 = _Line.P1;
                           if (Percent1 > 1) P2 = _Line.P2;
                       } else {
                           if (Percent1 < 0) P1 = _Line.P2;
                           if (Percent2 > 1) P2 = _Line.P1;
                       }
                   }
                }
            }
            
        }
    }

    /// <summary>
    /// _Stroke is the model line the hypot links to, and _Line is the drawn line with index LineID.
    /// Among Line hypots within ThresholdAlphaContinueLine of the drawn line, picks the one with
    /// the smallest DistPntSegment value from either line's ends to the other, starting from a cap
    /// of 20.
    /// </summary>
    void AddLineToHypot(ref List<Hypot> _LHypot, KoStrokeLine _Stroke, KoStrokeLine _Line, int LineID)
    {
        float Min = 20.0f;
        int Index = -1;
        for (int i = 0; i < _LHypot.Count; i++){
             Hypot H = _LHypot[i];
             // Vector2.Angle is unsigned, 0 to 180, so a line pointing the opposite way measures
             // near 180 and is never merged.
             float Angle = Mathf.Abs(Vector2.Angle( H.P2 - H.P1, _Line.P2 - _Line.P1));
             if (H.m_Type == Hypot.Type.Line && Angle < ThresholdAlphaContinueLine ){
                 float Dist1_H = MathUtil.DistPntSegment(_Line.P1, H.P1, H.P2);
                 float Dist2_H = MathUtil.DistPntSegment(_Line.P2, H.P1, H.P2);
                 float DistH = Mathf.Min(Dist1_H, Dist2_H);
                 float Dist1 = MathUtil.DistPntSegment(H.P1, _Line.P1, _Line.P2);
                 float Dist2 = MathUtil.DistPntSegment(H.P2, _Line.P1, _Line.P2);
                 float Dist =  Mathf.Min(Dist1, Dist2);
                 float Dist_Min = Mathf.Min(DistH, Dist);
                 if (Dist_Min < Min ) {
                     Min = Dist_Min;
                     Index = i;
                 }
             }
        }
        // Merges only under DistTwoLinesAreSame*m_Scale, 0.1 at scale 2, pushing the hypot's ends
        // outward. Example: hypot (0,0)-(1,0) and line (1.2,0)-(0.5,0) give Percent2=1.2 and
        // Percent1=0.5, so P2 becomes (1.2,0).
        if (Index != -1 && Min < DistTwoLinesAreSame * m_Scale){
                Hypot H = _LHypot[Index];
                float Percent2 = Vector2.Dot( _Line.P1 - H.P1, H.P2 - H.P1 ) / (H.P2 - H.P1).sqrMagnitude;
                float Percent1 = Vector2.Dot( _Line.P2 - H.P1, H.P2 - H.P1 ) / (H.P2 - H.P1).sqrMagnitude;
                if (Percent2 < Percent1){
                   if (Percent2 < 0) H.P1 = _Line.P1;
                   if (Percent1 > 1) H.P2 = _Line.P2;
                } else {
                   if (Percent1 < 0) H.P1 = _Line.P2;
                   if (Percent2 > 1) H.P2 = _Line.P1;
                }
                H.m_LHLineID.Add(LineID);
        }
        else { 
            // With no close parallel hypot, the drawn line starts a hypot of its own.
            Hypot H = new Hypot();
            H.P1 = _Line.P1; H.P2 = _Line.P2; H.m_LHLineID.Add(LineID); H.m_ModelStroke = _Stroke;
            _LHypot.Add(H);
        }
    }

    /// <summary>
    /// Each accepted drawn curve becomes its own hypot, centered on that curve; curves are not
    /// merged.
    /// </summary>
    void AddCurveToHypot(ref List<Hypot> _LHypot, KoStrokeCurve _Stroke, KoStrokeCurve _Curve, int CurveID)
    {
        {
            Hypot H = new Hypot();
            H.m_Type = Hypot.Type.Curve;  H.m_Center = _Curve.GetCenter(); 
            H.m_LHCurveID.Add(CurveID);    H.m_ModelStroke = _Stroke;
            _LHypot.Add(H);
            return;
        }
        
    }

    /// <summary>
    /// Works like AddCurveToHypot for loops: one hypot per accepted drawn loop.
    /// </summary>
    void AddLoopToHypot(ref List<Hypot> _LHypot, KoStrokeLoop _Stroke, KoStrokeLoop _Loop, int LoopID)
    {
        {
            Hypot H = new Hypot();
            H.m_Type = Hypot.Type.Loop;  H.m_Center = _Loop.GetCenter(); 
            H.m_LHLoopID.Add(LoopID);    H.m_ModelStroke = _Stroke;
            _LHypot.Add(H);
            return;
        }
        
    }

    /// <summary>
    /// Collects hypots for one model stroke by scanning the drawn strokes of the same kind. A model
    /// line accepts a drawn line whose CompareAngle result is under 30, or under 20 when the model
    /// line is horizontal or vertical; curves and loops accept a drawn stroke whose IsValidForModel
    /// score exceeds 0.5. An empty result means that model stroke has no candidate.
    /// </summary>
    List<Hypot> ComputeLHypotPerFeature(KoStrokeBase _Stroke)
    {
        List<Hypot> Res = new List<Hypot>();

        if (_Stroke is KoStrokeLine){
            KoStrokeLine _Line = (KoStrokeLine)_Stroke;
            for (int i = 0; i < m_LLine.Count; i++){
                float CompareRes = m_LLine[i].CompareAngle( _Line );
                float Threshold = ThresholdAlphaTwoLines;
                if (_Line.IsHorizontal() || _Line.IsVertical()) Threshold = ThresholdAlphaTwoVertLines;
                if (CompareRes < Threshold ){
                    AddLineToHypot(ref Res, _Line, m_LLine[i], i);
                }
            }
        }
        
        if (_Stroke is KoStrokeCurve){
            for (int i = 0; i < m_LCurve.Count; i++){
                float IsValid = m_LCurve[i].IsValidForModel( _Stroke as KoStrokeCurve );
                if (IsValid > 0.5f)
                    AddCurveToHypot(ref Res, _Stroke as KoStrokeCurve, m_LCurve[i], i);
            }
        }
        
        if (_Stroke is KoStrokeLoop){
            for (int i = 0; i < m_LLoop.Count; i++){
                float IsValid = m_LLoop[i].IsValidForModel( _Stroke as KoStrokeLoop );
                if (IsValid > 0.5f)
                    AddLoopToHypot(ref Res, _Stroke as KoStrokeLoop, m_LLoop[i], i);
            }
        }
       
        return (Res);
    }

    /// <summary>
    /// One hypot list per model stroke, in m_Model.m_LStroke order; ComputeRecognition fills it and
    /// CreateLStrokeFromGlobalHypot reads it.
    /// </summary>
    List<List<Hypot>> m_LLHypot = new List<List<Hypot>>(); 

    public List<List<Hypot>> ComputeAllHypotForEachFeature()
    {
        List<List<Hypot>> Res = new List<List<Hypot>>();
        if (m_Verbose) Debug.Log("Modele has "+m_Model.m_LStroke.Count + "Stroke");

        for (int j = 0; j < m_Model.m_LStroke.Count; j++){
            List<Hypot> LHyp = ComputeLHypotPerFeature(m_Model.m_LStroke[j]);
            if (m_Verbose) Debug.Log("Stroke("+j+") has "+LHyp.Count + "Hypot");
            Res.Add(LHyp);
        }
        return (Res);
    }

    /// <summary>
    /// Seeds one combination per hypot of the first model stroke, recording index i as its first
    /// m_LNumHypot entry.
    /// </summary>
    public List<GlobalHypot> StartGlobalHypot(List<Hypot> LHypot0 )
    {
        List<GlobalHypot> Res = new List<GlobalHypot>();
        for (int i = 0; i < LHypot0.Count; i++){
            GlobalHypot GH = new GlobalHypot();
            GH.RelativCenter = LHypot0[i].GetRelativCenter(m_Scale) ;
            GH.m_LGHLineID.AddRange(LHypot0[i].m_LHLineID);
            GH.m_LGHCurveID.AddRange(LHypot0[i].m_LHCurveID);
            GH.m_LGHLoopID.AddRange(LHypot0[i].m_LHLoopID);
            GH.m_LNumHypot.Add(i);
            Res.Add(GH);
        }
        return (Res);
    }

    /// <summary>
    /// A Line hypot is compatible when the nearest of its relative center and its 25% and 75%
    /// points lies within DistHypotAcceptable*m_Scale (0.5 at scale 2) of the combination's center.
    /// Curves and loops compare only the center, against DistHypotCurveAcceptable*m_Scale (1.0 at
    /// scale 2).
    /// </summary>
    public bool IsCompatibleHypot(GlobalHypot _GH, Hypot _Hypot)
    {
        if (_Hypot.m_Type == Hypot.Type.Line)
        {
            Vector2 P0 = _GH.RelativCenter;
            Vector2 P1 = _Hypot.GetRelativCenter(m_Scale) ;
            float Dist = Vector2.Distance(P0, P1);
            Vector2 P2 = _Hypot.GetRelativCenterPercent(0.25f, m_Scale) ;
            Vector2 P3 = _Hypot.GetRelativCenterPercent(0.75f, m_Scale) ;
            Dist = Mathf.Min(Dist,Vector2.Distance(P0, P2)) ;
            Dist = Mathf.Min(Dist,Vector2.Distance(P0, P3)) ;
            return (Dist < DistHypotAcceptable * m_Scale);
        } else {
            Vector2 P0 = _GH.RelativCenter;
            Vector2 P1 = _Hypot.GetRelativCenter(m_Scale) ;
            float Dist = Vector2.Distance(P0,P1);
            return (Dist < DistHypotCurveAcceptable * m_Scale);
        }
    }

    /// <summary>
    /// Replaces _LGH with every compatible pairing of an existing combination and one hypot of the
    /// next model stroke. A combination with no compatible hypot is dropped, and one with several
    /// is cloned once per match, so the list can shrink to zero or multiply in size.
    /// </summary>
    public void AddToGlobalHypot(ref List<GlobalHypot> _LGH, List<Hypot> LHypotI)
    {
        List<GlobalHypot> NewLGH = new List<GlobalHypot>();
        for (int i = 0; i < _LGH.Count; i++){
            GlobalHypot GH = _LGH[i];
            for (int j = 0; j < LHypotI.Count; j++){
                if (IsCompatibleHypot(GH,LHypotI[j])) {
                    // add GH for same hypot i, hypot j
                    GlobalHypot GHClone = new GlobalHypot(GH);
                    // The new center is a running mean weighted by the number of drawn IDs already
                    // held: num=2, center (1,0) and new center (4,0) give (2+4)/3 = (2,0).
                    var num = GHClone.m_LGHLineID.Count + GHClone.m_LGHCurveID.Count + GHClone.m_LGHLoopID.Count;
                    GHClone.RelativCenter = ( GHClone.RelativCenter * num + LHypotI[j].GetRelativCenter(m_Scale) ) / ( num + 1 );
                    GHClone.m_LGHLineID.AddRange(LHypotI[j].m_LHLineID);
                    GHClone.m_LGHCurveID.AddRange(LHypotI[j].m_LHCurveID);
                    GHClone.m_LGHLoopID.AddRange(LHypotI[j].m_LHLoopID);
                    GHClone.m_LNumHypot.Add(j);
                    NewLGH.Add(GHClone);

                }
            }
        }
        if (m_Verbose) Debug.Log("AddToGlobalHypot: "+NewLGH.Count+ " hypots");
        _LGH.Clear();
        _LGH.AddRange(NewLGH);
    }

    /// <summary>
    /// Rebuilds one stroke per chosen hypot. Entry i of m_LNumHypot indexes m_LLHypot[i], so
    /// m_LLHypot must already hold the lists these combinations were built from. Line hypots keep
    /// their merged span; curves and loops are rebuilt at their centers with fixed remaining
    /// arguments.
    /// </summary>
    public List<KoStrokeBase> CreateLStrokeFromGlobalHypot(GlobalHypot _GH)
    {
        List<KoStrokeBase> Res = new List<KoStrokeBase>();
        for (int i = 0; i < _GH.m_LNumHypot.Count; i++ ){
            Hypot H = m_LLHypot[i][_GH.m_LNumHypot[i]];
            if (H.m_Type == Hypot.Type.Line){
                KoStrokeLine LH = new KoStrokeLine(H.P1, H.P2);
                Res.Add(LH);
            } else if (H.m_Type == Hypot.Type.Curve ){
                KoStrokeCurve LC = new KoStrokeCurve(H.m_Center.x, H.m_Center.y,0, 0);
                Res.Add(LC);
            } else {
                KoStrokeLoop LC = new KoStrokeLoop(H.m_Center.x, H.m_Center.y,0.3f);
                Res.Add(LC);
            }
        }
        return (Res);
    }
    
    #region ModelRankMethod >>>>> Instead of Model Rank, a simple compare for each relation
    // now, Model (LM) and Hypot (LHyp) are link pertient stroke to stroke because of LGHLink beteewn it
    // so they are comparable even if they have long oftset
    public float CompareLinks(List<List<KoRecoRelation>> LLR1, List<List<KoRecoRelation>> LLR2)
    {
        // Multiplies the relation scores over every pair i<j, so one pair scoring 0 makes the
        // result 0, and an LLR1 with fewer than two rows gives 1. LLR2 must have at least as many
        // rows and columns as LLR1.
        float Res = 1;
        for (int i = 0; i < LLR1.Count; i++){
            for ( int j = i+1; j < LLR1.Count; j++){
                KoRecoRelation KRR1 = LLR1[i][j];
                KoRecoRelation KRR2 = LLR2[i][j];
                Res *= KRR1.CompareRelation(KRR2);
            }
        }
        return(Res);
    }

    /// <summary>
    /// True when the combination holds as many drawn loop IDs as _LStrokeModel has entries;
    /// ComputeRecognition passes the drawn loop list.
    /// </summary>
    private bool CompareLoops(List<KoStrokeLoop> _LStrokeModel, GlobalHypot _GHypot)
    {
        int Count = _GHypot.m_LGHLoopID.Count;
        if (Count != _LStrokeModel.Count) return (false);
        return (true);
    }

    /// <summary>
    /// True when P lies within KoRecoRelationFunc.m_DistSame of any drawn line in the combination
    /// by DistPntSegment, or of any point of its drawn curves or loops. SetDistEquality sets that
    /// static distance, and ComputeRecognition calls it before this runs.
    /// </summary>
    bool FindPnt(GlobalHypot GH, Vector2 P)
    {
        bool Res = false;

        for (int i = 0; i < GH.m_LGHLineID.Count; i++ ){
            KoStrokeLine _L = m_LLine[GH.m_LGHLineID[i]];
            float Dist = MathUtil.DistPntSegment(P, _L.P1, _L.P2);
            if (Dist < KoRecoRelationFunc.m_DistSame) {
                return (true);
            }
        }

        for (int i = 0; i < GH.m_LGHCurveID.Count; i++ ){
            KoStrokeCurve _C = m_LCurve[GH.m_LGHCurveID[i]];
            for (int j=0; j < _C.LP.Count; j++){
                float Dist = Vector2.Distance(P, _C.LP[j]);
                if (Dist < KoRecoRelationFunc.m_DistSame) return (true);
            }
        }

        for (int i = 0; i < GH.m_LGHLoopID.Count; i++ ){
            KoStrokeLoop _C = m_LLoop[GH.m_LGHLoopID[i]];
            for (int j=0; j < _C.LP.Count; j++){
                float Dist = Vector2.Distance(P, _C.LP[j]);
                if (Dist < KoRecoRelationFunc.m_DistSame) return (true);
            }
        }
        return (Res);
    }

    /// <summary>
    /// Returns the fraction of drawn path length the combination covers. Every segment of each
    /// point sequence adds to TotalMap, and to Map when FindPnt holds for its end point. Example:
    /// points (0,0),(1,0),(3,0) with only (3,0) found give 2/3. Sequences with fewer than two
    /// points add nothing.
    /// </summary>
    float ComputePercentLetterUsed(GlobalHypot GH)
    {
        float Map = 0;
        float TotalMap = 0;
        for (int i = 0; i < m_LLPnt.Count; i++){
            if (m_LLPnt[i].Count > 0) {
                bool B1 = FindPnt(GH, m_LLPnt[i][0]);
                for (int j = 1; j < m_LLPnt[i].Count; j++){
                    bool B2 = FindPnt(GH, m_LLPnt[i][j]);
                    float L = Vector2.Distance(m_LLPnt[i][j-1], m_LLPnt[i][j]);
                    B1 = B2;
                    if (B1 && B2) Map += L;
                    TotalMap += L;
                }
            }
        }
        return (Map/TotalMap);
    }

    /// <summary>
    /// Runs the whole pipeline; m_LLHypot[0] is read, so the model needs at least one stroke.
    /// </summary>
    public float ComputeRecognition(bool _Verbose = false)
    {
         m_Verbose = _Verbose;
        // Create Hypots
        m_LLHypot = ComputeAllHypotForEachFeature();

        List<GlobalHypot> LGHyp = StartGlobalHypot(m_LLHypot[0]);
        for (int i = 1; i < m_LLHypot.Count; i++) AddToGlobalHypot(ref LGHyp, m_LLHypot[i]);

        // -1 signals that no combination survived the compatibility filtering.
        if (LGHyp.Count == 0) return (-1.0f);
        // Test relation hypot



        KoRecoRelationFunc RF = new KoRecoRelationFunc();
        // Sets the same-distance to 0.2*m_Scale and the near-distance to twice that; both are
        // static, and FindPnt reads them too.
        RF.SetDistEquality(0.2f*m_Scale);
        float MaxRes = 0;
        float BestPercent = 0;
        for (int k =0; k < LGHyp.Count; k++){
            // create strokeBase list
            List<KoStrokeBase> LStk = CreateLStrokeFromGlobalHypot(LGHyp[k]);
            // create Relation from SBModel
            List<List<KoRecoRelation>> LLR = RF.ComputeLinks(LStk);
            // compare Relaiton modelLink & Hyot Relation
            float Relation = CompareLinks(m_Model.m_LLStrokeLink, LLR);
            // compare loop 
            bool CompareLoop = CompareLoops(m_LLoop, LGHyp[k]);

            float Percent = ComputePercentLetterUsed(LGHyp[k]);
            // A candidate qualifies when coverage exceeds ThresholdPercent, its relation product
            // exceeds MaxRes (0) and its loop count matches; BestPercent ends as the Percent of
            // the last candidate that qualifies.
            if (Percent > ThresholdPercent && Relation > MaxRes && CompareLoop) {
                BestPercent = Percent;
            }
        }
        // 0 means no candidate qualified, and that is reported as -1 like the empty case.
        if (BestPercent == 0) return (-1);
        return (BestPercent) ;
        
    }
    #endregion
}
