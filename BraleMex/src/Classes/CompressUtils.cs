/*
 * Wraps GZipStream to gzip-compress and decompress whole byte arrays held in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Compression;
using System.IO;

namespace BraleMex.Classes
{
    public class CompressUtils
    {
        public byte[] Compress(byte[] uncompressed)
        {            
            using (var stream = new MemoryStream())
            {
                // leaveOpen is true, so disposing the gzip stream writes its final block but keeps
                // the MemoryStream open for ToArray below.
                using (var gzip = new GZipStream(stream, CompressionMode.Compress, true))
                {
                    gzip.Write(uncompressed, 0, uncompressed.Length);
                }
                return stream.ToArray();
            }
        }
        public byte[] Decompress(byte[] gzBuffer)
        {
            using (var resultStream = new MemoryStream())
            {
                using (var srcMs = new MemoryStream(gzBuffer))
                using (var gzStream = new GZipStream(srcMs, CompressionMode.Decompress))
                    gzStream.CopyTo(resultStream);
                return resultStream.ToArray();
            }
        }
    }
}
