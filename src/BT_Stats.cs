/*
 * Runs a batch evaluation of all annotated samples. A click loads the AnnotedData list, clears the
 * counters and empties the Error1 and Error2 folders. Each Update then parses one file, runs
 * recognition with fixed settings and passes the outcome to AddResult, which fills the counters
 * and the confusion matrix and copies mismatches into an error folder. The Update after the last
 * file writes a summary with the matrix to a timestamped file in Result.
 */
using UnityEngine;



public class BT_Stats : MonoBehaviour
{
    private KoFile m_KoFile = new KoFile();
    /// <summary>
    /// Confusion matrix indexed [target, recognised]. Digits 0-9 map to themselves; index 10 holds
    /// the "-1" target and the no-letter result.
    /// </summary>
    private int[,] m_MatrixRes = new int[11, 11];
    /// <summary>
    /// Starts at -1 so the first increment in Update lands on file 0.
    /// </summary>
    private int m_CurrentFile = -1;

    private int m_GlobalNum = 0;
    private int m_GlobalNumReco = 0;
    /// <summary>
    /// Error1 counts mismatches on samples with readability 1 that the recognizer rejected. Error2
    /// counts every other mismatch.
    /// </summary>
    private int m_GlobalNumGiveError1 = 0;
    private int m_GlobalNumGiveError2 = 0;

    /// <summary>
    /// Set by a click and cleared after the last file; clicks made during a run do nothing.
    /// </summary>
    bool m_DoAnalysis = false;

    static private KoRecognition m_Reco = new KoRecognition();

    private void ClearResult()
    {
        for (int i = 0; i < m_MatrixRes.GetLength(0); ++i)
        {
            for (int j = 0; j < m_MatrixRes.GetLength(1); ++j)
            {
                m_MatrixRes[i, j] = 0;
            }
        }

        m_GlobalNum = 0;
        m_GlobalNumReco = 0;
        m_GlobalNumGiveError1 = 0;
        m_GlobalNumGiveError2 = 0;

    }

    private void AddResult(KoFile.Info _info, string _Filename)
    {
        int NumTarget = 0;
        int NumRecognised = 0;

        // Recognition 
        if (_info.m_LetterFound == true)
        {
            string LetterFound = _info.m_NameLetterFound;
            // First character minus '0': the name "7" gives 7.
            NumRecognised = LetterFound[0] - '0';
        }
        else
        {
            // A  letter not created, but counted as misrecgnized.
            NumRecognised = 10;
        }

        bool bGiveError1 = false;
        bool bGiveError2 = false;
        int Readability = _info.m_ReadabilityTarget;
        string NameLetterTarget = _info.m_NameLetterTarget;
        // For "-1", '-' minus '0' is negative, so the next check remaps it to 10.
        NumTarget = NameLetterTarget[0] - '0';
        if (_info.m_NameLetterTarget == "-1")
        {
            NumTarget = 10;
        }


        // Add in the general result

        ++m_GlobalNum;

        if (NumTarget == NumRecognised)
        {
            ++m_GlobalNumReco;
        }
        else
        {
            if (Readability == 1)
            {
                // "10" is the value Update writes when no letter was found.
                if (_info.m_NameLetterFound == "null" || _info.m_NameLetterFound == "10")
                {
                    ++m_GlobalNumGiveError1;
                    bGiveError1 = true;
                }
                else
                {
                    ++m_GlobalNumGiveError2;
                    bGiveError2 = true;
                }
            }
            else
            {
                ++m_GlobalNumGiveError2;
                bGiveError2 = true;
            }
        }


        // Add in Matrix of confusion
        if (bGiveError1 == false)
        {
            ++m_MatrixRes[NumTarget, NumRecognised];
        }

        // Create a copy file in another directory for a quick check
        if (bGiveError1 == true || bGiveError2 == true)
        {
            if (_Filename != null && _Filename != string.Empty)
            {
                string errorDir;
                if (bGiveError1 == true)
                {
                    errorDir = _Filename.Replace("AnnotedData", "Error1");
                }
                else
                {
                    errorDir = _Filename.Replace("AnnotedData", "Error2");
                }

                // File.Copy does not overwrite, so a run relies on the click having emptied these
                // folders first.
                System.IO.File.Copy(_Filename, errorDir);
            }
        }



    }

