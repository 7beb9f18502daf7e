/*
 * Sets its TextMesh once, in Start, to LevelGenerator's current item name.
 */
using UnityEngine;

public class GUILvlName : MonoBehaviour
{
    void Start ()
    {
        GetComponent<TextMesh>().text = LevelGenerator.Instance.GetCurrentItemName();
    }

    void Update ()
    {
    }
}
