using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace EncryptionAPI
{
    /// <summary>
    /// AES (CBC, PKCS7) of UTF-8 text, given as Base64. Each char of the key and of the IV is one
    /// byte, as Encryption.geta builds them from scrambled bytes. The same text and key always give
    /// the same cipher text. An HMAC-SHA256 of the cipher bytes follows them, so a wrong key raises
    /// an exception instead of giving wrong text.
    /// </summary>
    internal static class AesCipher
    {
        private const int HashLength = 32;

        internal static string Encrypt(string text, string key, string iv)
        {
            byte[] keyBytes = toBytes(key);
            using (Aes aes = createAes(keyBytes, iv))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            using (HMACSHA256 hmac = new HMACSHA256(keyBytes))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(cipher.Concat(hmac.ComputeHash(cipher)).ToArray());
            }
        }

        internal static string Decrypt(string text, string key, string iv)
        {
            byte[] keyBytes = toBytes(key);
            byte[] data = Convert.FromBase64String(text);
            byte[] cipher = data.Take(data.Length - HashLength).ToArray();
            using (Aes aes = createAes(keyBytes, iv))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            using (HMACSHA256 hmac = new HMACSHA256(keyBytes))
            {
                if (!hmac.ComputeHash(cipher).SequenceEqual(data.Skip(cipher.Length)))
                {
                    throw new CryptographicException("The key does not match the encrypted text.");
                }
                byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static Aes createAes(byte[] key, string iv)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key;
            aes.IV = toBytes(iv);
            return aes;
        }

        private static byte[] toBytes(string value)
        {
            return value.Select(c => (byte)c).ToArray();
        }
    }
}
