using System;
using System.Security.Cryptography;
using System.Text;

namespace ElreBex.Shared.Security
{
    public class ShaHashing
    {
        /// <summary>
        /// SHA-256 of the UTF-8 text, as Base64
        /// </summary>
        public string Hash(string value)
        {
            // The result is always 44 characters: 32 hash bytes in Base64, ending in one '='
            // padding character.
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }
        }
    }
}
