/*
 * Back/close button for the parents' area, published as a static Instance. In BuyMode, which
 * BT_OngletParentCorner turns on when the "Onglet2" page opens, a press returns to the first tab
 * and clears BuyMode. Otherwise a press hides the target, so Escape first leaves the purchase page
 * and then closes the area.
 */
using UnityEngine;

public class BT_CloseGameObject : MonoBehaviour {

    public GameObject m_ToClose = null;

    public bool BuyMode = false;

    public static BT_CloseGameObject Instance = null; 

    void Start()
    {
        Instance = this;
    }

    void OnMouseUp()
    {
        if (BuyMode)
        {
            // Iterates a snapshot because UnClic and Clic touch the same tab registry.
            foreach (var BT in Pn_ParentZone.Instance.m_lBT.ToArray())
            {
                BT.UnClic();
            }
            ClicTab1();
            BT_EnablerSwitcher.Instance.Restore();
            BuyMode = false;
            GameMgr.m_Instance.m_AnalyticsMgr.EnterMenuPage("ParentsZone");
        }
        else
        {
            m_ToClose.SetActive(false);
            // Closing the parents' area reselects the first tab, so it reopens on that tab, and
            // records the return to the puzzle intro page.
            if (m_ToClose.name == "ParentsZone")
            {
                ClicTab1();
                GameMgr.m_Instance.m_AnalyticsMgr.EnterMenuPage("ScIntroPuzzle");               
            }
        }
    }

    void ClicTab1()
    {
        foreach (var BT in Pn_ParentZone.Instance.m_lBT.ToArray())
        {
            if (BT.name == "bouton1")
            {
                // Clic unclicks every tab itself, so this leaves only "bouton1" selected.
                BT.Clic();
            }
        }
    }

    void Update()
    {
        // Escape reuses the click path, but only while the target is visible in the hierarchy.
        if (Input.GetKeyDown(KeyCode.Escape) && m_ToClose.gameObject.activeInHierarchy)
        {
            OnMouseUp();
        }
    }
}
