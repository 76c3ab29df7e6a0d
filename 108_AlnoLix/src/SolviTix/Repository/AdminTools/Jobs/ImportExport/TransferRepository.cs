/*
 * Exports and imports the whole repository across both replication areas, and requires both DB and
 * SSO admin rights. Export runs the SSO, authentication-driver and project steps in that order on
 * one shared replica object set. It ANDs their results and hands the total to Finish. Import with
 * replace first deletes the target content of both areas in a committed transaction, sparing the
 * oCustomSSO table unless drivers are replaced. It then imports the file in a second transaction.
 */
using System;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using AlnoLix.Replication;
using ZalneZa.Common.CommandLine;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport
{
    internal class TransferRepository : Transfer
    {
        internal TransferRepository(IArgumentProvider arguments, Root root):base(arguments,root)
        {
        }
        public override bool Export()
        {
            bool result;
            // Both admin rights are needed, because the export spans SSO data as well as DWCore
            // content.
            if (IsDbAdmin && IsSsoAdmin)
            {
                try
                {
                    using (ReplicaExportBox replicaExportBox = new ReplicaExportBox(this, ReplicationArea.ReplicateBoth))
                    {
                        // Each step ANDs into result, so one failed step makes the export report
                        // false, yet the later steps still run.
                        result = true;
                        ObjectsReplication replicaObjects = replicaExportBox.ReplicaObjects;
                        result &= ExportSso(replicaObjects);
                        // Only this step takes the set by ref, so ExportProjects works on whatever
                        // instance it leaves. That instance is also stored back in the box before
                        // Finish.
                        result &= PrepareExportAuthenticationDrivers(ref replicaObjects);
                        result &= ExportProjects(replicaObjects);
                        replicaExportBox.ReplicaObjects = replicaObjects;
                        replicaExportBox.Finish(result);
                    }
                }
                catch (Exception exc)
                {
                    // Failures from any step, from Finish or from disposal are wrapped together
                    // with the collected TransferMessages.
                    throw new AdminToolsException(exc, "Repository export failed. Failures:{0}", new object[] { TransferMessages });
                }
            }
            else
            {
                Logger.Error("No permissions to export repository", new object[0]);
                result = false;
            }
            return result;
        }
        protected override bool ProceedMergeOrReplace(bool replace)
        {
            if (IsSsoAdmin && IsDbAdmin)
            {
                try
                {
                    DWCoreDataObject dataDwcoreDataObject = GetDataDWCoreDataObject();
                    // The import object gets its target connection here, but its transaction
                    // starts only after any deletion has been committed.
                    ObjectsReplication objectsReplication = new ObjectsReplication();
                    objectsReplication.SetTargetConnection(dataDwcoreDataObject.ConnectionString, dataDwcoreDataObject.DatabaseType);
                    if (replace)
                    {
                        using (ContentReplication contentReplication = new ContentReplication())
                        {
                            contentReplication.SetTargetConnection(dataDwcoreDataObject.ConnectionString, dataDwcoreDataObject.DatabaseType);
                            contentReplication.Area = ReplicationArea.ReplicateBoth;
                            contentReplication.BeginTransaction();
                            try
                            {
                                // When drivers are not being replaced, oCustomSSO is registered
                                // through NoDeleteOnTargetTable before DeleteTarget runs.
                                if (!IsReplaceDriver)
                                {
                                    contentReplication.NoDeleteOnTargetTable("oCustomSSO");
                                }
                                contentReplication.DeleteTarget();
                                contentReplication.CommitTransaction();
                            }
                            catch (Exception exc)
                            {
                                // The deletion is rolled back, and the exception then reaches the
                                // outer handler.
                                contentReplication.RollbackTransaction();
                                throw exc;
                            }
                        }
                    }
                    objectsReplication.BeginTransaction();
                    try
                    {
                        // The import scope is always the identifier of the combined area, with no
                        // project scope as in project transfers.
                        objectsReplication.Import(Guid.Empty, null, base.Filename, ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateBoth));
                        objectsReplication.CommitTransaction();
                    }
                    catch (Exception exc2)
                    {
                        objectsReplication.RollbackTransaction();
                        throw exc2;
                    }
                    // True means the import committed; failures come out as exceptions.
                    return true;
                }
                catch (Exception exc3)
                {
                    throw exc3;
                }
            }
            // This is reached when either admin right is missing; the target is left untouched and
            // false is returned.
            Logger.Error("No permissions to export or replace Repository", new object[0]);
            return false;
        }
    }
}
