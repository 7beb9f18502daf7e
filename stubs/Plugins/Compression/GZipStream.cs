// Stand-in for Unity.IO.Compression (a port of System.IO.Compression for Unity), written from
// src's caller (VALROVIA/IO/GZipEncoder.cs). It hands all work to System.IO.Compression.GZipStream.
using System;
using System.IO;

namespace Unity.IO.Compression
{
    public class GZipStream : Stream
    {
        private readonly System.IO.Compression.GZipStream m_Inner;

        public GZipStream(Stream stream, CompressionMode mode, bool leaveOpen = false)
        {
            // Any mode but Compress becomes Decompress here, where the library's GZipStream throws
            // ArgumentException for an undefined mode.
            System.IO.Compression.CompressionMode innerMode = mode == CompressionMode.Compress
                ? System.IO.Compression.CompressionMode.Compress
                : System.IO.Compression.CompressionMode.Decompress;
            m_Inner = new System.IO.Compression.GZipStream(stream, innerMode, leaveOpen);
        }

        public override bool CanRead { get { return m_Inner.CanRead; } }
        public override bool CanSeek { get { return m_Inner.CanSeek; } }
        public override bool CanWrite { get { return m_Inner.CanWrite; } }
        public override long Length { get { return m_Inner.Length; } }

        public override long Position
        {
            get { return m_Inner.Position; }
            set { m_Inner.Position = value; }
        }

        public override void Flush()
        {
            m_Inner.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return m_Inner.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            m_Inner.Write(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return m_Inner.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            m_Inner.SetLength(value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
