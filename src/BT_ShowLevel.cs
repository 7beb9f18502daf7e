/*
 * Stores the chosen category in a static field, so it survives the scene load, then loads
 * "ScMenuLevel" through ScLoading.
 */
using UnityEngine;

public class BT_ShowLevel : MonoBehaviour {

    public static string SelectedCategory = string.Empty;

    public string m_Category = string.Empty;

    void OnMouseDown() {
        SelectedCategory = m_Category;
        ScLoading.LoadLevel("ScMenuLevel");
    }
}
