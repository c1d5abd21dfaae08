using EncryptionAPI.Exceptions;
using System;
using System.Linq;
using System.Text;
using static ConstantLayer.Strgs;

/// <summary>
/// Holds the encryption key and mixes text with it.
/// </summary>
internal static class KeyMaterial
{
    #region [ Attribute ]

    private static string key = nameof(key);

    #endregion

    #region [ Methods of Encrypt X Decrypt ]

    /// <summary>
    /// Translates an ascii value to its char.
    /// </summary>
    /// <param name="code">Ascii value.</param>
    /// <returns>Char as text.</returns>
    private static string asciiToChar(int code)
    {
        return Convert.ToChar(code).ToString();
    }

    #endregion

    #region [ Methods ]

    /// <summary>
    /// Starts with no key (Strgs.Key is empty): KeyValue() refuses until a caller sets one.
    /// </summary>
    internal static void Initialize()
    {
        key = Key;
    }

    internal static string KeyValue()
    {
        if (!(key == string.Empty))
            return key;
        else
            throw new EncryptionException(Str101);
    }

    /// <param name="value">New key.</param>
    internal static void KeyValue(string value)
    {
        key = value;
    }

    /// <param name="v">Value to be mixed.</param>
    /// <returns>Mixed text.</returns>
    internal static string Scramble(string v)
    {
        StringBuilder result = new StringBuilder();

        int key_count = 0;

        byte[] data = Encoding.UTF8.GetBytes(v);

        foreach (var value in data)
        {
            int mixed = value ^ Tbverbyt[key_count];

            result.Append(asciiToChar(mixed));

            key_count++;
            if (key_count > 15)
                key_count = 0;
        }

        return result.ToString();
    }

    /// <param name="value">Value to be unmixed.</param>
    /// <returns>Unmixed text.</returns>
    internal static string Unscramble(string value)
    {
        int key_count = 0;
        StringBuilder result = new StringBuilder();

        // Scramble turned each byte into one char: each char gives its byte back.
        byte[] chars = value.Select(c => (byte)c).ToArray();

        foreach (var character in chars)
        {
            int mixed = character ^ Tbverbyt[key_count];

            result.Append(asciiToChar(mixed));

            key_count++;
            if (key_count > 15)
                key_count = 0;
        }
        return Encoding.UTF8.GetString(result.ToString().Select(c => (byte)c).ToArray());
    }
    #endregion
}