    void SaveResult()
    {
        string StrResult = string.Empty;

        StrResult += "NbNum = " + m_GlobalNum + "\r\n";
        // m_GlobalNum is at least 1 here, since a run only starts with a non-empty list. For
        // example, 45 of 50 prints 0.9.
        StrResult += "NbNumReco = " + m_GlobalNumReco + "   % = " + (float)(m_GlobalNumReco) / m_GlobalNum + "\r\n";
        StrResult += "NbNumError2 = " + m_GlobalNumGiveError2 + "   % = " + (float)(m_GlobalNumGiveError2) / m_GlobalNum + "\r\n";
        StrResult += "NbNumError1 = " + m_GlobalNumGiveError1 + "   % = " + (float)(m_GlobalNumGiveError1) / m_GlobalNum + "\r\n";
        StrResult += "\r\n";


        // Add array 
        for (int i = 0; i < m_MatrixRes.GetLength(0); ++i)
        {
            // Each row is the target index followed by 11 counts, each ending in ";\t".
            StrResult += i.ToString() + "\t\t:";
            for (int j = 0; j < m_MatrixRes.GetLength(1); ++j)
            {
                StrResult += m_MatrixRes[i, j].ToString() + ";\t";
            }
            StrResult += "\r\n";
        }

        // Save file
        string saveName = "Res_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
        // The name has one-second resolution, so each run gets its own file unless two finish in
        // the same second.
        KoFile.SaveTxtInFile(StrResult, m_KoFile.GetDir() + "/Result/" + saveName + ".txt");

    }

    private void EmptyDir(string Dirname)
    {
        string[] LFile = System.IO.Directory.GetFiles(Dirname);
        for (int i = 0; i < LFile.Length; ++i)
        {
            System.IO.File.Delete(LFile[i]);
        }
    }

    private void OnMouseDown()
    {
        if (m_DoAnalysis == false)
        {
            m_KoFile.StartFiles("AnnotedData");
            if (m_KoFile.m_LFiles.Count == 0)
            {
                return;
            }

            m_CurrentFile = -1;
            m_DoAnalysis = true;
            ClearResult();

            // Empty the Directory of Error and Good DB
            EmptyDir(m_KoFile.GetDir() + "/Error1");
            EmptyDir(m_KoFile.GetDir() + "/Error2");

        }
    }


    // Update is called once per frame
    void Update()
    {
        if (m_DoAnalysis == true)
        {
            // One file per frame. N files take N + 1 Updates, and the last writes the summary.
            m_CurrentFile++;
            if (m_CurrentFile >= m_KoFile.m_LFiles.Count)
            {
                // Finish DB
                m_CurrentFile = -1;
                m_DoAnalysis = false;

                // Save the result
                SaveResult();
            }
            else
            {
                KoFile.Info infoFile = new KoFile.Info();

                string FullFilename = m_KoFile.m_LFiles[m_CurrentFile];

                string strReadback = KoFile.ReadTxtInFile(FullFilename);

                infoFile.Parse(strReadback);


                // Recognition
                m_Reco.AnalyseLLPnt(infoFile.m_LLPnt, 0, 1.0f, 3);

                // -1 from the recognizer means no letter; any other value indexes its letter bank.
                infoFile.m_LetterFound = ((m_Reco.m_NumLetterFound == -1) ? (false) : (true));

                if (infoFile.m_LetterFound == true)
                {
                    infoFile.m_NameLetterFound = m_Reco.m_LetterBk.m_LLetter[m_Reco.m_NumLetterFound].m_Name;
                }
                else
                {
                    // Sentinel that AddResult maps to column 10 and treats as a rejection.
                    infoFile.m_NameLetterFound = "10";
                }

                infoFile.m_ScaleLetterFound = m_Reco.m_ScaleLetterFound;


                // save result
                AddResult(infoFile, m_KoFile.m_LFiles[m_CurrentFile]);
            }
        }
    }



}
