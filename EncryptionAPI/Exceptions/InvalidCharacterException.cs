/*
 * Reports a bad character by appending the INVALID_CHARACTER marker, and optionally the character,
 * to the message; it derives from Exception, not EncryptionException, so handlers for the latter
 * do not catch it.
 */
using System;

namespace EncryptionAPI.Exceptions
{
    public class InvalidCharacterException : Exception
    {
        static string invalidset = "INVALID_CHARACTER";

        public InvalidCharacterException(string message) :
            base(string.Format("{0} {1}", message, invalidset)) { }

        public InvalidCharacterException(string message, string invalidCharacter) :
            base(string.Format("{0} {1} : {2}", message, invalidset, invalidCharacter))
        {
            Data.Add("INVALID_CHARACTER", invalidCharacter);
        }
    }
}
