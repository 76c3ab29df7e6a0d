/*
 * Exports and imports a project's shared media through the replication library. Export requires
 * inherited Edit permission. It fills the export box's ObjectsReplication from the project's
 * shared media and lets the box finish with the accumulated flag; without permission it only logs
 * an error. ProceedMergeOrReplace uses the same permission check. It can first delete all existing
 * shared media, then imports Filename in a replication transaction against the data object's
 * connection. The Import overload it calls depends on whether the file's object ID matches the
 * project.
 */
using System;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Logging;
using AlnoLix.Replication;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport
{
    internal class TransferMedia : Transfer
    {
        public TransferMedia(IArgumentProvider arguments, Root root) : base(arguments, root)
        {
        }

        //	Methods

        public override void Export()
        {
            Project project = Project;
            if (project.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
            {
                try
                {
                    // The box is disposed when the using block ends, after Finish.
                    using (var box = new ReplicaExportBox(this, ProjectSharedMedia.ObjectName()))
                    {
                        bool flag = true;
                        ObjectsReplication replicaObjects = box.ReplicaObjects;
                        // PrepareExport takes the replication by ref and may replace it, so the
                        // result is written back to the box. Any false result makes the flag false
                        // for Finish.
                        flag &= PrepareExport(ref replicaObjects, project.ProjectSharedMedias);
                        box.ReplicaObjects = replicaObjects;
                        box.Finish(flag);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            else
                Logger.Error("No permission to export Media from project {0}", project.Name);
        }

        protected override void ProceedMergeOrReplace(bool replace)
        {
            Project project = Project;
            // Without Edit permission the method returns without importing anything.
            if (project.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
            {
                try
                {
                    DWCoreDataObject obj = GetDataDWCoreDataObject();

                    if (replace)
                    {
                        // Each pass takes index 0, checks it out, deletes it recursively and
                        // checks it back in. The loop ends only once each deleted item leaves
                        // ProjectSharedMedias.
                        while (project.ProjectSharedMedias.Count > 0)
                        {
                            ProjectSharedMedia formule = project.ProjectSharedMedias[0];
                            formule.CheckoutRecursive(false);
                            formule.DeleteRecursive(true);
                            formule.CheckinRecursive(true);
                        }
                    }

                    var replica = new ObjectsReplication();
                    // The import target uses the connection string and database type of the
                    // project's data object.
                    replica.SetTargetConnection(obj.ConnectionString, obj.DatabaseType);

                    replica.BeginTransaction();
                    try
                    {
                        ObjectReplicationInformation info = replica.GetInformation(Filename);
                        // The IDs are compared as strings. A file exported from this project uses
                        // the four-argument Import; a file from another object uses the overload
                        // with the extra true argument.
                        if (info.ObjectID.ToString() == project.ID.ToString())
                        {
                            replica.Import(
                                project.ID,
                                Project.ObjectName(),
                                Filename,
                                ProjectSharedMedia.ObjectName());
                        }
                        else
                        {
                            replica.Import(
                                project.ID,
                                Project.ObjectName(),
                                Filename,
                                ProjectSharedMedia.ObjectName(),
                                true);
                        }
                        replica.CommitTransaction();
                    }
                    catch (Exception transaction_e)
                    {
                        // The replication transaction is rolled back before rethrowing, so the
                        // outer catch passes the error on.
                        replica.RollbackTransaction();
                        throw transaction_e;
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }
    }
}
