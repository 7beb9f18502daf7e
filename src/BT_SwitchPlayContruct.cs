/*
 * Switches between construction and play mode by activating one object list and deactivating the
 * other. Start registers the static Instance and applies the initial mode. Clicking flips the
 * mode. BT_Progression calls Action on close to reapply it, and the button's renderer is hidden
 * while the progression view is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class BT_SwitchPlayContruct : MonoBehaviour {

    public bool m_ContructionMode = true;

    public static BT_SwitchPlayContruct Instance = null; 

    public List<GameObject> m_LConstruct = new List<GameObject>(); 
    public List<GameObject> m_LPlay = new List<GameObject>(); 

    void Start() {
        Instance = this;
        Action();
    }

    void Update() {
        // Without a progression view in the scene, visibility is left untouched.
        if (BT_Progression.Instance == null ) {
            return;
        }
        GetComponent<Renderer>().enabled = !BT_Progression.Instance.isOpen;
    }

    void OnMouseDown() {
        m_ContructionMode = !m_ContructionMode;
        Action();
    }

    /// <summary>
    /// Play objects are active only outside construction mode and construction objects only inside
    /// it, so the two lists never show at once.
    /// </summary>
    public void Action() {
        foreach (var go in m_LPlay) {
            go.SetActive(!m_ContructionMode);
        }
        foreach (var go in m_LConstruct) {
            go.SetActive(m_ContructionMode);
        }
    }
}
