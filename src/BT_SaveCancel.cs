/*
 * On click in Annotation, deletes the file KoFile last saved. In SeeResult it deletes the shown
 * error file and its annotated original. The TextMesh flashes red for 0.3 seconds after each
 * click.
 */
using UnityEngine;


public class BT_SaveCancel : MonoBehaviour
{
    private float m_LastMouseDown = 0.0f;

    void OnMouseDown()
    {
        m_LastMouseDown = Time.time;

        if (BT_Menu.m_State == BT_Menu.State.Annotation)
        {
            // Delete the file last analysed
            if (KoFile.m_LastSavedFileName != string.Empty)
            {
                System.IO.File.Delete(KoFile.m_LastSavedFileName);
            }
        }

        if (BT_Menu.m_State == BT_Menu.State.SeeResult)
        {
            DestroyCurrentFile();
        }
    }

    public void DestroyCurrentFile()
    {
        string NewCurrentFilename = BT_KoAnalyse.CurrentFilename;

        System.IO.File.Delete(NewCurrentFilename);

        // Only Error2 paths have an original. ".../Error2/x.txt" maps to ".../AnnotedData/x.txt";
        // Replace changes every occurrence in the path.
        if (!NewCurrentFilename.Contains("Error2"))
        {
            return;
        }

        string NewOriginalFilename = NewCurrentFilename.Replace("Error2", "AnnotedData");
        System.IO.File.Delete(NewOriginalFilename);

    }



    // Update is called once per frame
    void Update()
    {
        TextMesh TM = GetComponent<TextMesh>();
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
