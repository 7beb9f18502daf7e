// Stand-in for the uPromise library (promises for Unity), written from src's callers:
// new Deferred<T>(), Promise, Resolve(T), Reject(object).
namespace uPromise
{
    /// <summary>
    /// The side of a promise that settles it. Only the first Resolve or Reject counts.
    /// </summary>
    public class Deferred<T>
    {
        private readonly Promise<T> m_Promise = new Promise<T>();

        public Promise<T> Promise
        {
            get { return m_Promise; }
        }

        public void Resolve(T value)
        {
            m_Promise.Settle(true, value, null);
        }

        public void Reject(object reason)
        {
            m_Promise.Settle(false, default(T), reason);
        }
    }
}
