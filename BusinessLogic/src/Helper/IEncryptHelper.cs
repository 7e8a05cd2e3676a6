/*
 * Symmetric encryption of text stored locally. Encrypt turns UTF-8 text into Base64 of the AES
 * output, and Decrypt reverses both steps. Each call builds a fresh Aes object from the shared key
 * and IV, so calls share no state.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BusinessLogic.Helper
{
    public static class IEncryptHelper
    {
        /// <summary>
        /// Deterministic local encryption (AES with a fixed key, Base64 text): the same input always
        /// gives the same output, since DBSystem compares an encrypted password in SQL.
        /// null and "" give "".
        /// </summary>
        public static class LocalEncrypt
        {
            /// <summary>
            /// A 32-byte key selects AES-256, and the 16-byte IV matches the AES block size. Aes
            /// defaults to CBC with PKCS7 padding, so "abc" encrypts to one 16-byte block, which is
            /// 24 Base64 characters.
            /// </summary>
            private static readonly byte[] Key = Encoding.ASCII.GetBytes("ElveRen.LocalEncrypt.Key.32bytes");
            private static readonly byte[] IV = Encoding.ASCII.GetBytes("ElveRen.Local.IV");

            public static string Encrypt(string text)
            {
                if (string.IsNullOrEmpty(text)) return "";
                byte[] data = Encoding.UTF8.GetBytes(text);
                using (Aes aes = Create())
                using (ICryptoTransform t = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
                }
            }

            public static string Decrypt(string text)
            {
                if (string.IsNullOrEmpty(text)) return "";
                // Input that is not Base64 throws FormatException. A wrong key or damaged data
                // usually fails when the padding is checked.
                byte[] data = Convert.FromBase64String(text);
                using (Aes aes = Create())
                using (ICryptoTransform t = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
                }
            }

            private static Aes Create()
            {
                Aes aes = Aes.Create();
                aes.Key = Key;
                aes.IV = IV;
                return aes;
            }
        }
    }
}
