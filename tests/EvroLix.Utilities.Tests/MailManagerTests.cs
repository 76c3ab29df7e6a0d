/*
 * Exercises the mail helper on the loopback interface without any SMTP server: a message is built
 * from address strings, a folder's files are zipped into one attachment, and sending is checked to
 * fail with a recorded error list. FreePort supplies a port that nothing listens on, so every send
 * in these tests fails. The manager keeps an error list across calls, so each test asserts the
 * whole list after the step it checks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.Zip;
using EvroLix.Utilities;
using Xunit;

namespace EvroLix.Utilities.Tests
{
    public class MailManagerTests
    {
        /// <summary>
        /// Binding to port 0 lets the operating system choose an unused port; the listener is
        /// stopped at once, so the returned port is free and nothing listens on it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void MessageWithFilesAttachedAsZipPackage()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mailzip-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            // One file sits in a subfolder, so the zip must keep its path relative to dir, as
            // "sub/book.xls".
            string a = Path.Combine(dir, "report.pdf"), b = Path.Combine(dir, "sub", "book.xls");
            File.WriteAllText(a, "pdf content");
            File.WriteAllText(b, "xls content");
            try
            {
                using (var manager = new MailManager(new SmtpClientSettings { ServerName = "localhost", Port = FreePort() }))
                {
                    // The semicolon-separated recipients come back joined by a comma and a space,
                    // as the next assertion shows.
                    Assert.True(manager.CreateNewMessage("from@example.org", "to@example.org;cc@example.org", null, null, "Reports", "See attached"));
                    Assert.Equal("to@example.org, cc@example.org", manager.Recipients);

                    string zipFileName;
                    // The third path does not exist, yet the call still returns true; the zip
                    // holds only the two real files and is written into dir under the given name.
                    Assert.True(manager.AttachFilesAsZipPackage(dir, new[] { a, b, Path.Combine(dir, "missing.txt") }, "package.zip", out zipFileName));
                    Assert.Equal(Path.Combine(dir, "package.zip"), zipFileName);
                    // AttachmentsRealSize is the size of the zip on disk, not the sum of the
                    // source files' sizes.
                    Assert.Equal(new FileInfo(zipFileName).Length, manager.AttachmentsRealSize);
                    // Entry names are given forward slashes and sorted, so the check depends
                    // neither on the separator stored nor on the order of entries.
                    using (var zip = new ZipFile(zipFileName))
                        Assert.Equal(new[] { "report.pdf", "sub/book.xls" },
                            zip.Cast<ZipEntry>().Select(e => e.Name.Replace('\\', '/')).OrderBy(n => n).ToArray());

                    // No SMTP server listens: the send fails with the server's error, then the generic one.
                    Assert.False(manager.SendMessage());
                    Assert.Equal(2, manager.Errors.Count);
                    Assert.Equal("Unable to send email", manager.LastError);
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void TestConnectionToPortWithoutServerFails()
        {
            // Nothing listens on the chosen port, so the connection test returns false instead of
            // throwing.
            Assert.False(MailManager.TestConnection("localhost", FreePort()));
        }

        [Fact]
        public void InvalidAddressesAndSettingsAreReported()
        {
            using (var manager = new MailManager(new SmtpClientSettings { ServerName = "localhost", Port = 0 }))
            {
                // Both the bad from address and the empty to string are reported; the second
                // message ends in a blank where the address would be.
                Assert.False(manager.CreateNewMessage("not an address", "", null, null, "s"));
                Assert.Equal(new[] { "Invalid email address for from not an address", "Invalid email address for to " }, manager.Errors);
                // The two earlier errors are gone by the time the send is checked, so the list
                // holds only what came after this call.
                Assert.True(manager.CreateNewMessage("from@example.org", "to@example.org", null, null, "s"));
                // Port 0 is accepted when the manager is built and a message is created, and is
                // rejected only when sending.
                Assert.False(manager.SendMessage());
                Assert.Equal(new[] { "Invalid port 0", "Unable to send email" }, manager.Errors);
            }
        }
    }
}
