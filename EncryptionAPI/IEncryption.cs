using System.Linq;

namespace EncryptionAPI
{
    /// <summary>
    /// Modes of encryption
    /// </summary>
    public enum EncryptionMode
    {
        /// <summary>
        /// Members take the implicit values 0, 1 and 2. CUSTOM is 0, so an unset or default
        /// EncryptionMode means CUSTOM. Reordering or inserting members changes the number behind
        /// any mode that is stored or passed as an integer.
        /// </summary>
        CUSTOM,
        AES,
        MIXED
    }
    
    /// <summary>
    /// Exposes a method to manipulate the encryption.
    /// </summary>
    public interface IEncryption
    {
        /// <summary>
        /// Encryption key.
        /// </summary>
        string Key { get; set; }

        /// <summary>
        /// Encrypt data.
        /// </summary>
        /// <param name="value">Value to be encrypted.</param>
        /// <returns>Value encrypty.</returns>
        string Encrypt(string value);
        /// <summary>
        /// Encrypt data.
        /// </summary>
        /// <param name="value">Value to be encrypted.</param>
        /// <param name="mode">A value of the enumerator.</param>
        /// <returns>Value encrypted.</returns>
        string Encrypt(string value, EncryptionMode mode);

        /// <summary>
        /// Decrypt data.
        /// </summary>
        /// <param name="value">Value to be decrypted.</param>
        /// <returns>Value decrypted.</returns>
        string Decrypt(string value);

        /// <summary>
        /// Decrypt data.
        /// </summary>
        /// <param name="value">Value to be decrypted.</param>
        /// <param name="mode">A value from enumerator.</param>
        /// <returns>Value decrypted.</returns>
        string Decrypt(string value, EncryptionMode mode);
    }
}
