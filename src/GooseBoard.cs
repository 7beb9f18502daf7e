/*
 * Three Unity components for the ladder-style puzzle board, with shared state kept in static
 * Instance fields and in the board's dictionaries and lists. GooseBoard loads a level: Clear
 * resets the scene, then the Populate coroutine turns the CSV rows into configs, graduations,
 * value labels and board parts placed by height. Each frame, GooseBoard looks for a block under
 * the spotlight, snaps its root there, and, when the block or its full value changes, shows that
 * height's state and runs the matching part's action after a delay. GoosePlateform carries resting
 * blocks along when it moves, and LightAnimator grows or blinks the spotlight's light.
 */
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Eases its object's scale toward ScaleTarget every frame and blinks OnOff while no target is set.
/// </summary>
public class LightAnimator : MonoBehaviour
{
	public GameObject OnOff;
	/// <summary>
	/// A zero target means "not animating": UpdateOnOff blinks OnOff instead of holding it on.
	/// </summary>
	public Vector3 ScaleTarget = Vector3.zero;
	public void StartOnOff()
    {

    }
    public void UpdateOnOff()
    {
        if (ScaleTarget != Vector3.zero)//on ne clignote pas si on anime
        {
            OnOff.SetActive(true);
            return;
        }
        // Float modulo gives a 0.2 s cycle that is on for its first half, e.g. Time.time 1.05
        // gives 0.05, so on, and 1.15 gives about 0.15, so off.
        if (Time.time % 0.2f < 0.1f)
        {
            OnOff.SetActive(true);
        }
        else
        {
            OnOff.SetActive(false);
        }
    }
	
	void Start ()
    {
    }
	/// <summary>
	/// The scale restarts from zero so that Update grows it visibly toward the new target.
	/// </summary>
	public void Init(Vector3 _ScaleTarget)
    {
        ScaleTarget = _ScaleTarget;
        gameObject.transform.localScale = Vector3.zero;
    }
	/// <summary>
	/// With both the scale and the target at zero, Update keeps the object at zero scale and OnOff
	/// goes back to blinking.
	/// </summary>
	public void Reset()
    {
        ScaleTarget = Vector3.zero;
        gameObject.transform.localScale = Vector3.zero;
    }
    void Update()
    {
        // Each frame closes 10% of the remaining gap, so the result depends on frame rate, e.g.
        // toward y 2 from 0: 0.2, 0.38, 0.542 and so on.
        gameObject.transform.localScale = ( ScaleTarget + gameObject.transform.localScale * 9) / 10;
        UpdateOnOff();
    }
}

/// <summary>
/// Records where each tetri block touching its trigger sits relative to it, and moves those blocks
/// by the same amount when it moves.
/// </summary>
public class GoosePlateform : MonoBehaviour
{

