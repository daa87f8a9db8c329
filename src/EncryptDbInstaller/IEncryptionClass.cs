/*
 * Encrypts and decrypts string values with a password, either with a chosen symmetric algorithm
 * type or with the implementation's default.
 */
using System.Security.Cryptography;

namespace EncryptDbInstaller
{
    public interface IEncryptionClass
    {
        string Encrypt<T>(string value, string password) where T : SymmetricAlgorithm, new();

        
        string Encrypt(string value, string password);

        
        string Decrypt<T>(string value, string password) where T : SymmetricAlgorithm, new();
        string Decrypt(string value, string password);
    }
}
