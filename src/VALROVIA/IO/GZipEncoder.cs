/*
 * Compresses a string into a GZip byte array by writing it through a StreamWriter into a
 * GZipStream backed by a memory buffer.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Assertions;
using Unity.IO.Compression;

namespace VALROVIA.IO
{
    public class GZipEncoder : IEncoder
    {
        public GZipEncoder()
        { }

        public byte[] Encode(string Data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress))
                {
                    using (StreamWriter sw = new StreamWriter(gzip))
                    {
                        sw.Write(Data);
                        sw.Flush();
                    }
                }

                // This read happens after the writer and gzip stream are disposed, because
                // disposing the gzip stream is what finishes the compressed data.
                return ms.ToArray();
            }
        }
    }
}
