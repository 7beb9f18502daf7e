using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches the level screen between a list of levels and a single assembled picture. Action aborts
/// any running animations, hides the stars while zoomed and hides each launcher's pink marker when
/// zooming. Unless told not to move, it scales the frame and medal and moves every launcher between
/// its level and picture positions through the scene's action manager. Update shows the button only
/// once every puzzle in the current category is done, and tints it from the category colour.
/// </summary>
public class BT_ShowPicture : MonoBehaviour {

    public static BT_ShowPicture Instance = null;

    public bool IsZoomed = false;

    public BT_ParseCategories m_BTCategories = null;

    public GameObject m_Cadre = null;
    public GameObject m_Medaille = null;

    /// <summary>
    /// Filled when zooming with each launcher's pink-marker visibility, recorded before the marker
    /// is hidden.
    /// </summary>
    List<bool> m_LBool = new List<bool>();

    public bool lastState = false;
    public bool lastShow = false;
    /// <summary>
    /// Every animation this object starts, kept so the next Action can abort it.
    /// </summary>
    private List<ActionBase> m_LAction = new List<ActionBase>();
    private Color m_CurrentColor = Color.white;
	void Start ()
    {
        Instance = this;
	}

    public void Action(bool b, bool doMove = true)
    {
        // Aborting first stops a half-finished zoom from fighting the new one when the button is
        // pressed mid-animation.
        foreach (var act in m_LAction)
        {
            act.Abort();
        }
        m_LAction.Clear();
        IsZoomed = b;
        lastState = IsZoomed;
        SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic", 0.4f);

        // Stars are inactive in picture mode and active in level mode, for every star list.
        for (int i = 0; i < BT_ListPuzzle.Inst.m_AStar.Length; ++i)
        {
            for (int j = 0; j < BT_ListPuzzle.Inst.m_AStar[i].Count; ++j)
            {
                BT_ListPuzzle.Inst.m_AStar[i][j].SetActive(!b);
            }
        }

        if (doMove)
        {
            if (IsZoomed == false)
            {
                // Unzooming shrinks the frame from 4.5 to zero in 0.3 s; zooming grows it from
                // zero to 4.5 over 1 s.
                ScaleMe(m_Cadre.transform, new Vector3(4.5f, 4.5f, 4.5f), Vector3.zero, 0.3f, InterpolateFct.Equations.QuadEaseOut);
            }
            else
            {
                ScaleMe(m_Cadre.transform, Vector3.zero, new Vector3(4.5f, 4.5f, 4.5f), 1.0f, InterpolateFct.Equations.QuadEaseOut);
            }

            if (IsZoomed == false)
            {
                // The medal target is (1.84, 2.09, 1) halved, which is (0.92, 1.045, 0.5). When
                // zooming in, it waits 1.5 s, plays two sounds, and then bounces in over 1 s.
                ScaleMe(m_Medaille.transform, new Vector3(1.84f, 2.09f, 1f) * 0.5f, Vector3.zero, 0.3f, InterpolateFct.Equations.QuadEaseOut);
            }
            else
            {
                ScaleMe(m_Medaille.transform, Vector3.zero, new Vector3(1.84f, 2.09f, 1f) * 0.5f, 1.0f, InterpolateFct.Equations.BounceEaseOut, 1.5f);
            }
        }

        // The record is refreshed only on zoom-in, so it reflects the state just before the
        // markers were hidden.
        if (IsZoomed)
        {
            m_LBool.Clear();
        }

        for (int i = 0; i < BT_ListPuzzle.Inst.m_LBTLaunchPzl.Count; ++i)
        {
            if (IsZoomed)
            {
                m_LBool.Add(BT_ListPuzzle.Inst.m_LBTLaunchPzl[i].m_PinkRoot.activeSelf);
                BT_ListPuzzle.Inst.m_LBTLaunchPzl[i].m_PinkRoot.SetActive(false);
            }
        }

        if (doMove)
        {
            foreach (var BT_Pzl in BT_ListPuzzle.Inst.m_LBTLaunchPzl)
            {
                // Launchers take 0.7 s either way: they bounce into picture positions and ease
                // back to level positions.
                if (IsZoomed)
                {
                    Goto(BT_Pzl.transform, BT_Pzl.m_PositionAsLevel, BT_Pzl.m_PositionAsPicture, 0.7f, InterpolateFct.Equations.BounceEaseOut);
                }
                else
                {
                    Goto(BT_Pzl.transform, BT_Pzl.m_PositionAsPicture, BT_Pzl.m_PositionAsLevel, 0.7f, InterpolateFct.Equations.QuadEaseInOut);
                }
            }
        }
    }

