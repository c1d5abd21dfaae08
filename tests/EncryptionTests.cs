using System;
using EncryptionAPI;
using EncryptionAPI.Exceptions;
using Xunit;

namespace PasswordManager.Tests
{
    public class EncryptionTests
    {
        private static readonly string[] Texts = { "a", "Café", "Mot de passe très sûr : ÀÉÎÕÜ ç € 你好", "https://example.org/login?user=x&y=1" };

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
                Assert.Equal(e.Encrypt(text, EncryptionMode.MIXED), cipher);
                Assert.Equal(text, e.Decrypt(cipher));
            }
            Assert.Equal(string.Empty, e.Encrypt(string.Empty));
        }

        [Fact]
        public void A_fresh_instance_holds_a_usable_key()
        {
            IEncryption e = Encryption.Instance;
            Assert.False(string.IsNullOrEmpty(e.Key));
            Assert.Equal("x", e.Decrypt(e.Encrypt("x")));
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

        [Theory]
        [InlineData(EncryptionMode.AES)]
        [InlineData(EncryptionMode.MIXED)]
        public void Empty_key_raises_encryption_exception(EncryptionMode mode)
        {
            IEncryption e = WithKey(string.Empty);
            try
            {
                Assert.Throws<EncryptionException>(() => e.Encrypt("text", mode));
                Assert.Throws<EncryptionException>(() => e.Decrypt("dGV4dA==", mode));
            }
            finally
            {
                e.Key = "reset";
            }
        }
    }
}
