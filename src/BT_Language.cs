/*
 * Language selection button. Start fills its label, and optionally its flag, from the text
 * dictionary. On touch it stores the language, keeping the current sub-language, restarts number
 * sounds in that language, and shrinks to 0.7. FixedUpdate grows it back to full size. ShowRegions
 * is also called every FixedUpdate: it highlights the button for the current language and, for
 * French, marks the chosen regional variant.
 */
using UnityEngine;

public class BT_Language : Touchable {

    public TextMgr.Language m_Language;
    public TextMgr.SubLanguage m_SubLanguage = TextMgr.SubLanguage.None;

    [SerializeField]
    private SpriteRenderer m_Sprt = null;

    [SerializeField]
    private TextMesh m_LngName = null;

    [SerializeField]
    private bool m_AutoComputeFlag = false;

    [SerializeField]
    private TextMesh m_TxtRegion1 = null;
    [SerializeField]
    private TextMesh m_TxtRegion2 = null;
    [SerializeField]
    private TextMesh m_TxtRegion3 = null;

    bool m_WasActive = true;

    public void Start()
    {
        Compute();
        ShowRegions(true);
    }

    public void FixedUpdate()
    {
        var sc = transform.localScale;
        // Moves 20% of the remaining gap toward 1 each step without overshooting. Example: 0.7
        // becomes 0.76, then 0.808, then about 0.846.
        if (sc.x < 1) { sc = (sc * 0.8f) + (Vector3.one * 0.2f); }
        transform.localScale = sc;
        ShowRegions(false);
    }

    void ShowRegions(bool ForceTest)
    {
        // The language name turns white and the region labels appear only on the button that
        // matches the stored language.
        bool isActive = PrefMgr.GetCurrentLanguage() == m_Language;
        m_LngName.color = isActive ? Color.white : Color.black;
        if (m_TxtRegion1) { m_TxtRegion1.gameObject.SetActive(isActive); }
        if (m_TxtRegion2) { m_TxtRegion2.gameObject.SetActive(isActive); }
        if (m_TxtRegion3) { m_TxtRegion3.gameObject.SetActive(isActive); }
        if (isActive)
        {

            if (m_Language == TextMgr.Language.Norwegian)
            {
            }
            else if (m_Language == TextMgr.Language.French)
            {
                // Overwrites m_SubLanguage with the stored value, so touching French again keeps
                // the current region. This branch uses all three region labels without null
                // checks, so a French button needs all three assigned.
                m_SubLanguage = PrefMgr.GetCurrentSubLanguage();
                m_TxtRegion1.color = Color.black;
                m_TxtRegion2.color = Color.black;
                m_TxtRegion3.color = Color.black;
                if (m_SubLanguage == TextMgr.SubLanguage.None)
                {
                    // None highlights the first label, Belgium the second, and any other
                    // sub-language the third.
                    m_TxtRegion1.color = Color.white;
                }
                else if (m_SubLanguage == TextMgr.SubLanguage.Belgium)
                {
                    m_TxtRegion2.color = Color.white;
                }
                else
                {
                    m_TxtRegion3.color = Color.white;
                }
            }
            else
            {
            }


        }
    }
    void Compute()
    {

        // Skips setup when the text manager has no dictionary for this language, leaving the label
        // and sprite as authored.
        if (GameMgr.m_Instance.m_TextMgr.IsPresent(m_Language))
        {
            m_LngName.text = GameMgr.m_Instance.m_TextMgr.GetDictionary(m_Language)["LanguageName"];

            if (m_AutoComputeFlag)
            {
                // The flag sprite path is "Std/Flag/Flag_" plus the language's extension, loaded
                // from Resources.
                m_Sprt.sprite = Resources.Load<Sprite>("Std/Flag/Flag_" + TextMgr.GetExtension(m_Language));
            }
        }
    }
    public override void OnTouchDown()
    {
        base.OnTouchDown();
        PrefMgr.SetCurrentLanguage(m_Language, m_SubLanguage);
        NbrSoundMgr.StartLanguage(m_Language, m_SubLanguage);
        transform.localScale = new Vector3(0.7f, 0.7f , 0.7f);
    }
}
