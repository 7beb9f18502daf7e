/*
 * Holds the settings that ToolBox.Configure reads and ToolBox.GetConfig fills, with defaults set
 * in the constructor. Four plug flags start false because Configure reads indices 0 to 3, and a
 * ForcedValue of -1 tells Configure to keep the box's own value.
 */
using System.Collections.Generic;

using UnityEngine;


public class ToolBoxConfig : IConfig { 
    public ToolBoxConfig() {
        ToolBoxName = "ToolBox";
        LTool = new List<string>();
        EnableEmpty = false;
        LBouchonState = new List<bool>();
        LBouchonState.Add(false);
        LBouchonState.Add(false);
        LBouchonState.Add(false);
        LBouchonState.Add(false);
        // Default scale; Configure applies it as the box's local scale.
        Scale = new Vector3(1.83f, 1.83f, 1.0f);
        ForcedValue = -1;
        MergeTool = false;
    }
    #region IConfig
    public string PrefabName {
        get;
        set;
    }
    public string RootObject {
        get;
        set;
    }
    public Vector3 Position {
        get;
        set;
    }
    public Vector3 Scale {
        get;
        set;
    }
    public Vector3 GUIAnchor {
        get;
        set;
    }
    #endregion IConfig
    #region ToolBoxSpecific
    public string ToolBoxName {
        get;
        set;
    }
    public List<string> LTool {
        get;
        set;
    }
    public string CurrentTool {
        get;
        set;
    }
    public List<bool> LBouchonState {
        get;
        set;
    }
    public bool EnableEmpty {
        get;
        set;
    } 
    public bool MergeTool {
        get; set;
    }
    public int ForcedValue {
        get; set;
    }
    #endregion ToolBoxSpecific
}
