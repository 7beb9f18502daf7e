/*
 * UI component that lists every level in the GameMgr bank as a button. Computebuttons destroys the
 * old buttons and creates one button per level index from the prefab. It wires each button to the
 * character, the generator and this selector, labels it, and places it at a viewport position
 * through a GUIAnchor. Refresh reloads the bank from Resources before rebuilding. Open toggles the
 * character's pause and shows or hides the selector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; //for text mesh&ui

public class RN_LevelSelector : MonoBehaviour {

    RN_LevelBk m_LvlBk;
    [SerializeField]
    RunnerLevelGenerator m_LvlGen;
    [SerializeField]
    GameObject m_PrefabBT;
    [SerializeField]
    NewPerso m_Perso;
    [SerializeField]
    Camera m_Maincam;

    List<RN_BTLevel> m_LBt = new List<RN_BTLevel>();

    private void Awake()
    {
        m_LvlBk = GameMgr.m_Instance.m_LvlBk;
        Computebuttons();
    }
    public void Refresh()
    {
        m_LvlBk.LoadData();
        Computebuttons();
    }

    public void Computebuttons()
    {
        for (int i = 0; i < m_LBt.Count; i++) {
            Destroy(m_LBt[i].gameObject);
        }
        m_LBt.Clear();
        m_LvlBk = GameMgr.m_Instance.m_LvlBk;
        int nbr = m_LvlBk.GetNbrLevel();
        for (int i = 0; i < nbr; i++)
        {
            var go = Instantiate(m_PrefabBT, Vector3.zero, Quaternion.identity) as GameObject;
            RN_BTLevel bt = go.GetComponent<RN_BTLevel>();

            bt.m_Perso = m_Perso;
            bt.m_LvlGen = m_LvlGen;
            bt.m_Selector = this;

            bt.m_Namee = m_LvlBk.GetName(i);

            string NameeToFitOnChar = bt.m_Namee;
            int last = NameeToFitOnChar.LastIndexOf('/');
            if ( last != -1 )
            {
                // Substring(last) keeps the '/' itself, so ".../web/Runner/a.png" is shown as
                // "/a.png".
                NameeToFitOnChar = NameeToFitOnChar.Substring(last);
            }
            bt.SetName(NameeToFitOnChar);

            go.AddComponent<BoxCollider>();
            go.transform.parent = this.transform;
            go.transform.localScale = Vector3.one;

            // Buttons form columns of 15 rows. i = 0 gives x 0.05 + 1/3 and y 0.15. i = 13 gives y
            // 0.8. i = 14 gives y 0.1 in the same column. i = 15 starts the next column at x 0.05
            // + 2/3.
            Vector3 offset = new Vector3(0.05f + Mathf.CeilToInt((i + 1) / 15f) / 3f, 0.1f + ((i + 1) % 15) / 20f, 1f);
            GUIAnchor ga = go.AddComponent<GUIAnchor>();
            ga.m_Cam = m_Maincam;
            ga.m_ViewportPosition = offset;
            
            m_LBt.Add(bt);
        }
    }

    public void Open( bool _value )
    {
        // TogglePause flips whatever _value is, so calls must alternate between opening and
        // closing to keep pause and visibility in step.
        m_Perso.TogglePause();
        this.gameObject.SetActive(_value);
    }
}
