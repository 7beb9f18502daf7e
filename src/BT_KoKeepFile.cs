/*
 * On click, re-reads the file shown by BT_KoAnalyse and overwrites its readability and target with
 * the current UI choices. It writes the result under the same file name into the Output folder of
 * the KoFile directory, then triggers the BT_Next button to show the following file.
 */
using UnityEngine;


public class BT_KoKeepFile : Touchable
{
    private void OnMouseDown()
    {
        string Filename = BT_KoAnalyse.CurrentFilename;

        Debug.Log(Filename);


        string strReadback = KoFile.ReadTxtInFile(Filename);

        KoFile.Info infoFile = new KoFile.Info();

        infoFile.Parse(strReadback);


        // Add readability
        string goName = "BT_Readability0";

        GameObject goText = GameObject.Find(goName);
        TextMesh textmesh = goText.GetComponent<TextMesh>();
        string Readability = textmesh.text;
        // Text such as "R2" yields the digit at index 1, here 2.
        infoFile.m_ReadabilityTarget = int.Parse(Readability[1].ToString());

        // Target num
        infoFile.m_NameLetterTarget = BT_TargetNum.m_NumTarget.ToString();


        // Copy the file in a new directory
        int i = 0, j = 0;
        // Finds the first separator, trying '\\' and then '/'; the loop then hops from '/' to '/'
        // only.
        i = Filename.IndexOf('\\');
        if (i == -1)
        {
            i = Filename.IndexOf('/');
        }

        // Find the last '/'
        int k = i;
        // For "C:/a/b/f.txt", i goes 2→3→5→7, so the cut starts at "f.txt". j caps the loop at 100
        // hops.
        while (k != -1 && (j++) < 100)
        {
            i = k + 1;
            k = Filename.IndexOf('/', i);
        }

        string ShortFilename = Filename.Substring(i);

        Debug.Log(ShortFilename);


        string path = BT_KoAnalyse.m_KoFile.GetDir();

        Debug.Log(path);

        string NewFullFilename = path + "/Output/" + ShortFilename;
        Debug.Log(NewFullFilename);
        KoFile.SaveTxtInFile(infoFile.ToString(), NewFullFilename);

        goText = GameObject.Find("BT_Next");
        BT_KoAnalyse koAnalyse = goText.GetComponent<BT_KoAnalyse>();

        koAnalyse.OnMouseDown();


    }
}
