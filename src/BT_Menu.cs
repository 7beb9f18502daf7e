/*
 * A click cycles the tool through Annotation, CompleteStat and SeeResult, shows the state name on
 * its TextMesh, and toggles four scene objects found by name. The annotation and result states
 * also reload BT_KoAnalyse's file list, and the statistics state shows only the BT_Stats object.
 */
using UnityEngine;


public class BT_Menu : MonoBehaviour
{
    public enum State
    {
        Annotation,
        CompleteStat,
        SeeResult,
    }



    private TextMesh TM;

    /// <summary>
    /// Static so other buttons read the mode without a reference: BT_KoAnalyse picks its directory
    /// from it, and BT_SaveCancel picks what to delete.
    /// </summary>
    public static State m_State;

    GameObject m_Analyse;
    GameObject m_Info;
    GameObject m_SaveCorpus;
    GameObject m_Stat;

    // Use this for initialization
    void Start()
    {
        TM = GetComponent<TextMesh>();
        // Every scene start resets to Annotation, whatever state was active before.
        m_State = State.Annotation;
        m_Analyse = GameObject.Find("Analyse");
        m_Info = GameObject.Find("Info");
        m_SaveCorpus = GameObject.Find("SaveCorpus");

        m_Stat = GameObject.Find("BT_Stats");

        ApplyState();
    }

    private void ApplyState()
    {
        TM.text = m_State.ToString();


        switch (m_State)
        {
            case State.Annotation: StartAnnotation(); break;
            case State.CompleteStat: StartCompleteStat(); break;
            case State.SeeResult: StartSeeResult(); break;
            default: break;
        }







    }

    private void StartAnnotation()
    {
        m_Analyse.SetActive(true);
        // Runs after m_State is set, because StartState chooses RawData or Error2 from it.
        BT_KoAnalyse.StartState();
        m_Info.SetActive(true);
        m_SaveCorpus.SetActive(true);
        m_Stat.SetActive(false);
    }




    private void StartCompleteStat()
    {
        m_Analyse.SetActive(false);
        m_Info.SetActive(false);
        m_SaveCorpus.SetActive(false);
        m_Stat.SetActive(true);

    }

    private void StartSeeResult()
    {
        m_Analyse.SetActive(true);
        BT_KoAnalyse.StartState();
        m_Info.SetActive(true);
        m_SaveCorpus.SetActive(true);

        m_Stat.SetActive(false);
    }

    //  Common
    private void OnMouseDown()
    {
        // Enum order is the cycle order: SeeResult (2) + 1 = 3 is past the last value and wraps to
        // 0, Annotation.
        int Nexttate = (int)m_State + 1;
        if (Nexttate > (int)State.SeeResult)
        {
            Nexttate = 0;
        }
        m_State = (State)Nexttate;
        ApplyState();
    }








}
