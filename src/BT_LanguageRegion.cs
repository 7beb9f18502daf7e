/*
 * Regional-variant button. A touch keeps the stored language, changes only its sub-language,
 * restarts number sounds for that pair, and gives the same press-and-recover scale bounce as
 * BT_Language.
 */
using UnityEngine;

public class BT_LanguageRegion : Touchable {


    [SerializeField]
    private TextMgr.SubLanguage m_SubLang = TextMgr.SubLanguage.None;

    public void FixedUpdate()
    {
        Vector3 sc = transform.localScale;
        // Recovers 20% of the gap to full size per fixed step after the 0.7 press scale.
        if (sc.x < 1) { sc = (sc * 0.8f) + (Vector3.one * 0.2f); }
        transform.localScale = sc;
    }


    public override void OnTouchDown()
    {
        base.OnTouchDown();
        TextMgr.Language lng = PrefMgr.GetCurrentLanguage();
        PrefMgr.SetCurrentLanguage(lng, m_SubLang);
        NbrSoundMgr.StartLanguage(lng, m_SubLang);
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }
}
