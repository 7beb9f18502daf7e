using UnityEngine;

public class BT_GoToTetriBlock : MonoBehaviour {
	public string m_LevelId;
    public string m_SceneName;

    // A la souris:
    void OnMouseDown() {
        // Si on a un index, on cherche ce level la dans la collection du LG. Sinon on lance la scene.
        if(m_LevelId != string.Empty) {
            LevelGenerator.Instance.Index = int.Parse(m_LevelId);
            // Generated levels all share one template scene, selected by the index set just above.
            ScLoading.LoadLevel("ScTest_Template");
        } else
            ScLoading.LoadLevel(m_SceneName);
    }
}
