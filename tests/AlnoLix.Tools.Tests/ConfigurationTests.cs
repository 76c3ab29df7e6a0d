/*
 * Checks the tools library against temporary folders. A repository registration is saved to the
 * machine-level configuration file with its connection string encrypted, then read back by a fresh
 * configuration object, and it is also exported and imported again. Text log sinks write lines to
 * files named after them, and a filter ID range and a database version check are parsed. Each test
 * instance gets its own folder under the temp path, and Dispose removes that folder and everything
 * in it, so no test sees another test's files.
 */
using System;
using System.IO;
using System.Reflection;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using Xunit;

namespace AlnoLix.Tools.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID in "N" format (32 hex digits, no
        /// dashes) gives every test a folder of its own.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "alnolix-tools-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Tests that never write to disk leave no folder, so the check keeps Delete from
            // throwing; passing true deletes the folder recursively.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>Decrypts as the AlnoLix.DWCryptography fronts do: by name, through reflection.</summary>
        private static string Decrypt(string encrypted)
        {
            Type type = typeof(DWCoreConfiguration).Assembly.GetType("AlnoLix.Tools.DWCryptographyInternal");
            // Passing null as the target works only because the method is static. The flags find
            // it whether it is public or not, and the cast expects a string result.
            return (string)type.GetMethod("Decrypt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { encrypted });
        }

        [Fact]
        public void RegistrationIsWrittenToTheMachineFileWithItsConnectionStringEncryptedAndReadBack()
        {
            string user = Path.Combine(_folder, "user"), machine = Path.Combine(_folder, "machine");
            const string connection = "Data Source=localhost;Initial Catalog=Sales;User ID=sa;Password=secret";
            // The user and machine folders are separate subfolders, and only the machine
            // configuration is saved in this test.
            DWCoreConfiguration configuration = new DWCoreConfiguration(user, machine);
            configuration.MachineConfiguration.Registrations.Add("Sales",
                ConfigurationFactory.CreateDatabase("Sales", DatabaseProviderType.SqlServer2000, connection));
            // Without Save nothing reaches the disk, and both the file check and the fresh reader
            // below would fail.
            configuration.MachineConfiguration.Save();

            string file = Path.Combine(machine, DWCoreConfiguration.ConfigurationFileName);
            // The plain password must not appear anywhere in the saved text.
            Assert.DoesNotContain("secret", File.ReadAllText(file));

            // A new configuration object reads from disk, not from memory. Asking for "sales" in
            // lower case still finds the registration added as "Sales".
            IRepositoryRegistration registration = new DWCoreConfiguration(user, machine).GetRepositoryRegistration("sales");
            Assert.Equal("Sales", registration.Name);
            Assert.Equal(DatabaseProviderType.SqlServer2000, registration.Database.Type);
            // The connection string on the returned registration is still encrypted, so it is
            // compared after decrypting.
            Assert.Equal(connection, Decrypt(registration.Database.ConnectionString));
        }

        [Fact]
        public void ExportedRegistrationImportsUnderANewNameAndASecondImportIsRefused()
        {
            DWCoreConfiguration configuration = new DWCoreConfiguration(Path.Combine(_folder, "user"), Path.Combine(_folder, "machine"));
            IRepositoryConfiguration machine = configuration.MachineConfiguration;
            // Add returns the registration, and its Export gives the definition text that is
            // imported below.
            string definition = machine.Registrations.Add("Sales",
                ConfigurationFactory.CreateDatabase("Sales", DatabaseProviderType.Oracle9i, "Data Source=orcl;User Id=dw;Password=pw")).Export();

            // Importing under a name that is already registered throws.
            Assert.Throws<CommonObjectStoreAlreadyExistException>(() => machine.Registrations.Import(definition));
            // The renaming function receives the stored name, so "Sales" becomes "Sales2"; that
            // name is free, and the import is accepted.
            IRepositoryRegistration copy = machine.Registrations.Import(definition, name => name + "2");
            Assert.Equal("Sales2", copy.Name);
            Assert.Equal(DatabaseProviderType.Oracle9i, copy.Database.Type);
        }

        [Fact]
        public void TextSinkWritesTheLogLineToItsFile()
        {
            Directory.CreateDirectory(_folder);
            TextFileSink config = new TextFileSink("alnolix", _folder, 2, 1);
            TextPoolSink sink = new TextPoolSink(config);
            sink.Write(new LogObject(Environment.MachineName, "tests", 1, "tester", 100, false, LogLevelType.Info, "repository opened"));
            // Flush forces the buffered line out before the file is read.
            sink.Flush();

            // The file name is the sink's name followed by the extension constant.
            string text = File.ReadAllText(Path.Combine(_folder, "alnolix" + TextPoolSink.Const_FileExtension));
            Assert.Contains("repository opened", text);
        }

        [Fact]
        public void TwoTextSinksEachWriteOnlyTheirOwnLinesToTheirOwnFile()
        {
            Directory.CreateDirectory(_folder);
            TextPoolSink first = new TextPoolSink(new TextFileSink("first", _folder, 2, 1));
            TextPoolSink second = new TextPoolSink(new TextFileSink("second", _folder, 2, 1));
            first.Write(new LogObject(Environment.MachineName, "tests", 1, "tester", 100, false, LogLevelType.Info, "first line"));
            second.Write(new LogObject(Environment.MachineName, "tests", 1, "tester", 100, false, LogLevelType.Info, "second line"));
            first.Flush();
            second.Flush();

            string firstText = File.ReadAllText(Path.Combine(_folder, "first" + TextPoolSink.Const_FileExtension));
            Assert.Contains("first line", firstText);
            // Both sinks share one folder, so this shows that lines are kept apart by sink name
            // and not by folder.
            Assert.DoesNotContain("second line", firstText);
            Assert.Contains("second line", File.ReadAllText(Path.Combine(_folder, "second" + TextPoolSink.Const_FileExtension)));
        }

        [Fact]
        public void AFilterIdRangeTakesANewRangeAboveItsOldOne()
        {
            // The ID starts as the range 1 to 5. Setting DisplayValue to "10-20" parses both ends,
            // giving From 10 and To 20.
            ID id = new ID(1, 5);
            id.DisplayValue = "10-20";
            Assert.Equal(10, id.From);
            Assert.Equal(20, id.To);
        }

        [Fact]
        public void ADatabaseVersionOfTwoPartsIsComparedWithAScriptVersionOfFour()
        {
            Assert.True(DWConvertion.CheckDBVersion("10.5", "10.5.0.1"));
            Assert.False(DWConvertion.CheckDBVersion("10.5", "10.4.9.9"));
        }
    }
}
