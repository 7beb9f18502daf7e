using System;
using System.Collections;
using UnityEngine;
using VALROVIA.Numbers.Insights;
using VALROVIA.Server.BackendAPI;
using VALROVIA.Server.KnowledgeAPI;

/// <summary>
/// This class is a helper for sending knowledge data.
/// 
/// Pass it some backend that can store knowledge data and
/// give it a root MonoBehaviour on which it can start any
/// necessary Coroutines.
/// 
/// Then call <see cref="SendData()"/>.
/// </summary>
public class KnowledgeDataSender
{
    private readonly MonoBehaviour m_Root;

    private readonly IKnowledgeBackend m_Backend;

    /// <summary>
    /// The coroutine needs a live MonoBehaviour to run on.
    /// </summary>
    public KnowledgeDataSender(MonoBehaviour _Root, IKnowledgeBackend _Backend)
    {
        if (_Root == null)
        {
            throw new ArgumentNullException("root MonoBehaviour");
        }
        if (_Root == null)
        {
            throw new ArgumentNullException("knowledgeBackend");
        }
        m_Root = _Root;
        m_Backend = _Backend;
    }

    /// <summary>
    /// Stays false until a store has finished; sending does not reset it, so it reflects the last
    /// completed attempt.
    /// </summary>
    public bool m_LastSendingWasSuccess { get; private set; }


    /// <summary>
    /// <see cref="SendDataTo"/> to the backend that was passed to the ctor
    /// </summary>
    public void SendData()
    {
        // BackendKnowledge3 : store via Backend; no FTP-File for backup:
        m_Root.StartCoroutine(SendDataTo(m_Backend));
    }

    /// <summary>
    /// Send the KnowledgeData to a given backend.
    /// </summary>
    /// <param name="_Backend">The backend to store the knowledge data in</param>
    public IEnumerator SendDataTo(IKnowledgeBackend _Backend)
    {
        string Json = new InsightJsonGeneratorv2().GenerateJsonForReport();
        // Yields one frame after building the JSON before handing it to the backend.
        yield return null;

        // A null report is not sent, and neither callback runs, so m_LastSendingWasSuccess is left
        // unchanged.
        if (Json != null)
        {
            _Backend.StoreKnowledge(Json)
            .Then(
            x => OnStorageSuccess(x)
            )
            .Fail(
            x => OnStorageFailure(x)
            );
        }
    }

    private void OnStorageSuccess(StorageStatus result)
    {
        m_LastSendingWasSuccess = true;
        Debug.Log("Knowledge StorageResult Success at " + DateTime.UtcNow);
    }

    private void OnStorageFailure(object _BackendError)
    {
        m_LastSendingWasSuccess = false;

        // A null error is replaced so that something is always logged.
        if (_BackendError == null)
        {
            _BackendError = new Exception("Knowledge storage failed with but no error specified");
        }

        // Check to see if we have an Error Code
        if (_BackendError is BackendErrorCode)
        {
            BackendErrorCode backendException = (BackendErrorCode)_BackendError;
            Debug.LogError("Knowledge storage failed with " + backendException);
        }
        else
        {
            // Non-exception error objects are wrapped so LogException can report them.
            Exception exception = (_BackendError is Exception) ? (Exception)_BackendError : new Exception("Unknown Error: " + _BackendError);
            Debug.LogException(exception);
        }
    }
}
