/*
 * Encrypts and decrypts strings with a symmetric cipher (AES by default) in CBC mode, producing
 * and accepting Base64 text. Both directions derive the key the same way: from the caller's
 * password plus the fixed salt, hash name and iteration count. Both also use the fixed
 * initialization vector, so a value only decrypts with the same password it was encrypted with.
 * Decryption failures are rethrown as PasswordDecryptException, which the presenter treats as a
 * wrong license.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ElreBex.Shared.Data;

namespace EncryptDbInstaller
{
    public class AesEncryptionClass : IEncryptionClass
    {
       private static int _iterations = 2;
       /// <summary>
       /// Key length in bits: GetBytes receives 256 / 8 = 32 bytes, which is the AES-256 key size.
       /// </summary>
       private static int _keySize = 256;

       private static string _hash = "SHA1";
       private static string _salt = "y0WcKE3xHBoqc3oz";
       private static string _vector = "2S6YIe17yKlZCcWV";

        public string Encrypt(string value, string password)
        {
            return Encrypt<AesManaged>(value, password);
        }

        /// <summary>
        /// T can be any SymmetricAlgorithm with a parameterless constructor, but it must accept a
        /// 32-byte key.
        /// </summary>
        public string Encrypt<T>(string value, string password) where T : SymmetricAlgorithm, new()
        {
            var vectorBytes = _vector.StringToByteArray();
            var saltBytes = _salt.StringToByteArray();
            var valueBytes = Encoding.UTF8.GetBytes(value);

            byte[] encrypted;
            using (var cipher = new T())
            {
                var passwordBytes = new PasswordDeriveBytes(password, saltBytes, _hash, _iterations);
                var keyBytes = passwordBytes.GetBytes(_keySize / 8);

                cipher.Mode = CipherMode.CBC;

                using (var encryptor = cipher.CreateEncryptor(keyBytes, vectorBytes))
                {
                    using (var to = new MemoryStream())
                    {
                        using (var writer = new CryptoStream(to, encryptor, CryptoStreamMode.Write))
                        {
                            writer.Write(valueBytes, 0, valueBytes.Length);
                            // FlushFinalBlock pads and writes the last block. Reading the stream
                            // before this call would drop that block, so ToArray has to come after
                            // it.
                            writer.FlushFinalBlock();
                            encrypted = to.ToArray();
                        }
                    }
                }
                cipher.Clear();
            }
            return Convert.ToBase64String(encrypted);
        }

        public string Decrypt(string value, string password)
        {
            return Decrypt<AesManaged>(value, password);
        }

        public string Decrypt<T>(string value, string password) where T : SymmetricAlgorithm, new()
        {
            var vectorBytes = _vector.StringToByteArray();
            var saltBytes = _salt.StringToByteArray();
            // Invalid Base64 throws here, outside the try below, so that error is not wrapped in
            // PasswordDecryptException.
            var encryptedBytes = Convert.FromBase64String(value);
            byte[] decrypted;
            int decryptedByteCount = 0;

            using (var cipher = new T())
            {
                var passwordBytes = new PasswordDeriveBytes(password, saltBytes, _hash, _iterations);
                var keyBytes = passwordBytes.GetBytes(_keySize / 8);

                cipher.Mode = CipherMode.CBC;

                try
                {
                    using (var decryptor = cipher.CreateDecryptor(keyBytes, vectorBytes))
                    {
                        using (var from = new MemoryStream(encryptedBytes))
                        {
                            using (var reader = new CryptoStream(from, decryptor, CryptoStreamMode.Read))
                            {
                                // CBC padding makes the ciphertext at least as long as the
                                // plaintext, so this buffer has room for the result. Read returns
                                // how many bytes it actually filled.
                                decrypted = new byte[encryptedBytes.Length];
                                decryptedByteCount = reader.Read(decrypted, 0, decrypted.Length);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure while creating the decryptor or reading is wrapped here,
                    // including a padding error caused by a wrong key, so callers can tell it
                    // apart from other errors.
                    throw new PasswordDecryptException(e.Message, e);
                }
                cipher.Clear();
            }
            // Only the decryptedByteCount bytes actually read are decoded, so the unused tail of
            // the buffer is ignored.
            return Encoding.UTF8.GetString(decrypted, 0, decryptedByteCount);
        }
    }
}
