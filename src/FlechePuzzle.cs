/*
 * Scroll arrow for a Puzzle: each touch queues a short move of the puzzle opposite to m_Direction
 * and re-shows the opposite arrow. The move is sized by m_Step but shortened near the edge. SetPzl
 * must run before any touch, since it stores the puzzle and the start position that caps
 * scrolling. When a move brings the puzzle's far edge on screen, the arrow hides itself after the
 * move.
 */
using UnityEngine;

public class FlechePuzzle : Touchable
{
    [SerializeField]
    private FlechePuzzle m_Opposite;
    [SerializeField]
    private Puzzle m_Puzzle = null;
    /// <summary>
    /// Per-axis sign of the scroll; a zero component leaves that axis unmoved, since the offset is
    /// multiplied by it.
    /// </summary>
    public Vector2 m_Direction = Vector2.zero;
    public Vector2 m_Step = Vector2.one;

    private Vector2 m_PzlStartPos = Vector2.zero;
    private ActionMgr m_ActMgr = new ActionMgr();
	// Use this for initialization
	void Start () {
        m_ActMgr.Start();
	}


    public void SetPzl(Puzzle _pzl)
    {
        m_Puzzle = _pzl;
        m_PzlStartPos = m_Puzzle.transform.position;
    }
	// Update is called once per frame
	void Update () {
        m_ActMgr.Update();
	}

    public override void OnTouchDown()
    {
        

        m_ActMgr.Add(ComputeScrollAction());
         if (m_Opposite != null) {
             m_Opposite.gameObject.SetActive(true);
         }

    }

    public ActionBase ComputeScrollAction()
    {

        ActionSerie lResult = new ActionSerie();
        Vector3 pzlPos = m_Puzzle.transform.position;
        Vector2 effectiveStep = m_Step;

        var lBound = m_Puzzle.ComputeBoundPuzzle();
        var lExtremPt = Vector3.zero;
        // Picks the puzzle bound corner lying in the arrow's direction, e.g. the max x edge for
        // direction (1,0).
        lExtremPt.y = m_Direction.y >= 0.0f ? lBound.max.y : lBound.min.y;
        lExtremPt.x = m_Direction.x >= 0.0f ? lBound.max.x : lBound.min.x;

        Vector3 farPt = lExtremPt;
        var extPtInViewPort = Camera.main.WorldToViewportPoint(lExtremPt);
        // An axis moves only if that corner is currently outside the 0..1 viewport range.
        bool bPtOutY = !(extPtInViewPort.y >= 0.0f && extPtInViewPort.y <= 1.0f);
        bool bPtOutX = !(extPtInViewPort.x >= 0.0f && extPtInViewPort.x <= 1.0f);

        // Converts the corner to camera space and adds a 5 unit margin, giving the distance the
        // step is compared against.
        lExtremPt = Camera.main.transform.InverseTransformPoint(lExtremPt);
        lExtremPt.y = Mathf.Abs(lExtremPt.y) - Camera.main.transform.position.y;
        lExtremPt.x = Mathf.Abs(lExtremPt.x) - Camera.main.transform.position.x;
        float distFromMargeY = lExtremPt.y + 5.0f;
        float distFromMargeX = lExtremPt.x + 5.0f;



        bool bNeedDisableFleche = false;
        // If that distance is smaller than a full step in the arrow's direction, the step shrinks
        // to its absolute value.
        if (distFromMargeY < effectiveStep.y * m_Direction.y) {
            effectiveStep.y = Mathf.Abs(distFromMargeY);
        }
        if (distFromMargeX < effectiveStep.x * m_Direction.x) {
            effectiveStep.x = Mathf.Abs(distFromMargeX);
        }
        if (bPtOutX) {
            // Moves opposite the arrow: direction (1,0) with step (3,3) shifts the puzzle 3 units
            // left, revealing more of its right side.
            pzlPos.x += (-m_Direction.x * effectiveStep.x);
        } 
        if (bPtOutY) {
            pzlPos.y += (-m_Direction.y * effectiveStep.y);
        }

        // The puzzle never goes above or right of its start position, so scrolling back stops
        // where it began.
        pzlPos.y = Mathf.Min(m_PzlStartPos.y, pzlPos.y);
        pzlPos.x = Mathf.Min(m_PzlStartPos.x, pzlPos.x);

        // Once this scroll reveals the far edge, this arrow hides after moving. Touching it
        // has already re-enabled the opposite arrow.
        Vector3 farAfter = Camera.main.WorldToViewportPoint(farPt + (pzlPos - m_Puzzle.transform.position));
        bNeedDisableFleche = (m_Direction.x != 0.0f && (m_Direction.x > 0.0f ? farAfter.x <= 1.0f : farAfter.x >= 0.0f))
            || (m_Direction.y != 0.0f && (m_Direction.y > 0.0f ? farAfter.y <= 1.0f : farAfter.y >= 0.0f));

        var temp2d = new Vector2();
        // 0.25 s exponential ease-in; GetValue returns a Vector2, so assigning it to pos sets z to
        // 0.
        ActionInterpolateVec ActI = new ActionInterpolateVec(InterpolateFct.Equations.ExpoEaseIn, m_Puzzle.transform.position, pzlPos, 0.25f);
        ActI.m_UpdateValue += () =>
        {
            Vector3 pos = m_Puzzle.transform.position;
            temp2d = (Vector2)ActI.GetValue();
            pos = temp2d;
            m_Puzzle.transform.position = pos;
        };

        lResult.AddAction(ActI);

        // Hiding is appended after the move, so the arrow disappears only once scrolling ends.
        if (bNeedDisableFleche) {
            ActionDelegate DisableFleche = new ActionDelegate();
            DisableFleche.StartActionEvent += () =>
            {
                gameObject.SetActive(false);
            };
            lResult.AddAction(DisableFleche);
        }
        return lResult;

    }
}
