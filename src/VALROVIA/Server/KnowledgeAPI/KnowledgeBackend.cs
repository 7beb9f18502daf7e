/*
 * Sends knowledge data to EndPointURL and turns the HTTP outcome into a promise of StorageStatus.
 * Start creates the client, so StoreKnowledge needs Start to have run first. The client's request
 * enumerator runs as a coroutine, and the PageData it produces resolves a deferred. A status other
 * than 200 is then turned into a rejection carrying a BackendErrorCode.
 */
using System;
using UnityEngine;
using System.Collections;
using uPromise;
using VALROVIA.Server.BackendAPI;
using VALROVIA.Server.Util;
using VALROVIA.Server.KnowledgeAPI;

namespace VALROVIA.Server.KnowledgeAPI
{
    public class KnowledgeBackend : MonoBehaviour, IKnowledgeBackend
    {
        public string EndPointURL;

        private IKnowledgeClient m_KnowledgeClient;

        #region Initilization
        void Start()
        {
            var KnowleadgeClient = new KnowledgeClient();
            Debug.Log("Using backend " + EndPointURL);
            KnowleadgeClient.EndPointURL = EndPointURL;
            m_KnowledgeClient = KnowleadgeClient;
        }
        #endregion

        public Promise<StorageStatus> StoreKnowledge(string data)
        {
            return GetStoreKnowledgePromise(data);
        }


        private Promise<StorageStatus> GetStoreKnowledgePromise(string data)
        {
            // A non-200 PageData makes ParseStorageStatus throw, and the catch below converts that
            // exception into a rejected promise.
            return AsPromise<PageData>(m_KnowledgeClient.StoreKnowledge(data))
                              .Then(x =>
                                {
                                    try
                                    {
                                        var KS = ParseStorageStatus(x);
                                        return PromiseFactory.StartNew<StorageStatus>(()=> { return KS; });
                                    }
                                    catch (HttpStatusException ex)
                                    {
                                        return uPromise.Promise.Reject<StorageStatus>(AsGetClientCredentialsErrorCode(ex));
                                    }
                                });

        }

        /**
         * Runtime exceptions are thrown by HttpStatusException. This means that the Promise returned by the client will
         * be in the rejected state. We have to translate our internal PageData status codes into the values our
         * Backend interface knows.
         */
        private BackendErrorCode AsGetClientCredentialsErrorCode(HttpStatusException re)
        {
            Debug.LogException(re);
            var result = BackendErrorCode.UNKNOWN_ERROR;
            // Only ERROR_UNKNOWN (-1), used when PageData could not parse a status, maps to
            // CONNECTION_FAILED. Any other code, such as 404 or the SSL handshake code -2, becomes
            // UNKNOWN_ERROR.
            if (re.Code == PageDataConst.ERROR_UNKNOWN)
            {
                result = BackendErrorCode.CONNECTION_FAILED;
            }            

            return result;
        }

        StorageStatus ParseStorageStatus(PageData _PageData)
        {
            // Only exactly 200 counts as success; codes such as 201 or 204 are treated as
            // failures.
            if (_PageData.StatusCode != 200)
            {
                throw new HttpStatusException(
                    _PageData.StatusCode,
                    _PageData.Text);
            }

            return new StorageStatus();
        }
        



        #region Utilities
        /// Helper method to create a promise for any IEnumerator
        private Promise<T> AsPromise<T>(IEnumerator Routine)
        {
            var deferred = new Deferred<T>();
            StartCoroutine(IEnumeratorAsPromise_CoroutineHandler(Routine, deferred));
            return deferred.Promise;
        }

        private IEnumerator IEnumeratorAsPromise_CoroutineHandler<T>(IEnumerator Routine, Deferred<T> deferred)
        {
            var routine = this.StartCoroutine<T>(Routine);

            // Waits for the inner request to finish before its value is read.
            yield return routine.coroutine;

            try
            {
                // If reading the result throws, the deferred is rejected with that exception
                // rather than left pending.
                T result = routine.Value;

                deferred.Resolve(result);
            }
            catch (Exception e)
            {

                deferred.Reject(e);
            }
        }
        #endregion
    }
}
