/*
 * Turns text into ciphertext and back through one shared object, choosing per call between a byte
 * mix from KeyMaterial, AesCipher, or both in sequence. Every AES call derives a 32-char key from
 * the key held in KeyMaterial through buildKey, and buildIV cuts a 16-char IV from that derived
 * key. One lock object guards both the first construction and every key derivation, because
 * derivation reads and rewrites KeyMaterial's shared key. In every public method, null or empty
 * input returns an empty string without reading the key.
 */
using EncryptionAPI.Exceptions;
using System;
using System.Linq;
using ConstantLayer;


namespace EncryptionAPI
{
    public sealed class Encryption : IEncryption
    {
        #region [ Attributes]

        #region constructor

        /// <summary>
        /// Stays null until Instance is first read, then holds the only object for the rest of the
        /// process.
        /// </summary>
        private static Encryption instance;

        /// <summary>
        /// Private, so Instance is the only way to create an object; KeyMaterial.Initialize
        /// therefore resets the shared key just once, during that single construction.
        /// </summary>
        private Encryption()
        {
            KeyMaterial.Initialize();
        }
        #endregion

        #region secure object
        /// <summary>
        /// Shared by Instance and buildKey, so creating the singleton and deriving keys never
        /// overlap.
        /// </summary>
        private static object syncRoot = new object();
        #endregion

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Creates an Encryption object with Singleton pattern.
        /// </summary>
        public static Encryption Instance
        {
            get
            {
                // Double-checked: the outer test skips the lock once the object exists, and the
                // inner test stops two threads that both saw null from each building one.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new Encryption();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Defines the key of encryption.
        /// </summary>
        string IEncryption.Key
        {
            get
            {
                // Throws EncryptionException while no key is set.
                return KeyMaterial.KeyValue();
            }
            set
            {
                // Takes effect on the next Encrypt or Decrypt, since buildKey reads the key on
                // every call.
                KeyMaterial.KeyValue(value);
            }
        }

        /// <param name="value">Value to be encrypted.</param>
        /// <returns>Returns encrypted text.</returns>
        string IEncryption.Encrypt(string value)
        {
            // Both catch blocks rethrow, so an EncryptionException from a missing key, and any
            // other failure, reach the caller.
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var aux = KeyMaterial.Scramble(value);
                    // Mixes first and then applies AES, the same order as MIXED mode, so
                    // Decrypt(value) without a mode reverses it; buildKey runs twice, once for the
                    // key and once as the IV source.
                    return AesCipher.Encrypt(aux, buildKey(), buildIV(buildKey()));
                }
                else return string.Empty;
            }
            catch (EncryptionException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <param name="value">Value to be encrypted.</param>
        /// <param name="mode">Mode of encryption.</param>
        /// <returns>Returns encrypted text.</returns>
        string IEncryption.Encrypt(string value, EncryptionMode mode)
        {
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string aux;
                    // Any value outside the three named modes falls into the default branch and is
                    // treated as MIXED.
                    switch (mode)
                    {
                        case EncryptionMode.CUSTOM:
                            {
                                // Only mixes bytes with the fixed table, so the key is not read
                                // and the output does not change when Key does.
                                return KeyMaterial.Scramble(value);
                            }
                        case EncryptionMode.MIXED:
                        default:
                            {
                                aux = KeyMaterial.Scramble(value);
                                return AesCipher.Encrypt(aux, buildKey(), buildIV(buildKey()));
                            }
                        case EncryptionMode.AES:
                            {
                                // Skips the mix, but the AES key and IV still come from buildKey.
                                return AesCipher.Encrypt(value, buildKey(), buildIV(buildKey()));
                            }
                    }
                }
                // Reached only for null or empty input, since every switch branch returns.
                return string.Empty;
            }
            catch (EncryptionException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <param name="value">Value to be decrypted.</param>
        /// <returns>Returns decrypted text.</returns>
        string IEncryption.Decrypt(string value)
        {
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Reverses Encrypt(value): AES decrypts first, then the mix is undone, as in
                    // MIXED mode.
                    var aux = AesCipher.Decrypt(value, buildKey(), buildIV(buildKey()));
                    return KeyMaterial.Unscramble(aux);
                }
                else return string.Empty;
            }
            catch (EncryptionException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <param name="value">Value to be decrypted.</param>
        /// <param name="mode">Mode of encryption.</param>
        /// <returns>Returns decrypted text.</returns>
        string IEncryption.Decrypt(string value, EncryptionMode mode)
        {
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string aux;
                    // Each branch undoes the matching Encrypt branch in reverse order, so the mode
                    // passed here must be the one used to encrypt.
                    switch (mode)
                    {
                        case EncryptionMode.CUSTOM:
                            {
                                return KeyMaterial.Unscramble(value);
                            }
                        case EncryptionMode.MIXED:
                        default:
                            {
                                aux = AesCipher.Decrypt(value, buildKey(), buildIV(buildKey()));
                                return KeyMaterial.Unscramble(aux);
                            }
                        case EncryptionMode.AES:
                            {
                                return AesCipher.Decrypt(value, buildKey(), buildIV(buildKey()));
                            }
                    }
                }
                // Only null or empty input reaches here.
                return string.Empty;
            }
            catch (EncryptionException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Recover bytes from the arrays (Key + IV)
        /// </summary>
        /// <returns>Text of 32 chars.</returns>
        private static string buildKey()
        {
            // KeyValue throws EncryptionException when no key is set, and a one-char key fails at
            // Substring(1, 1).
            string skey = string.Empty;

            // The key is swapped for a moment below: other threads wait, so none reads the swapped one.
            lock (syncRoot)
            {
                for (int i = 0; i < 2; i++)
                {
                    skey += string.Format("{0}{1}", Strgs.Str1, KeyMaterial.KeyValue().Substring(1, 1));
                }
                string aux = KeyMaterial.KeyValue();
                KeyMaterial.KeyValue(skey);
                skey = KeyMaterial.Scramble(aux);
                KeyMaterial.KeyValue(aux);
                // After the restore, skey holds the scrambled key twice; for example, key "abc"
                // scrambles to 3 chars, so skey has 6 here.
                skey += KeyMaterial.Scramble(KeyMaterial.KeyValue());
            }
            // Each round appends skey to itself plus Str2, so the length at least doubles: from 6
            // chars it reaches at least 12, then 24, then 48 after three rounds.
            while (skey.Length < 32)
            {
                skey += string.Format("{0}{1}", skey, Strgs.Str2);
            }
            // Trims to exactly 32 chars whatever the loop overshot; from a 48-char skey, the last
            // 16 are dropped.
            skey = skey.Substring(0, 32);
            return skey;
        }

        /// <summary>
        /// Recover bytes from the arrays (IV)
        /// </summary>
        /// <param name="key">Key that buildKey gave.</param>
        /// <returns>Text of 16 chars.</returns>
        private static string buildIV(string key)
        {
            // Takes chars 4 through 19 of the 32-char key, so the IV changes whenever the key
            // does; the range always fits because buildKey returns 32 chars.
            return key.Substring(4, 16);
        }
        #endregion
    }
}
