using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        public readonly RepositoryDatabase Source = new RepositoryDatabase();
        public readonly RepositoryDatabase Target = new RepositoryDatabase();

        public void Dispose()
        {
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
                source.InsertAuditEntry("host1", "127.0.0.1", "ann", "DOMAIN\\ann", DateTime.UtcNow, ObjectId.NewId(), "publish", 12, null,
                    Enumerable.Repeat("x", ConnectorConstants.AuditTableCustomColumnCount).ToList());
            }

            byte[] audit;
            using (var export = new ObjectReplication { SourceConnection = SourceConnection() })
            using (var objects = new MemoryStream())
            using (var auditStream = new MemoryStream())
            {
                export.StartExport(objects, auditStream);
                export.SaveAudit();
                audit = auditStream.ToArray();
            }

            using (var import = new ObjectReplication { TargetConnection = TargetConnection() })
            {
                Assert.True(import.ImportAudit(new MemoryStream(audit)));
            }

            using (var target = _repositories.Target.CreateConnector())
            {
                Assert.Equal("Project SALES imported", target.RunSqlScalar("select message from saudit where \"user\" = 'ann'"));
                Assert.Equal(1, target.GetAuditEntryCount());
            }

            // A stream that is no audit export is refused before anything is written.
            using (var import = new ObjectReplication { TargetConnection = TargetConnection() })
            {
                var refused = Assert.Throws<ReplicationObjectImportException>(() => import.ImportAudit(new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6 })));
                Assert.IsType<ReplicationInvalidImportFileException>(refused.InnerException);
            }
        }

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
