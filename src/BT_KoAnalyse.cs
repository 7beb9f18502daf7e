/*
 * Steps through the sample files listed in a shared KoFile and shows the file's name, its
 * annotated target and its readability on named TextMesh objects. It runs the recognizer on the
 * file's point lists and shows the letter found, its scale and its percent. All state except
 * whichFile is static, so every instance (next, previous, reload) moves one shared cursor.
 * StartState reloads the file list for the current BT_Menu state. OnGUI draws the recognizer's
 * trajectories. In SeeResult it also lets the whichFile == 0 instance pick the letter, scale and
 * smoothing used for the next analysis.
 */
using System.Globalization;
using UnityEngine;


public class BT_KoAnalyse : MonoBehaviour
{
    /// <summary>
    /// Step added to the shared index on each click, e.g. 1 for next or -1 for previous; 0 re-shows
    /// the current file. Only instances with 0 build and draw the letter toolbar and fields.
    /// </summary>
    public int whichFile = 0;
    public static KoRecognition m_Reco = new KoRecognition();
    public static KoFile m_KoFile = new KoFile();
    public static int CurrentFile = 0;
    public static string CurrentFilename = string.Empty;

    /// <summary>
    /// Toolbar index into m_ALetterChoice; 0 is the "All" entry.
    /// </summary>
    private static int m_WhichLetter = 0;

    static private string[] m_ALetterChoice = null;

    static private float m_WhichScale = 1.6f;
    static private int m_WhichSmooth = 3;


    // Use this for initialization
    static public void StartState()
    {
        // Empties the list first, so in CompleteStat no directory is loaded and OnMouseDown
        // returns at once on its empty-list check.
        if (m_KoFile.m_LFiles != null)
        {
            m_KoFile.m_LFiles.Clear();
        }

        if (BT_Menu.m_State == BT_Menu.State.Annotation)
        {
            m_KoFile.StartFiles("RawData");
        }


        if (BT_Menu.m_State == BT_Menu.State.SeeResult)
        {
            m_KoFile.StartFiles("Error2");
        }

    }

    // Use this for initialization
    void Start()
    {
        // Loads RawData at start whatever the menu state is; StartState switches directories
        // later.
        m_KoFile.StartFiles("RawData");

        if (whichFile == 0)
        {
            // One slot more than the letter bank, because index 0 holds "All" and letter i goes to
            // i + 1.
            m_ALetterChoice = new string[KoLetterBk.Inst.m_LLetter.Count + 1];

            m_ALetterChoice[0] = "All";

            for (int i = 0; i < KoLetterBk.Inst.m_LLetter.Count; ++i)
            {
                m_ALetterChoice[i + 1] = KoLetterBk.Inst.m_LLetter[i].m_Name;
            }

        }


    }

    // Update is called once per frame
    void Update()
    {
    }


    public void OnMouseDown()
    {
        if (m_KoFile.m_LFiles.Count == 0)
        {
            return;
        }

        // Wraps the index both ways. With 5 files, 0 + (-1) = -1, then +5 gives 4, and 4 % 5 = 4.
        // With 4 + 1 = 5, 5 % 5 = 0. The single +Count correction covers steps no lower than
        // -Count.
        CurrentFile += whichFile;
        if (CurrentFile < 0)
        {
            CurrentFile += m_KoFile.m_LFiles.Count;
        }
        CurrentFile = CurrentFile % m_KoFile.m_LFiles.Count;

        KoFile.Info infoFile = new KoFile.Info();

        string FullFilename = m_KoFile.m_LFiles[CurrentFile];
        CurrentFilename = FullFilename;
        Debug.Log("name = " + FullFilename);

        GameObject goText;

        goText = GameObject.Find("BT_FileName");
        TextMesh textmesh = goText.GetComponent<TextMesh>();

        // Shows the path without its first 32 characters; a path shorter than that makes Remove
        // throw.
        textmesh.text = FullFilename.Remove(0, 32);


        string strReadback = KoFile.ReadTxtInFile(FullFilename);

        infoFile.Parse(strReadback);

        goText = GameObject.Find("BT_NameTarget");
        textmesh = goText.GetComponent<TextMesh>();
        textmesh.text = "Target= " + infoFile.m_NameLetterTarget;

        goText = GameObject.Find("BT_ReadibilityTarget");
        textmesh = goText.GetComponent<TextMesh>();
        textmesh.text = "R = " + infoFile.m_ReadabilityTarget.ToString();

        // A chosen letter uses the scale and smoothing from the GUI fields. "All" always analyses
        // with 0, 1.0 and 3.
        if (m_WhichLetter != 0)
        {
            m_Reco.AnalyseLLPnt(infoFile.m_LLPnt, m_WhichLetter, m_WhichScale, m_WhichSmooth);
        }
        else
        {
            m_Reco.AnalyseLLPnt(infoFile.m_LLPnt, 0, 1.0f, 3);
        }

        goText = GameObject.Find("BT_NameFound2");
        textmesh = goText.GetComponent<TextMesh>();

        // -1 is the recognizer's no-match result; any other value indexes its letter bank.
        if (m_Reco.m_NumLetterFound == -1)
        {
            textmesh.text = "null";
        }
        else
        {
            textmesh.text = "Found= " + m_Reco.m_LetterBk.m_LLetter[m_Reco.m_NumLetterFound].m_Name;
        }

        goText = GameObject.Find("BT_ScaleFound2");
        textmesh = goText.GetComponent<TextMesh>();
        textmesh.text = "Scale = " + m_Reco.m_ScaleLetterFound.ToString();

        goText = GameObject.Find("BT_PercentFound2");
        textmesh = goText.GetComponent<TextMesh>();
        textmesh.text = "Percent = " + m_Reco.m_PercentLetterFound.ToString();
    }

    void OnGUI()
    {
        // Draw all trajectories
        m_Reco.GUIDraw();

        if (BT_Menu.m_State == BT_Menu.State.SeeResult)
        {
            if (whichFile == 0)
            {
                if (m_ALetterChoice != null)
                {
                    // The toolbar returns the clicked index each frame, and that index is used on
                    // the next click.
                    m_WhichLetter = GUI.Toolbar(new Rect(0f, 0f, Screen.width, 40f), m_WhichLetter, m_ALetterChoice);


                    string strScale = m_WhichScale.ToString(CultureInfo.InvariantCulture);

                    // The trailing '.' keeps the field editable as a decimal; float.TryParse accepts
                    // "2." as 2.
                    if (!strScale.Contains("."))
                    {
                        strScale += '.';
                    }

                    strScale = GUI.TextField(new Rect(Screen.width - 100, 40, 100, 40), strScale);


                    // Text that does not parse, e.g. a cleared field, sets the value to 0.
                    float.TryParse(strScale, NumberStyles.Float, CultureInfo.InvariantCulture, out m_WhichScale);



                    string strSmooth = m_WhichSmooth.ToString();

                    // Like the scale field, this one is rebuilt from the stored value each frame,
                    // so text that is not an integer reverts to 0.
                    strSmooth = GUI.TextField(new Rect(Screen.width - 100, 5 * 20, 100, 40), strSmooth);

                    int.TryParse(strSmooth, out m_WhichSmooth);
                }
            }
        }

    }



}
