/*
 * On click, clears the particle points of the four boxes named Box0 to Box3 through their
 * BT_Toolbox_Write component. Each frame it tints its own TextMesh red for 0.3 seconds after the
 * last click, then white.
 */
using UnityEngine;


public class BT_Clear : MonoBehaviour
{
    private float m_LastMouseDown = 0.0f;

    private void OnMouseDown()
    {
        m_LastMouseDown = Time.time;

        for (int i = 0; i < 4; ++i)
        {
            string LeNom = "Box" + i;
            GameObject goBox = GameObject.Find(LeNom);
            BT_Toolbox_Write ScriptBox = goBox.GetComponent<BT_Toolbox_Write>();

            ScriptBox.ClearLLPntParticle();
        }

    }

    void Update()
    {
        TextMesh TM = GetComponent<TextMesh>();
        // Compares elapsed time against the click time, so the red tint needs no timer or reset
        // step.
        if ((Time.time - m_LastMouseDown) < 0.3f)
        {
            TM.color = Color.red;
        }

        else
        {
            TM.color = Color.white;
        }
    }
}
