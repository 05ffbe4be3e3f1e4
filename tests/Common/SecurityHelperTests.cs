/*
 * Checks that SecurityHelper.EncryptPassword and DecryptPassword round-trip a password, non-ASCII
 * letters included, without leaving it readable. Null or empty input yields an empty string in
 * both directions.
 */
using solsarix.Addin.Common.Utils;
using Xunit;

namespace solsarix.Tests.Common
{
    public class SecurityHelperTests
    {
        [Fact]
        public void APasswordRoundTripsAndIsNotStoredInPlainText()
        {
            string stored = SecurityHelper.EncryptPassword("s3cret-Pa55");
            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret-Pa55", SecurityHelper.DecryptPassword(stored));
            Assert.Equal("Pässwörd", SecurityHelper.DecryptPassword(SecurityHelper.EncryptPassword("Pässwörd")));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void NoPasswordGivesAnEmptyString(string value)
        {
            Assert.Equal(string.Empty, SecurityHelper.EncryptPassword(value));
            Assert.Equal(string.Empty, SecurityHelper.DecryptPassword(value));
        }
    }
}
