/*
 * Makes a test panel that speaks the number typed in an input field.
 */
using UnityEngine;

public class BT_SayNumber : MonoBehaviour {

    public UnityEngine.UI.InputField m_Input;


    public void Start()
    {
        m_Input.text = "12567";
    }

    public void SayNumber()
    {
        string str = m_Input.text;

        int value = 0;
        // Text that is not a number, or is outside the int range, is ignored.
        if(int.TryParse(str, out value))
        {
            NbrSoundMgr.PlayNumber(value, NbrSoundMgr.Option.WIN);
        }
    }

    void Update()
    {
        // NbrSoundMgr is static and needs its Update called each frame to play.
        NbrSoundMgr.Update();
    }
}
