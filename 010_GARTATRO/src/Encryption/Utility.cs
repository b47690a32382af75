/*
 * Provides zlib helpers for byte arrays and a text decoder built on them: DecodeText reads Base64,
 * inflates the bytes with ZLibDecompress, and hands the result to XTea.Decrypt with the given key.
 * Both zlib methods push the input through a ZlibStream wrapped around a MemoryStream by way of
 * CopyStream.
 */
using System;
using System.IO;
using Ionic.Zlib;


namespace GARTATRO.Encryption
{
    public static class Utility
    {
        /// <summary>
        /// Copies in 2000-byte chunks until Read returns 0, then flushes the target.
        /// </summary>
        private static void CopyStream(Stream from, Stream to)
        {
            const int BUFFER_SIZE = 2000;
            byte[] buffer = new byte[BUFFER_SIZE];
            int count;
            while ((count = from.Read(buffer, 0, BUFFER_SIZE)) > 0)
            {
                to.Write(buffer, 0, count);
            }
            // tell output that we are finished
            to.Flush();
        }

        public static byte[] ZLibCompress(byte[] comp)
        {
            using (var ms = new MemoryStream())
            using (var InputStream = new MemoryStream(comp))
            {
                var outZStream = new ZlibStream(ms, CompressionMode.Compress);
                try
                {
                    CopyStream(InputStream, outZStream);
                }
                finally
                {
                    // Close must run before ToArray because the zlib stream writes its last block
                    // on close; MemoryStream.ToArray still works once the stream is closed.
                    outZStream.Close();
                }
                return ms.ToArray();
            }
        }

        public static byte[] ZLibDecompress(byte[] comp)
        {
            using (var ms = new MemoryStream())
            using (var InputStream = new MemoryStream(comp))
            {
                // The stream is in decompress mode but written to, so compressed bytes go in and
                // the inflated bytes land in ms.
                var outZStream = new ZlibStream(ms, CompressionMode.Decompress);
                try
                {
                    CopyStream(InputStream, outZStream);
                }
                finally
                {
                    outZStream.Close();
                }
                return ms.ToArray();
            }
        }

        public static string DecodeText(string encodedtext, string thekey)
        {
            var InBytes = Convert.FromBase64String(encodedtext);
            var outBytes = ZLibDecompress(InBytes);
            var enc = new XTea();
            return enc.Decrypt(outBytes, thekey);
        }
    }
}
