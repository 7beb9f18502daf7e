/*
 * Shows a loading screen that survives scene loads and is placed one unit beyond the main camera
 * on z. StartFadeIn plays the "LoadAnimFI" clip, shows the shield and sets the static m_IsLoading
 * flag; Update calls m_ActFadeIn when the clip ends. StartFadeOut plays "LoadFO", and Update fades
 * the shield's tint alpha while that clip runs. When it ends, Update hides the shield, clears
 * m_IsLoading and calls m_ActFadeOut.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class GOLoader : MonoBehaviour
{
    /// <summary>
    /// Static, so it can be read from anywhere across scenes. It is set by StartFadeIn and cleared
    /// when the fade-out ends.
    /// </summary>
    public static bool m_IsLoading = false;

    bool m_IsFadingIn = false;
    bool m_IsFadingOut = false;

    public GameObject m_Bouclier;
    /// <summary>
    /// Shield y-scale captured when the fade-out starts; it is the reference for the alpha computed
    /// in Update.
    /// </summary>
    float m_ScStartV;

    public Action m_ActFadeIn;
    public Action m_ActFadeOut;

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        m_Bouclier.GetComponent<Renderer>().enabled = false;
        m_Bouclier.transform.localScale = Vector3.zero;
        StartFadeIn();
    }

    void OnLevelWasLoaded() {
        this.transform.position = Camera.main.gameObject.transform.position + new Vector3(0, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position = Camera.main.gameObject.transform.position + new Vector3(0,0,1);

        if(m_IsFadingIn && !GetComponent<Animation>().isPlaying)
        {
            m_IsFadingIn = false;
            if(m_ActFadeIn != null)
            {
                m_ActFadeIn();
            }
        }

        if(m_IsFadingOut)
        {
            // Alpha comes from the ratio of the starting scale to the current scale. A start of 1
            // and a current scale of 2 give 1/(2*2)*0.5 = 0.125; an unchanged scale gives 0.25.
            float ts = m_ScStartV / (m_Bouclier.transform.localScale.y * 2) * 0.5f;
            m_Bouclier.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, ts));
            if(!GetComponent<Animation>().isPlaying)
            {
                m_IsFadingOut = false;
                m_Bouclier.GetComponent<Renderer>().enabled = false;
                m_IsLoading = false;
                if(m_ActFadeOut != null)
                {
                    m_ActFadeOut();
                }
            }
        }
    }

    public virtual void StartFadeIn()
    {
        GetComponent<Animation>().Play("LoadAnimFI");
        m_IsFadingIn = true;
        m_IsLoading = true;
        m_Bouclier.GetComponent<Renderer>().enabled = true;
        m_Bouclier.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
    }

    public virtual void StartFadeOut()
    {
        GetComponent<Animation>().Play("LoadFO");
        m_IsFadingOut = true;
        m_ScStartV = m_Bouclier.transform.localScale.y;
    }
}
