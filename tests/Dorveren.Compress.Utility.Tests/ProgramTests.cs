/*
 * Runs the compress utility's entry point and its ExtractFiles method against zip files built in
 * fresh temp folders. With an archive and a workspace folder, Main empties the folder before
 * extracting into it. With a single argument it leaves the folder alone, and ExtractFiles throws
 * when an entry's path leads out of the target folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using Dorveren.Compress.Utility;
using Xunit;

namespace Dorveren.Compress.Utility.Tests
{
    public class ProgramTests
    {
        private static string NewFolder()
        {
            // A Guid per folder keeps the tests' files apart from one another.
            string dir = Path.Combine(Path.GetTempPath(), "compress-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static void RunMain(params string[] args)
        {
            // The arguments array is wrapped in an object[] so reflection passes it as Main's
            // single string[] parameter instead of spreading it.
            typeof(CompressUtility).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void MainEmptiesTheWorkspaceFolderAndExtractsTheArchiveIntoIt()
        {
            string root = NewFolder();
            // Creates root/source/app in one call; Parent gives root/source, the folder that is
            // zipped.
            string source = Directory.CreateDirectory(Path.Combine(root, "source", "app")).Parent.FullName;
            File.WriteAllText(Path.Combine(source, "app", "page.aspx"), "new page");
            File.WriteAllText(Path.Combine(source, "top.txt"), "top");
            string zip = Path.Combine(root, "social.zip");
            // Entries are stored relative to the source folder ("app/page.aspx", "top.txt"), so
            // they land directly under the workspace folder.
            ZipFile.CreateFromDirectory(source, zip);
            string workspaces = Path.Combine(root, "ws");
            // A nested folder that should not survive Main's emptying of the workspace.
            Directory.CreateDirectory(Path.Combine(workspaces, "stale", "inner"));

            RunMain(zip, workspaces);

            Assert.False(Directory.Exists(Path.Combine(workspaces, "stale")));
            Assert.Equal("new page", File.ReadAllText(Path.Combine(workspaces, "app", "page.aspx")));
            Assert.Equal("top", File.ReadAllText(Path.Combine(workspaces, "top.txt")));
        }

        [Fact]
        public void MainWithTooFewArgumentsLeavesTheWorkspaceAlone()
        {
            string workspaces = NewFolder();
            Directory.CreateDirectory(Path.Combine(workspaces, "kept"));

            // One argument is too few, so the folder's existing contents must stay.
            RunMain(workspaces);

            Assert.True(Directory.Exists(Path.Combine(workspaces, "kept")));
        }

        [Fact]
        public void ExtractFilesRefusesAnEntryOutsideTheTargetFolder()
        {
            string root = NewFolder();
            string zip = Path.Combine(root, "evil.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("../escaped.txt").Open()))
            {
                writer.Write("x");
            }
            string target = Directory.CreateDirectory(Path.Combine(root, "target")).FullName;

            Assert.Throws<InvalidOperationException>(() => CompressUtility.ExtractFiles(zip, target));
            // The refusal happens before anything is written outside the target folder.
            Assert.False(File.Exists(Path.Combine(root, "escaped.txt")));
        }
    }
}
