/*
 * Exception raised by the encryption code, whose overloads can also put the offending input under
 * ENTRY_VALUE, and its position under POSITION, in Data, so handlers can read them without parsing
 * the message.
 */
using System;

namespace EncryptionAPI.Exceptions
{
    public class EncryptionException : Exception
    {
        public EncryptionException(string message) : base(message)
        {

        }

        public EncryptionException(string message, Exception innerException) : base(message, innerException) { }

        public EncryptionException(string message, Exception innerException, string entryValue) : base(message, innerException)
        {
            Data.Add("ENTRY_VALUE", entryValue);
        }
        public EncryptionException(string message, Exception innerException, string entryValue, int entryValuePosition) : base(message, innerException)
        {
            Data.Add("ENTRY_VALUE", entryValue);
            Data.Add("POSITION", entryValuePosition);
        }
    }
}
