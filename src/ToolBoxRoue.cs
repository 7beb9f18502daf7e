/*
 * Forwards a click on the wheel to its ToolBox's GetNextTool.
 */
using UnityEngine;

public class ToolBoxRoue : MonoBehaviour
{
    [SerializeField]
    ToolBox m_ToolBox;

    private void OnMouseDown() {
        m_ToolBox.GetNextTool();
    }
}
