/*
 * Small file utilities used around uploads: the MIME type by extension, joining byte arrays,
 * reading a whole file, and an MD5 fingerprint.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BusinessDataWork.Helper
{
    public static class FileContentHelper
    {
        public static string GetMimeType(FileInfo file)
        {
            // Only the extension of the name matters, and unknown extensions map to
            // application/octet-stream.
            return System.Web.MimeMapping.GetMimeMapping(file.Name);
        }

        public static byte[] ByteApend(byte[] first, byte[] second)
        {
            // For arrays of 3 and 2 bytes the result has 5, with second starting at index 3.
            byte[] result = new byte[first.Length + second.Length];
            first.CopyTo(result, 0);
            second.CopyTo(result, first.Length);
            return result;
        }

        public static byte[] FileContent(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// Lowercase hex MD5 of the file.
        /// </summary>
        public static string GetFileHash(string path)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(path))
            {
                StringBuilder sb = new StringBuilder();
                // The stream is hashed in pieces, so the file is never loaded whole; the 16 hash
                // bytes give 32 hex characters.
                foreach (byte b in md5.ComputeHash(stream))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
