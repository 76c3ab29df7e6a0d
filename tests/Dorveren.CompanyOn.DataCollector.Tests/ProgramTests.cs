/*
 * Runs the data-collector executable end to end as a child process under mono and inspects what it
 * produces. The constructor seeds the two inputs the collector reads: a workspace XML file in the
 * common application-data folder, and a Readme.txt beside the executable that holds a Version
 * line. The first test checks that the output report combines three sources: the product and
 * application switches, the version from the readme, and the solution and site-collection entries
 * copied from the workspace file. The second checks that leaving out the /O switch ends with a
 * non-zero exit code and adds no file to the working directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace Dorveren.CompanyOn.DataCollector.Tests
{
    public class ProgramTests
    {
        private static readonly string Collector = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dorveren.CompanyOn.DataCollector.exe");

        /// <summary>Runs the collector as its own process, without a display, and returns its exit code.</summary>
        private static int Run(string args, out string errors)
        {
            // The collector path is quoted so a base directory containing spaces still reaches
            // mono as one argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Collector + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            };
            // Without DISPLAY any attempt to show UI fails instead of opening a window, so an
            // error path ends the process rather than waiting for a user.
            start.EnvironmentVariables.Remove("DISPLAY");
            // Asks mono to resolve file paths case-insensitively and with either slash style.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Standard output is read to its end and discarded; only standard error is handed
                // back to the caller.
                process.StandardOutput.ReadToEnd();
                errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public ProgramTests()
        {
            // The collector reads its workspace file from this folder, so the folder is created
            // before the file is written.
            string configFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DorverenCompanyOn");
            Directory.CreateDirectory(configFolder);
            File.WriteAllText(Path.Combine(configFolder, "workspace-isa.xml"),
                "<Workspace xmlns=\"http://schema.dorveren.com/ICM/Workspace\"><Solutions><Solution Name=\"core.wsp\" /></Solutions>"
                + "<SiteCollections><SiteCollection Url=\"http://portal\" /></SiteCollections></Workspace>");
            // The collector takes its own version from this readme, which is why 10.4.2 shows up
            // as DataCollectorVersion in the report.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Readme.txt"), "Version=10.4.2");
        }

        [Fact]
        public void MainWritesTheInventoryFromTheWorkspaceConfigurationAndReadme()
        {
            // A random file name in the temp folder keeps runs from reading each other's report.
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

            string errors;
            Assert.Equal(0, Run("/O:" + output + " /P:CompanyOn /A:Portal", out errors));

            XmlDocument report = new XmlDocument();
            report.Load(output);
            XmlNamespaceManager ns = new XmlNamespaceManager(report.NameTable);
            // The report root uses one namespace and the copied workspace elements keep their own,
            // so both prefixes are needed for the XPath queries.
            ns.AddNamespace("p", "http://schema.dorveren.com/ICM/1");
            ns.AddNamespace("w", "http://schema.dorveren.com/ICM/Workspace");
            Assert.Equal("CompanyOn", report.SelectSingleNode("/p:Product/p:ProductName", ns).InnerText);
            Assert.Equal("Portal", report.SelectSingleNode("/p:Product/p:ApplicationFunction", ns).InnerText);
            Assert.Equal("10.4.2", report.SelectSingleNode("/p:Product/p:DataCollectorVersion", ns).InnerText);
            Assert.Equal("core.wsp", report.SelectSingleNode("//w:Solution/@Name", ns).Value);
            Assert.Equal("http://portal", report.SelectSingleNode("//w:SiteCollection/@Url", ns).Value);
        }

        [Fact]
        public void MainWithoutAnOutputSwitchShowsTheErrorAndWritesNothing()
        {
            // Snapshot of the working directory's file list, compared after the run to show that
            // nothing was written there.
            string before = string.Join("|", Directory.GetFiles(Directory.GetCurrentDirectory()));

            string errors;
            int exitCode = Run("/P:CompanyOn /A:Portal", out errors);

            // The error reaches MessageBox.Show, which needs a display that this run withholds.
            Assert.NotEqual(0, exitCode);
            Assert.Contains("MessageBox.Show", errors);
            Assert.Equal(before, string.Join("|", Directory.GetFiles(Directory.GetCurrentDirectory())));
        }
    }
}
