/*
 * Checks the AGSecurity encrypt and decrypt round trip, and that Decrypt refuses text whose
 * leading number has been changed.
 */
using Xunit;

namespace NorraTor.Function.Tests
{
    public class AGSecurityTests
    {
        [Fact]
        public void EncryptedTextDecryptsBackWithTheSameKey()
        {
            string enc = AGSecurity.Encrypt("userName=demo&password=p@ss", "key-1");
            Assert.Matches(@"^\d+(\.[a-t0-4x]{2})+$", enc);
            Assert.Equal("userName=demo&password=p@ss", new AGSecurity().Decrypt(enc, "key-1"));

            // the one-argument form uses the text as its own key
            Assert.Equal("secret", new AGSecurity().Decrypt(AGSecurity.Encrypt("secret"), "secret"));
        }

        [Fact]
        public void DecryptRefusesATextWhoseLengthDoesNotMatch()
        {
            string enc = AGSecurity.Encrypt("abc", "k");
            // Swapping the leading number for 99 while keeping the dot groups must make Decrypt
            // return null.
            Assert.Null(new AGSecurity().Decrypt("99" + enc.Substring(enc.IndexOf('.')), "k"));
        }
    }
}
