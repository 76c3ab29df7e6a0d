/*
 * Exports and imports the roles named by DorverenRolesArg, but only for a user with both
 * repository and SSO admin rights; otherwise it logs an error and returns false. Export writes the
 * role list and then, for each role, the object data that CollectObjectData gathers, all in one
 * ReplicaExportBox. Import runs an ObjectsReplication against the root's data source and receives
 * role data through the OnProcessExternalData callback. Each data block is stored under the role
 * found at the matching position in the imported role list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using AlnoLix.Replication;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport
{
    internal class TransferDorverenRoles : Transfer
    {
        /// <summary>
        /// These fields hold the import state shared with the callback: the replace flag, the role
        /// names read from the file and the position of the next role.
        /// </summary>
        private bool _importReplace;
        private string[] _importRoles;
        private int _importCount;

        public TransferDorverenRoles(IArgumentProvider arguments, Root root) : base(arguments, root)
        {
            // Starting with an empty array gives _importRoles.GetType() in the callback a value
            // before any role list arrives.
            _importRoles = new string[0];
        }

        #region Export

        public override bool Export()
        {
            StringBuilder failingRoles;

            if (IsDbAdmin && IsSsoAdmin)
            {
                failingRoles = new StringBuilder();

                try
                {
                    var roleList = GetArgument<DorverenRolesArg>().Items;
                    using (var replicaBox = new ReplicaExportBox(this, ReplicationArea.ReplicateDorverenRoles))
                    {
                        // First level export

                        var ok = replicaBox.ReplicaObjects.ExportObjects(roleList);

                        // Second level export

                        foreach (var role in roleList)
                        {
                            var collector = new CollectObjectData();
                            ok &= collector.Collect(role, Root);
                            List<ObjectData> collected = collector.InternalData.Objects;
                            ok &= replicaBox.ReplicaObjects.ExportObjects(collected);
                        }

                        // Each step's result is ANDed, so one failed role or collection leads to
                        // Finish(false).
                        replicaBox.Finish(ok);
                        return ok;
                    }

                }
                catch (Exception e)
                {
                    throw new AdminToolsException(e, "DorverenRoles export failed. Failures:{0}", failingRoles);
                }
            }
            else
            {
                Logger.Error("No permissions to export dorveren-roles");
                return false;
            }

        }

        #endregion

        #region Import

        protected override bool ProceedMergeOrReplace(bool replace)
        {
            if (IsSsoAdmin && IsDbAdmin)
            {
                try
                {
                    // The flag is stored before the import starts so that the callback can read it
                    // while processing data.
                    _importReplace = replace;

                    var dwcore = GetDataDWCoreDataObject();
                    var replicate = new ObjectsReplication();
                    replicate.OnProcessExternalData += ObjectsReplication_OnProcessDorverenRoles;
                    replicate.SetTargetConnection(dwcore.ConnectionString, dwcore.DatabaseType);
                    try
                    {
                        replicate.GetInformation(Filename);

                        var manualIdentifier = ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateDorverenRoles);
                        bool ok = replicate.Import(Guid.Empty, String.Empty, Filename, manualIdentifier);

                        return ok;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }
            else
            {
                Logger.Error("No permissions to import or replace DorverenRoles.");
                return false;
            }

        }

        private void ObjectsReplication_OnProcessDorverenRoles(object sender, ProcessExternalDataEventArgs e)
        {
            // Data whose type name equals that of string[] replaces the role list and resets the
            // position to zero.
            if (e.ExternalDataType == _importRoles.GetType().ToString())
            {
                _importRoles = (string[])e.ExternalData;
                _importCount = 0;
            }
            else
            {
                var objectDatas = new ObjectDatas();

                // With roles ["R1","R2"], the first object-data block is stored for "R1" and the
                // second for "R2". The position advances for any data that is not a string array,
                // even when it is not an object-data list.
                if (e.ExternalDataType == objectDatas.Objects.GetType().ToString())
                {
                    // Store extra data

                    objectDatas.Objects = (List<ObjectData>)e.ExternalData;
                    StoreObjectData storeObjectData = new StoreObjectData();
                    // StoreObjectData receives the root, the current role name, the block and the
                    // replace flag set in ProceedMergeOrReplace.
                    storeObjectData.Store(Root, _importRoles[_importCount], objectDatas, _importReplace);

                }
                _importCount++;
            }


        }

        #endregion
    }
}
