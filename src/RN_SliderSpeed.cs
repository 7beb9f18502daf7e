#region

using UnityEngine;
using UnityEngine.UI;

#endregion

public class RN_SliderSpeed : MonoBehaviour
{
    public Slider m_Slider;

    // Use this for initialization
    private void Start()
    {
        // The slider starts from the runner's current speed so the first Update writes nothing
        // new.
        m_Slider.value = NewPerso.Instance.m_SpeedX;
    }

    // Update is called once per frame
    private void Update()
    {
        // The slider is ignored while the intro animation runs, so that animation keeps control of
        // the speed.
        if (!NewPerso.Instance.m_IntroAnimIsPlaying)
        {
            NewPerso.Instance.m_SpeedX = m_Slider.value;
        }
    }
}
