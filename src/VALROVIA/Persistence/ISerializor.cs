/*
 * Generic contract: Serialize gives a T from any object, and Deserialize<U> reads a U from a T.
 */
namespace VALROVIA.Persistence
{
    public interface ISerializor<T>
    {
        T Serialize(object _obj);
        U Deserialize<U>(T _serialData);
    }
}
