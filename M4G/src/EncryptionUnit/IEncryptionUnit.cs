namespace EncryptionUnit
{
    public interface IEncryptionUnit
    {
        string Encrypt(string plainText);
        /// <summary>
        /// Despite its name, plainText here carries the text to decrypt.
        /// </summary>
        string Decrypt(string plainText);
    }
}
