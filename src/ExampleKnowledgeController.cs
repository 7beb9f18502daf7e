/*
 * A test screen for the knowledge backend. The Store button sends the text of the assigned asset,
 * then shows either the UTC time of the callback or the failure value with its type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VALROVIA.Server.KnowledgeAPI;

[RequireComponent (typeof (KnowledgeBackend))]
public class ExampleKnowledgeController : MonoBehaviour
{
    public Text Result;
    public TextAsset Data;
    private IKnowledgeBackend m_Backend;

    void Awake ()
    {
        m_Backend = GetComponent<KnowledgeBackend> ();
    }

    /// <summary>
    /// The storage status itself is not displayed.
    /// </summary>
    void DummyCallback (StorageStatus result)
    {
        Result.text = ">>> Called back from storage at: " + DateTime.UtcNow;
    }

    void Failure (object error)
    {
        Result.text = "Failure : " + error + " " + error.GetType ();
    }

    public void OnClickStore ()
    {
        Result.text = "Storing....";
        m_Backend.StoreKnowledge( GetData()).
            Then(x => DummyCallback(x)).
            Fail(x => Failure(x));
    }

    private string GetData()
    {
        return Data.text;
    }
}
