/*
 * Checks that UserSecuritySettings survive a Serialize and Deserialize round trip, with properties
 * that were never set coming back null. A stream in another format, or one cut short, must be
 * refused with RepositoryException.
 */
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using Xunit;

namespace ZalneZa.Repository.Common.Tests
{
    public class UserSecuritySettingsTests
    {
        [Fact]
        public void SettingsWrittenAreReadBackWithTheUnsetValuesLeftUnset()
        {
            var settings = new UserSecuritySettings
            {
                MinimumPasswordLength = 8,
                MaximumBadLoginAttemps = 3,
                RequestNumberInPassword = true,
                AllowNameAsPassword = false
            };

            // Swapping \n for \r\n shows that Deserialize accepts either line ending.
            var read = UserSecuritySettings.Deserialize(settings.Serialize().Replace("\n", "\r\n"));

            Assert.Equal(8, read.MinimumPasswordLength);
            Assert.Equal(3, read.MaximumBadLoginAttemps);
            Assert.Null(read.MaximumPasswordLength);
            Assert.True(read.RequestNumberInPassword);
            Assert.False(read.AllowNameAsPassword);
            Assert.Null(read.UseCaseSensitivePassword);
        }

        [Fact]
        public void StreamOfAnotherFormatIsRefused()
        {
            // The first line names a different format, so the stream is refused.
            Assert.Throws<RepositoryException>(() => UserSecuritySettings.Deserialize("Other\n1\n"));
            var truncated = new UserSecuritySettings { MinimumPasswordLength = 8 }.Serialize();
            // LastIndexOf starting at Length - 2 skips the final newline, so the cut drops the
            // whole last line and the stream comes up incomplete.
            Assert.Throws<RepositoryException>(() => UserSecuritySettings.Deserialize(truncated.Substring(0, truncated.LastIndexOf('\n', truncated.Length - 2))));
        }
    }
}
