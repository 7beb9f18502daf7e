/*
 * Accepts knowledge data without storing it and resolves the returned promise with an empty
 * StorageStatus after a 1 or 2 second wait. The wait runs as a coroutine on the MonoBehaviour
 * given to the constructor.
 */
using UnityEngine;
using System.Collections;
using uPromise;
using VALROVIA.Server.BackendAPI;

namespace VALROVIA.Server.KnowledgeAPI
{
    /// <summary>
    /// StorageStatus carries no data; success is signalled only by its arrival.
    /// </summary>
    public class StorageStatus{}

    public class FakeKnowledgeBackend : IKnowledgeBackend
    {
        private MonoBehaviour m_Root;

        public FakeKnowledgeBackend(MonoBehaviour _MnB)
        {
            m_Root = _MnB;
        }

        private IEnumerator StoreKnowledge_LL(string data, Deferred<StorageStatus> Deferred)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3));
            
            Deferred.Resolve(new StorageStatus());
        }

        public Promise<StorageStatus> StoreKnowledge(string data)
        {
            var Deferred = new Deferred<StorageStatus>();
            m_Root.StartCoroutine(StoreKnowledge_LL(data, Deferred));
            return Deferred.Promise;
        }
    }
}
