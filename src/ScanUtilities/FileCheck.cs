/*
 * Computes a quick fingerprint of a file from its length plus XXH32 digests of its first 4096 and
 * last 2048 bytes, without reading the middle; any exception yields 0.
 */
using System.Threading.Tasks;
using Java.IO;
using K4os.Hash.xxHash;

namespace TelveZa.ScanUtilities
{
    static class FileCheck
    {
        internal static async Task<long> GetXhash(File file)
        {
            try
            {
                long filesize = file.Length();
                byte[] firstBytes = new byte[4096];
                byte[] lastBytes = new byte[2048];
                using (var fs = new System.IO.FileStream(file.Path, System.IO.FileMode.Open, System.IO.FileAccess.Read,
                     System.IO.FileShare.Read, 4096, System.IO.FileOptions.Asynchronous))
                {

                    await fs.ReadAsync(firstBytes, 0, 4096);

                    // Tail start offset: for a 1000-byte file, 1000 - 2048 = -1048 is clamped to
                    // 0, so the tail is read from the start.
                    long i = filesize - 2048;
                    if (i < 0)
                        i = 0;
                    fs.Seek(i, System.IO.SeekOrigin.Begin);
                    await fs.ReadAsync(lastBytes, 0, 2048);
                }
                uint c = XXH32.DigestOf(firstBytes, 0, firstBytes.Length);
                uint e = XXH32.DigestOf(lastBytes, 0, lastBytes.Length);

                // 2u * c is computed as uint and wraps modulo 2^32 before being widened and added
                // to the long size and e.
                return 2u * c + filesize + e;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
    }
}
