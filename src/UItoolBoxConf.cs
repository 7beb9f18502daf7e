/*
 * Converts one toolbox panel's toggles and slider into a ToolBoxConfig; the name and forced value
 * are always taken from the fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UItoolBoxConf : MonoBehaviour
{
    [SerializeField]
    string m_Namee;
    [SerializeField]
    Toggle m_IsActive;
    [SerializeField]
    Toggle m_IsRod;
    [SerializeField]
    Toggle m_Random;
    [SerializeField]
    Toggle m_Tap;
    [SerializeField]
    Toggle m_Transfo;
    [SerializeField]
    Slider m_ForceValue;

    public ToolBoxConfig GetToolBoxConfig()
    {
        ToolBoxConfig toReturn = new ToolBoxConfig();
        toReturn.ToolBoxName = m_Namee;
        // The slider value is truncated to an int, so 3.7 becomes 3.
        toReturn.ForcedValue = (int)m_ForceValue.value;
        // When the panel is active, exactly one tool is added. An on Tap toggle takes precedence
        // over Transfo, and either may be unassigned. Otherwise the Rod toggle chooses between the
        // Specific rod and ball tools. An inactive panel ends with an empty LTool.
        if(m_IsActive.isOn)
        {
            if(m_Tap != null && m_Tap.isOn)
            {
                if(m_IsRod.isOn)
                {
                    toReturn.LTool.Add(ToolBox.ToolBoxType.RodFaceU.ToString());
                }
                else
                {
                    toReturn.LTool.Add(ToolBox.ToolBoxType.BallFaceU.ToString());
                }
            }
            else if(m_Transfo != null && m_Transfo.isOn)
            {
                toReturn.LTool.Add(ToolBox.ToolBoxType.PorteOsmose.ToString());
            }
            else
            {
                if (m_IsRod.isOn)
                {
                    toReturn.LTool.Add(ToolBox.ToolBoxType.RodFaceUSpecific.ToString());
                }
                else
                {
                    toReturn.LTool.Add(ToolBox.ToolBoxType.BallFaceUSpecific.ToString());
                }
            }
        }
        else
        {
            toReturn.LTool.Clear();
        }

        return toReturn;
    }
}
