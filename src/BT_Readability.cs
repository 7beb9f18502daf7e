/*
 * A click swaps the TextMesh text between "R1" and "R2"; other text is left as is.
 */
using UnityEngine;


public class BT_Readability : MonoBehaviour
{
    void OnMouseDown()
    {
        TextMesh TM = GetComponent<TextMesh>();
        string Value = TM.text;

        if (Value == "R1")
        {
            TM.text = "R2";
        }

        // Tests the saved Value, not the new text, so one click swaps only once.
        if (Value == "R2")
        {
            TM.text = "R1";
        }

    }






    // Update is called once per frame
    void Update()
    {



    }


}
