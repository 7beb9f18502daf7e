// Stand-in for Unity.IO.Compression (a port of System.IO.Compression for Unity), written from
// src's caller (Unity/IO/Compression/CopyEncoder.cs). Public because CopyEncoder is in another
// assembly.
namespace Unity.IO.Compression
{
    /// <summary>
    /// The bytes still to be encoded: Count bytes of Buffer from StartIndex on.
    /// </summary>
    public class DeflateInput
    {
        public byte[] Buffer;
        public int Count;
        public int StartIndex;

        public void ConsumeBytes(int n)
        {
            StartIndex += n;
            Count -= n;
        }
    }
}