    /// <summary>
    /// LateUpdate skips all work while the platform is still at this position.
    /// </summary>
    Vector3 _lastpos = Vector3.zero;
    public class OriInfo
    {
        /// <summary>
        /// Offset of the block's lower point from the platform, found by taking half of m_Value off
        /// the block's centre.
        /// </summary>
        public Vector3 m_Pos ;
        /// <summary>
        /// Camera orthographic size at the moment the offset was recorded.
        /// </summary>
        public float ScaleRef ;
        public OriInfo( Vector3 _pos, float _scale)
        {
            this.m_Pos = _pos;
            this.ScaleRef = _scale;
        }
    }
    public Dictionary<BT_TetriBlock_Item, OriInfo> m_LBt = new Dictionary<BT_TetriBlock_Item, OriInfo>();
    public static GoosePlateform Instance = null;
	void Start ()
    {
        Instance = this;
    }
	/// <summary>
	/// Each item's depth is replaced by the collider's centre depth, so only x and y decide
	/// containment; null entries are skipped, and an empty list gives false.
	/// </summary>
	public bool ContainOneItem(List<BT_Generic_Item> _l)
    {
        for (int i = 0; i < _l.Count; i++)
        {
            if (_l[i] == null) continue;
            Vector3 pos = _l[i].transform.position;
            pos.z = GoosePlateform.Instance.GetComponent<Collider>().bounds.center.z;
            if (GoosePlateform.Instance.GetComponent<Collider>().bounds.Contains(pos))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The first contact records the offset. Later it is refreshed only while the block is held or
    /// still moving, so a resting block keeps the offset it settled at.
    /// </summary>
    void OnTriggerStay(Collider c)
    {
        BT_TetriBlock_Item bt = c.gameObject.GetComponent<BT_TetriBlock_Item>();
        if (bt == null)
        {
            return;
        }
        if (!m_LBt.ContainsKey(bt))
        {
            // Example: block centre y 5, m_Value 2, platform y 1 gives a stored offset y of 5 - 1
            // - 1 = 3.
            m_LBt.Add(bt, new OriInfo(bt.transform.position - this.transform.position - new Vector3(0, bt.m_Value / 2, 0), Camera.main.orthographicSize));
        }

        else
        {
            if (bt.IsHold || bt.GetComponent<Rigidbody>().velocity.magnitude > 0.01f)
            {
                m_LBt[bt] = new OriInfo(bt.transform.position - this.transform.position - new Vector3(0, bt.m_Value / 2, 0), Camera.main.orthographicSize);
            }
        }
    }

    void OnTriggerExit(Collider c)
    {
        BT_TetriBlock_Item bt = c.gameObject.GetComponent<BT_TetriBlock_Item>();
        if (bt == null)
        {
            return;
        }
        // Removing a block that is not in the dictionary does nothing.
        m_LBt.Remove(bt);
    }
	
	void LateUpdate ()
    {
        if (this.transform.position == _lastpos)
        {
            return;
        }

        // Destroyed blocks compare as null and are skipped, but their entries stay until
        // OnTriggerExit removes them.
        foreach (KeyValuePair<BT_TetriBlock_Item, OriInfo> kvp in m_LBt)
        {
            if (kvp.Key == null)
            {
                continue;
            }
            if (kvp.Value == null)
            {
                continue;
            }
            Vector3 pop = Camera.main.WorldToViewportPoint(kvp.Key.transform.position);

            // Blocks at the right edge of the viewport (x above 0.99) are left where they are.
            if (pop.x > 0.99f)
            {
                continue;
            }

            float mscale = Camera.main.orthographicSize;
            float deltascale = mscale / kvp.Value.ScaleRef;
            Vector3 newpos = kvp.Value.m_Pos;
            newpos.z = kvp.Value.m_Pos.z;
            // Adds back the half height taken off when the offset was stored, e.g. offset 3 + 1
            // with the platform moved to y 2 puts the centre at 6.
            newpos += new Vector3(0, kvp.Key.m_Value / 2, 0);			
            // A held block follows the player, not the platform.
            if (kvp.Key.isHold == false)
            {
                kvp.Key.transform.position =newpos + this.transform.position;
            }
        }
        // Stored only after moving the blocks, so the next frame compares against the position
        // they were placed for.
        _lastpos = this.transform.position;
    }
}

/// <summary>
/// Holds the level's row configs (LConfig) and the part spawned for each (m_LBoardPart), and drives
/// spotlight detection in Update.
/// </summary>
public class GooseBoard : MonoBehaviour
{
    public GameObject m_Selecteur;
    public static GooseBoard Instance = null;
    public GameObject SpotLight;
    /// <summary>
    /// Values come from GetComponentInChildren and can be null; every loop over this map checks
    /// them.
    /// </summary>
    public Dictionary<BoardPartConfig, BoardPartBase> m_LBoardPart = new Dictionary<BoardPartConfig, BoardPartBase>();
    public GameObject GraduationPrefab;
    public GameObject ValuePrefab;
    /// <summary>
    /// Holds both graduation objects and value-label objects, so ContainValue, ShowOneState and
    /// HighlightOneState all search the same list.
    /// </summary>
    public List<GameObject> m_Grads = new List<GameObject>();
    public GameObject m_PrefabFireWork;
    public BT_Tirette m_Tirette;
    /// <summary>
    /// Together with LastSpotlightedFullValue, lets Update detect a new block or a changed value,
    /// so a part's action fires once per change and not every frame.
    /// </summary>
    BT_TetriBlock_Item LastSpotlighted = null;
    int LastSpotlightedFullValue = 0;
    public GameObject PrefabBonus;
    public ToolBox m_ToolBox;
    public BT_ListPuzzle.LevelStatus currentStatus;
    public float LastWave = 0;
    public CoinManager m_CoinManager;
    public BT_ListPuzzle.LevelPto m_CurrentPto;
    /// <summary>
    /// Height of the last config row; Update uses it for the top scene bound.
    /// </summary>
    int cammaxY = 0;
    
    public List<BoardPartConfig> LConfig = new List<BoardPartConfig>();
    public GameObject m_CoinPrefab;
    public MenuP m_MenuP;
    /// <summary>
    /// Found by name in Start and repositioned every Update.
    /// </summary>
    GameObject scmin;
    GameObject scmax;
    public TextMesh m_LevelName;
    

    void AbortAnim()//on appelle ca au onDestroy, et au OnClear
    {
        if (AnimNoomWin.Instance)
            AnimNoomWin.Instance.Kill();
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Clear();

        Act_GooseIntroCam.isPlaying = false;
        Act_GooseKeyCam.isPlaying = false;
        Act_GooseBombCam.isPlaying = false;
    }

    void OnDestroy()
    {
        AbortAnim();//on gere le cas ou on lance le level, on sort, et la coroutine lance l'animation
    }
    /// <summary>
    /// Runs at the start of LoadCSV, so every list, counter and scene object from the previous
    /// level is gone before Populate fills them again.
    /// </summary>
    public void Clear()
    {
        AbortAnim();
        m_CurrentLevelIsDone = false;
        if (ScrollScript.Instance)
            ScrollScript.Instance.Reset ();
        if ( SpaceBG_StateZoom2.Instance)
            SpaceBG_StateZoom2.Instance.Reset();//met le bg a position initiale
        
        if (LConfig != null)
            LConfig.Clear();
        // The static counter of BoardPartAdd is reset here with the rest of the level state.
        BoardPartAdd.m_TotalAdded = 0;
        foreach (KeyValuePair<BoardPartConfig, BoardPartBase> kvp in m_LBoardPart)
        {
            if (kvp.Value)
            {
                if (kvp.Value is BoardPartBomb)
                {					
					GameObject.Destroy(((MonoBehaviour) kvp.Value).transform.parent.gameObject); //note: This is the "animator" part, not the board part !!
                }
                else
                {
                    GameObject.Destroy(kvp.Value.gameObject);
                }
            }
        }
        // Also removes any remaining children, such as graduations and labels parented under the
        // board, before their references are dropped.
        gameObject.ClearAllChild();
        m_LBoardPart.Clear();
        m_Grads.ForEach(x => { Destroy(x); });
        m_Grads.Clear();
        // Every tetri block in the scene is destroyed, not only the ones on the board.
        BT_TetriBlock_Item[] items = GameObject.FindObjectsOfType<BT_TetriBlock_Item>();
        foreach (BT_TetriBlock_Item i in items)
        {
            i.Destroy(true);
        }
        BubbleGoalScript.Instance.Init(string.Empty);
        foreach (BT_Toolbox_Warp w in this.m_ToolBox.GetComponentsInChildren<BT_Toolbox_Warp>())
        {
            w.TotalValue = 0;
        }
		
        // Forgetting the last spotlighted block makes the first block seen in the new level count
        // as new.
        LastSpotlightedFullValue = 0;
        LastSpotlighted = null;

        m_LevelName.text = string.Empty;
    }
    //animation fireworks et autre
    public void EndOfLevel(float y)
    {
        (currentStatus).m_NbrStars++;
        // Update reads this flag to lower the tirette once all coins have been collected.
        m_CurrentLevelIsDone = true;
        BT_ListPuzzle.Inst.UnlockXNextLevel(m_CurrentPto.m_Filename, m_CurrentPto.m_GainLevel);
        m_CoinManager.PlopCoin(m_CurrentPto.m_GainMoney,new Vector3(0, y, 0));
        Instantiate(m_PrefabFireWork, this.transform.position + new Vector3(0, y, 1), Quaternion.Euler(0, 0, 0));
    }
    /// <summary>
    /// Linear search that returns the first row at that height, or null.
    /// </summary>
    public BoardPartConfig GetBoardPartAtHeight(int a)
    {
        for (int i = 0; i < LConfig.Count; i++)
        {
            if (LConfig[i].height == a)
            {
                return LConfig[i];
            }
        }
        return null;
    }

    public bool m_CurrentLevelIsDone = false;
    // Show and hide 

    public void ShowValue(int i)
    {
        // Skips creating a label when ContainValue finds one whose world y equals i.
        if (ContainValue(i))
            return;
        // Placed at height i beside the board, offset toward the camera, and parented so that
        // Clear removes it.
        GameObject g = (GameObject)Instantiate(ValuePrefab, this.transform.position + new Vector3(1.5f, i, -2.8f), Quaternion.identity);
        g.transform.parent = this.transform;
        g.GetComponentInChildren<TextMesh>().text = i.ToString();
        m_Grads.Add(g);
    }
    /// <summary>
    /// GetComponentInParent also checks the object itself, so each graduation or label animator is
    /// set back to idle.
    /// </summary>
    public void HideAllValue()
    {
        foreach (GameObject g in m_Grads)
        {
            Animator an = g.GetComponentInParent<Animator>();
            if (an)
            {
                if (!an.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                    an.SetTrigger("triggerIdle");
            }
        }
    }
    /// <summary>
    /// Rows below the threshold go to sleep and the rest to idle; key parts are left alone.
    /// Example: threshold 4 sleeps heights 1 to 3. A threshold of 0 also forgets the spotlighted
    /// block.
    /// </summary>
    public void RefreshSleepStatus(int _threshold)
    {
        if (_threshold == 0)
        {
            LastSpotlightedFullValue = 0;
            LastSpotlighted = null;
        }
        foreach (KeyValuePair<BoardPartConfig, BoardPartBase> kvp in m_LBoardPart)
        {
            if (kvp.Value == null)
            {
                continue;
            }
            Animator an = kvp.Value.GetComponentInParent<Animator>();
            if (kvp.Value is BoardPartKey)
            {
                continue;
            }
            if (an)
            {
                if (kvp.Key.height < _threshold)
                {
                    if (!an.GetCurrentAnimatorStateInfo(0).IsName("sleep"))
                        an.SetTrigger("triggerSleep");
                }
                else
                {
                    if (!an.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                        an.SetTrigger("triggerIdle");
                }
            }
        }
    }
    /// <summary>
    /// Exact float comparison against each label's world y.
    /// </summary>
    public bool ContainValue(float _in )
    {
        foreach (GameObject g in m_Grads)
        {
            BoardPartValue l = g.GetComponentInChildren<BoardPartValue>();
            if (l != null)
            {
                Vector3 postxt = l.transform.position;
                if (postxt.y == _in )
                    return true;
            }
        }
        return false;
    }
	
    /// <summary>
    /// Only objects with a BoardPartValue are checked; int.Parse throws if a label's text is not an
    /// integer.
    /// </summary>
    public void HighlightOneState(int i)
    {
        foreach (GameObject g in m_Grads)
        {
            BoardPartValue l = g.GetComponentInChildren<BoardPartValue>();
            if (l  == null)
            {
                continue;
            }
			
            TextMesh textmesh = l.GetComponentInChildren<TextMesh>();
            if (textmesh == null)
            {
                continue;
            }
            string str = textmesh.text;
            Animator ani = g.GetComponentInParent<Animator>();
			
            if (ani)
            {
                if (int.Parse(str) == i)
                    ani.SetTrigger("triggerWin");				
            }
        }
    }

    /// <summary>
    /// The matching label plays "activated" and every other one goes back to idle; objects without
    /// a TextMesh are skipped.
    /// </summary>
    public void ShowOneState(int i)
    {
        foreach (GameObject g in m_Grads)
        {
            TextMesh l = g.transform.GetComponentInChildren<TextMesh>();
            if (l == null)
            {
                continue;
            }
            string str = l.text;
            Animator ani = g.GetComponentInParent<Animator>();
            if (ani)
            {
                if (int.Parse(str) == i)
                {
                    ani.SetTrigger("triggerActivated");
                }
                else
                {
                    if (!ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                        ani.SetTrigger("triggerIdle");
                }
            }
        }
    }
    /// <summary>
    /// Each Key row's m_Arg lists heights separated by '&amp;', e.g. "3&amp;5" locks rows 3 and 5,
    /// so Populate creates no part for them. Returns the height of the first Key row, or 0 if there
    /// is none.
    /// </summary>
    private int UpdateKey()
    {
        int any_height = 0;
        for (int i = 0; i < LConfig.Count; i++)
        {
            if (LConfig[i].m_BoardPart == BoardPartConfig.BoardPartType.Key)
            {
                string[] ls = LConfig[i].m_Arg.Split(new char[] { '&' });
                foreach (string sign in ls)
                {
                    int intarg = int.Parse(sign);
                    BoardPartConfig g = GetBoardPartAtHeight(intarg);
                    if (g != null)
                    {
                        g.m_IsLocked = true;
                    }
                }
                if (any_height == 0)
                {
                    any_height = LConfig[i].height;
                }
            }
        }
        return any_height;
    }
    /// <summary>
    /// Line index i (from 1) matches the height FillLConfig gives that row, so a third field
    /// containing TRUE puts a label at that height. Label 0 is added if any row showed one.
    /// </summary>
    private void ShowAllValue(string[] line)
    {
        bool isoknow = false;

        for (int i = 1; i <= (line.Length); i++)
        {
            string[] ls = line[i - 1].Split(new char[] { ';', ',' });
            if (ls.Length >= 3)
            {
                if (ls[2].ToUpper().Contains("TRUE"))
                {
                    ShowValue(i);
                    isoknow = true;
                }
            }
        }
        if (isoknow)
        {
            ShowValue(0);
        }
    }

    /// <summary>
    /// One graduation per integer height from 0 up to the last row's height; LConfig must not be
    /// empty.
    /// </summary>
    private void ShowAllGrads()
    {
        for (int i = 0; i <= LConfig[LConfig.Count - 1].height; i++)
        {
            GameObject gl = (GameObject)Instantiate(GraduationPrefab, this.transform.position + new Vector3(0, i, 0), Quaternion.identity);
            m_Grads.Add(gl);

            List<BoardPartConfig> lo = LConfig.Where(x => x.height == i).ToList();


            gl.transform.parent = this.transform;
        }

    }

    /// <summary>
    /// Fields are split on ';' or ','. Blank or "Fake" rows are skipped but still use up a height,
    /// e.g. "Add;2", "Fake;0", "Goal;7" give heights 1 and 3.
    /// </summary>
    private void FillLConfig(string[] line)
    {
        for (int i = 0; i < (line.Length); i++)
        {
            string[] ls = line[i].Split(new char[] { ';', ',' });
            if (ls.Length >= 2)
            {
                if (ls[0] != string.Empty)
                {

                    if (ls[0] == "Fake")
                        continue;
                    bool isKnowNumber = false;
                    if (ls.Length >= 3 && ls[2].ToUpper().Contains("TRUE"))
                    {
                        isKnowNumber = true;
                    }
                    LConfig.Add(BoardPartConfig.Create(ls[0], i + 1, ls[1], isKnowNumber));
                }
            }
        }
    }

    /// <summary>
    /// The tirette's collider stays off until the whole board is built and the intro camera is
    /// queued.
    /// </summary>
    IEnumerator Populate(string[] line)
    {
        m_Tirette.GetComponent<Collider>().enabled = false;

        LConfig = new List<BoardPartConfig>();
        SpotLight.transform.FindChild("Light").GetComponent<LightAnimator>().Reset();
        yield return new WaitForSeconds(0.4f);
        FillLConfig(line);
        // Throws if the level has no Goal row.
        BoardPartConfig goal = LConfig.Where(x => x.m_BoardPart == BoardPartConfig.BoardPartType.Goal).ToList()[0];
        int max = goal.height;
        int highestGrad = LConfig[LConfig.Count - 1].height;
        // The light's height scale is 0.1 per unit of the highest row, e.g. a highest row of 20
        // gives 2.
        SpotLight.transform.FindChild("Light").GetComponent<LightAnimator>()
            .Init(new Vector3(1, 0.1f * highestGrad, 1));
        cammaxY = LConfig[LConfig.Count - 1].height;


        ShowAllGrads();
        ShowAllValue(line);
        int fk = UpdateKey();
        // When a key locks the goal, the intro camera aims at the first key's height instead.
        if (goal.m_IsLocked)
        {
            max = fk;
        }
        // A float count spreads the creation over about 0.5 s in total, e.g. 5 parts wait 0.1 s
        // each.
        float nobj = LConfig.Where(x => x.m_IsLocked == false).Count();
        for (int i = 0; i < LConfig.Count; i++)
        {//create avatar one by one
            if (LConfig[i].m_IsLocked == false)
            {
                CreateBoardPart(LConfig[i]);
                yield return new WaitForSeconds(0.5f / nobj);
            }
        }
        Act_GooseIntroCam actintro=new Act_GooseIntroCam(Camera.main, max);//run intro cam animation
        NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(actintro);

        m_Tirette.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Finishes before the board exists, because Populate runs as a coroutine; parts appear over
    /// the following frames.
    /// </summary>
    public void LoadCSV(BT_ListPuzzle.LevelPto p, BT_ListPuzzle.LevelStatus PzSt)
    {
        ChapterAssetSelecter.Instance.RefreshAsset(BT_ListPuzzle.Inst.m_CurrentCategorie);

        Clear();
        currentStatus = PzSt;
        m_CurrentPto = p;
        int catindex = BT_ListPuzzle.Inst.GetCatIndex(p.m_Filename);
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetGooseMenu_CurrentCategory(catindex);
        if (PrefMgr.IsProdVersion() == false)
            m_LevelName.text = p.m_Directory + "/" + p.m_Filename;
        else
            m_LevelName.text = string.Empty;
        // Resources.Load returns null for a missing path, and the next use of myFile would then
        // throw.
        TextAsset myFile = (TextAsset)Resources.Load("Goose/CSV/" + p.m_Directory + "/" + p.m_Filename);
        Debug.Log("Loading : Goose/CSV/" + p.m_Directory + "/" + p.m_Filename);
        string td = myFile.text;
        string[] line = td.Split('\n');
        SoundMgr.PlaySoundOnCam("Sound/INGAME_Bonus_Writing_appear", 0.4f, false);
        var info = GameMgr.m_Instance.m_PDtMgr.GetDataInfoFromLevelName(p.m_Filename);
        m_ToolBox.Configure(info.m_PzlConf.Tlbx);
        m_ToolBox.GetComponentInChildren<BT_Toolbox_Warp>().m_MaxTotalValue=(int)info.m_PzlConf.MaxSize;
        StartCoroutine(Populate(line));
        string curname = BT_ListPuzzle.GetCurrentCategorieName();
        GameMgr.m_Instance.m_AnalyticsMgr.EnterALevel("Ladder", curname, p.m_Filename);
		
        int index = BT_ListPuzzle.Inst.GetIndex(p.m_Filename);
        int catinde = BT_ListPuzzle.Inst.m_CurrentCategorie;
        var money = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetMaxMoneyEver();
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetMaxMoneyAtStartLevel( "MaxMoneyAtFirstLevel_Ladder",catinde,index ,money);
    }

    // Use this for initialization
    void Start()
    {
        Instance = this;
        m_CoinManager = new CoinManager(m_CoinPrefab, m_MenuP); 
        scmin = GameObject.Find("SceneMin");
        scmax = GameObject.Find("SceneMax");
        // An empty name means no open Goose level, so nothing is loaded.
        string levelname = BT_ListPuzzle.GetFirstOpenLevelName(BT_ListPuzzle.LevelStatus.GameType.Goose);
        if (levelname != string.Empty)
        {
            BT_ListPuzzle.LevelStatus s = BT_ListPuzzle.Inst.GetStatus(levelname);
            BT_ListPuzzle.LevelPto lp = BT_ListPuzzle.Inst.GetPto(levelname);
            
            Instance.LoadCSV(lp, s);
        }
    }
    /// <summary>
    /// Only spawned parts are listed; locked rows have no entry.
    /// </summary>
    public List<BoardPartConfig> GetPart(BoardPartConfig.BoardPartType t)
    {
        List<BoardPartConfig> lr = new List<BoardPartConfig>();
        foreach (KeyValuePair<BoardPartConfig, BoardPartBase> kvp in m_LBoardPart)
        {
            if (kvp.Key.m_BoardPart == t)
            {
                lr.Add(kvp.Key);
            }
        }
        return lr;
    }
    /// <summary>
    /// Returns the first part found at height h in dictionary order, or null.
    /// </summary>
    public BoardPartBase GetPart(int h)
    {
        foreach (KeyValuePair<BoardPartConfig, BoardPartBase> kvp in m_LBoardPart)
        {
            if (kvp.Key.height == h)
            {
                return kvp.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// Picks the first block whose lower point is within 0.45 of the spotlight, snaps its root
    /// above the light, makes the root kinematic, and returns the detected block rather than its
    /// root.
    /// </summary>
    public BT_TetriBlock_Item GetSpotLighted()
    {
        BT_TetriBlock_Item[] items = GameObject.FindObjectsOfType<BT_TetriBlock_Item>();
        for (int i = 0; i < items.Length; i++)
        {
            Vector3 pos = items[i].transform.position;
            pos.y -= items[i].m_Value / 2;
            if (Vector3.Distance(SpotLight.transform.position, pos) < 0.45f)
            {
                //si on detecte un item sous le spot, on place sa racine au centre du spot
                BT_TetriBlock_Item itemroot = items[i].GetRoot();
                // The number is spoken only when no value was remembered and the block differs
                // from last frame's.
                if (LastSpotlightedFullValue == 0 && items[i] != LastSpotlighted)
                {
                    NbrSoundMgr.PlayNumberSentence(new List<string>()
                           {itemroot.GetFullValue().ToString()}, NbrSoundMgr.Option.WIN);
                }

                // Example: root full value 3, m_Value 1 gives an offset y of 3 - 0.5 + 0.17 =
                // 2.67.
                itemroot.transform.position = SpotLight.transform.position + new Vector3(0, (itemroot.GetFullValue() - itemroot.m_Value / 2) + 0.17f, 0);
                itemroot.GetComponent<Rigidbody>().isKinematic = true;
                return items[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The 0.9 s delay lets the bonus effect and sound play before the part acts.
    /// </summary>
    IEnumerator DelayedAction(BoardPartBase bp, BT_TetriBlock_Item Spotlighted)
    {
        yield return new WaitForSeconds(0.9f);
        bp.Action(Spotlighted);
    }
    void Update()
    {
        scmin.transform.position = new Vector3(-6.1f, 0, 0);

        // Example: cammaxY 20 and orthographic size 8 give max(16, 23.5) = 23.5.
        float ycamheight = Mathf.Max(16f, cammaxY + 3.5f * Camera.main.orthographicSize / 8);
        scmax.transform.position = new Vector3(6.1f, ycamheight, 0);


        if (m_CoinManager.m_LCoins.Count > 0 && m_MenuP.m_Tirette.m_State == BT_Tirette.State.Down)
        {
            m_CoinManager.GetAll();
        }
		
        // lastcoincount above 0 with no coins left means the last coin went this frame, so
        // DelayedTirette starts once per level end, not every frame.
        if (m_CurrentLevelIsDone && lastcoincount > 0 && m_CoinManager.m_LCoins.Count == 0 && m_MenuP.m_Tirette.m_State != BT_Tirette.State.Down)
        {
            StartCoroutine(DelayedTirette());

        }
        lastcoincount = m_CoinManager.m_LCoins.Count;
        BT_TetriBlock_Item Spotlighted = GetSpotLighted();
        List<Act_EatBlock> lact = NumSceneDirectoryServices.m_Instance.m_ActionMgr.GetLActFromType<Act_EatBlock>();
        // Blocks that are still held, directly or through their parts, are ignored; with none
        // found, the selector is moved off-screen.
        if (Spotlighted && Spotlighted.IsHoldRecurs() == false)
        {
            if (Spotlighted != null)
            {
                if (Spotlighted != LastSpotlighted || Spotlighted.GetFullValue() != LastSpotlightedFullValue)
                {
                    int hspo = Spotlighted.GetFullValue();
                    BoardPartBase part = GetPart(hspo);
                    // While Act_EatBlock actions are queued, no state is shown and no action runs,
                    // and LastSpotlightedFullValue is not updated, so the change is detected again
                    // once eating ends.
                    if (lact.Count == 0)
                    {
                        ShowOneState(hspo);
                        RefreshSleepStatus(hspo);
                    }
                    if (lact.Count == 0)
                    {
                        if (part)
                        {
                            SoundMgr.PlaySoundOnCam("Sound/Gameplay/INTNUM_rebondcopain_01", 0.4f, false);
                            Instantiate( PrefabBonus ,part.transform.position + new Vector3(0, 0, -3),Quaternion.identity);
                            StartCoroutine(DelayedAction(part, Spotlighted));
                        }
						
                    }
                }
            }
            if (lact.Count == 0)
            {
                if (Spotlighted != null)
                {
                    LastSpotlightedFullValue = Spotlighted.GetFullValue();
                }
                else
                {
                    LastSpotlightedFullValue = 0;
                }
            }
        }
        else
        {
            m_Selecteur.transform.position = new Vector3(0, -10, 0);
        }
        // Updated every frame, including to null, so removing and replacing the same block counts
        // as a new block.
        LastSpotlighted = Spotlighted;
    }


    int lastcoincount = 0;

    /// <summary>
    /// The tirette is lowered after 3.5 s unless it is already down or going down.
    /// </summary>
    IEnumerator DelayedTirette() {
        yield return new WaitForSeconds(3.5f);
		
        if (m_MenuP.m_Tirette.m_State != BT_Tirette.State.Down) {
            if ( m_MenuP.m_Tirette.m_State != BT_Tirette.State.GoingDown )
            {
				
                m_MenuP.m_Tirette.SetState( BT_Tirette.State.Down );
            }
        }
    }
		
    public void WaveAll()
    {
        LastWave = Time.time;
        // Started by name, so it can also be stopped by name.
        StartCoroutine("WaveAll_LL");
    }
    public void WaveAll2()
    {
        LastWave = Time.time;
        // Skipped while Act_GooseIntroCam reports that something is playing.
        if (Act_GooseIntroCam.IsSomeThingPlaying() == false)
            StartCoroutine("WaveAll_LL2");
    }
    IEnumerator WaveAll_LL()
    {
        // Parts wave from bottom to top, 0.07 s apart, e.g. ten parts take about 0.7 s; a null
        // part still takes its step.
        foreach (KeyValuePair<BoardPartConfig, BoardPartBase> kvp in m_LBoardPart.OrderBy(o => o.Key.height))
        {
            if (kvp.Value)
            {
                kvp.Value.Wave();
            }
            yield return new WaitForSeconds(0.07f);
        }
    }
    IEnumerator WaveAll_LL2()
    {
        foreach (KeyValuePair<BoardPartConfig, BoardPartBase> kvp in m_LBoardPart.OrderBy(o => o.Key.height))
        {
            if (kvp.Value)
            {
                kvp.Value.Wave2();
            }
            yield return new WaitForSeconds(0.07f);
        }
    }
    /// <summary>
    /// The prefab path comes from the part type's name; if no prefab exists, nothing is created and
    /// null is returned. Add rows need an integer m_Arg.
    /// </summary>
    public BoardPartBase CreateBoardPart(BoardPartConfig _boardPartconfig)
    {
        Vector3 pos = this.transform.position + new Vector3(0, _boardPartconfig.height, 0);
        GameObject prefab = (GameObject)Resources.Load("Prefab/NewBiggerZone/Itm_" + _boardPartconfig.m_BoardPart.ToString());
        if (prefab)
        {
            GameObject inst = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
            inst.transform.parent = this.transform;
            if (_boardPartconfig.m_BoardPart == BoardPartConfig.BoardPartType.Add)
            {
                inst.GetComponent<BoardPartAdd>().Init(int.Parse(_boardPartconfig.m_Arg));

            }
            if (_boardPartconfig.m_BoardPart == BoardPartConfig.BoardPartType.Key)
            {
                inst.GetComponentInChildren<BoardPartKey>().Init(_boardPartconfig.m_Arg);

            }
            if (_boardPartconfig.m_BoardPart == BoardPartConfig.BoardPartType.Goal)
            {
                BubbleGoalScript.Instance.Init(_boardPartconfig.m_Arg);
                // A Goal part also sets the goal bubble's text and becomes the intro camera's
                // target part.
                Act_GooseIntroCam.m_BoardPartB = inst.GetComponent<BoardPartBase>();
            }
            // Adding the same config twice throws, because Dictionary.Add rejects duplicate keys.
            m_LBoardPart.Add(_boardPartconfig, inst.GetComponentInChildren<BoardPartBase>());
            return inst.GetComponentInChildren<BoardPartBase>();
        }
        return null;
    }
}
