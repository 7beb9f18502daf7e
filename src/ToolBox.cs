/*
 * Runs one tool selector. It keeps an ordered list of allowed tools, which InitTools starts with
 * Empty, plus a current index into that list and one GameObject per tool, of which only the
 * current one is shown. Clicking the wheel calls GetNextTool, which cycles the index and shows the
 * matching tool; the wheel is visible only when the list holds more than one entry. Four plug
 * objects follow stored flags, and their holder is shown only while Block or Ball is current.
 * Awake builds the tool map and the list from the editor-set tools and registers the box by name
 * with ToolBoxMgr; Configure and GetConfig convert between this state and a ToolBoxConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class ToolBox : MonoBehaviour, IConfigurable
{
    public enum ToolBoxType
    {
        Empty,
        PipeRod,
        Block,
        Ball,
        Write,
        PorteOsmose,
        Trash,
        TrashItem,
        Item,
        PipeRodDestructor,
        RodFaceU,
        RodFaceD,
        RodFaceC,
        RodFaceM,
        RodFaceUSpecific,
        RodFaceUWood,
        RodFaceUStone,
        RodFaceUMetal,
        BallFaceU,
        BallFaceUSpecific
    }
    [SerializeField]
    string m_ToolBoxName;
    [SerializeField]
    GameObject m_Roue;
    [SerializeField]
    GameObject m_PipeRod;
    [SerializeField]
    GameObject m_PipeRodDestructor;
    [SerializeField]
    GameObject m_Block;
    [SerializeField]
    GameObject m_Ball;
    [SerializeField]
    GameObject m_Write;
    [SerializeField]
    GameObject m_Bouchons;
    [SerializeField]
    GameObject m_PorteOsmose;
    [SerializeField]
    GameObject m_Trash;
    [SerializeField]
    GameObject m_TrashItem;
    [SerializeField]
    GameObject m_ItemWarp;
    [SerializeField]
    GameObject m_RodFaceU;
    [SerializeField]
    GameObject m_RodFaceD;
    [SerializeField]
    GameObject m_RodFaceC;
    [SerializeField]
    GameObject m_RodFaceM;
    [SerializeField]
    GameObject m_RodFaceUSpecific;
    [SerializeField]
    GameObject m_RodFaceUWood;
    [SerializeField]
    GameObject m_RodFaceUStone;
    [SerializeField]
    GameObject m_RodFaceUMetal;
    [SerializeField]
    GameObject m_BallFaceU;
    [SerializeField]
    GameObject m_BallFaceUSpecific;
    /// <summary>
    /// Pushed into both Specific tool objects at startup, and again when a config supplies a value
    /// other than -1.
    /// </summary>
    [SerializeField]
    int m_ForcedValue = 1;
    private ToolBoxType m_CurrentTool;
    /// <summary>
    /// Position of m_CurrentTool inside m_LState; GetNextTool advances it.
    /// </summary>
    private int m_CurrentIndex;

    /// <summary>
    /// Tools set in the editor; Init seeds the live list from it, and GetConfig saves it outside
    /// play mode.
    /// </summary>
    [SerializeField]
    private List<ToolBoxType> m_DesignersState = new List<ToolBoxType>();

    /// <summary>
    /// One flag per plug, indices 0 to 3 matching the children Bouchon_0 to Bouchon_3.
    /// </summary>
    private bool[] m_BouchonState = new bool[4];

    private List<ToolBoxType> m_LState = new List<ToolBoxType>();

    /// <summary>
    /// Empty has no entry here, so selecting Empty hides every tool object.
    /// </summary>
    private Dictionary<ToolBoxType, GameObject> m_DTools = new Dictionary<ToolBoxType, GameObject>();
    public bool EnableEmpty {
        get { return m_EnableEmpty; }
        set { m_EnableEmpty = value; }
    }
    [SerializeField]
    bool m_EnableEmpty = true;
    void Awake() {
        // Init runs before registration, so the box is registered under its serialized name;
        // Configure later changes m_ToolBoxName without registering again.
        Init();
        // Register to the mngr
        ToolBoxMgr.RegisterToolBox(m_ToolBoxName, this);
    }
    #region Public
    private void Init() {
        // Register the tools
        m_DTools.Clear();
        // The Clear above lets Init run again, because Dictionary.Add throws on a key that is
        // already present.
        m_DTools.Add(ToolBoxType.PipeRod, m_PipeRod);
        m_DTools.Add(ToolBoxType.Block, m_Block);
        m_DTools.Add(ToolBoxType.Ball, m_Ball);
        m_DTools.Add(ToolBoxType.Write, m_Write);
        m_DTools.Add(ToolBoxType.Trash, m_Trash);
        m_DTools.Add(ToolBoxType.PorteOsmose, m_PorteOsmose);
        m_DTools.Add(ToolBoxType.TrashItem, m_TrashItem);
        m_DTools.Add(ToolBoxType.Item, m_ItemWarp);
        m_DTools.Add(ToolBoxType.PipeRodDestructor, m_PipeRodDestructor);
        m_DTools.Add(ToolBoxType.RodFaceU, m_RodFaceU);
        m_DTools.Add(ToolBoxType.RodFaceD, m_RodFaceD);
        m_DTools.Add(ToolBoxType.RodFaceC, m_RodFaceC);
        m_DTools.Add(ToolBoxType.RodFaceM, m_RodFaceM);
        m_DTools.Add(ToolBoxType.RodFaceUSpecific, m_RodFaceUSpecific);
        m_DTools.Add(ToolBoxType.RodFaceUWood, m_RodFaceUWood);
        m_DTools.Add(ToolBoxType.RodFaceUStone, m_RodFaceUStone);
        m_DTools.Add(ToolBoxType.RodFaceUMetal, m_RodFaceUMetal);
        m_DTools.Add(ToolBoxType.BallFaceU, m_BallFaceU);
        m_DTools.Add(ToolBoxType.BallFaceUSpecific, m_BallFaceUSpecific);

        // Init the tools
        InitTools(m_DesignersState.ToArray());

        // Starts with every plug flag off; this also refreshes the plugs for the tool InitTools
        // just chose.
        this.SetBouchonState(false, false, false, false);

        // We force the value of the ToolBoxSpecific
        m_RodFaceUSpecific.GetComponent<BT_ToolBox_Specific>().Refresh(m_ForcedValue);
        m_BallFaceUSpecific.GetComponent<BT_ToolBox_Specific>().Refresh(m_ForcedValue);
    }
    public void SetBouchonState(bool _bouchon_1, bool _bouchon_2, bool _bouchon_3, bool _bouchon_4) {
        m_BouchonState[0] = _bouchon_1;
        m_BouchonState[1] = _bouchon_2;
        m_BouchonState[2] = _bouchon_3;
        m_BouchonState[3] = _bouchon_4;
        RefreshBouchon();
    }

    #endregion Public
    #region Private
    /// <summary>
    /// Show / Hide Roue
    /// </summary>
    void RefreshTool() {
        // Visible only with Empty plus at least one tool, because there is otherwise nothing to
        // cycle to.
        m_Roue.GetComponent<Renderer>().enabled = m_LState.Count > 1;
        m_Roue.GetComponent<Collider>().enabled = m_LState.Count > 1;
    }
    /// <summary>
    /// Return the Enum's corresponding to the Enum string
    /// </summary>
    /// <param name="_tools"></param>
    /// <returns></returns>
    List<ToolBoxType> GetToolsType(params string[] _tools) {
        // Each string must exactly match an enum name; unknown strings are dropped and input order
        // is kept, so ["Ball", "Foo", "Block"] gives [Ball, Block].
        List<ToolBoxType> lRes = new List<ToolBoxType>();
        for (int i = 0; i < _tools.Length; ++i) {
            foreach (ToolBoxType tbt in Enum.GetValues(typeof(ToolBoxType))) {
                if (_tools[i] == tbt.ToString()) {
                    lRes.Add(tbt);
                } else {

                }
            }
        }
        return lRes;
    }
    #endregion Private

    #region Public
    /// <summary>
    /// Initialize the tools allowed for this instance of the toolbox
    /// </summary>
    /// <param name="_tools"></param>
    public void InitTools(params ToolBoxType[] _tools) {
        // Clear the state of the toolbox
        m_LState.Clear();
        // Empty goes first so that index 0 always means no tool, which GetNextTool relies on.
        m_LState.Add(ToolBoxType.Empty);
        // Add tools
        AddTools_LL(_tools);
        // Choose the first tool of the toolbox
        if (m_EnableEmpty || _tools.Length == 0) {
            SetCurrentTool(ToolBoxType.Empty);
        } else {
            // When Empty is disabled and tools were given, the box starts on the first tool passed
            // in.
            SetCurrentTool(_tools[0]);
        }
        RefreshTool();
    }
    void ActiveToolBox(bool _value) {
        this.gameObject.SetActive(_value);
    }
    /// <summary>
    /// Internal fct
    /// </summary>
    /// <param name="_tools"></param>
    void AddTools_LL(params ToolBoxType[] _tools) {
        for (int i = 0; i < _tools.Length; ++i) {
            // Skips tools already in the list, so this path adds no repeats.
            if (!m_LState.Contains(_tools[i])) {
                // Add tool
                m_LState.Add(_tools[i]);
            }
        }
    }
    /// <summary>
    /// Add _tools to the toolbox and update it
    /// </summary>
    /// <param name="_tools"></param>
    public void AddTools(params ToolBoxType[] _tools) {
        // Unlike AddTools_LL, this appends without checking for repeats, then resets the selection
        // to Empty.
        for (int i = 0; i < _tools.Length; ++i) {
            // Add tool
            m_LState.Add(_tools[i]);
        }
        SetCurrentTool(ToolBoxType.Empty);
        RefreshTool();
    }
    /// <summary>
    /// Internal fct
    /// </summary>
    /// <param name="_tools"></param>
    void RemoveTools_LL(params ToolBoxType[] _tools) {
        for (int i = 0; i < _tools.Length; ++i) {
            // Empty is never removed, so index 0 stays put; List.Remove drops only the first
            // occurrence of each tool.
            if (_tools[i] != ToolBoxType.Empty) {
                m_LState.Remove(_tools[i]);
            }
        }
        SetCurrentTool(ToolBoxType.Empty);
        RefreshTool();
    }
    /// <summary>
    /// Set the current tool of the toolbox
    /// </summary>
    /// <param name="_tool"></param>
    public void SetCurrentTool(ToolBoxType _tool) {
        // Check that the tool exist
        if (m_LState.Contains(_tool)) {
            // update Render for Tools
            // Hide All
            foreach (ToolBoxType tbt in m_DTools.Keys) {
                // Every mapped object is hidden first, so no more than one tool is visible
                // afterwards.
                m_DTools[tbt].SetActive(false);
            }
            m_CurrentTool = _tool;
            m_CurrentIndex = m_LState.IndexOf(_tool);
            // Show current
            if (_tool != ToolBoxType.Empty) {
                m_DTools[_tool].SetActive(true);
            }
        }
        // Runs even when the requested tool is not in the list, in which case the selection stays
        // as it was.
        RefreshBouchon();
    }
    public void ClearAllTools() {
        // Only these four tool types are removed; other tools stay, and the selection returns to
        // Empty.
        RemoveTools_LL(ToolBoxType.PipeRod, ToolBoxType.Block, ToolBoxType.Ball, ToolBoxType.Write);
    }

    void RefreshBouchon() {
        // Controls only the holder's visibility; the per-plug flags below are applied either way.
        switch (m_CurrentTool) {
            case ToolBoxType.Block:
            case ToolBoxType.Ball:
                m_Bouchons.SetActive(true);
                break;

            default:
                m_Bouchons.SetActive(false);
                break;
        }
        // Refresh Bouchon State
        m_Bouchons.transform.FindChild("Bouchon_0").gameObject.SetActive(m_BouchonState[0]);
        m_Bouchons.transform.FindChild("Bouchon_1").gameObject.SetActive(m_BouchonState[1]);
        m_Bouchons.transform.FindChild("Bouchon_2").gameObject.SetActive(m_BouchonState[2]);
        m_Bouchons.transform.FindChild("Bouchon_3").gameObject.SetActive(m_BouchonState[3]);
    }
    /// <summary>
    /// Switch to the next tools. Use when we clic on the Wheel
    /// </summary>
    public void GetNextTool() {
        // Wraps around, and skips Empty when it is disabled. For [Empty, PipeRod, Block] at index
        // 2, 3 % 3 = 0 becomes 1, which selects PipeRod. With only Empty in the list the index
        // stays 0.
        m_CurrentIndex++;
        m_CurrentIndex %= m_LState.Count;
        if (m_CurrentIndex == 0 && !m_EnableEmpty && m_LState.Count > 1) {
            m_CurrentIndex++;
        }
        SetCurrentTool(m_LState[m_CurrentIndex]);
    }
    #endregion Public

    public string GetName() {
        return m_ToolBoxName;
    }
    public void OnDestroy() {
        ToolBoxMgr.UnRegisterToolBox(this);
    }
    #region IConfigurable

    public bool CanConfig(IConfig _conf) {
        return _conf is ToolBoxConfig;
    }
    public void Configure(IConfig _config) {
        ToolBoxConfig tbConf = _config as ToolBoxConfig;
        m_ToolBoxName = tbConf.ToolBoxName;
        // The parent changes only when an object with the configured root name exists.
        if (GameObject.Find(tbConf.RootObject) != null) {
            this.gameObject.transform.parent = GameObject.Find(tbConf.RootObject).transform;
        }
        this.transform.localScale = tbConf.Scale;
        this.transform.position = tbConf.Position;
        if (gameObject.GetComponent<GUIAnchor>() != null) {
            gameObject.GetComponent<GUIAnchor>().m_ViewportPosition = tbConf.GUIAnchor;
            gameObject.GetComponent<GUIAnchor>().m_CamName = tbConf.RootObject;
        }

        // Set State
        m_EnableEmpty = tbConf.EnableEmpty;
        // Indices 0 to 3 are read next, so the config list needs at least four flags.
        m_BouchonState = tbConf.LBouchonState.ToArray();
        this.SetBouchonState(m_BouchonState[0], m_BouchonState[1], m_BouchonState[2], m_BouchonState[3]);
        RefreshBouchon();

        m_DesignersState.Clear();
        // Names are parsed back with GetToolsType. When Empty is not allowed, its first occurrence
        // is removed, although InitTools still puts Empty back at index 0.
        m_DesignersState = GetToolsType(tbConf.LTool.ToArray());
        if (!m_EnableEmpty) {
            m_DesignersState.Remove(ToolBoxType.Empty);
        }
        InitTools(m_DesignersState.ToArray());
        List<ToolBoxType> newCurrentTool = this.GetToolsType(tbConf.CurrentTool);
        // Applied only if the name parses to a tool other than Empty. If that tool is not in the
        // list, m_CurrentTool is still overwritten, but the shown object and the index stay as
        // they were.
        if (newCurrentTool.Count > 0 && newCurrentTool[0] != ToolBoxType.Empty) {
            m_CurrentTool = newCurrentTool[0];
            this.SetCurrentTool(m_CurrentTool);
        }
        // A value of -1 leaves the forced value unchanged.
        if (tbConf.ForcedValue != -1) {
            m_ForcedValue = tbConf.ForcedValue;
            // We force the value of the ToolBoxSpecific
            m_RodFaceUSpecific.GetComponent<BT_ToolBox_Specific>().Refresh(m_ForcedValue);
            m_BallFaceUSpecific.GetComponent<BT_ToolBox_Specific>().Refresh(m_ForcedValue);
        }
    }
    public IConfig GetConfig() {
        ToolBoxConfig config = new ToolBoxConfig();
        config.Scale = this.transform.localScale;
        config.Position = this.transform.position;
        if (this.gameObject.GetComponent<GUIAnchor>() != null) {
            config.GUIAnchor = this.gameObject.GetComponent<GUIAnchor>().m_ViewportPosition;
        }
        if (this.transform.parent != null) {
            // Only the parent's name is stored; Configure finds it again with GameObject.Find.
            config.RootObject = this.transform.parent.name;
        }
        config.PrefabName = "ToolBox";

        // Additionnal Info
        config.ToolBoxName = m_ToolBoxName;
        config.LBouchonState = m_BouchonState.ToList<bool>();
        List<string> lTools = new List<string>();
        // Outside play mode the editor list is saved; in play mode the live list is saved,
        // including its leading Empty.
        if (!Application.isPlaying) {     // Config Mode
            for (int i = 0; i < m_DesignersState.Count; ++i) {
                lTools.Add(m_DesignersState[i].ToString());
            }
        } else {    // PlayMode
            for (int i = 0; i < m_LState.Count; ++i) {
                lTools.Add(m_LState[i].ToString());
            }
        }
        config.LTool = lTools;
        config.EnableEmpty = this.EnableEmpty;
        config.CurrentTool = m_CurrentTool.ToString();
        config.ForcedValue = this.m_ForcedValue;

        return config;
    }

    #endregion IConfigurable
}
