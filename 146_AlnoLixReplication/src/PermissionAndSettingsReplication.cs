/*
 * Copies a fixed list of user-setting and permission tables between two databases: written out to
 * a file or stream, read back in, or moved directly from source to target. All work goes through
 * the base class's WorkingSet, where target copies use the same table names prefixed with
 * "Target". Every path first refuses to run while any listed table has a row with a non-null
 * StampActor. Merging then loads the matching target tables and maps cAuthObj references to target
 * rows, creating them if needed. It then resolves unique-key clashes, replaces history rows, and
 * commits the cCombMRoleAuth, NameOCS, main and NameHCS tables in that order.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;

namespace AlnoLix.Replication
{
	/// <summary>
	/// A connection that is not supplied stays null, so the instance can only run the operations
	/// whose connection is set. Export needs the source, Import needs the target, and Transfer
	/// needs both.
	/// </summary>
	public sealed class PermissionAndSettingsReplication: ReplicationBase
	{
		/// <summary>
		/// Tells CheckCheckedIn which connection to query.
		/// </summary>
		private enum CheckedinCheckLocation
		{
			CheckSource=0,
			CheckTarget=1
		};

		/// <summary>
		/// Either connect string may be null, which skips that connection, but at least one
		/// connection must end up set or BothConnectionsMissingException is thrown. The area is
		/// written through base.Area because this class hides Area with its own property.
		/// </summary>
		public PermissionAndSettingsReplication(string sourceConnectString, DatabaseProviderType sourceProvider, string targetConnectString, DatabaseProviderType targetProvider)
		{
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.ctor: from<" + sourceProvider. ToString() + "> to<" + targetProvider. ToString() + ">");
			if (sourceConnectString != null)
			{
				SetSourceConnection(sourceConnectString, sourceProvider);
			}
			if (targetConnectString != null)
			{
				SetTargetConnection(targetConnectString, targetProvider);
			}
			if (TargetConnection == null && SourceConnection == null)
			{
				throw new BothConnectionsMissingException();
			}
			base.Area = ReplicationArea.ReplicateDWCore;
		}

		/// <summary>
		/// Builds the export data in WorkingSet and then saves it, so a failed check or table load
		/// throws before anything is written to the file.
		/// </summary>
		public void Export(string exportFile)
		{
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Export file=" + exportFile);
			Export();
			Save(exportFile);
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Export file=" + exportFile + " finished");
		}

		public void Export(Stream exportStream)
		{
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Export stream");
			Export();
			Save(exportStream);
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Export stream finished");
		}

		/// <summary>
		/// Loads each listed source table with its relations into WorkingSet for saving. It throws
		/// if the source connection is missing or the source settings are not checked in.
		/// </summary>
		private void Export()
		{
			if (SourceConnection == null)
			{
				throw new SourceConnectionMissingException();
			}
			// A lookup of trimmed, upper-cased names from the settings list. Only tables from
			// ImportTableInfo whose name matches a key are exported.
			Hashtable tableList = new Hashtable();

			foreach (string s in m_csUserSettingTablesArray)
			{
				tableList.Add(s.Trim().ToUpper(), null);
			}

			// One step for the check-in test, one for the relation info, and one per listed table.
			// With the 20 listed tables this gives 22, and the last step is reached only if every
			// listed table is found in ImportTableInfo.
			int steps = m_csUserSettingTablesArray.Length + 2;
			int i = 0;
			FireTransferProgress(this, ProgressArea.ExportProgress, i, steps);

			// SourceSettingChecked lets a caller skip the database query. Otherwise every listed
			// table must have no row with a non-null StampActor.
			if (!SourceSettingChecked)
			{
				if (!SourceSettingsCheckedIn())
				{
					throw new SourceSettingsNotCheckedInException();
				}
			}
			i = i + 1;
			FireTransferProgress(this, ProgressArea.ExportProgress, i, steps);

			// For each table get the relations (with the condition that any not linking to the AuthObj should get referential integrity
			ReplicationTools.FillTableRelInfo(WorkingSet, SourceConnection);
			i = i + 1;
			FireTransferProgress(this, ProgressArea.ExportProgress, i, steps);

			// Tables are handled in ImportTableInfo order, not in the order of the settings array.
			// A parent relation can only be built below if its parent table was already loaded by
			// an earlier pass.
			foreach (string tableName in ImportTableInfo)
			{
				if (tableList.ContainsKey(tableName))
				{
					LOG.WriteDebug(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Export table " + tableName + " started");
					ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, tableName);
					AddOTableRelation(tableName, false);

					// TableRelations rows whose BaseTable is this table give the parent table, the
					// parent key field and this table's link field.
					DataRow[] relations = WorkingSet.Tables["TableRelations"].Select("BaseTable = '" + tableName + "'");
					foreach (DataRow relRow in relations)
					{
						string parentTable = relRow["ParentTable"].ToString();
						string parentField = relRow["ParentField"].ToString();
						string linkField = relRow["LinkField"].ToString();
						// A relation is only added when the parent is already in WorkingSet and is
						// neither cAuthObj nor cCombMRoleAuth. It is created with constraints and
						// points from the parent's NameOCS table to this table.
						if (WorkingSet.Tables.Contains(parentTable) & parentTable != m_csAuthObjTab & parentTable != m_csCMRATab)
						{
							string parentO = GetNameO(parentTable);
							string relName = parentTable + tableName + parentField + linkField + "Rel";
							WorkingSet.Relations.Add(relName, WorkingSet.Tables[parentO].Columns[parentField], WorkingSet.Tables[tableName].Columns[linkField], true);
						}
					}
					// Removing the key means a second occurrence of the same name in
					// ImportTableInfo is not exported again.
					tableList.Remove(tableName);
					LOG.WriteDebug(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Export table " + tableName + " finished with " + relations.Length + " rows");
					i = i + 1;
					FireTransferProgress(this, ProgressArea.ExportProgress, i, steps);
				}
			}
		}

		/// <summary>
		/// The target connection is checked before loading, so no data is read when it is missing.
		/// </summary>
		public void Import(string importFile)
		{
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Import file=" + importFile);
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}
			Load(importFile);
			Import();
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Import file=" + importFile + " finished");
		}

		public void Import(Stream importStream)
		{
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Stream");
			if (TargetConnection == null)
			{ 
				throw new TargetConnectionMissingException();
			}
			Load(importStream);
			Import();
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Stream finished");
		}

		/// <summary>
		/// Merges each listed table from the loaded data into the target, then updates the target's
		/// sequences. It throws if the target settings are not checked in.
		/// </summary>
		private void Import()
		{
			Hashtable tableList = new Hashtable();

			foreach (string s in m_csUserSettingTablesArray)
			{
				tableList.Add(s.Trim().ToUpper(), null);
			}
			// Two setup steps, one step per listed table, and one for the sequence update, which
			// is 23 for the 20 listed tables.
			int steps = m_csUserSettingTablesArray.Length + 3;
			int i = 0;
			FireTransferProgress(this, ProgressArea.ImportProgress, i, steps);

			if (!TargetSettingChecked)
			{
				if (!TargetSettingsCheckedIn())
				{
					throw new TargetSettingsNotCheckedInException();
				}
			}
			i = i + 1;
			FireTransferProgress(this, ProgressArea.ImportProgress, i, steps);

			// The parents in the refer differ from the dbtype of the current converter. So reinitialise the converter.
			InitializeConverter(GetDBTypeFromWorkingset(), TargetConnection.Type);
			i = i + 1;
			FireTransferProgress(this, ProgressArea.ImportProgress, i, steps);

			// As in Export, the order comes from ImportTableInfo, and only names matching a key in
			// tableList are merged.
			foreach (string tableName in ImportTableInfo)
			{
				if (tableList.ContainsKey(tableName))
				{
					LOG.WriteDebug(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Import table " + tableName + " started");
					string mergeResult = MergeTableSet(tableName);
					tableList.Remove(tableName);
					LOG.WriteDebug(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Import table " + tableName + " finished " + mergeResult);
					i = i + 1;
					FireTransferProgress(this, ProgressArea.ImportProgress, i, steps);
				}
			}
			// Runs once after all tables are merged, so rows written during the merges are
			// included.
			TargetConnection.UpdateSequences();
			i = i + 1;
			FireTransferProgress(this, ProgressArea.ImportProgress, i, steps);
		}

		/// <summary>
		/// Does export and import in one pass without a file: each listed table is read from the
		/// source and merged straight into the target. Both connections must be set, and both
		/// databases must pass the check-in test.
		/// </summary>
		public void Transfer()
		{
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Transfer");
			if (SourceConnection == null)
			{
				throw new SourceConnectionMissingException();
			}
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}

			Hashtable tableList = new Hashtable();

			foreach (string s in m_csUserSettingTablesArray)
			{
				tableList.Add(s.Trim().ToUpper(), null);
			}

			// Source check, target check, converter set-up, one step per table and the sequence
			// update, which is 24 steps for the 20 listed tables.
			int steps = m_csUserSettingTablesArray.Length + 4;
			int i = 0;
			FireTransferProgress(this, ProgressArea.TransferProgress, i, steps);

			// Check if setting from source can be transported (dw_setting.StampActor is not set)
			if (!SourceSettingChecked)
			{
				if (!SourceSettingsCheckedIn())
				{
					throw new SourceSettingsNotCheckedInException();
				}
			}
			i = i + 1;
			FireTransferProgress(this, ProgressArea.TransferProgress, i, steps);

			if (!TargetSettingChecked)
			{
				if (!TargetSettingsCheckedIn())
				{
					throw new TargetSettingsNotCheckedInException();
				}
			}
			i = i + 1;
			FireTransferProgress(this, ProgressArea.TransferProgress, i, steps);

			// Unlike Import, the converter is set up from the live source connection's type,
			// because no loaded data is involved.
			InitializeConverter(SourceConnection.Type, TargetConnection.Type);
			i = i + 1;
			FireTransferProgress(this, ProgressArea.TransferProgress, i, steps);

			foreach (string tableName in ImportTableInfo)
			{
				if (tableList.ContainsKey(tableName.ToUpper()))
				{
					LOG.WriteDebug(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Transfer table " + tableName + " started");
					// Each table is loaded from the source immediately before its merge, so
					// MergeTableSet finds the source rows under the plain table name.
					ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, tableName);
					string mergeResult = MergeTableSet(tableName);
					tableList.Remove(tableName);
					LOG.WriteDebug(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Transfer table " + tableName + " finished " + mergeResult);
					i = i + 1;
					FireTransferProgress(this, ProgressArea.TransferProgress, i, steps);
				}
			}
			TargetConnection.UpdateSequences();
			i = i + 1;
			FireTransferProgress(this, ProgressArea.TransferProgress, i, steps);
			LOG.WriteInfo(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.Transfer finished");
		}

		/// <summary>
		/// True when no listed table in the source has a row with a non-null StampActor. Throws if
		/// there is no source connection.
		/// </summary>
		public bool SourceSettingsCheckedIn()
		{
			if (SourceConnection == null)
			{
				throw new SourceConnectionMissingException();
			}
			return CheckCheckedIn(CheckedinCheckLocation.CheckSource);
		}

		/// <summary>
		/// Same test as SourceSettingsCheckedIn, run against the target connection.
		/// </summary>
		public bool TargetSettingsCheckedIn()
		{
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}
			return CheckCheckedIn(CheckedinCheckLocation.CheckTarget);
		}

		/// <summary>
		/// Inside this class Area always reads ReplicateDWCore and assignments to it are ignored;
		/// the constructor sets the base property instead.
		/// </summary>
		private ReplicationArea Area
		{
			get
			{
				return ReplicationArea.ReplicateDWCore;
			}
			set
			{
			}
		}

		protected override string GetFileContentIdentifier()
		{
			return "DWCore permissions and settings.";
		}
		
		/// <summary>
		/// After the base loading, refreshes the source cAuthObj and cCombMRoleAuth data that
		/// merging depends on.
		/// </summary>
		protected override void LoadSourceInfo()
		{
			base.LoadSourceInfo();
			PrepareSourceInfo();
		}

		/// <summary>
		/// After the base loading, fills the target metadata and the target cAuthObj data used by
		/// merging.
		/// </summary>
		protected override void LoadTargetInfo()
		{
			base.LoadTargetInfo();
			PrepareTargetInfo();
		}

		/// <summary>
		/// Runs one COUNT query per listed table and stops at the first table with a nonzero count.
		/// If every table is empty or has only null StampActor values, the result stays true.
		/// </summary>
		private bool CheckCheckedIn(CheckedinCheckLocation check)
		{
			bool result = true;
			IReplicationConnect conToUse = null;
			if (check == CheckedinCheckLocation.CheckSource)
			{
				conToUse = SourceConnection;
			}
			else
			{
				conToUse = TargetConnection;
			}
			foreach (string tableName in m_csUserSettingTablesArray)
			{
				IDbCommand selCom = conToUse.CreateCommand();
				selCom.CommandText = "SELECT COUNT(*) FROM " + tableName + " WHERE NOT StampActor is null";
				int count = Convert.ToInt32(selCom.ExecuteScalar());
				selCom.Dispose();
				if (count != 0)
				{
					result = false;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Merges the source copy of one table into its target copy and commits it. Rows whose key
		/// already exists in the target NameOCS table are overwritten. New rows are inserted, and
		/// new rows that clash with a unique key are redirected to the matching target row. In
		/// every case that is not skipped, the source history rows for the key are copied into the
		/// target NameHCS table. The returned string is only used in log messages.
		/// </summary>
		private string MergeTableSet(string mergeTableName)
		{
			string mergeResult = string.Empty;
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}
			ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, mergeTableName);
			string targetMergeTableName = string.Concat("Target", mergeTableName);
			AddOTableRelation(mergeTableName, true);

			// Unique-field levels 1 to 3 are read from UniqueFields. Each level that has fields
			// becomes a constraint named "u1", "u2" or "u3" on the target table; for example, two
			// level-1 rows A and B give u1 over (A, B).
			for (int i = 1; i < 4; i++)
			{
				DataRow[] filterRows = WorkingSet.Tables["UniqueFields"].Select("Name = '" + mergeTableName + "' AND ULevel = " + i);
				DataColumnCollection targetColumns = WorkingSet.Tables[targetMergeTableName].Columns;
				if (filterRows.Length > 0)
				{
					DataColumn[] constraintColumns = new DataColumn[filterRows.Length];
					for (int k = 0; k < filterRows.Length; k++)
					{
						constraintColumns[k] = targetColumns[filterRows[k]["UField"].ToString()];
					}
					WorkingSet.Tables[targetMergeTableName].Constraints.Add("u" + i, constraintColumns, false);
				}
			}

			ReplicationTools.FillTableRelInfo(WorkingSet, TargetConnection);
			bool authObjRel = false;
			bool authObjP = false;
			string authObjField = string.Empty;

			// Sets two flags from this table's relations. authObjRel records that the table links
			// to cAuthObj and which field does so; if several rows match, the last one sets the
			// field. authObjP is set only when cAuthObj or cCombModelRole is being merged and has
			// cCombMRoleAuth as a parent.
			DataRow[] relations = WorkingSet.Tables["TableRelations"].Select("BaseTable = '" + mergeTableName + "'");
			foreach (DataRow relRow in relations)
			{
				string parentTable = relRow["ParentTable"].ToString();
				string targetParentTable = "Target" + parentTable;
				string parentField = relRow["ParentField"].ToString();
				string linkField = relRow["LinkField"].ToString();

				if (parentTable.ToUpper() == m_csAuthObjTab.ToUpper())
				{
					authObjRel = true;
					authObjField = linkField;
				}
				if (parentTable.ToUpper() == m_csCMRATab.ToUpper())
				{
					if (mergeTableName.ToUpper() == m_csAuthObjTab.ToUpper() || mergeTableName.ToUpper() == m_csCombModelRoleTab.ToUpper())
					{
						authObjP = true;
					}
				}
				// A parent not yet present in target form is loaded, so the constrained relation
				// added next always has both tables.
				if (!WorkingSet.Tables.Contains(targetParentTable))
				{
					ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, parentTable);
				}
				string targetParentO = "Target" + GetNameO(parentTable);
				WorkingSet.Relations.Add(targetParentTable + mergeTableName + parentField + linkField + "Rel", WorkingSet.Tables[targetParentO].Columns[parentField], WorkingSet.Tables[targetMergeTableName].Columns[linkField], true);
			}

			bool exists = false;

			DataTable  targetCAuthObjTable = WorkingSet.Tables["TargetcAuthObj"];
			DataTable  targetAuthObjTable = WorkingSet.Tables["Target" + GetNameO(m_csAuthObjTab)];
			DataTable tTargetcCombMRoleAuth = WorkingSet.Tables["TargetcCombMRoleAuth"];
			DataTable tTargetTable = WorkingSet.Tables[targetMergeTableName];
			DataTable tTargetOTable = WorkingSet.Tables["Target" + GetNameO(mergeTableName)];
			DataTable tTargetHTable = WorkingSet.Tables["Target" + GetNameH(mergeTableName)];
			// Holds the target cAuthObj id for the current row and is reset to DBNull for each
			// row. That way a row without a cAuthObj link never keeps the previous row's id.
			object newTargetAuthObjIDField = System.DBNull.Value;

			foreach (DataRow sourceRow in WorkingSet.Tables[mergeTableName].Rows)
			{
				newTargetAuthObjIDField = System.DBNull.Value;
				string idField = GetPKFieldName(mergeTableName);
				string pkFieldSource = sourceRow[idField].ToString();
				// Maps the source cAuthObj id to the target one. UpdateTargetAuthObj creates the
				// target auth object if it does not exist yet.
				if (authObjRel && sourceRow[authObjField] != System.DBNull.Value)
				{
					string newAuthObj = UpdateTargetAuthObj(sourceRow[authObjField].ToString());
					newTargetAuthObjIDField = new Guid(newAuthObj);
				}
				// Ensures a TargetcCombMRoleAuth row exists with the same id as the source key. It
				// is added only if no row with that id is present.
				if (authObjP)
				{
					if (tTargetcCombMRoleAuth.Select("IDCombMRoleAuth = '" + pkFieldSource + "'").Length == 0)
					{
						DataRow emptyrow = tTargetcCombMRoleAuth.NewRow();
						emptyrow["IDCombMRoleAuth"] = ConvertField(tTargetcCombMRoleAuth.Columns["IDCombMRoleAuth"], sourceRow[idField]);
						tTargetcCombMRoleAuth.Rows.Add(emptyrow);
					}
				}
				// A row counts as existing when the target NameOCS table already holds its
				// converted key.
				exists = tTargetOTable.Select(idField + " = '" + ConvertGuidString(pkFieldSource) + "'").Length > 0;
				// The NameOCS row is added before the main row, so the relation created by
				// AddOTableRelation finds its parent.
				if (!exists)
				{
					DataRow emptyrow = tTargetOTable.NewRow();
					emptyrow[idField] = ConvertField(tTargetOTable.Columns[idField], sourceRow[idField]);
					tTargetOTable.Rows.Add(emptyrow);

					DataRow targetRow = sourceRow;
					try
					{
						if (authObjRel)
						{
							targetRow = GetTargetRow(tTargetTable, sourceRow);
							// An ArgumentException caused by a FormatException while setting the
							// mapped auth field is ignored, and the row is added with the value
							// GetTargetRow gave it. Any other ArgumentException is rethrown.
							try
							{
								targetRow[authObjField] = ConvertField(tTargetTable.Columns[authObjField], ConvertGuidToSource(newTargetAuthObjIDField.ToString()));
							}
							catch (ArgumentException aex)
							{
								if (aex.InnerException == null || !(aex.InnerException is FormatException))
								{
									throw;
								}
							}
						}
						AddRow(tTargetTable, targetRow);
					}
					catch (InvalidConstraintException)
					{
						emptyrow.Delete();
						continue;
					}
					catch (ConstraintException)
					{
						foreach (Constraint ct in tTargetTable.Constraints)
						{
							if (ct.GetType() == typeof(UniqueConstraint))
							{
								UniqueConstraint unConst = (UniqueConstraint)ct;
								if (!unConst.Columns[0].AutoIncrement)
								{
									string se = string.Empty;
									foreach (DataColumn dc in unConst.Columns)
									{
										se = se + " AND " + dc.ColumnName + " = '" + ConvertField(dc, targetRow[dc.ColumnName]) + "'";
									}
									// Drops the leading " AND ", so columns Name and Kind give
									// "Name = '…' AND Kind = '…'".
									se = se.Substring(5);
									DataRow[] rows = tTargetTable.Select(se);

									if (rows.Length > 0)
									{
										// Gevonden. Nu moet de rij in de targettable en de targethtable vervangen worden door die met source id.
										object sourceNewID = ConvertGuidToSource(rows[0][idField].ToString());
										// The source NameOCS row and the source history rows are
										// rewritten to the matched target key. pkFieldSource is
										// changed too, so the update and history steps below use
										// that key.
										DataRow[] upRow = WorkingSet.Tables[GetNameO(mergeTableName)].Select(idField + " = '" + pkFieldSource + "'");
										upRow[0][idField] = sourceNewID;
										DataRow[] hRows = WorkingSet.Tables[GetNameH(mergeTableName)].Select(idField + " = '" + pkFieldSource + "'");
										foreach (DataRow hRow in hRows)
										{
											hRow[idField] = sourceNewID;
										}
										//New value in targetHTable
										pkFieldSource = sourceNewID.ToString();
										exists = true;
										break;
									}
								}
							}
						}
						if (!exists)
						{
							throw;
						}
					}
				}
				// Reached for keys found at the start and for keys redirected after a clash. The
				// target row takes every non-auto-increment value from the source row.
				if (exists)
				{
					// Gevonden of herschreven. UpdateTargetRow
					DataRow tRow = tTargetTable.Select(idField + " = '" + ConvertGuidString(pkFieldSource) + "'")[0];
					// The auth field gets the mapped target id when one was found for this row.
					// Otherwise it is copied from the source like every other column.
					foreach (DataColumn col in tTargetTable.Columns)
					{
						if (col.ColumnName.ToUpper() == authObjField.ToUpper() && newTargetAuthObjIDField != System.DBNull.Value)
						{
							tRow[col.ColumnName] = ConvertField(col, ConvertGuidToSource(newTargetAuthObjIDField.ToString()));
						}
						else if (!col.AutoIncrement)
						{
							tRow[col.ColumnName] = ConvertField(col, sourceRow[col.ColumnName]);
						}
					}

					// The target's old history rows for this key are marked deleted, and the
					// source history added next replaces them.
					DataRow[] hTargetRows = tTargetHTable.Select(idField + " = '" + ConvertGuidString(pkFieldSource) + "'");
					foreach (DataRow hTargetRow in hTargetRows)
					{
						hTargetRow.Delete();
					}
				}
				// History
				DataRow[] hRows2 = WorkingSet.Tables[GetNameH(mergeTableName)].Select(idField + " = '" + pkFieldSource + "'");
				AddRows(tTargetHTable, hRows2);
			}

			// cCombMRoleAuth is committed first, then the same adapter and builder are pointed at
			// the NameOCS, main and NameHCS tables in turn. This keeps the same
			// parent-before-child order as in the DataSet.
			IDataAdapterProxy commitTAdapter = TargetConnection.GetDataAdapter("select * from cCombMRoleAuth");
			ICommandBuilderProxy commitTCBuilder = TargetConnection.GetCommandBuilder(commitTAdapter);
			commitTAdapter.Update(WorkingSet, "TargetcCombMRoleAuth");

			UpdateTable(GetNameO(mergeTableName), "Target" + GetNameO(mergeTableName), commitTAdapter, commitTCBuilder);
			UpdateTable(GetName(mergeTableName), targetMergeTableName, commitTAdapter, commitTCBuilder);
			UpdateTable(GetNameH(mergeTableName), "Target" + GetNameH(mergeTableName), commitTAdapter, commitTCBuilder);
			return mergeResult;
		}

		/// <summary>
		/// Commits the WorkingSet table targetMergeTableName to the database table mergeTableName,
		/// one row at a time. Each row goes through a temporary single-row table filled with the
		/// database schema. An exception while writing a non-deleted row is logged, and the loop
		/// continues with the next row.
		/// </summary>
		private void UpdateTable(string mergeTableName, string targetMergeTableName, IDataAdapterProxy commitAdapter, ICommandBuilderProxy commitCBuilder)
		{
			commitAdapter.SelectCommand.CommandText = "Select * from " + mergeTableName;
			commitCBuilder.RefreshSchema();
			string targetMerge = "tempTable";
			// FillSchema adds a table named "Table" to WorkingSet; it is renamed so the adapter
			// updates it as "tempTable".
			commitAdapter.FillSchema(WorkingSet, SchemaType.Source);
			DataTable targetTable = WorkingSet.Tables["Table"];
			targetTable.TableName = targetMerge;
			DataRow newRow = null;

			foreach (DataRow sourceRow in WorkingSet.Tables[targetMergeTableName].Rows)
			{
				bool isDelete = false;
				// The field values of a deleted row cannot be read, so the deletion is undone to
				// copy the row. The copy is then accepted and deleted, so the adapter issues a
				// DELETE, and the source row is deleted again.
				if (sourceRow.RowState == DataRowState.Deleted)
				{
					isDelete = true;
					sourceRow.RejectChanges();
				}
				// Because of Rows.Add, every row that is not deleted reaches the adapter as a new
				// row, whatever its state in the source table.
				newRow = targetTable.Rows.Add(sourceRow.ItemArray);
				if (isDelete)
				{
					newRow.AcceptChanges();
					newRow.Delete();
					commitAdapter.Update(WorkingSet, targetMerge);
					sourceRow.Delete();
				}
				else
				{
					try
					{
						bool rowsAffected = false;
						// rowsAffected tells whether the adapter wrote anything. Only then is the
						// extra delete-and-update below run.
						commitAdapter.Update(WorkingSet, targetMerge, out rowsAffected);
						if (rowsAffected)
						{
							//affected (insert, delete, update)
							DataRow[] filterRows = WorkingSet.Tables["UniqueFields"].Select("Name = '" + mergeTableName + "' AND ULevel = 1");
							DataColumnCollection targetColumns = targetTable.Columns;
							DataColumn[] constraintColumns = null;
							if (filterRows.Length > 0)
							{
								constraintColumns = new DataColumn[filterRows.Length];
								for (int k = 0; k < filterRows.Length; k++)
								{
									constraintColumns[k] = targetColumns[filterRows[k]["UField"].ToString()];
								}
								string tableNamee = mergeTableName;
								DataColumn[] fields = constraintColumns;									

								string query = "delete from " + tableNamee + " where ";
								for (int ii = 0; ii < fields.Length; ii++)
								{
									DataColumn dataColl= fields[ii]; 
									// Non-empty values are quoted, with single quotes doubled.
									// Null or empty values become SQL null, so a field holding
									// 'O'Neil' becomes 'O''Neil'.
									string fieldValue = ((newRow[dataColl.ColumnName] != null) && !String.IsNullOrEmpty(newRow[dataColl.ColumnName].ToString())) ? "'" + newRow[dataColl.ColumnName].ToString().Replace("'", "''") + "'" : "null";
									query += dataColl.ColumnName + "=" + fieldValue;
									if (fields.Length>1&&ii!= fields.Length-1)
									{
										query += " and " ;
									}
								}
								IDbCommand delCommand = TargetConnection.CreateCommand();
								try
								{
									delCommand.CommandText = query;
									delCommand.ExecuteNonQuery();
								}
								finally
								{
									if (delCommand != null)
									{ 
										delCommand.Dispose();
									}
								}
							}
							commitAdapter.Update(WorkingSet, targetMerge);	
						}
					}
					catch (Exception e)
					{
						//de transactie kapot
						LOG.WriteDebug(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.UpdateTable table " + mergeTableName + ": " + e.ToString());
					}
				}
				// Clearing after each row keeps the temporary table at zero or one row, so each
				// adapter call writes only the current row.
				targetTable.Rows.Clear();
			}
			// Removes the temporary table, so the next FillSchema call can create "Table" again.
			WorkingSet.Tables.Remove(targetTable);
		}

		/// <summary>
		/// Reloads the source cAuthObj and cCombMRoleAuth data and fills ImportTableInfo from the
		/// source. It does nothing without a source connection.
		/// </summary>
		private void PrepareSourceInfo()
		{
			if (SourceConnection == null)
			{
				return;
			}

			ReplicationTools.ClearSourceTableSet(WorkingSet, m_csAuthObjTab);
			ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, m_csAuthObjTab);
			ReplicationTools.ClearSourceTableSet(WorkingSet, m_csCMRATab);
			ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, m_csCMRATab);

			// AuthObjRel links source and target cAuthObj rows by Identifier without constraints.
			// If TargetcAuthObj is not loaded yet, the lookup gives null and the resulting
			// exception is ignored. Whichever of the two prepare methods runs when both tables
			// exist adds the relation.
			if (!WorkingSet.Relations.Contains("AuthObjRel"))
			{
				try
				{
					WorkingSet.Relations.Add("AuthObjRel", WorkingSet.Tables[m_csAuthObjTab].Columns["Identifier"], WorkingSet.Tables["TargetcAuthObj"].Columns["Identifier"], false);
				}
				catch(NullReferenceException){}
			}
			ReplicationTools.FillImportTableInfo(WorkingSet, SourceConnection);
		}

		/// <summary>
		/// Fills the table, relation and unique-field metadata from the target and loads target
		/// cAuthObj and cCombMRoleAuth. It does nothing without a target connection.
		/// </summary>
		private void PrepareTargetInfo()
		{
			if (TargetConnection == null)
			{
				return;
			}

			ReplicationTools.FillImportTableInfo(WorkingSet, TargetConnection);
			ReplicationTools.FillTableRelInfo(WorkingSet, TargetConnection);
			ReplicationTools.FillUniqueContraintInfo(WorkingSet, TargetConnection);
			ReplicationTools.ClearTargetTableSet(WorkingSet, m_csAuthObjTab);
			ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, m_csAuthObjTab);
			AddOTableRelation(m_csAuthObjTab, true);

			if (!WorkingSet.Relations.Contains("AuthObjRel"))
			{
				try
				{
					WorkingSet.Relations.Add("AuthObjRel", WorkingSet.Tables[m_csAuthObjTab].Columns["Identifier"], WorkingSet.Tables["TargetcAuthObj"].Columns["Identifier"], false);
				}
				catch(NullReferenceException){}
			}

			ReplicationTools.ClearTargetTable(WorkingSet, m_csCMRATab);
			ReplicationTools.LoadTargetTableForUpdate(WorkingSet, TargetConnection, m_csCMRATab);
		}

		/// <summary>
		/// Links a table to its NameO parent on the primary-key field, using target names when
		/// asked. The relation is not added again if a relation named after the child or after the
		/// parent already exists. If TableInfo has no row for the table, indexing the empty Select
		/// result throws.
		/// </summary>
		private void AddOTableRelation(string tableName, bool useTargetNameSpace)
		{
			string tnn = useTargetNameSpace ? "Target" + tableName : tableName;
			if (!WorkingSet.Relations.Contains(tnn + "RelO"))
			{
				DataRow tableRow = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
				if (tableRow["NameO"].ToString() != string.Empty)
				{
					string idField = GetPKFieldName(tableName);
					string parentTable = (useTargetNameSpace ? "Target" : string.Empty) + tableRow["NameO"].ToString();
					string relName = parentTable + "RelO";
					if (!WorkingSet.Relations.Contains(relName))
						WorkingSet.Relations.Add(relName, WorkingSet.Tables[parentTable].Columns[idField], WorkingSet.Tables[tnn].Columns[idField], true);
				}
			}
		}

		/// <summary>
		/// Returns the NameCS entry from TableInfo, or the table name itself when that entry is
		/// empty. Throws if the table has no TableInfo row.
		/// </summary>
		private string GetName(string tableName)
		{
			DataRow tableRow = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
			if (tableRow["NameCS"].ToString() != string.Empty)
			{
				return tableRow["NameCS"].ToString();
			}
			return tableName;
		}

		/// <summary>
		/// Returns the NameOCS entry from TableInfo, falling back to the table name when it is
		/// empty.
		/// </summary>
		private string GetNameO(string tableName)
		{
			DataRow tableRow = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
			if (tableRow["NameOCS"].ToString() != string.Empty)
			{
				return tableRow["NameOCS"].ToString();
			}
			return tableName;
		}

		/// <summary>
		/// Returns the NameHCS entry from TableInfo, falling back to the table name when it is
		/// empty. Unlike its siblings, it first requires a target connection.
		/// </summary>
		private string GetNameH(string tableName)
		{
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}
			DataRow tableRow = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
			if (tableRow["NameHCS"].ToString() != string.Empty)
			{
				return tableRow["NameHCS"].ToString();
			}
			return tableName;
		}

		/// <summary>
		/// cAuthObj is answered directly with "IDAuthObj"; every other table looks up PKName in
		/// ContentTables.
		/// </summary>
		private string GetPKFieldName(string tableName)
		{
			if (tableName == m_csAuthObjTab)
			{
				return "IDAuthObj";
			}
			else
			{
				DataRow tbRow = WorkingSet.Tables["ContentTables"].Select("Name = '" + tableName + "'")[0];
				return tbRow["PKName"].ToString();
			}
		}

#region Private helpers
		/// <summary>
		/// Returns, as a string, the target IDAuthObj of the target cAuthObj row whose Identifier
		/// matches the source row with this id. When no such row exists, one is created and written
		/// through RefreshTargetcAuthObjInfo, and TargetAuthObjNotUpdatedException is thrown if it
		/// still cannot be found afterwards.
		/// </summary>
		private string UpdateTargetAuthObj(string sourceGuid)
		{
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}

			DataRow AORow = WorkingSet.Tables[m_csAuthObjTab].Select("IDAuthObj = '" + sourceGuid + "'")[0];
			if (AORow.GetChildRows("AuthObjRel").Length == 0)
			{
				DataTable targetAuthObjTable = WorkingSet.Tables["Target" + GetNameO(m_csAuthObjTab)];
				DataRow targetAORow = targetAuthObjTable.NewRow();
				targetAORow["IDAuthObj"] = ConvertField(targetAuthObjTable.Columns["IDAuthObj"], AORow["IDAuthObj"]);
				targetAuthObjTable.Rows.Add(targetAORow);
				
				targetAuthObjTable = WorkingSet.Tables["TargetcAuthObj"];
				AddRow(targetAuthObjTable, AORow);

				DataTable targetcAuthObjTable = WorkingSet.Tables["TargetcCombMRoleAuth"];
				targetAORow = targetcAuthObjTable.NewRow();
				targetAORow["IDCombMRoleAuth"] = ConvertField(targetcAuthObjTable.Columns["IDAuthObj"], AORow["IDAuthObj"]);
				targetcAuthObjTable.Rows.Add(targetAORow);

				// The new rows are written and the tables reloaded, so AuthObjRel can match the
				// new row by Identifier.
				RefreshTargetcAuthObjInfo();
				if (AORow.GetChildRows("AuthObjRel").Length == 0)
				{
					throw new TargetAuthObjNotUpdatedException(AORow["Identifier"].ToString());
				}
			}
			return AORow.GetChildRows("AuthObjRel")[0]["IDAuthObj"].ToString();
		}

		/// <summary>
		/// Writes and then reloads TargetcCombMRoleAuth, the target NameOCS table of cAuthObj, and
		/// TargetcAuthObj, in that order, using one adapter whose select text is changed between
		/// tables.
		/// </summary>
		private void RefreshTargetcAuthObjInfo()
		{
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}

			IDataAdapterProxy targetAdapter = TargetConnection.GetDataAdapter("SELECT * FROM cCombMRoleAuth");
			ICommandBuilderProxy targetCBuilder = TargetConnection.GetCommandBuilder(targetAdapter);
			// Only the cCombMRoleAuth step is guarded. If its write fails, the table is reloaded
			// anyway and the error is only logged, so the other two tables are still written.
			try
			{
				targetAdapter.Update(WorkingSet, "TargetcCombMRoleAuth");
				targetAdapter.Fill(WorkingSet, "TargetcCombMRoleAuth");
			}
			catch (Exception e)
			{
				targetAdapter.Fill(WorkingSet, "TargetcCombMRoleAuth");
				LOG.WriteDebug(LogDWCore.PermissionAndSettingsReplication, "PermissionAndSettingsReplication.RefreshTargetcAuthObjInfo: " + e.ToString());
			}

			targetAdapter.SelectCommand.CommandText = "SELECT * FROM " + GetNameO(m_csAuthObjTab);
			targetCBuilder.RefreshSchema();
			targetAdapter.Update(WorkingSet, "Target" + GetNameO(m_csAuthObjTab));
			targetAdapter.Fill(WorkingSet, "Target" + GetNameO(m_csAuthObjTab));

			targetAdapter.SelectCommand.CommandText = "SELECT * FROM cAuthObj";
			targetCBuilder.RefreshSchema();
			targetAdapter.Update(WorkingSet, "TargetcAuthObj");
			targetAdapter.Fill(WorkingSet, "TargetcAuthObj");
		}

		/// <summary>
		/// Adds each row through AddRow in array order; an empty array adds nothing.
		/// </summary>
		private void AddRows(DataTable targetTable, DataRow[] sourceRows)
		{
			foreach (DataRow sourceRow in sourceRows)
			{
				AddRow(targetTable, sourceRow);
			}
		}
#endregion
		/// <summary>
		/// Twenty table names that form the unit of replication. They filter ImportTableInfo and
		/// size the progress counts, while the processing order comes from ImportTableInfo.
		/// </summary>
		private static readonly string[] m_csUserSettingTablesArray = {"coUserConParm", "coJoinedUser", "coTaskUser", "coTask", "coTaskReport", "coTaskListview", "coTaskPOV", "cCombModelRCL", "coCombRepSCL", "coCombRepRCL", "cCombModelSCL", "cCombModelRole", "cCMRolePerm", "cCMPreRoleAObj", "cCMRoleAuthObj", "cCMAuthPerm", "coCombRepRole", "coCombRepAuth", "cRoleAuthObj", "coVarValue"};
		/// <summary>
		/// cAuthObj and cCombMRoleAuth get special handling: they are loaded in the prepare
		/// methods, and Export leaves them out of parent relations.
		/// </summary>
		private const string m_csAuthObjTab = "cAuthObj";
		private const string m_csCMRATab = "cCombMRoleAuth";
		private const string m_csCombModelRoleTab = "cCombModelRole";
	}
}
