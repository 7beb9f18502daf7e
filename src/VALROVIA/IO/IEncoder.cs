/*
 * Contract with one member, Encode, that turns a string into a byte array.
 */
namespace VALROVIA.IO
{
    public interface IEncoder
    {
        byte[] Encode(string Data);
    }
}
