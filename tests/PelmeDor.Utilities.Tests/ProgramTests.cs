/*
 * Runs the utility program's entry point in-process, by reflection on the assembly that holds
 * AppConfig, and calls AppConfig.Update directly. Each test works in a new temp folder. The delete
 * command must remove every file and nested folder but keep the folder itself. An Update that
 * returns false must leave the config file exactly as it was.
 */
using System;
using System.IO;
using PelmeDor.Utilities;
using Xunit;

namespace PelmeDor.Utilities.Tests
{
    public class ProgramTests
    {
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pelmedor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static void RunMain(params string[] args)
        {
            // The argument array is wrapped so that it is passed as Main's single string[]
            // parameter.
            typeof(AppConfig).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void DeleteEmptiesTheFolderAndKeepsIt()
        {
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            Directory.CreateDirectory(Path.Combine(dir, "sub", "inner"));

            RunMain("delete", dir, "-", "db", "server", "http");

            Assert.True(Directory.Exists(dir));
            // Both the file and the nested folders are gone.
            Assert.Empty(Directory.GetFileSystemEntries(dir));
        }

        [Fact]
        public void UpdateThatFailsPartWayLeavesTheConfigUntouched()
        {
            string dir = NewFolder();
            string config = Path.Combine(dir, "Quartz.exe.config");
            string text = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <configSections>\n" +
                "    <section name=\"log4net\" type=\"System.Configuration.DefaultSection, System.Configuration\" />\n" +
                "  </configSections>\n  <log4net><appender name=\"File\" /></log4net>\n  <connectionStrings />\n</configuration>\n";
            File.WriteAllText(config, text);

            // Update reports failure by returning false rather than throwing.
            Assert.False(new AppConfig().Update(config, "dbhost", "SocialDb", dir));

            // Comparing the whole text catches any partial write, even a change in whitespace.
            Assert.Equal(text, File.ReadAllText(config));
        }
    }
}
