/*
 * A click stores this button's m_ThisNumTarget in the shared m_NumTarget, which the save buttons
 * use as the annotated target. It then recolours the labels: BT_TargetNope is red only for -1, and
 * among BT_Target0 to BT_Target9 only the matching one is red. With -1 all digit labels stay
 * white.
 */
using UnityEngine;


public class BT_TargetNum : MonoBehaviour
{
    public int m_ThisNumTarget;

    public static int m_NumTarget = 0;

    private void OnMouseDown()
    {
        m_NumTarget = m_ThisNumTarget;

        // "Nope" indicator
        GameObject goText = GameObject.Find("BT_TargetNope");
        TextMesh TM = goText.GetComponent<TextMesh>();

        if (m_NumTarget == -1)
        {
            TM.color = Color.red;
        }
        else
        {
            TM.color = Color.white;
        }

        // Number
        for (int i = 0; i < 10; i++)
        {
            GameObject goName;

            goName = GameObject.Find("BT_Target" + i);
            TM = goName.GetComponent<TextMesh>();
            TM.color = Color.white;

            if (i == m_NumTarget)
            {
                TM.color = Color.red;
            }
        }
    }
}
