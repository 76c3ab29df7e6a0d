/*
 * Exports a project from one PostgreSQL-backed repository and imports it into a second one, using
 * the engine's repository access on both sides. Each Core.Tests.Repository owns its own database.
 * The test connects to each with the system password and runs its calls inside
 * RepositoryUserContext.WithUser for that repository's system user. The provider is given a
 * service factory whose every call throws, so the test fails if the export or the import reaches
 * for any repository service. The target is first shown not to hold the project; afterwards it
 * holds it, with its name and one history entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core;
using ZalneZa.Repository.Core.Tests;
using Xunit;

namespace ZalneZa.Repository.Replication.Tests
{
    /// <summary>
    /// The replication provider on the engine's own repository access (056), between two PostgreSQL
    /// repositories: an object the source holds is exported to a stream and imported into the target.
    /// </summary>
    public class EngineReplicationTests
    {
        [Fact]
        public void AProjectExportedFromOneRepositoryIsImportedIntoAnother()
        {
            using (var sourceRepository = new Core.Tests.Repository())
            using (var targetRepository = new Core.Tests.Repository())
            {
                var source = sourceRepository.Connect(Core.Tests.Repository.SystemPassword);
                var target = targetRepository.Connect(Core.Tests.Repository.SystemPassword);
                using ((IDisposable)source.Access)
                using ((IDisposable)target.Access)
                {
                    // GetTransparentProxy yields an object that implements
                    // IRepositoryServiceFactory and sends every call to NoServices.Invoke.
                    var provider = new ReplicationProvider((IRepositoryServiceFactory)new NoServices().GetTransparentProxy());
                    ObjectId projectId;
                    System.IO.Stream export;
                    using (RepositoryUserContext.WithUser(sourceRepository.Registration.Id, source.SystemUser.User))
                    {
                        // The first value is left null and the id comes back as element 0 of the
                        // returned row, so the repository assigns the id.
                        projectId = (ObjectId)source.Access.Insert(ObjectDescriptors.Project, new ArrayList { null, "Sales", "Sales planning", 0, null }, false, true)[0];
                        // Only this project, named by id, name and type name, goes into the
                        // metadata export.
                        var config = new ReplicationConfiguration { Area = ReplicationArea.Metadata, ExportedObjects = new List<ReplicationObjectInfo> { new ReplicationObjectInfo(projectId, "Sales", "Project") } };
                        export = provider.ExportData(source.Access, config);
                    }

                    using (export)
                    using (RepositoryUserContext.WithUser(targetRepository.Registration.Id, target.SystemUser.User))
                    {
                        // Checked before the import, so the later read can only have found the
                        // project through the import.
                        Assert.Null(target.Access.SelectObject(ObjectDescriptors.Project, projectId, DataLoadingType.Basic, DataReturnType.Row));
                        provider.ImportData(target.Access, new ReplicationConfiguration { Area = ReplicationArea.Metadata }, export);

                        var project = target.Access.SelectObject(ObjectDescriptors.Project, projectId, DataLoadingType.Basic, DataReturnType.Row);
                        Assert.Equal("Sales", project[ObjectDescriptors.Project.Properties.Name.Index]);
                        // The imported project arrives with exactly one history entry.
                        Assert.Single(target.Access.SelectHistoryIds(ObjectDescriptors.Project, projectId));
                    }
                }
            }
        }

        /// <summary>
        /// The repository services, which an export and import between two accesses do not call.
        /// </summary>
        private sealed class NoServices : RealProxy
        {
            public NoServices() : base(typeof(IRepositoryServiceFactory))
            {
            }

            public override IMessage Invoke(IMessage msg)
            {
                // The method name in the message identifies any service call that should not have
                // happened.
                throw new NotSupportedException(((IMethodCallMessage)msg).MethodName);
            }
        }
    }
}
