/*
 * Exports and imports the projects of the DWCore replication area, and only a DB admin may do
 * either. Export writes either every project, when no project is selected, or the selected one, to
 * a replica export box, and passes the combined success flag to Finish. Import through
 * ProceedMergeOrReplace can first clear existing content: the selected project tree is deleted, or
 * with no project the whole DWCore target is deleted. It then imports the file in its own
 * transaction. The scope of that import depends on whether a project ID argument was given.
 */
using System;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using AlnoLix.Replication;
using AlnoLix.Tree;
using ZalneZa.Common.CommandLine;
using AlnoLix.ServerLibrary;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport
{
    internal class TransferProjects : Transfer
    {
        public TransferProjects(IArgumentProvider arguments, Root root):base(arguments, root)
        {
        }
        public override bool Export()
        {
            Project project = Project;
            bool result;
            if (IsDbAdmin)
            {
                try
                {
                    // The box covers only the DWCore area and is disposed even if an export step
                    // throws.
                    using (ReplicaExportBox replicaExportBox = new ReplicaExportBox(this, ReplicationArea.ReplicateDWCore))
                    {
                        // The result starts as true and each step ANDs into it, so any step that
                        // fails makes the export report false.
                        result = true;
                        if (project == null)
                        {
                            result &= ExportProjects(replicaExportBox.ReplicaObjects);
                        }
                        else
                        {
                            ObjectsReplication replicaObjects = replicaExportBox.ReplicaObjects;
                            result &= ExportObject(ref replicaObjects, project);
                            // ExportObject takes the replica set by ref and may replace it, so the
                            // instance it returns is stored back in the box before Finish.
                            replicaExportBox.ReplicaObjects = replicaObjects;
                        }
                        // Finish receives the combined outcome, so it knows whether the export
                        // steps succeeded.
                        replicaExportBox.Finish(result);
                    }
                }
                catch (Exception exc)
                {
                    // Any exception from the steps, from Finish or from disposal is wrapped
                    // together with the collected TransferMessages.
                    throw new AdminToolsException(exc, "Projects export failed. Failures:{0}", new object[] { TransferMessages });
                }
            }
            else
            {
                // Without DB admin rights nothing is exported; the log names the selected project,
                // or "<all projects>" when Project is null.
                Logger.Error(string.Format("No permissions to export project '{0}'", (project != null) ? project.Name : "<all projects>"), new object[0]);
                result = false;
            }
            return result;
        }
        protected override bool ProceedMergeOrReplace(bool replace)
        {
            if (IsDbAdmin)
            {
                // The raw ID argument is read apart from Project and only chooses the import scope
                // further down.
                string value = GetValue(ProjectArg.ID);
                Project project = Project;
                try
                {
                    DWCoreDataObject dataDwcoreDataObject = GetDataDWCoreDataObject();
                    if (replace)
                    {
                        if (project != null)
                        {
                            // The project tree is checked out, deleted and checked in again, all
                            // recursively and in that order, before the import runs.
                            project.CheckoutRecursive(false);
                            project.DeleteRecursive(true);
                            project.CheckinRecursive(true);
                        }
                        else
                        {
                            // With no project selected, all DWCore target content is deleted and
                            // committed in its own transaction before the import begins.
                            using (ContentReplication contentReplication = new ContentReplication())
                            {
                                contentReplication.SetTargetConnection(dataDwcoreDataObject.ConnectionString, dataDwcoreDataObject.DatabaseType);
                                contentReplication.Area = ReplicationArea.ReplicateDWCore;
                                contentReplication.BeginTransaction();
                                try
                                {
                                    contentReplication.DeleteTarget();
                                    contentReplication.CommitTransaction();
                                }
                                catch (Exception exc)
                                {
                                    // The deletion is rolled back before the exception is rethrown
                                    // to the outer handler.
                                    contentReplication.RollbackTransaction();
                                    throw exc;
                                }
                            }
                        }
                    }
                    // The import uses a second transaction of its own against the same DWCore
                    // connection.
                    ObjectsReplication objectsReplication = new ObjectsReplication();
                    objectsReplication.SetTargetConnection(dataDwcoreDataObject.ConnectionString, dataDwcoreDataObject.DatabaseType);
                    objectsReplication.BeginTransaction();
                    try
                    {
                        string scope2;
                        // A non-empty ID gives the literal scope "Project", while a null or empty
                        // ID gives the DWCore area's scope identifier.
                        if ((string.IsNullOrEmpty(value) ? false : true))
                        {
                            scope2 = "Project";
                        }
                        else
                        {
                            scope2 = ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateDWCore);
                        }
                        string scope = scope2;
                        // The file comes from the base Filename, with Guid.Empty and null passed
                        // as the first two arguments.
                        objectsReplication.Import(Guid.Empty, null, base.Filename, scope);
                        objectsReplication.CommitTransaction();
                    }
                    catch (Exception exc2)
                    {
                        objectsReplication.RollbackTransaction();
                        throw exc2;
                    }
                    // Returns true only after the import commits; any failure reaches the caller
                    // as an exception, not as false.
                    return true;
                }
                catch (Exception exc3)
                {
                    throw exc3;
                }
            }
            // False is returned only when the caller lacks DB admin rights.
            Logger.Error("No permissiosn to import or replace Projects.", new object[0]);
            return false;
        }
    }
}
