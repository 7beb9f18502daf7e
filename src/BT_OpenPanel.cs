/*
 * On release, shows the panel, or hides it when isDestroyer is set; ClosePanel always hides it.
 */
using UnityEngine;

public class BT_OpenPanel : MonoBehaviour {

    public GameObject m_Panel = null;
    public bool isDestroyer = false;

    void OnMouseUp()
    {
        m_Panel.SetActive(!isDestroyer);
    }

    public void ClosePanel()
    {
        m_Panel.SetActive(false);
    }
}
