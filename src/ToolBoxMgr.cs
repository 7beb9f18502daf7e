/*
 * Static name-to-ToolBox registry. Registering a name already taken is ignored, so the first box
 * keeps it, and looking up an unknown name returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToolBoxMgr
{
    static Dictionary<string, ToolBox> m_DToolBoxs = new Dictionary<string, ToolBox>();

    public static ToolBox GetToolBox(string _name) {
        if (m_DToolBoxs.ContainsKey(_name)) {
            return m_DToolBoxs[_name];
        }
        return null;
    }

    public static void RegisterToolBox(string _name, ToolBox _tb) {
        if (!m_DToolBoxs.ContainsKey(_name)) {
            m_DToolBoxs.Add(_name, _tb);
        }
    }

    public static void UnRegisterToolBox(ToolBox _tb) {
        if (m_DToolBoxs.ContainsValue(_tb)) {
            // Acts only when this instance is present, and removes the entry keyed by the box's
            // current GetName().
            m_DToolBoxs.Remove(_tb.GetName());
        }
    }
}
