/*
 * Exports and imports named roles through replication, along with each role's collected object
 * data. Export writes the role-name list first and then one object-data list per role, in the same
 * order. Import depends on that order: the replication callback receives the string array first
 * and then pairs each later list with the role at the running index. Both directions require
 * DB-admin and SSO-admin rights. Without them export logs an error and import does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Logging;
using AlnoLix.Replication;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport {
	internal class TransferDorverenRoles : Transfer {
		private bool _importReplace;
		private string[] _importRoles;
		private int _importCount;

		public TransferDorverenRoles (IArgumentProvider arguments, Root root)
			: base (arguments, root) {
			// Starting with an empty array keeps _importRoles non-null, so the callback can call
			// GetType before any role list arrives.
			_importRoles = new string [0];
		}

		public override void Export () {
			if ( IsDBAdmin && IsSsoAdmin ) {
				try {
					string[] definedRoles = GetArgument<DorverenRolesArg> ().Values.ToArray();
					using ( ReplicaExportBox box = new ReplicaExportBox (this, ReplicationArea.DorverenRoles) ) {
						bool deployResult = true;

						// deployResult is ANDed with each step, so one failure marks the whole
						// export as failed while the loop still runs through every role.
						deployResult &= box.ReplicaObjects.ExportObjects (definedRoles);

						foreach ( string role in definedRoles ) {
							CollectObjectData treeCollector = new CollectObjectData ();
							List<ObjectData> objdata;

							deployResult &= treeCollector.Collect (role, Root);
							objdata = treeCollector.InternalData.Objects;
							deployResult &= box.ReplicaObjects.ExportObjects (objdata);
						}
						box.Finish (deployResult);
					}
				}
				catch ( Exception e ) {
					throw e;
				}
			}
			else {
				Logger.Error ("No permissions to export dorveren-foles");
			}
		}

		protected override void ProceedMergeOrReplace (bool replace) {
			if ( IsSsoAdmin && IsDBAdmin ) {
				try {
					// Stored in a field so the replication callback can pass the merge-or-replace
					// choice to StoreObjectData.
					_importReplace = replace;
					DWCoreDataObject dataObject = GetDataDWCoreDataObject ();

					ObjectsReplication replication = new ObjectsReplication ();
					replication.OnProcessExternalData += new ObjectsReplication.ProcessExternalData (ObjectsReplication_OnProcessDorverenRoles);

					replication.SetTargetConnection (dataObject.ConnectionString, dataObject.DatabaseType);

					try {
						replication.GetInformation (Filename);
						string scope = ReplicationBase.ScopeIdentifier (ReplicationArea.DorverenRoles);
						replication.Import (Guid.Empty, string.Empty, Filename, scope);
					}
					catch ( Exception e ) {
						throw e;
					}
				}
				catch ( Exception e ) {
					throw e;
				}
			}
		}

		private void ObjectsReplication_OnProcessDorverenRoles (object sender, ProcessExternalDataEventArgs e) {
			// Types are matched by full type name, such as System.String[] for the role list. A
			// new role list resets the index to 0.
			if ( e.ExternalDataType == _importRoles.GetType ().ToString () ) {
				_importRoles = (string[])e.ExternalData;

				_importCount = 0;

			}
			// process object data
			else {
				ObjectDatas objdatas = new ObjectDatas ();

				if ( e.ExternalDataType == objdatas.Objects.GetType ().ToString () ) {
					objdatas.Objects = (List<ObjectData>)e.ExternalData;

					StoreObjectData storedata = new StoreObjectData ();
					storedata.Store (Root, _importRoles [_importCount], objdatas, _importReplace);
				}

				// The index advances for every non-list payload, including unmatched ones. With
				// roles A and B, the first object list is stored for A and the second for B.
				_importCount++;
			}
		}
	}
}
