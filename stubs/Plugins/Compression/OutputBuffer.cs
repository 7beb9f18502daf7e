// Stand-in for Unity.IO.Compression (a port of System.IO.Compression for Unity), written from
// src's caller (Unity/IO/Compression/CopyEncoder.cs). Public because CopyEncoder is in another
// assembly.
namespace Unity.IO.Compression
{
    /// <summary>
    /// Writes deflate output into a byte array. Bits are packed least significant bit first, as
    /// deflate wants; whole bytes leave the bit buffer as soon as they are complete.
    /// </summary>
    public class OutputBuffer
    {
        private byte[] m_Buffer;
        private int m_Pos;
        private uint m_BitBuf;
        private int m_BitCount;

        /// <summary>
        /// Room left in the array, in bytes.
        /// </summary>
        public int FreeBytes
        {
            get { return m_Buffer.Length - m_Pos; }
        }

        /// <summary>
        /// Bits waiting in the bit buffer for a whole byte (0 to 7).
        /// </summary>
        public int BitsInBuffer
        {
            get { return m_BitCount; }
        }

        /// <summary>
        /// Writes the n low bits of bits, lowest first.
        /// </summary>
        public void WriteBits(int n, uint bits)
        {
            m_BitBuf |= (bits & (uint)((1L << n) - 1)) << m_BitCount;
            m_BitCount += n;
            while (m_BitCount >= 8)
            {
                m_Buffer[m_Pos++] = (byte)m_BitBuf;
                m_BitBuf >>= 8;
                m_BitCount -= 8;
            }
        }

        /// <summary>
        /// Writes out the bits left over, padded with zeros to a whole byte.
        /// </summary>
        public void FlushBits()
        {
            if (m_BitCount > 0)
            {
                m_Buffer[m_Pos++] = (byte)m_BitBuf;
                m_BitBuf = 0;
                m_BitCount = 0;
            }
        }

        /// <summary>
        /// Writes the value low byte first.
        /// </summary>
        public void WriteUInt16(ushort value)
        {
            WriteBits(16, value);
        }

        public void WriteBytes(byte[] byteArray, int offset, int count)
        {
            for (int i = 0; i < count; i++)
                WriteBits(8, byteArray[offset + i]);
        }
    }
}
