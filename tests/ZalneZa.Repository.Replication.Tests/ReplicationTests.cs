/*
 * Sets up the shared fixture of two fresh repository databases and tests ObjectReplication
 * directly over replication connections. The audit test writes two audit entries into the source.
 * It exports them with StartExport followed by SaveAudit into separate object and audit streams,
 * imports the audit bytes into the target, and checks the message and the entry count there. The
 * hierarchy test registers a report type under a catalog under a project, saves only the report,
 * and looks for the project's id in the exported object text. Each test gets new replication
 * connections from helpers that open a connector, create the connection and dispose the connector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.PostgreSql.Tests;
using Xunit;

namespace ZalneZa.Repository.Replication.Tests
{
    /// <summary>
    /// Two repositories in fresh databases of the local PostgreSQL, made by the driver's schema
    /// administration and dropped afterwards.
    /// </summary>
    public sealed class TwoRepositories : IDisposable
    {
        /// <summary>
        /// Each RepositoryDatabase is created with the fixture, once per test class, and both last
        /// until Dispose.
        /// </summary>
        public readonly RepositoryDatabase Source = new RepositoryDatabase();
        public readonly RepositoryDatabase Target = new RepositoryDatabase();

        public void Dispose()
        {
            // Both databases are disposed, source first; neither test class touches them
            // afterwards.
            Source.Dispose();
            Target.Dispose();
        }
    }

    /// <summary>
    /// The object replication over the PostgreSQL driver's replication connections. The
    /// repositories hold no object types (the repository engine's data model registers them), so
    /// what moves between them is the repository's audit trail, which the export writes beside the
    /// objects.
    /// </summary>
    public class ReplicationTests : IClassFixture<TwoRepositories>
    {
        private readonly TwoRepositories _repositories;

        public ReplicationTests(TwoRepositories repositories)
        {
            _repositories = repositories;
        }

        [Fact]
        public void ExportsTheAuditOfOneRepositoryToAStreamAndImportsItIntoAnother()
        {
            using (var source = _repositories.Source.CreateConnector())
            {
                source.InsertAuditEntry(3, 7, "import", "ann", "Project SALES imported");
                // The custom column list is built from
                // ConnectorConstants.AuditTableCustomColumnCount, so it always matches the audit
                // table's number of custom columns, each holding "x".
                source.InsertAuditEntry("host1", "127.0.0.1", "ann", "DOMAIN\\ann", DateTime.UtcNow, ObjectId.NewId(), "publish", 12, null,
                    Enumerable.Repeat("x", ConnectorConstants.AuditTableCustomColumnCount).ToList());
            }

            // The bytes are copied out inside the using block, because auditStream is disposed
            // when the block ends and ImportAudit needs them later.
            byte[] audit;
            using (var export = new ObjectReplication { SourceConnection = SourceConnection() })
            using (var objects = new MemoryStream())
            using (var auditStream = new MemoryStream())
            {
                // StartExport is called before SaveAudit and gives the export both target streams;
                // the objects stream stays empty here because no object is saved.
                export.StartExport(objects, auditStream);
                export.SaveAudit();
                audit = auditStream.ToArray();
            }

            using (var import = new ObjectReplication { TargetConnection = TargetConnection() })
            {
                // A new MemoryStream over the copied bytes starts at position 0, so ImportAudit
                // reads the export from its beginning.
                Assert.True(import.ImportAudit(new MemoryStream(audit)));
            }

            using (var target = _repositories.Target.CreateConnector())
            {
                Assert.Equal("Project SALES imported", target.RunSqlScalar("select message from saudit where \"user\" = 'ann'"));
                // Two entries were written into the source, yet exactly one is expected in the
                // target after the import.
                Assert.Equal(1, target.GetAuditEntryCount());
            }

            // A stream that is no audit export is refused before anything is written.
            using (var import = new ObjectReplication { TargetConnection = TargetConnection() })
            {
                // Unlike the provider's ImportData, ImportAudit wraps the invalid-file refusal in
                // ReplicationObjectImportException; the original exception is kept as its
                // InnerException.
                var refused = Assert.Throws<ReplicationObjectImportException>(() => import.ImportAudit(new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6 })));
                Assert.IsType<ReplicationInvalidImportFileException>(refused.InnerException);
            }
        }

        [Fact]
        public void AnObjectIsExportedWithItsParentAndTheParentsOfItsParent()
        {
            // Ids are upper-cased before they are stored, and the project id is searched for in
            // the same form in the export text.
            string project = ObjectId.NewId().ToString().ToUpper();
            string catalog = ObjectId.NewId().ToString().ToUpper();
            string report = ObjectId.NewId().ToString().ToUpper();
            using (var source = _repositories.Source.CreateConnector())
            {
                // A report type whose parent is a dashboard catalog, itself a child of a project; the report's
                // reference field is named otherwise than the catalog's key.
                source.RunSqlVoid("select rdf_object_type('6c1f3a52-97d4-4a0e-8e43-5b0f2d7c9a11', 'CatalogReport', 'CatReport', 'idcatalog varchar(36) not null, name varchar(50) not null')");
                // Two parent links: DashboardCatalog points to oproject through idproject, and
                // CatalogReport points through its idcatalog field to iddashcatalog in
                // odashcatalog, so saving a report has to walk two levels up.
                source.RunSqlVoid("insert into objectrefinfo (objname, fieldname, reffieldname, reftablename, refobjname, isparent) values "
                    + "('DashboardCatalog', 'idproject', 'idproject', 'oproject', 'Project', '1'), ('CatalogReport', 'idcatalog', 'iddashcatalog', 'odashcatalog', 'DashboardCatalog', '1')");
                source.RunSqlVoid("insert into oproject (idproject, name) values ({0}, 'Sales')", project);
                source.RunSqlVoid("insert into odashcatalog (iddashcatalog, idproject, name) values ({0}, {1}, 'Boards')", catalog, project);
                // An ocatreporto row under the report id is written before the ocatreport row
                // itself.
                source.RunSqlVoid("insert into ocatreporto (idcatreport) values ({0})", report);
                source.RunSqlVoid("insert into ocatreport (idcatreport, idcatalog, name) values ({0}, {1}, 'Revenue')", report, catalog);
            }

            using (var export = new ObjectReplication { SourceConnection = SourceConnection() })
            using (var objects = new MemoryStream())
            using (var auditStream = new MemoryStream())
            {
                export.StartExport(objects, auditStream);
                // Only the report is named. Finding the project id in the UTF-8 text of the
                // objects stream shows that the grandparent was written along with it.
                Assert.True(export.SaveObject("CatalogReport", new ObjectId(report)));
                Assert.Contains(project, Encoding.UTF8.GetString(objects.ToArray()));
            }
        }

        /// <summary>
        /// Each call gives a new connection, so the export and the import never share one.
        /// </summary>
        private IReplicationConnect SourceConnection()
        {
            using (var connector = _repositories.Source.CreateConnector())
                return connector.CreateReplicationConnection();
        }

        private IReplicationConnect TargetConnection()
        {
            using (var connector = _repositories.Target.CreateConnector())
                return connector.CreateReplicationConnection();
        }
    }
}
