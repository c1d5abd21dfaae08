/*
 * Exercises the process-wide Encryption.Instance in CUSTOM, AES and MIXED modes: round trips,
 * empty and null input, the one-argument forms, the need for a key, same-key determinism,
 * concurrent use and the empty-key error. Every test sets Key on the same shared instance, which
 * is why the assembly runs tests one after the other. WithKey has to run before each use, because
 * a key left behind by another test would change the results.
 */
using System;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading.Tasks;
using EncryptionAPI;
using EncryptionAPI.Exceptions;
using Xunit;

namespace PasswordManager.Tests
{
    public class EncryptionTests
    {
        /// <summary>
        /// Covers a single character, accented Latin text, mixed scripts with symbols, and a URL
        /// with punctuation.
        /// </summary>
        private static readonly string[] Texts = { "a", "Café", "Mot de passe très sûr : ÀÉÎÕÜ ç € 你好", "https://example.org/login?user=x&y=1" };

        /// <summary>
        /// Returns the shared instance itself, so two calls give one object and the key set last
        /// applies to both.
        /// </summary>
        private static IEncryption WithKey(string key)
        {
            IEncryption e = Encryption.Instance;
            e.Key = key;
            return e;
        }

        [Theory]
        [InlineData(EncryptionMode.CUSTOM)]
        [InlineData(EncryptionMode.AES)]
        [InlineData(EncryptionMode.MIXED)]
        public void Texts_survive_encrypt_then_decrypt_in_each_mode(EncryptionMode mode)
        {
            IEncryption e = WithKey("Clé maîtresse");
            foreach (string text in Texts)
            {
                string cipher = e.Encrypt(text, mode);
                Assert.NotEqual(text, cipher);
                Assert.Equal(text, e.Decrypt(cipher, mode));
            }
            // Empty input is expected to encrypt to an empty string, and a null cipher to decrypt
            // to an empty string rather than throw.
            Assert.Equal(string.Empty, e.Encrypt(string.Empty, mode));
            Assert.Equal(string.Empty, e.Decrypt(null, mode));
        }

        [Fact]
        public void One_argument_forms_round_trip_and_match_the_mixed_mode()
        {
            IEncryption e = WithKey("secret");
            foreach (string text in Texts)
            {
                string cipher = e.Encrypt(text);
                // The one-argument form must equal MIXED output for the same key, which also
                // requires MIXED to give the same cipher on each call.
                Assert.Equal(e.Encrypt(text, EncryptionMode.MIXED), cipher);
                Assert.Equal(text, e.Decrypt(cipher));
            }
            Assert.Equal(string.Empty, e.Encrypt(string.Empty));
        }

        [Fact]
        public void A_fresh_instance_refuses_to_encrypt_until_a_key_is_set()
        {
            // Encryption.Instance lives once per load: a new load context gives a fresh one.
            Assembly api = new AssemblyLoadContext("fresh", true).LoadFromAssemblyPath(typeof(Encryption).Assembly.Location);
            // Reflection is needed because types from the new load context are not the test's
            // compiled types and cannot be cast to IEncryption.
            object fresh = api.GetType("EncryptionAPI.Encryption").GetProperty("Instance").GetValue(null);
            MethodInfo encrypt = api.GetType("EncryptionAPI.IEncryption").GetMethod("Encrypt", new[] { typeof(string) });
            // Invoke wraps the thrown exception in TargetInvocationException, and the inner type
            // is compared by name because it belongs to the other load context.
            Exception refused = Assert.Throws<TargetInvocationException>(() => encrypt.Invoke(fresh, new object[] { "x" })).InnerException;
            Assert.Equal("EncryptionAPI.Exceptions.EncryptionException", refused.GetType().FullName);
        }

        [Theory]
        [InlineData(EncryptionMode.AES)]
        [InlineData(EncryptionMode.MIXED)]
        public void Same_key_gives_same_cipher_and_another_key_neither_matches_nor_decrypts(EncryptionMode mode)
        {
            string first = WithKey("premier mot de passe").Encrypt("Café", mode);
            Assert.Equal(first, WithKey("premier mot de passe").Encrypt("Café", mode));

            IEncryption other = WithKey("second mot de passe");
            Assert.NotEqual(first, other.Encrypt("Café", mode));
            Assert.ThrowsAny<Exception>(() => other.Decrypt(first, mode));
        }

        [Fact]
        public void Threads_encrypting_at_once_all_use_the_key_that_was_set()
        {
            IEncryption e = WithKey("clé partagée");
            string expected = e.Encrypt("Café", EncryptionMode.AES);
            string[] ciphers = new string[4000];
            // 4000 calls over 4 threads with no key change must all equal the single-threaded
            // cipher.
            Parallel.For(0, ciphers.Length, new ParallelOptions { MaxDegreeOfParallelism = 4 }, i => ciphers[i] = e.Encrypt("Café", EncryptionMode.AES));
            Assert.All(ciphers, cipher => Assert.Equal(expected, cipher));
        }

        [Theory]
        [InlineData(EncryptionMode.AES)]
        [InlineData(EncryptionMode.MIXED)]
        public void Empty_key_raises_encryption_exception(EncryptionMode mode)
        {
            IEncryption e = WithKey(string.Empty);
            try
            {
                Assert.Throws<EncryptionException>(() => e.Encrypt("text", mode));
                // With an empty key, Decrypt must refuse as well, whatever the input.
                Assert.Throws<EncryptionException>(() => e.Decrypt("dGV4dA==", mode));
            }
            finally
            {
                // Leaves the shared instance with a non-empty key even when an assertion above
                // fails.
                e.Key = "reset";
            }
        }
    }
}
