// Stand-in for the uPromise library (promises for Unity), written from src's callers:
// Promise.Reject<T>(object), Promise<T>.Then(Func<T,Promise<U>>), Then(Action<T>), Fail(Action<object>), Finally(Action).
using System;
using System.Collections.Generic;

namespace uPromise
{
    /// <summary>
    /// Base of every promise. Callers only use it for the static Reject.
    /// </summary>
    public abstract class Promise
    {
        /// <summary>
        /// A promise that is already rejected with the given reason.
        /// </summary>
        public static Promise<T> Reject<T>(object reason)
        {
            var deferred = new Deferred<T>();
            deferred.Reject(reason);
            return deferred.Promise;
        }
    }

    /// <summary>
    /// The result of an operation that may not have finished yet. Callbacks run in the order they
    /// were added once it settles; a callback added after that runs at once. Each of Then, Fail and
    /// Finally returns a new promise, so chains wait step by step. A rejection skips the Then
    /// callbacks down the chain until a Fail callback sees it; Fail does not recover, so the
    /// promise it returns is rejected too. An exception thrown by a callback rejects the promise
    /// that callback returns.
    /// </summary>
    public class Promise<T> : Promise
    {
        private enum State { Pending, Resolved, Rejected }

        private State m_State = State.Pending;
        private T m_Value;
        private object m_Reason;
        private List<Action> m_Callbacks = new List<Action>();

        internal Promise()
        {
        }

        /// <summary>
        /// Settles the promise once; later calls are ignored.
        /// </summary>
        internal void Settle(bool resolved, T value, object reason)
        {
            if (m_State != State.Pending)
                return;

            m_State = resolved ? State.Resolved : State.Rejected;
            m_Value = value;
            m_Reason = reason;

            List<Action> callbacks = m_Callbacks;
            m_Callbacks = null;
            foreach (Action callback in callbacks)
                callback();
        }

        private void OnSettled(Action callback)
        {
            if (m_State == State.Pending)
                m_Callbacks.Add(callback);
            else
                callback();
        }

        /// <summary>
        /// Gives this promise's outcome to another deferred.
        /// </summary>
        private void PassTo(Deferred<T> target)
        {
            if (m_State == State.Resolved)
                target.Resolve(m_Value);
            else
                target.Reject(m_Reason);
        }

        /// <summary>
        /// Runs the next asynchronous step with the value; the returned promise settles as that
        /// step's promise does.
        /// </summary>
        public Promise<U> Then<U>(Func<T, Promise<U>> onResolved)
        {
            var next = new Deferred<U>();
            OnSettled(() =>
            {
                if (m_State == State.Rejected)
                {
                    next.Reject(m_Reason);
                    return;
                }
                try
                {
                    Promise<U> step = onResolved(m_Value);
                    step.OnSettled(() => step.PassTo(next));
                }
                catch (Exception e)
                {
                    next.Reject(e);
                }
            });
            return next.Promise;
        }

        /// <summary>
        /// Runs the callback with the value; the returned promise resolves with the same value.
        /// </summary>
        public Promise<T> Then(Action<T> onResolved)
        {
            var next = new Deferred<T>();
            OnSettled(() =>
            {
                if (m_State == State.Rejected)
                {
                    next.Reject(m_Reason);
                    return;
                }
                try
                {
                    onResolved(m_Value);
                }
                catch (Exception e)
                {
                    next.Reject(e);
                    return;
                }
                next.Resolve(m_Value);
            });
            return next.Promise;
        }

        /// <summary>
        /// Runs the callback with the rejection reason; the returned promise settles as this one.
        /// </summary>
        public Promise<T> Fail(Action<object> onRejected)
        {
            var next = new Deferred<T>();
            OnSettled(() =>
            {
                if (m_State == State.Rejected)
                {
                    try
                    {
                        onRejected(m_Reason);
                    }
                    catch (Exception e)
                    {
                        next.Reject(e);
                        return;
                    }
                }
                PassTo(next);
            });
            return next.Promise;
        }

        /// <summary>
        /// Runs the callback however this promise settles; the returned promise settles as this one.
        /// </summary>
        public Promise<T> Finally(Action onSettled)
        {
            var next = new Deferred<T>();
            OnSettled(() =>
            {
                try
                {
                    onSettled();
                }
                catch (Exception e)
                {
                    next.Reject(e);
                    return;
                }
                PassTo(next);
            });
            return next.Promise;
        }
    }
}
