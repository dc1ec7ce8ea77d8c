/*
 * Compresses and restores byte arrays in GZip format through in-memory streams, so
 * Decompress(Compress(x)) gives x back. Input to Decompress that is not GZip data throws
 * InvalidDataException.
 */
using System.IO;
using System.IO.Compression;

namespace Modes
{
    public static class GZipCompressor
    {
        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                {
                    zip.Write(data, 0, data.Length);
                }
                // The output is read only after the GZipStream is disposed, because disposing
                // writes the last block and the footer; reading it earlier gives a truncated
                // archive.
                return output.ToArray();
            }
        }

        public static byte[] Decompress(byte[] data)
        {
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
