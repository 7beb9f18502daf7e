/*
 * Throws an exception on purpose when clicked.
 */
using UnityEngine;

public class BT_TestCrash : MonoBehaviour
{

    void OnMouseDown()
    {
        throw new System.Exception("Test crash");
    }

}
