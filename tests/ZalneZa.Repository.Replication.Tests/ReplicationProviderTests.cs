/*
 * Drives the replication provider the way the repository engine does, over two repositories from
 * the shared fixture. An audit entry is written into the source, and the provider exports the
 * source into a stream. The stream's header is read back through the common replication reader,
 * and then the same stream is imported into the target, where the audit message must appear.
 * Repository access is a remoting proxy, Engine, which answers only a call named Service, by
 * opening a replication connection from a fresh connector of its database. The provider itself is
 * handed an Engine with no database, so any call it makes on its factory throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.PostgreSql.Tests;
using Xunit;

namespace ZalneZa.Repository.Replication.Tests
{
    /// <summary>
    /// The replication provider as the repository engine calls it, on two repositories of the local
    /// PostgreSQL. The engine's repository access, which serves a replication connection to its database
    /// (Service&lt;IReplicationConnect&gt;), is played by a proxy over the driver's connector.
    /// </summary>
    public class ReplicationProviderTests : IClassFixture<TwoRepositories>
    {
        private readonly TwoRepositories _repositories;

        public ReplicationProviderTests(TwoRepositories repositories)
        {
            _repositories = repositories;
        }

        [Fact]
        public void ExportsARepositoryToAStreamAndImportsItIntoAnother()
        {
            using (var source = _repositories.Source.CreateConnector())
                source.InsertAuditEntry(3, 7, "export", "bob", "Project PLAN exported");

            // The factory proxy has a null database, so Invoke throws for every call on it; export
            // and import must get their connections only through the access proxies.
            var provider = new ReplicationProvider((IRepositoryServiceFactory)new Engine(typeof(IRepositoryServiceFactory), null).GetTransparentProxy());
            // ExportedObjects is empty, and the same configuration object is used for both the
            // export and the import.
            var config = new ReplicationConfiguration { Area = ReplicationArea.All, ExportedObjects = new List<ReplicationObjectInfo>(), Comment = "nightly" };
            using (var export = provider.ExportData(Access(_repositories.Source), config))
            {
                using (var reader = CommonReplication.GetReplicationDataReader(export))
                {
                    // The export stream must stay open after the reader's using block ends,
                    // because ImportData reads that same stream next.
                    reader.IsStreamOwner = false;
                    Assert.Equal(ReplicationArea.All, reader.Information.ContentType);
                    Assert.Equal("nightly", reader.Information.Comment);
                }
                // Success is checked afterwards by reading the exported audit message from the
                // target's saudit table.
                provider.ImportData(Access(_repositories.Target), config, export);
            }

            using (var target = _repositories.Target.CreateConnector())
                Assert.Equal("Project PLAN exported", target.RunSqlScalar("select message from saudit where \"user\" = 'bob'"));

            // A stream that is no export is refused before anything is read into the repository.
            Assert.Throws<ReplicationInvalidImportFileException>(() =>
                provider.ImportData(Access(_repositories.Target), config, new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6 })));
        }

        private static IRepositoryAccess Access(RepositoryDatabase database)
        {
            // The transparent proxy routes every interface call into Engine.Invoke with a message
            // that describes the call.
            return (IRepositoryAccess)new Engine(typeof(IRepositoryAccess), database).GetTransparentProxy();
        }

        /// <summary>
        /// Answers Service&lt;IReplicationConnect&gt; with a new replication connection to the database; any
        /// other call is not expected.
        /// </summary>
        private sealed class Engine : RealProxy, IRemotingTypeInfo
        {
            /// <summary>
            /// Null for the proxy given to the provider's constructor; Invoke then refuses every
            /// call.
            /// </summary>
            private readonly RepositoryDatabase _database;

            public Engine(Type type, RepositoryDatabase database) : base(type)
            {
                _database = database;
            }

            /// <summary>
            /// Part of IRemotingTypeInfo; nothing here reads or sets it.
            /// </summary>
            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o)
            {
                // Besides the proxied interface and its bases, a cast to ITypedServiceProvider is
                // allowed, so the caller can use the proxy as that interface too; any other type
                // gives InvalidCastException.
                return fromType == typeof(ITypedServiceProvider) || fromType.IsAssignableFrom(GetProxiedType());
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // The method name alone picks the answer; the arguments and generic type of
                // Service are not looked at.
                if (call.MethodName != "Service" || _database == null)
                    throw new NotSupportedException(call.MethodName);
                // The connector is disposed as soon as the replication connection exists, so the
                // returned connection has to work on without it. ReturnMessage gets no out
                // arguments (null, 0) and the caller's call context.
                using (var connector = _database.CreateConnector())
                    return new ReturnMessage(connector.CreateReplicationConnection(), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
