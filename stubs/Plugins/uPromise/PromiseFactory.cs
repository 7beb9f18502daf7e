// Stand-in for the uPromise library (promises for Unity), written from src's callers:
// PromiseFactory.StartNew<T>(Func<T>) and StartNew<T>(Func<T>, float delaySeconds).
using System;
using System.Collections;
using UnityEngine;

namespace uPromise
{
    public static class PromiseFactory
    {
        private static PromiseRunner s_Runner;

        /// <summary>
        /// Runs the function now; the promise resolves with its value, or is rejected with the
        /// exception it throws.
        /// </summary>
        public static Promise<T> StartNew<T>(Func<T> function)
        {
            var deferred = new Deferred<T>();
            Run(function, deferred);
            return deferred.Promise;
        }

        /// <summary>
        /// Runs the function after delaySeconds of game time (WaitForSeconds), on a hidden runner
        /// object that is created on first use and kept across scene loads.
        /// </summary>
        public static Promise<T> StartNew<T>(Func<T> function, float delaySeconds)
        {
            var deferred = new Deferred<T>();
            GetRunner().StartCoroutine(RunLater(function, delaySeconds, deferred));
            return deferred.Promise;
        }

        private static void Run<T>(Func<T> function, Deferred<T> deferred)
        {
            T value;
            try
            {
                value = function();
            }
            catch (Exception e)
            {
                deferred.Reject(e);
                return;
            }
            deferred.Resolve(value);
        }

        private static IEnumerator RunLater<T>(Func<T> function, float delaySeconds, Deferred<T> deferred)
        {
            yield return new WaitForSeconds(delaySeconds);
            Run(function, deferred);
        }

        private static PromiseRunner GetRunner()
        {
            if (s_Runner == null)
            {
                var runnerObject = new GameObject("PromiseRunner");
                runnerObject.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(runnerObject);
                s_Runner = runnerObject.AddComponent<PromiseRunner>();
            }
            return s_Runner;
        }
    }

    /// <summary>
    /// Only hosts the coroutines of delayed StartNew calls.
    /// </summary>
    internal class PromiseRunner : MonoBehaviour
    {
    }
}
