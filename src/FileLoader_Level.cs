/*
 * An empty component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class FileLoader_Level : MonoBehaviour
{
    void Start ()
    {
    }

    void Update ()
    {

    }
}
