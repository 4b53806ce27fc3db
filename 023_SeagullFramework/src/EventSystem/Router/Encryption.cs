/*
 * Turns text into Base64 of a fresh IV followed by AES ciphertext, and back again, under one key
 * derived when the class loads. Encrypt and Decrypt must agree on that layout: Decrypt takes the
 * first block-size bytes as the IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EventSystem.Router
{
    /// <summary>
    /// Encrypts the passwords kept in the event router's XML: AES under the router's own key, a new
    /// IV in front of each text, Base64. Null and "" stay "".
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// SHA-256 yields 32 bytes, so every text is encrypted with AES-256.
        /// </summary>
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("EventSystem.Router channel settings"));

        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            using (Aes aes = Aes.Create())
            using (MemoryStream stream = new MemoryStream())
            {
                aes.Key = Key;
                stream.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    crypto.Write(plain, 0, plain.Length);
                }
                // Example: "abc" is 3 bytes, padded to one 16-byte block after a 16-byte IV, which
                // gives 32 bytes and 44 Base64 characters.
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                // BlockSize is 128 bits, so 16 bytes, the same length Encrypt wrote in front.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, iv))
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
