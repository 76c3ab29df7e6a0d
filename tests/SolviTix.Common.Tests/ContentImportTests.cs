using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Xml.Schema;
using SolviTix.Common;
using SolviTix.Common.ContentImport;
using SolviTix.Common.ImportExport;
using SolviTix.Common.ImportExport.Format;
using Xunit;

namespace SolviTix.Common.Tests
{
    public class ContentImportTests : IDisposable
    {
        // No SQL Server runs here: the designer database is looked for on this machine.
        private const string SqlServer = "Data Source=localhost;Initial Catalog=designer;User Id=sa;Password=pw;Connect Timeout=3";

        private const string Package = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Transport>
  <Definition>
    <Table Alias=""cat"" Name=""Category"">
      <Column Name=""Id"" DataType=""int"" IsKey=""true"" AllowNull=""false"" />
      <Column Name=""Caption"" DataType=""string"" Length=""50"" AllowNull=""true"" />
    </Table>
  </Definition>
  <TargetChecks>
    <TableCheck Table=""Category"" CheckType=""{0}"" />
  </TargetChecks>
  <Content>
    <ImportUnit>
      <TableContent TableRef=""cat"" Operation=""KeepOrCreate"">
        <Row><Value Name=""Id"">1</Value><Value Name=""Caption"">Sales</Value></Row>
      </TableContent>
    </ImportUnit>
  </Content>
</Transport>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "solvitix-common-" + Guid.NewGuid().ToString("N"));

        public ContentImportTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string WritePackage(string checkType)
        {
            return WritePackage(checkType, string.Format(Package, checkType));
        }

        private string WritePackage(string name, string tableContent)
        {
            string file = Path.Combine(_folder, name + ".zip");
            using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("table-content.xml").Open()))
                writer.Write(tableContent);
            return file;
        }

        private static int RunProgram(string arguments)
        {
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../003_SolviTixCommon/src/Torvodex/Modeller/DBContentImport/bin/Debug/DBContentImport.exe"));
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments);
            // The program reads DBContentImport.exe.config from the working folder.
            start.WorkingDirectory = Path.GetDirectoryName(exe);
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void PackageIsReadAndValidatedAndTheImportGoesOnToTheTargetDatabase()
        {
            string package = WritePackage("mustexist");
            IImportStarter starter = ImportFactory.GetImportStarter();

            Transport definition = starter.GetTransportFromFile(package);
            Assert.Equal("Category", definition.Definition.Table[0].Name);
            Assert.Equal(OperationEnum.KeepOrCreate, definition.Content[0].TableContent[0].Operation);

            // The target checks are the first step that reads the designer database; without it the table
            // the package needs is not found, and nothing is imported.
            System.Collections.Generic.List<string> progress = new System.Collections.Generic.List<string>();
            starter.Progress += (sender, e) => progress.Add(e.Message);
            using (DbHandler designer = new DbHandler(new SqlConnection(SqlServer)))
                starter.ImportContent(package, designer);
            Assert.Equal(new[] { "Target check for table Category failed." }, progress);
        }

        [Fact]
        public void ContentCheckWithoutCheckSetsLetsTheImportGoOn()
        {
            // The schema allows a content check without check sets; it has nothing to check.
            string package = WritePackage("contentcheck", @"<?xml version=""1.0"" encoding=""utf-8""?>
<Transport>
  <Definition>
    <Table Alias=""cat"" Name=""Category"">
      <Column Name=""Id"" DataType=""int"" IsKey=""true"" AllowNull=""false"" />
    </Table>
  </Definition>
  <TargetChecks>
    <ContentCheck TableRef=""Category"" />
  </TargetChecks>
  <Content />
</Transport>");
            IImportStarter starter = ImportFactory.GetImportStarter();
            System.Collections.Generic.List<string> progress = new System.Collections.Generic.List<string>();
            starter.Progress += (sender, e) => progress.Add(e.Message);

            using (DbHandler designer = new DbHandler(new SqlConnection(SqlServer)))
                starter.ImportContent(package, designer);
            Assert.Empty(progress);
        }

        [Fact]
        public void PackageThatBreaksTheSchemaIsRefused()
        {
            string package = WritePackage("mayexist");
            InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => ImportFactory.GetImportStarter().GetTransportFromFile(package));
            Assert.IsType<XmlSchemaValidationException>(e.InnerException);
        }

        [Fact]
        public void ProgramEndsWithErrorCodeAndLogLineWhenTheDesignerDatabaseIsAbsent()
        {
            string log = Path.Combine(_folder, "import.log");
            int code = RunProgram("\"/connectString:Provider=SQLOLEDB;" + SqlServer + "\" \"/importFile:" + WritePackage("mustexist") + "\" \"/logFile:" + log + "\"");

            Assert.Equal(1, code);
            Assert.Contains("ERROR", File.ReadAllText(log));
            Assert.Contains("Error during content import", File.ReadAllText(log));
        }

        [Fact]
        public void ProgramRefusesBadArgumentsAndBadImportFiles()
        {
            string log = Path.Combine(_folder, "import.log");
            Assert.Equal(2, RunProgram("/connectString:x \"/logFile:" + log + "\""));
            Assert.False(File.Exists(log));

            string notZip = Path.Combine(_folder, "content.xml");
            File.WriteAllText(notZip, "<Transport />");
            Assert.Equal(1, RunProgram("/connectString:x \"/importFile:" + notZip + "\" \"/logFile:" + log + "\""));
            Assert.Contains("must be a zip file", File.ReadAllText(log));

            Assert.Equal(1, RunProgram("/connectString:x \"/importFile:" + Path.Combine(_folder, "absent.zip") + "\" \"/logFile:" + log + "\""));
            Assert.Contains("does not exist", File.ReadAllText(log));
        }
    }
}