	void OnMouseDown ()
    {
        IsZoomed = !IsZoomed;
        Action(IsZoomed);
	}

    /// <summary>
    /// Interpolates a local scale from pos1 to pos2 over dur seconds inside a series. A non-zero
    /// timeBefore prepends a wait and a step that plays two sounds, so the sounds mark the start of
    /// the scaling. The series is registered with the action manager and tracked for aborting.
    /// </summary>
    public void ScaleMe(Transform t, Vector3 pos1, Vector3 pos2, float dur, InterpolateFct.Equations eq, float timeBefore = 0)
    {
        ActionInterpolateVec3 ActIntV = new ActionInterpolateVec3(eq, pos1, pos2, dur);
        ActIntV.m_UpdateValue += delegate()
        {
            t.transform.localScale = ActIntV.GetValue();
        };
        ActionSerie Serie = new ActionSerie();

        if (timeBefore != 0)
        {
            Serie.AddAction(new ActionWait(timeBefore));
            ActionDelegate ActDel = new ActionDelegate();
            ActDel.StartActionEvent += delegate()
            {
                SoundMgr.PlaySoundOnCam("Sound/Nums Virgule 2 Lite", 0.4f);
                SoundMgr.PlaySoundOnCam("Sound/MENU_Add_Star", 0.4f);
            };
            Serie.AddAction(ActDel);
        }

        Serie.AddAction(ActIntV);
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(Serie);
        m_LAction.Add(Serie);
    }

    /// <summary>
    /// Same as ScaleMe, but for local position and with no delay; the interpolation is registered
    /// directly.
    /// </summary>
    public void Goto(Transform t, Vector3 pos1, Vector3 pos2, float dur, InterpolateFct.Equations eq)
    {
        ActionInterpolateVec3 ActIntV = new ActionInterpolateVec3(eq, pos1, pos2, dur);
        ActIntV.m_UpdateValue += delegate()
        {
            t.transform.localPosition = ActIntV.GetValue();
        };
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(ActIntV);
        m_LAction.Add(ActIntV);
    }

    /// <summary>
    /// Returns true only if every level in the category is Done, so an empty status list also
    /// returns true. askCat is passed through unchanged.
    /// </summary>
    public static bool IsAllPuzzleDone(int askCat = -1)
    {
        List<BT_ListPuzzle.LevelStatus> lState = BT_ListPuzzle.Inst.GetCurrentCatStatus(askCat);
        for (int i = 0; i < lState.Count; ++i)
        {
            if (lState[i].m_State != BT_ListPuzzle.LevelStatus.State.Done)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds a 2 s appearance: scale to 5 times the current scale over 0.5 s, back over 0.5 s,
    /// then a 1 s wait. The base scale is taken when this is called. The series is returned
    /// unregistered, so the caller must run it.
    /// </summary>
    public ActionBase OnAppear()
    {
        ActionSerie _Serie = new ActionSerie();

        Vector3 ScBase = this.transform.localScale;
        ActionInterpolateVec3 _act = new ActionInterpolateVec3(InterpolateFct.Equations.SineEaseIn, ScBase, ScBase * 5, 0.5f);
        _act.m_UpdateValue += delegate()
        {
            this.transform.localScale = _act.GetValue();

        };
        ActionInterpolateVec3 _act2 = new ActionInterpolateVec3(InterpolateFct.Equations.SineEaseOut, ScBase * 5, ScBase, 0.5f);
        _act2.m_UpdateValue += delegate()
        {
            this.transform.localScale = _act2.GetValue();
        };

        _Serie.AddAction(_act);
        _Serie.AddAction(_act2);
        _Serie.AddAction(new ActionWait(1.0f));
        
        return _Serie;
    }
	void Update ()
    {
        // Nothing is updated in the quiz scene, so the button keeps whatever visibility it had.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ScQuizz") { return; }

        bool state = IsAllPuzzleDone();
        bool show = false;
        if (state == true)
        {
            show = true;
        }
        lastShow = show;
        // The renderer and collider toggle together, so the button is clickable exactly when it is
        // visible.
        GetComponent<Renderer>().enabled = show;
        GetComponent<Collider>().enabled = show;

        Color current = m_BTCategories.GetCurrentColor();
        if (current != m_CurrentColor)
        {
            // Same half-brightness, full-alpha tint rule as the category arrows.
            m_CurrentColor = current * 0.5f;
            m_CurrentColor.a = 1.0f;
            GetComponent<Renderer>().material.SetColor("_TintColor", m_CurrentColor); 
        }
    }

}
