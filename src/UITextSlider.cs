/*
 * Shows the slider value with m_Sufix appended, so 50 with "%" gives "50%". Refresh must be called
 * whenever the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextSlider : MonoBehaviour {

    [SerializeField]
    private Slider m_Slider;
    [SerializeField]
    private Text m_Text;
    [SerializeField]
    private string m_Sufix;

    public void Refresh()
    {
        m_Text.text = m_Slider.value.ToString() + m_Sufix;
    }
}
