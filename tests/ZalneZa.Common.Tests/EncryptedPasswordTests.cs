/*
 * Checks that credentials go through DataContractSerializer XML without the plain password, yet
 * read back equal. Write and Read round-trip any type through UTF-8 XML in memory. Two paths are
 * covered: a DatabaseAuthentication built as basic credentials, and a PostgreSQL connection-string
 * builder packed into a ConnectionStringPacket and unpacked again.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using Xunit;

namespace ZalneZa.Common.Tests
{
    public class EncryptedPasswordTests
    {
        /// <summary>
        /// Serializes with the declared type T, not the runtime type, so a subclass such as
        /// BasicAuthentication has to be resolvable through T's contract.
        /// </summary>
        private static string Write<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Must be given the same T that Write used, or the root element will not match the
        /// contract.
        /// </summary>
        private static T Read<T>(string xml)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        [Fact]
        public void PasswordsAreWrittenEncryptedAndReadBack()
        {
            DatabaseAuthentication authentication = DatabaseAuthentication.Basic("suite", "Pässword 1");
            var written = Write(authentication);
            // Checks only for the distinctive part of the password, so the test does not depend on
            // how the space or the umlaut are escaped.
            Assert.DoesNotContain("Pässword", written);
            // The cast shows that the runtime type survives the round trip through the base
            // contract.
            var read = (BasicAuthentication)Read<DatabaseAuthentication>(written);
            Assert.Equal("suite", read.UserIdentity);
            Assert.Equal("Pässword 1", read.Password);

            var builder = ProviderType.PostgreSql.ToBuilder("Host=db1;User ID=suite;Password=secret;Database=Sales");
            var packet = Write(builder.Pack());
            // The packet must not carry the password in plain text, though the unpacked builder
            // still rebuilds the same full connection string.
            Assert.DoesNotContain("secret", packet);
            Assert.Contains("?tW:DwC?", packet);
            Assert.Equal(builder.GetFull(), Read<ConnectionStringPacket>(packet).Unpack().GetFull());
        }
    }
}
