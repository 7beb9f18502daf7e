/*
 * Shows every Texture2D under the Resources path m_Path as a tappable quad in a vertical list
 * scrolled by m_Scrollbar. Start builds one quad per texture, lays them out and selects the first.
 * Tapping a quad moves m_Selector onto it and stores that quad's texture in m_Currenttext.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPuzzleSelection : MonoBehaviour
{
    [SerializeField]
    string m_Path;

    [SerializeField]
    Scrollbar m_Scrollbar;

    [SerializeField]
    Material m_Mat;

    [SerializeField]
    GameObject m_Selector;

    GameObject m_CurrentPuzzle;
    public Texture2D m_Currenttext;
    List<GameObject> m_LButton = new List<GameObject>();

    private void Start()
    {
        Init();
        
	}

    void Init()
    {
        Texture2D[] lTxt = Resources.LoadAll<Texture2D>(m_Path);
        for (int i = 0; i < lTxt.Length;++i)
        {
            m_LButton.Add(CreateGO(lTxt[i]));
        }

        RefreshPos();
        // Needs at least one texture at m_Path, since the first button is read by index directly.
        Select(m_LButton[0]);
    }

    GameObject CreateGO(Texture2D _txt)
    {
        GameObject Go = GameObject.CreatePrimitive(PrimitiveType.Quad);
        // Each quad gets its own material copy, so setting mainTexture changes only that quad.
        Go.GetComponent<Renderer>().material = GameObject.Instantiate(m_Mat);
        Go.GetComponent<Renderer>().material.mainTexture = _txt;

        Go.AddComponent<Touchable>().m_TouchDown += () =>
        {
            Select(Go);
        };
        Go.transform.parent = transform;
        Go.transform.localScale = Vector2.one*2f;
        return Go;
    }

    void Select(GameObject _Go)
    {
        m_CurrentPuzzle = _Go;
        m_Selector.transform.parent = _Go.transform;
        m_Selector.transform.localPosition = new Vector3(0f,0f,-1f);
        m_Selector.transform.localScale = Vector3.one;

        m_Currenttext = (Texture2D)_Go.GetComponent<Renderer>().material.mainTexture;
    }

    public void RefreshPos()
    {
        int factor = m_LButton.Count;
        
        for(int i=0;i<m_LButton.Count;++i)
        {
            Vector3 pos = transform.position;
            pos.y -= i*2;
            // Buttons sit 2 units apart going down, and the scrollbar raises all of them by value
            // × count × 2. With 5 buttons and value 0.5, button 3 sits at base − 6 + 5, one unit
            // below the root.
            pos.y += (m_Scrollbar.value) *factor * 2f;
            m_LButton[i].transform.position = pos;
        }
    }
}
