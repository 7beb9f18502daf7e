using UnityEngine;

/// <summary>
/// Loads the TestCape scene when clicked.
/// </summary>
public class BT_LaunchCape : MonoBehaviour {

    void OnMouseDown() {
        Application.LoadLevel("TestCape");
    }
}
