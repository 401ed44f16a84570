/*
 * Declares a contract for turning plain text into cipher text and back.
 */
namespace EncryptionUnit
{
    public interface IEncryptionUnit
    {
        string Encrypt(string plainText);
        string Decrypt(string cipherText);
    }
}
