/*
 * Mirrors the linked warp's value. At 0 it hides the icon and text; otherwise it shows the number
 * and tints the icon with SWF_Ball's color for that value. Work happens only when the value
 * changes, and because m_Value starts at 0, nothing is shown until the warp reports a nonzero
 * value.
 */
using UnityEngine;

public class ToolboxOsmoseInfo : MonoBehaviour
{

    public BT_Toolbox_Warp m_BtW;
    public GameObject m_Render;
    public TextMesh m_Text;
    int m_Value;
    // Update is called once per frame
	void Update () {
        if (m_BtW.GetCurrentValue() != m_Value) {
            m_Value = m_BtW.GetCurrentValue();
            if (m_Value == 0) {
                m_Render.GetComponent<Renderer>().enabled = false;
                m_Text.GetComponent<Renderer>().enabled = false;
            } else {
                m_Render.GetComponent<Renderer>().enabled = true;
                m_Text.GetComponent<Renderer>().enabled = true;
                m_Text.text = m_Value.ToString();
                m_Render.GetComponent<Renderer>().material.SetColor("_TintColor", SWF_Ball.getColor(m_Value));
            }
        }
	}
}
