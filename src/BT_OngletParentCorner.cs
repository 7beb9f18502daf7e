/*
 * One tab of the parents' area, registered in Pn_ParentZone's button list. Selecting it unclicks
 * every tab, shows its own page, sets its Animator flags and logs the page. Opening the "Onglet2"
 * page puts the close button into BuyMode.
 */
using UnityEngine;

public class BT_OngletParentCorner : Touchable {

    private Animator m_Animator = null;
    public GameObject m_Page = null;

    void Start()
    {
        // Start caches the Animator, which UnClic and Clic use whenever the tab is active.
        m_Animator = GetComponent<Animator>();
    }

    public void UnClic()
    {
        // Animator flags are only set while the tab is active itself, but the page is hidden
        // either way.
        if (this.gameObject.activeSelf)
        {
            m_Animator.SetBool("Active", false);
            m_Animator.SetBool("Clic", false);
        }
        m_Page.SetActive(false);
    }

    public void Clic()
    {
        // Iterates a snapshot and skips destroyed entries; this also unclicks this tab before
        // reselecting it.
        foreach (var BT in Pn_ParentZone.Instance.m_lBT.ToArray())
        {
            if (BT != null)
            {
                BT.UnClic();
            }
        }

        m_Page.SetActive(true);
        if (this.gameObject.activeSelf)
        {
            m_Animator.SetBool("Active", true);
            m_Animator.SetBool("Clic", true);
        }

        // Only when Onglet2 is actually visible does the close button switch to returning to the
        // first tab.
        if (m_Page.name == "Onglet2" && m_Page.activeInHierarchy)
        {
            BT_CloseGameObject.Instance.BuyMode = true;
        }

        GameMgr.m_Instance.m_AnalyticsMgr.EnterMenuPage("ParentZone" + m_Page.name);         
    }

    public override void OnTouchUp()
    {
        base.OnTouchUp();
        Clic();
    }
}
