/*
 * Two seconds after Start, a coroutine throws an exception through four nested calls, so error
 * reporters receive an exception with a stack trace several frames deep.
 */
using UnityEngine;
using System.Collections;



/// <summary>
/// Test our Error reporter
/// </summary>
public class ThrowMeAnException : MonoBehaviour
{
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(this.Boom());
    }

    IEnumerator Boom()
    {
        yield return new WaitForSeconds(2);
        First();
    }

    void First()
    {
        Second();
    }

    void Second()
    {
        Third();
    }

    void Third()
    {
        Fourth();
    }

    void Fourth()
    {
        throw new System.Exception("Boom!");
    }

}
