/*
 * Tests content replication's refusal paths. An export against an unreachable SQL Server fails in
 * the constructor with a wrapped cause. An import refuses a file from another area or one whose
 * schema version cannot be matched. AreaReplication exposes the base class's working set, Save and
 * Load, so a file can be written and read with no database. The import test builds a working set
 * by hand, saves it to a temporary zip path and reopens it for each attempt.
 */
using System;
using System.Data;
using System.IO;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using Xunit;

namespace AlnoLix.Replication.Tests
{
    public class ContentReplicationTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance; Dispose deletes it, so each test leaves no file behind.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "alnolix-content-" + Guid.NewGuid().ToString("N") + ".zip");

        public void Dispose()
        {
            if (File.Exists(_file))
                File.Delete(_file);
        }

        [Fact]
        public void ExportOfARepositoryWithoutItsDatabaseStopsAtTheSourceConnection()
        {
            // No SQL Server runs here: opening the source connection is refused.
            ReplicationException error = Assert.Throws<ReplicationException>(() => new ContentReplication(
                "Data Source=localhost;Initial Catalog=DWCore;User ID=sa;Password=pw;Connect Timeout=3",
                DatabaseProviderType.SqlServer2000, null, DatabaseProviderType.SqlServer2000, ReplicationArea.ReplicateDWCore));
            // The ReplicationException must carry the underlying connection failure rather than
            // replace it.
            Assert.NotNull(error.InnerException);
        }

        /// <summary>A replication of one content area that writes and reads its working set as ContentReplication does.</summary>
        private sealed class AreaReplication : ReplicationBase
        {
            private readonly ReplicationArea _area;

            public AreaReplication(ReplicationArea area)
            {
                _area = area;
            }

            /// <summary>
            /// The identifier includes the area, so the DWCore and SSO areas yield different
            /// strings; the first import below expects that difference to be refused.
            /// </summary>
            protected override string GetFileContentIdentifier()
            {
                return "DWCore content: " + _area;
            }

            public DataSet Content
            {
                get { return WorkingSet; }
            }

            public void Export(Stream stream)
            {
                Save(stream);
            }

            public void Import(Stream stream)
            {
                Load(stream);
            }
        }

        [Fact]
        public void ImportRefusesAFileOfAnotherAreaAndAFileOfAnotherVersion()
        {
            // The exporting instance uses the DWCore area, so its file carries that area's
            // identifier.
            AreaReplication export = new AreaReplication(ReplicationArea.ReplicateDWCore);
            // The repository's schema version and source database type, as a working set read from it holds them.
            DataTable version = export.Content.Tables.Add("sObjStore");
            version.Columns.Add("Name", typeof(string));
            version.Columns.Add("Version", typeof(string));
            version.Rows.Add("Schema Version", "5.1.0.0");
            DataTable source = export.Content.Tables.Add("SourceDatabaseType");
            source.Columns.Add("TypeCol", typeof(string));
            source.Rows.Add(DatabaseProviderType.SqlServer2000.ToString());
            // Disposing the stream before reopening makes sure the whole file is written;
            // File.Create truncates anything already at the path.
            using (FileStream stream = File.Create(_file))
                export.Export(stream);

            // Each attempt opens a fresh stream, so the second import starts at the beginning of
            // the file and not where the first one stopped.
            using (FileStream stream = File.OpenRead(_file))
                Assert.Throws<InvalidImportFileException>(() => new AreaReplication(ReplicationArea.ReplicateSSO).Import(stream));
            // Without its database the target's version is unknown, so no version matches the file's.
            using (FileStream stream = File.OpenRead(_file))
                Assert.Throws<ContentReplicationVersionMismatchException>(() => new AreaReplication(ReplicationArea.ReplicateDWCore).Import(stream));
        }
    }
}
