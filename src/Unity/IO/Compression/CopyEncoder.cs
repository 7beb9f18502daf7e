using System;

namespace Unity.IO.Compression {
    internal class CopyEncoder {

        private const int PaddingSize = 5; // padding required for Block Headers - 3 bit + possible 1 byte padding
        private const int MaxUncompressedBlockSize = 65536;

        public CopyEncoder() {
        }

        /// <summary>
        /// Writes one stored (uncompressed) deflate block: a 3-bit header, alignment to a byte, LEN
        /// and NLEN, then the raw bytes. With null input the block is empty.
        /// </summary>
        public void GetBlock( DeflateInput input, OutputBuffer output, bool isFinal ) 
        {
            int bytesToWrite = 0;

            // The byte count is limited by free output space, minus padding and bits still
            // pending.
            if (input != null)
            {
                //check if we have anything to flush
                bytesToWrite = Math.Min( input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer );

                //make sure that we are byte aligned and the padding is added.
                if(bytesToWrite > MaxUncompressedBlockSize - PaddingSize )
                    bytesToWrite = MaxUncompressedBlockSize - PaddingSize;
            }

            //write the deflate headers
            if( isFinal == true ) 
            {
                // BFINAL sits in the low bit and BTYPE 00 means stored; 1 marks the last block of
                // the stream.
                output.WriteBits( 3, 1 );
            }
            else 
            {
                output.WriteBits( 3, 0 );
            }

            // Stored data must start on a byte boundary, so pending header bits are flushed first.
            output.FlushBits();
            // The cast cannot truncate, since bytesToWrite is capped at 65536 − 5 = 65531.
            WriteLenNLen( (UInt16)bytesToWrite, output );

            if (input != null && bytesToWrite > 0)
            {
                output.WriteBytes( input.Buffer, input.StartIndex, bytesToWrite );
                // Input is consumed only after the bytes are copied to output.
                input.ConsumeBytes( bytesToWrite );
            }
        }

        private void WriteLenNLen( UInt16 len, OutputBuffer output )
        {
            // We are little endian Intel. Directly writing UInt16 to bytes buffer
            output.WriteUInt16( len );
            // NLEN is the ones' complement of LEN, for example LEN 0x0005 gives NLEN 0xFFFA.
            UInt16 notLen = (UInt16)~len;
            output.WriteUInt16( notLen );
        }

    }
}
