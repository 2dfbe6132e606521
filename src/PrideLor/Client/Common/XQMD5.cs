/*
 * Computes MD5 digests and returns them as 32-character lower-case hex strings. Text is first
 * encoded as UTF-8, byte arrays are hashed as given, and files are streamed from disk. All three
 * paths share ToHex, and each call creates and disposes its own MD5 instance, so no hashing state
 * carries over between calls.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// MD5 digests as lower-case hex strings: of a text (UTF-8), of bytes, of a file.
    /// </summary>
    public class XQMD5
    {
        public static string getMd5Hash(string input)
        {
            // A null text is hashed as the empty string, so it gives a digest rather than the
            // empty result that a null byte array gets below.
            return GetByteMd5String(Encoding.UTF8.GetBytes(input ?? string.Empty));
        }

        public static string GetByteMd5String(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(bytes));
            }
        }

        /// <summary>
        /// Empty when the file is not there.
        /// </summary>
        public static string GetFileMd5String(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(path))
            {
                return ToHex(md5.ComputeHash(stream));
            }
        }

        private static string ToHex(byte[] hash)
        {
            // Each byte becomes exactly two hex digits (0x0A gives "0a"), so a 16-byte digest
            // yields 32 characters.
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; ++i)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
