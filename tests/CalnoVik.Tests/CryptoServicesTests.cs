/*
 * Round-trips a string through the crypto service using a passphrase. It then checks that input it
 * cannot decrypt, whether plain text or text encrypted under another key, is logged to a file in
 * the given log folder before the call throws.
 */
using System;
using System.IO;
using CalnoVik;
using Xunit;

namespace CalnoVik.Tests
{
    public class CryptoServicesTests
    {
        /// <summary>
        /// A fresh instance for each test gives every test its own log folder under the temp path.
        /// </summary>
        private readonly string logDir = Path.Combine(Path.GetTempPath(), "calnovik-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void EncryptedStringDecryptsWithItsPassphrase()
        {
            CryptoServices crypto = new CryptoServices();

            string encrypted = crypto.EncryptString("sa-password ", "installer key", logDir);

            Assert.NotEqual("sa-password", encrypted);
            Assert.Equal("sa-password", crypto.DecryptString(encrypted, "installer key", logDir));
        }

        [Fact]
        public void TextItDidNotEncryptIsLoggedAndThrows()
        {
            CryptoServices crypto = new CryptoServices();

            // The decode error is written to the installer log, and the missing result then fails the call.
            Assert.Throws<ArgumentNullException>(() => crypto.DecryptString("plain text", "installer key", logDir));
            // Text encrypted under "other key" fails with "installer key" in the same way as plain
            // text.
            Assert.Throws<ArgumentNullException>(() => crypto.DecryptString(crypto.EncryptString("secret", "other key", logDir), "installer key", logDir));
            // Both failures above write to this same log file name inside logDir.
            string log = File.ReadAllText(Path.Combine(logDir, "CustomUtils_log.txt"));
            Assert.Contains("Error : DecryptString()", log);
        }
    }
}
