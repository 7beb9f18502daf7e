using UnityEngine;


public class BT_SaveInfo : MonoBehaviour
{
    static public int m_NbLastResult = 0;
    public bool m_GoToNext = false;

    private float m_LastMouseDown = 0.0f;

    void OnMouseDown()
    {
        m_LastMouseDown = Time.time;

        // Nb result
        m_NbLastResult = 0;

        // Add readability
        string goName = "BT_Readability";

        GameObject goText = GameObject.Find(goName);
        TextMesh textmesh = goText.GetComponent<TextMesh>();
        string Readability = textmesh.text;
        // Takes the digit after "R" in the label, e.g. "R1" gives 1.
        int r = int.Parse(Readability[1].ToString());

        BT_KoAnalyse.m_Reco.SaveResultLocal("AnnotedData", BT_TargetNum.m_NumTarget.ToString(), r);
        m_NbLastResult = 1;



        // The file will be removed for the directory until next time.
        string oldFilename = BT_KoAnalyse.m_KoFile.m_LFiles[BT_KoAnalyse.CurrentFile];
        // The raw sample is moved to RawDataTmp so the next listing of RawData no longer includes
        // it.
        string newFilename = oldFilename.Replace("RawData", "RawDataTmp");
        Debug.Log(newFilename);

        System.IO.File.Move(oldFilename, newFilename);
        // It leaves the tool's list too; the index steps back so the next sample is the one that followed.
        BT_KoAnalyse.m_KoFile.m_LFiles.RemoveAt(BT_KoAnalyse.CurrentFile--);





        // The next sample is loaded only after the move, so the current index stays correct.
        if (m_GoToNext == true)
        {
            goText = GameObject.Find("BT_Next");
            BT_KoAnalyse koAnalyse = goText.GetComponent<BT_KoAnalyse>();
            koAnalyse.OnMouseDown();
        }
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
