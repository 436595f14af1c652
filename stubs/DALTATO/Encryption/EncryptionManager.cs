// Stands in for the maker's DALTATO.Encryption: encrypts a text with AES under a key derived from a
// passphrase (PBKDF2, SHA-256), and decrypts it again; the result is URL-safe Base64 (salt, IV,
// cipher text).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DALTATO.Encryption
{
    public static class EncryptionManager
    {
        public static string Encrypt(string plainText, string passphrase)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Rfc2898DeriveBytes.Pbkdf2(passphrase, salt, 10000, HashAlgorithmName.SHA256, 32);
                aes.GenerateIV();
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
                using (var stream = new MemoryStream())
                {
                    stream.Write(salt);
                    stream.Write(aes.IV);
                    stream.Write(cipher);
                    return Convert.ToBase64String(stream.ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                }
            }
        }

        public static string Decrypt(string cipherText, string passphrase)
        {
            string base64 = cipherText.Replace('-', '+').Replace('_', '/');
            base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
            byte[] data = Convert.FromBase64String(base64);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Rfc2898DeriveBytes.Pbkdf2(passphrase, data.AsSpan(0, 16), 10000, HashAlgorithmName.SHA256, 32);
                byte[] plain = aes.DecryptCbc(data.AsSpan(32), data.AsSpan(16, 16));
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
