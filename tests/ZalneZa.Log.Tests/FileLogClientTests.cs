/*
 * Checks FileLogClient, which writes log entries to a file in a folder, with level filtering,
 * formatted lines, exception chains, append or truncate, and rolling file numbers. Only one client
 * may be open per process, so every test closes its client in a finally before reading the file or
 * making another. Each test instance gets its own temp folder, made in the constructor and deleted
 * recursively in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using ZalneZa.Common.Service;
using Xunit;

namespace ZalneZa.Log.Tests
{
    /// <summary>
    /// A log client is one per process, so every test closes its client before the next is made.
    /// </summary>
    public class FileLogClientTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps the log files of different tests apart.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ZalneZa.Log.Tests." + Guid.NewGuid().ToString("N"));

        public FileLogClientTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Every client starts at Debug level in the test folder; settings then changes only what
        /// the test needs, before anything is written.
        /// </summary>
        private FileLogClient CreateClient(Action<FileLogClient> settings)
        {
            var client = new FileLogClient { LogFileFolder = _folder, Level = LogLevel.Debug };
            settings(client);
            return client;
        }

        /// <summary>
        /// Closes the client before reading, so the entry is in the file and the next client can be
        /// made.
        /// </summary>
        private string[] WriteAndRead(FileLogClient client, string fileName, string message)
        {
            try
            {
                client.Info(GetType(), message);
            }
            finally
            {
                client.Close();
            }

            return File.ReadAllLines(Path.Combine(_folder, fileName));
        }

        [Fact]
        public void WritesTheEntriesThatPassItsLevelToTheFileOfItsSettings()
        {
            // The trailing slash must still give the same folder as the one read below.
            var client = new FileLogClient { LogFileFolder = _folder + "/", LogFileName = "repository.txt", Level = LogLevel.Info };
            try
            {
                client.Info(GetType(), "Loaded {0} rows from {1}", 42, "SALES");
                // Below the Info level, so this Debug entry is dropped, which leaves two lines.
                client.Debug(GetType(), "Row cache rebuilt");
                client.Warning(GetType(), 12, "Slow query");
            }
            finally
            {
                client.Close();
            }

            var lines = File.ReadAllLines(Path.Combine(_folder, "repository.txt"));
            Assert.Equal(2, lines.Length);
            // The level name is padded to eight characters inside its brackets, so "Info" and
            // "Warn" line up.
            Assert.StartsWith("[Info    ][", lines[0]);
            Assert.EndsWith("[" + GetType().FullName + "] Loaded 42 rows from SALES", lines[0]);
            Assert.StartsWith("[Warn    ][", lines[1]);
            // The event id is right-aligned in five characters: 12 is written as "   12".
            Assert.EndsWith("[   12] Slow query", lines[1]);
        }

        [Fact]
        public void OneClientAtATimeAndNothingIsWrittenOnceItIsClosed()
        {
            var client = CreateClient(c => c.LogFileName = "first.log");
            // A second client cannot be made while the first is open.
            Assert.Throws<InvalidOperationException>(() => new FileLogClient());
            client.Info(GetType(), "open");
            // Once the client has written, its folder can no longer be changed.
            Assert.Throws<InvalidOperationException>(() => client.LogFileFolder = Path.GetTempPath());
            client.Close();
            // Written after Close, so it must not reach the file; the file keeps the single "open"
            // line.
            client.Info(GetType(), "closed");

            Assert.Single(File.ReadAllLines(Path.Combine(_folder, "first.log")));

            // The closed client makes room for the next one.
            CreateClient(c => { }).Close();
        }

        [Fact]
        public void AnExceptionEntryWritesItsChainWithThePrefixOnEveryLine()
        {
            Exception error;
            try
            {
                try
                {
                    throw new IOException("Disk full");
                }
                catch (IOException inner)
                {
                    throw new InvalidOperationException("Save failed", inner);
                }
            }
            catch (InvalidOperationException outer)
            {
                error = outer;
            }

            // No extension is given, so the file is read below as "errors.log".
            var client = CreateClient(c => c.LogFileName = "errors");
            try
            {
                // The formatted prefix "Saving model: " is followed by the outer exception's
                // message on the first line.
                client.Error(GetType(), 7, error, "Saving {0}: ", "model");
            }
            finally
            {
                client.Close();
            }

            var lines = File.ReadAllLines(Path.Combine(_folder, "errors.log"));
            Assert.All(lines, line => Assert.StartsWith("[Error   ]", line));
            Assert.EndsWith("[    7] Saving model: Save failed", lines[0]);
            // The chain is numbered from 0 at the outer exception down to 1 at its inner one.
            Assert.Contains(lines, line => line.EndsWith("0 -> InvalidOperationException: Save failed"));
            Assert.Contains(lines, line => line.EndsWith("1 -> IOException: Disk full"));
            // One stack trace header is written for each of the two exceptions in the chain.
            Assert.Equal(2, lines.Count(line => line.EndsWith("] Stack Trace:")));
        }

        [Fact]
        public void TheLoggerOfATypeHandsTheExceptionOfAnErrorOn()
        {
            var client = CreateClient(c => c.LogFileName = "logger");
            try
            {
                // Logger.GetLogger writes through the client that is open, so the entry and its
                // exception end up in logger.log.
                Logger.GetLogger(GetType()).Error(new IOException("Disk full"), "Saving failed");
            }
            finally
            {
                client.Close();
            }

            var lines = File.ReadAllLines(Path.Combine(_folder, "logger.log"));
            Assert.Contains(lines, line => line.EndsWith("0 -> IOException: Disk full"));
        }

        [Fact]
        public void AppendKeepsTheFileAndOtherwiseItStartsAnew()
        {
            // With no file name set, the client writes to Log.log, which already holds one line
            // here.
            File.WriteAllText(Path.Combine(_folder, "Log.log"), "earlier entry" + Environment.NewLine);

            // With AppendFile, the earlier line stays first and the new entry follows it, giving
            // two lines.
            var appended = WriteAndRead(CreateClient(c => c.AppendFile = true), "Log.log", "appended");
            Assert.Equal(2, appended.Length);
            Assert.Equal("earlier entry", appended[0]);

            // Without AppendFile, the same file is emptied first, so only the new entry is left.
            var truncated = WriteAndRead(CreateClient(c => { }), "Log.log", "alone");
            Assert.Single(truncated);
            Assert.EndsWith("alone", truncated[0]);
        }

        [Fact]
        public void RollingFilesTakeTheNextNumberThenReuseTheOldest()
        {
            // Numbered files 1 and 4 exist, while Log_x has no number and is ignored; with a limit
            // of 3, two files leave room, so the highest number plus one gives Log_5.
            File.WriteAllText(Path.Combine(_folder, "Log_1.log"), "one");
            File.WriteAllText(Path.Combine(_folder, "Log_4.log"), "four");
            File.WriteAllText(Path.Combine(_folder, "Log_x.log"), "not numbered");

            WriteAndRead(CreateClient(c => c.RollingFileCount = 3), "Log_5.log", "fifth");

            // Now 1, 4 and 5 fill the limit, and Log_4 has the oldest write time (three hours
            // back), so it is reused and emptied, and no Log_6 is made.
            var now = DateTime.UtcNow;
            File.SetLastWriteTimeUtc(Path.Combine(_folder, "Log_1.log"), now.AddHours(-1));
            File.SetLastWriteTimeUtc(Path.Combine(_folder, "Log_4.log"), now.AddHours(-3));
            File.SetLastWriteTimeUtc(Path.Combine(_folder, "Log_5.log"), now.AddHours(-2));

            var reused = WriteAndRead(CreateClient(c => c.RollingFileCount = 3), "Log_4.log", "reused");
            Assert.Single(reused);
            Assert.EndsWith("reused", reused[0]);
            Assert.Equal("one", File.ReadAllText(Path.Combine(_folder, "Log_1.log")));
            Assert.False(File.Exists(Path.Combine(_folder, "Log_6.log")));
        }
    }
}
