/*
 * Runs an enumerator as a Unity coroutine through a wrapper that passes its yields on to Unity.
 * The wrapper stops at the first yielded value of type T and stores it. An exception thrown inside
 * is kept and rethrown when Value is read.
 */
using UnityEngine;
using System.Collections;

public static class MonoBehaviorExt
{
    public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj, IEnumerator coroutine)
    {
        Coroutine<T> c = new Coroutine<T>();
        c.coroutine = obj.StartCoroutine(c.InternalRoutine(coroutine));
        return c;
    }
}

public class Coroutine<T>
{
    private T returnVal;
    private System.Exception e;
    public UnityEngine.Coroutine coroutine;

    /// <summary>
    /// Until a T has been yielded, Value returns default(T).
    /// </summary>
    public T Value
    {
        get
        {
            if (e != null)
                throw e;
            return returnVal;
        }
    }

    public IEnumerator InternalRoutine(IEnumerator coroutine)
    {
        while (true)
        {
            try
            {
                // Only MoveNext sits in the try block, because C# forbids yield return inside a
                // try that has a catch clause.
                if (!coroutine.MoveNext())
                    yield break;
            }
            catch (System.Exception e)
            {
                this.e = e;
                yield break;
            }

            object yielded = coroutine.Current;
            if (yielded != null && yielded is T)
            {
                returnVal = (T)yielded;
                yield break;
            }
            else
            {
                yield return coroutine.Current;
            }
        }
    }
}
