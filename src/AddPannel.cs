/*
 * Lays out a set of panel buttons as a carousel and animates it. One button sits on the center
 * anchor and the rest are stacked behind the right anchor. Init drops inactive buttons, places the
 * rest and fills the right list. m_LBtAddLeft and m_LBtAddRight hold the off-center buttons,
 * nearest to center first, and m_Current is the centered one. Next and Prec build trees of
 * parallel and serial actions through the ComputeAction overloads and queue them on m_ActMgr,
 * which Update ticks each frame; the lists and m_Current change only inside those actions'
 * delegates.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AddPannel : MonoBehaviour {

    /// <summary>
    /// Candidate buttons. Init removes the inactive ones and indexes [0] unconditionally, so at
    /// least one must be active when Init runs.
    /// </summary>
    public List<BT_AddPannel> m_LBtAdd;

    /// <summary>
    /// Buttons left of center, with index 0 next to center. Init empties this list, and it only
    /// fills when a move inserts the outgoing current button with _v -1.
    /// </summary>
    public List<BT_AddPannel> m_LBtAddLeft;
    /// <summary>
    /// Buttons right of center, with index 0 next to center. Init fills it from m_LBtAdd[1..] in
    /// order.
    /// </summary>
    public List<BT_AddPannel> m_LBtAddRight;
    /// <summary>
    /// Centered button. Init sets it to m_LBtAdd[0], and it is replaced later only by a
    /// ComputeAction step called with _v 0.
    /// </summary>
    public BT_AddPannel m_Current;

    [SerializeField]
    private GameObject m_Center;
    [SerializeField]
    private GameObject m_Left;
    [SerializeField]
    private GameObject m_Right;

    /// <summary>
    /// Arrow buttons. Init shows them and OnDisable hides them.
    /// </summary>
    [SerializeField]
    private GameObject m_BTLeft;
    [SerializeField]
    private GameObject m_BTRight;

    /// <summary>
    /// Runs every queued animation action. It is started once in Start and advanced each frame in
    /// Update.
    /// </summary>
    ActionMgr m_ActMgr = new ActionMgr();

    void Start () {
        Init();
        m_ActMgr.Start();
    }
	
	// Update is called once per frame
	void Update () {
        m_ActMgr.Update();
    }

    /// <summary>
    /// Hides the arrows when the panel is disabled; only a later Init call shows them again.
    /// </summary>
    void OnDisable()
    {
        m_BTLeft.SetActive(false);
        m_BTRight.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the layout from scratch. It clears both side lists, filters out inactive buttons
    /// and puts m_LBtAdd[0] on the center anchor. Every other button is stacked on the right
    /// anchor.
    /// </summary>
    public void Init()
    {
        m_BTLeft.SetActive(true);
        m_BTRight.SetActive(true);
        m_LBtAddLeft.Clear();
        m_LBtAddRight.Clear();
        m_Current = null;
        FilterDisabledPurchases();
        m_LBtAdd[0].transform.position = m_Center.transform.position;
        m_LBtAdd[0].transform.rotation = m_Center.transform.rotation;
        // The centered button's m_Root sprite is set to full opacity.
        m_Current = m_LBtAdd[0];
        ((SpriteRenderer)m_Current.m_Root.GetComponent<Renderer>()).color = new Color(1, 1, 1, 1);
        // Each later button goes one slot further back on the right: i=1 sits exactly on m_Right,
        // and i=2 sits one unit lower and one unit deeper in z.
        for (int i = 1; i < m_LBtAdd.Count; i++)
        {
            m_LBtAdd[i].transform.position = m_Right.transform.position + new Vector3(0, -(i - 1), (i - 1));
            m_LBtAdd[i].transform.rotation = m_Right.transform.rotation;
            m_LBtAddRight.Add(m_LBtAdd[i]);
            SpriteRenderer sp  = m_LBtAdd[i].m_Root.GetComponent<Renderer>() as SpriteRenderer;
            // Opacity falls off with depth: i=1 gives 2/e^2 ≈ 0.27 and i=2 gives 2/e^3 ≈ 0.10.
            sp.color = new Color(1, 1, 1, 2 / Mathf.Exp(i + 1));

        }
    }
    /// <summary>
    /// Removes buttons whose GameObject is not active in the hierarchy, which includes children of
    /// inactive parents.
    /// </summary>
    void FilterDisabledPurchases() 
    {
        // Iterates backward so that RemoveAt does not shift indices still to be visited.
        for(int i = m_LBtAdd.Count-1 ; i >= 0 ; --i)
        {
            if (!m_LBtAdd[i].gameObject.activeInHierarchy)
            {
                m_LBtAdd.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Builds a parallel group of 0.25 s QuadEaseIn tweens: position to _p, the X Euler angle to
    /// _yRot, and, if a child SpriteRenderer exists, its alpha to _alpha. Start values are read
    /// now, at build time, so callers build this only when it is about to run.
    /// </summary>
    ActionBase ComputeAction(GameObject _go, Vector3 _p, float _yRot, float _alpha = 1)
    {
        ActionParallel ActPar = new ActionParallel();

        float fromX, toX, fromA;
        Vector3 lCurrentRot = _go.transform.rotation.eulerAngles;
        fromX = lCurrentRot.x;
        toX = _yRot;
        // Euler angles read back in 0..360. Starting at 0 with a target of 310 would sweep 310
        // degrees, so fromX becomes 360 and the turn is 360→310 (50 degrees).
        if (fromX > -1 && fromX < 1 && _yRot > 180)
        {
            fromX = 360;
        }
        // Starting above 180 with a target below 180 makes the tween end at 360 rather than at
        // _yRot. For example, 310 with a target of 0 animates 310→360.
        if (fromX > 180 && _yRot < 180)
        {
            toX = 360;
        }


        ActionInterpolateVec3 ActIntV = new ActionInterpolateVec3(
            InterpolateFct.Equations.QuadEaseIn,
            _go.transform.position,
            _p,
            0.25f
       );
        // Writes the interpolated position every frame.
        ActIntV.m_UpdateValue += delegate()
        {
            _go.transform.position = ActIntV.GetValue();
        };

        ActionInterpolate ActIntZ = new ActionInterpolate(
           InterpolateFct.Equations.QuadEaseIn,
           fromX,
           toX,
           0.25f
      );
        // Re-reads the current rotation each frame and replaces only x, so y and z stay as they
        // are.
        ActIntZ.m_UpdateValue += delegate()
        {
            Vector3 lNewRot = _go.transform.rotation.eulerAngles;
            lNewRot.x = ActIntZ.GetValue();
            _go.transform.rotation = Quaternion.Euler(lNewRot);
        };

        // The alpha tween is added only when a SpriteRenderer is found; otherwise opacity is left
        // untouched.
        SpriteRenderer Sprt = _go.GetComponentInChildren<SpriteRenderer>();

        if (Sprt != null)
        {
            fromA = Sprt.color.a;
            ActionInterpolate ActIntAlpha = new ActionInterpolate(
                InterpolateFct.Equations.QuadEaseIn,
                fromA,
                _alpha,
                0.25f
            );
            ActIntAlpha.m_UpdateValue += delegate()
            {
                Color NewColor = Sprt.color;

                NewColor.a = ActIntAlpha.GetValue();
                Sprt.color = NewColor;

            };

            ActPar.AddAction(ActIntAlpha);
        }

        ActPar.AddAction(ActIntZ);

        ActPar.AddAction(ActIntV);
        return ActPar;
    }

    /// <summary>
    /// Returns a series of three steps. First, a delegate takes _bt out of whichever side list
    /// holds it and shifts the remaining side buttons. Next, _bt moves to _toGo's position and X
    /// rotation at alpha 1. Last, a delegate records _bt: _v 0 makes it m_Current, -1 puts it at
    /// the front of the left list, 1 at the front of the right list, and any other value places it
    /// nowhere.
    /// </summary>
    ActionBase ComputeAction(BT_AddPannel _bt, GameObject _toGo, int _v)
    {
        ActionSerie ActPar = new ActionSerie();

        ActionDelegate ActDel = new ActionDelegate();
        // This runs when the series starts, not when it is built, so the shifted buttons' start
        // positions are read at that moment.
        ActDel.StartActionEvent += delegate()
        {
            if (m_LBtAddLeft.Contains(_bt))
            {

                // Taking from the left moves the remaining left buttons by (0,-1,-1) at X rotation
                // 50 and the right buttons by (0,-1,1) at 310. Alpha follows the new index: j=0
                // gets 2/e^2 ≈ 0.27.
                m_LBtAddLeft.Remove(_bt);
                ActionParallel ActOtherLeft = new ActionParallel();
                for (int j = 0; j < m_LBtAddLeft.Count; j++)
                {
                    Vector3 lP = m_LBtAddLeft[j].gameObject.transform.position + new Vector3(0, -1, -1);
                    ActOtherLeft.AddAction(ComputeAction(m_LBtAddLeft[j].gameObject, lP, 50, (2/ Mathf.Exp(j+2))));
                }
                for (int j = 0; j < m_LBtAddRight.Count; j++)
                {
                    Vector3 lP = m_LBtAddRight[j].gameObject.transform.position + new Vector3(0, -1, 1);
                    ActOtherLeft.AddAction(ComputeAction(m_LBtAddRight[j].gameObject, lP, 310, 2 / Mathf.Exp(j + 2)));
                }
                m_ActMgr.Add(ActOtherLeft);
            }
            else if (m_LBtAddRight.Contains(_bt))
            {
                // Taking from the right moves the remaining right buttons by (0,1,-1) and the left
                // buttons by (0,1,1), with the same angles and alpha rule as the left branch.
                m_LBtAddRight.Remove(_bt);
                ActionParallel ActOtherLeft = new ActionParallel();
                for (int j = 0; j < m_LBtAddRight.Count; j++)
                {

                    Vector3 lP = m_LBtAddRight[j].gameObject.transform.position + new Vector3(0, 1, -1);
                    ActOtherLeft.AddAction(ComputeAction(m_LBtAddRight[j].gameObject, lP, 310, 2 / Mathf.Exp(j + 2)));

                }
                for (int j = 0; j < m_LBtAddLeft.Count; j++)
                {

                    Vector3 lP = m_LBtAddLeft[j].gameObject.transform.position + new Vector3(0, 1, 1);
                    ActOtherLeft.AddAction(ComputeAction(m_LBtAddLeft[j].gameObject, lP, 50, 2 / Mathf.Exp(j + 2)));

                }
                m_ActMgr.Add(ActOtherLeft);

            }
        };

        ActPar.AddAction(ActDel);

        float lFromRotX = _bt.gameObject.transform.rotation.eulerAngles.x;
        float lToRotX = _toGo.transform.rotation.eulerAngles.x;
        // The move targets _toGo's position and its current X angle, with the default alpha of 1.
        ActPar.AddAction(ComputeAction(_bt.gameObject, _toGo.transform.position, lToRotX));

        ActionDelegate ActDel2 = new ActionDelegate();
        ActDel2.StartActionEvent += delegate()
        {
            // The list insert happens only after the move, so during the animation _bt is in no
            // list.
            if (_v == 0)
            {
                m_Current = _bt;
            }
            else if (_v == -1)
            {
                m_LBtAddLeft.Insert(0,_bt);
            }
            else if (_v == 1)
            {
                m_LBtAddRight.Insert(0,_bt);
            }

        };
        ActPar.AddAction(ActDel2);
        return ActPar;
    }


    /// <summary>
    /// Rotates the carousel one step, from right to center. Only when the right list is non-empty
    /// does it move m_Current to the left anchor (_v -1) and the first right button to center (_v
    /// 0), in parallel. It also fades m_Current.m_Root from alpha 1 to 2/e^2 over 0.35 s. When the
    /// right list is empty, an empty parallel action is still queued.
    /// </summary>
    public void Next()
    {
        // The manager is sent to its end and cleared before the lists are read, since the lists
        // and m_Current change only inside earlier moves' delegates.
        m_ActMgr.ToTheEnd();
        m_ActMgr.Clear();

        ActionParallel m_ActSerie = new ActionParallel();
        BT_AddPannel NextCurrent = null;
        // Index 0 is the button nearest to center.
        if (m_LBtAddRight.Count > 0)
        {
            NextCurrent = m_LBtAddRight[0];
        }
        if (NextCurrent != null)
        {
            m_ActSerie.AddAction(ComputeAction(m_Current, m_Left, -1));
            m_ActSerie.AddAction(ComputeAction(NextCurrent, m_Center, 0));

            ActionDelegate ActDel2 = new ActionDelegate();
            ActDel2.StartActionEvent += delegate()
            {
                m_Current.m_Root.SetActive(true);
                NextCurrent.m_Root.SetActive(false);
            };
            Color lFrom = new Color(1, 1, 1, 1);
            // 2/e^2 ≈ 0.27 matches the alpha of the nearest side slot in Init.
            Color lTo = new Color(1, 1, 1, 2 / Mathf.Exp(2));
            m_ActSerie.AddAction(ComputeColorAct(m_Current.m_Root, lFrom, lTo));
        }
        
        m_ActMgr.Add(m_ActSerie);
    }
    /// <summary>
    /// Tweens the color of the SpriteRenderer on _go itself over 0.35 s. The cast yields null if
    /// _go's Renderer is not a SpriteRenderer.
    /// </summary>
    ActionBase ComputeColorAct(GameObject _go, Color _from, Color _to)
    {
        SpriteRenderer SR = _go.GetComponent<Renderer>() as SpriteRenderer;
        ActionInterpolateColor ActI = new ActionInterpolateColor(InterpolateFct.Equations.QuadEaseIn, _from,_to,0.35f);
        ActI.m_UpdateValue += delegate()
        {
            SR.color = ActI.GetValue();
        };
        return ActI;
    }

    /// <summary>
    /// Mirror of Next: moves m_Current to the right anchor (_v 1) and the first left button to
    /// center, and does nothing visible when the left list is empty.
    /// </summary>
    public void Prec()
    {
        // Same reset as in Next, so the left list and m_Current are read only after the manager is
        // ended and cleared.
        m_ActMgr.ToTheEnd();
        m_ActMgr.Clear();
        ActionParallel m_ActSerie = new ActionParallel();
        BT_AddPannel NextCurrent = null;
        if (m_LBtAddLeft.Count > 0)
        {
            NextCurrent = m_LBtAddLeft[0];
        }
        if (NextCurrent != null)
        {
            m_ActSerie.AddAction(ComputeAction(m_Current, m_Right, 1));
            m_ActSerie.AddAction(ComputeAction(NextCurrent, m_Center, 0));

            ActionDelegate ActDel2 = new ActionDelegate();
            ActDel2.StartActionEvent += delegate()
            {
                m_Current.m_Root.SetActive(true);
                NextCurrent.m_Root.SetActive(false);
            };
            Color lFrom = new Color(1, 1, 1, 1);
            Color lTo = new Color(1, 1, 1, 2 / Mathf.Exp(2));
            m_ActSerie.AddAction(ComputeColorAct(m_Current.m_Root, lFrom, lTo));
        }
        
        m_ActMgr.Add(m_ActSerie);
    }

    void  OnValidate()
    {
    }

    void UpdateDrag()
    {
    }
}
