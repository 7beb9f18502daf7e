using UnityEngine;

public class BT_CloseParent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides the whole parent object, not only this button.
    /// </summary>
    void OnMouseUp()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
