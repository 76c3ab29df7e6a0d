/*
 * Copies the content of one replication area between two databases. It can copy directly
 * (Transfer) or go through a serialized file or stream (Export, then Import). Every path works
 * through the shared WorkingSet DataSet: source rows are loaded into it as new rows, the target's
 * area content is deleted, and each table is then written back through an adapter whose INSERT
 * command is built from the target's own columns. Import and Transfer both call DeleteTarget
 * before inserting, so the target's content is replaced, not merged. Checkout rows, and for
 * Transfer also sObjInitial and sSsoLink rows, follow the table sets, and target sequences are
 * updated last.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;

using AlnoLix.ServerAPI;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Replication
{
	public sealed class ContentReplication : ReplicationBase
	{
		/// <summary>
		/// Column captions that mark a table as needing identity insert, but only when the table
		/// has more than one column.
		/// </summary>
		private const string IDENTITY_INSERT_COLUMN_ID		= "ID";
		private const string IDENTITY_INSERT_COLUMN_INT64	= "Int64";

		/// <summary>
		/// Baseline row counts per table, read from its "InitialFill" table by
		/// GetFillCountHashTable; IsTargetEmpty still treats a table as empty up to that many rows.
		/// </summary>
		private DataSet m_InitialFill;
		/// <summary>
		/// Table names that IsTargetEmpty skips, matched exactly against the names
		/// FillImportDependencyInfo returns.
		/// </summary>
		private Hashtable m_EmptyCheckExceptions = new Hashtable();


		/// <summary>
		/// Either connect string may be null, so an export-only or import-only instance is allowed.
		/// A connection that fails to open is wrapped in a ReplicationException with a source- or
		/// target-specific message.
		/// </summary>
		public ContentReplication(string sourceConnectString, DatabaseProviderType sourceDBType, string targetConnectString, DatabaseProviderType targetDBType, ReplicationArea usageType) 
		{
			this.Area = usageType;

			if (sourceConnectString != null)
			{
				try
				{
					SetSourceConnection(sourceConnectString, sourceDBType);
				}
				catch (Exception ex)
				{
					throw new ReplicationException(ex, Strings_Exceptions.Exp_SourceConnectionInitException);
				}
			}

			if (targetConnectString != null)
			{
				try
				{
					SetTargetConnection(targetConnectString, targetDBType);
				}
				catch (Exception ex)
				{
					throw new ReplicationException(ex, Strings_Exceptions.Exp_TargetConnectionInitException);
				}
			}

			// Checked only after both sides are set up, so the instance is rejected only when
			// neither side is usable.
			if ((TargetConnection == null) && (SourceConnection == null))
			{
				throw new BothConnectionsMissingException();
			}
		}

		/// <summary>
		/// Leaves both connections unset; Export, Import and Transfer then throw their
		/// missing-connection exceptions.
		/// </summary>
		public ContentReplication()
		{
		}


		/// <summary>
		/// Export
		/// </summary>
		public void Export(string exportFile)
		{
            Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.REPLICATIONContent, "Start exporting file {0}", exportFile);
			// WorkingSet must be filled before Save serializes it.
			Export();
			Save(exportFile);
			Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.REPLICATIONContent, "Finished exporting file {0}", exportFile);
		}

		public void Export(Stream exportStream)
		{
            Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.REPLICATIONContent, "Start exporting to stream");
			Export();
			Save(exportStream);
			Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.REPLICATIONContent, "Finished exporting to stream");
		}

		private void Export()
		{
			if (SourceConnection == null)
			{
				throw new SourceConnectionMissingException();
			}
			// One step covers checkout and ObjectExtInfo, plus one step per table set; with 3
			// table sets the progress runs 0, 1, 2, 3, 4 of 4.
			int	totalProgress = DeleteTableInfo.Count + 1;
			int	progressCt = 0;
			
			FireTransferProgress(this, ProgressArea.ExportProgress, progressCt, totalProgress);

			// Only checkout rows whose object type belongs to the current Area are exported.
			LoadSourceCheckoutAsNew();
			ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, "ObjectExtInfo");
			
			progressCt++;
			FireTransferProgress(this, ProgressArea.ExportProgress, progressCt, totalProgress);

			// The export walks DeleteTableInfo, so a table removed by NoDeleteOnTargetTable is
			// also left out of the export.
			foreach (string table in DeleteTableInfo)
			{
                Tools.Log.LOG.WriteDebug(Tools.Log.LogDWCore.REPLICATIONContent, "export table {0} started", table);
				{
				ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, table);
				progressCt++;
				FireTransferProgress(this, ProgressArea.ExportProgress, progressCt, totalProgress);
                Tools.Log.LOG.WriteDebug(Tools.Log.LogDWCore.REPLICATIONContent, "export table {0} finished", table);
				}
			}
		}


		/// <summary>
		/// Import
		/// </summary>
		public void Import(string importFile)
		{
            Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.REPLICATIONContent, "Start importing file {0}", importFile);
			// Checked before Load, so the file is never read when there is nothing to import into.
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}
			Load(importFile);
			Import();
			Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.REPLICATIONContent, "Finished importing file {0}", importFile);
		}

        public void Import(Stream importStream)
		{
            Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.REPLICATIONContent, "Start importing stream");
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}
			Load(importStream);
			Import();
			Tools.Log.LOG.WriteInfo(Tools.Log.LogDWCore.REPLICATIONContent, "Finished importing stream");
        }

        /// <summary>
		/// Import
		/// </summary>
		private void Import()
		{
            // The source type is read from the loaded working set, because an import may run
            // without a source connection.
            InitializeConverter(GetDBTypeFromWorkingset(), TargetConnection.Type);

			// The target's ObjectExtInfo and ObjectInfo are loaded before anything is deleted.
			// CheckForNewExtendedProperties reads them under their Target-prefixed names.
			ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, "ObjectExtInfo");
			ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, "ObjectInfo");
			// Runs before any insert, so every table set is emptied before the loop refills it.
			DeleteTarget();

			// One step per table set, plus one for checkout and one for sequences.
			int	totalProgress = ImportTableInfo.Count + 2;
			int	progressCt = 0;

			FireTransferProgress(this, ProgressArea.ImportProgress, progressCt, totalProgress);

			foreach (string table in ImportTableInfo)
			{
				try
				{
                    Tools.Log.LOG.WriteDebug(Tools.Log.LogDWCore.REPLICATIONContent, "import table {0} started", table);
					ImportTableSet(table);
                    Tools.Log.LOG.WriteDebug(Tools.Log.LogDWCore.REPLICATIONContent, "import table {0} finished", table);
				}
				catch (Exception ex)
				{
					throw ex;
				}
				progressCt++;
				FireTransferProgress(this, ProgressArea.ImportProgress, progressCt, totalProgress);
			}

			ImportCheckout();
			progressCt++;
			FireTransferProgress(this, ProgressArea.ImportProgress, progressCt, totalProgress);

			// Runs only after every row has been inserted.
			TargetConnection.UpdateSequences();
			progressCt++;
			FireTransferProgress(this, ProgressArea.ImportProgress, progressCt, totalProgress);
		}


		/// <summary>
		/// NoDeleteOnTargetTable
		/// </summary>
		public void NoDeleteOnTargetTable(string TargetTable)
		{
			// Entries are kept in upper case, so the name is upper-cased before the lookup. An
			// unknown name is ignored.
			if (DeleteTableInfo.Contains(TargetTable.ToUpperInvariant()))
			{
				DeleteTableInfo.Remove(TargetTable.ToUpperInvariant());
			}
		}


		/// <summary>
		/// DeleteTarget
		/// </summary>
		public void DeleteTarget()
		{
			// Deletes the area's auth-user rows first, then each table set, then the area's
			// checkout rows. ReplicateAll clears both the oAuthObjUser and the cAuthObjUser
			// tables.
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}

			if ((Area == ReplicationArea.ReplicateSSO) || (Area == ReplicationArea.ReplicateAll))
			{
				DeleteTargetTable("oAuthObjUser");
			}
			if ((Area == ReplicationArea.ReplicateDWCore) || (Area == ReplicationArea.ReplicateAll))
			{
				DeleteTargetTable("cAuthObjUser");
			}

			int	totalProgress = ImportTableInfo.Count + 1;
			int	progressCt = 0;
			FireTransferProgress(this, ProgressArea.DeleteProgress, progressCt, totalProgress);

			foreach (string table in DeleteTableInfo)
			{
                Tools.Log.LOG.WriteDebug(Tools.Log.LogDWCore.REPLICATIONContent, "delete content of table {0} started", table);
				// Each set is deleted in the order Y, H, X, base, O, which is the reverse of the
				// order ImportTableSet inserts in.
				DeleteTargetTableSet(table);

				progressCt++;
				FireTransferProgress(this, ProgressArea.DeleteProgress, progressCt, totalProgress);
                Tools.Log.LOG.WriteDebug(Tools.Log.LogDWCore.REPLICATIONContent, "delete content of table {0} finished", table);
			}

			DeleteTargetCheckout();
			progressCt++;
			FireTransferProgress(this, ProgressArea.DeleteProgress, progressCt, totalProgress);
		}


		/// <summary>
		/// IsTargetEmpty
		/// </summary>
		public bool IsTargetEmpty()
		{
			return IsTargetEmpty(Area);
		}

		/// <summary>
		/// Walks the area's dependency list and stops at the first table that holds content. A
		/// table holds content if its H table has any row, or if its base table has more rows than
		/// its InitialFill baseline. For example, with a baseline of 2, a table with 2 rows counts
		/// as empty and one with 3 rows does not.
		/// </summary>
		public bool IsTargetEmpty(ReplicationArea area)
		{
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}

			DataSet	testDataSet = new DataSet();

			StringCollection	depFillList = ReplicationTools.FillImportDependencyInfo(area, TargetConnection);
			// The keys are upper-cased, so a table listed in another case gets a baseline of 0.
			Hashtable	fillHash = GetFillCountHashTable();
			bool		isEmpty = true;

			foreach (string tableName in depFillList)
			{
				if (m_EmptyCheckExceptions.Contains(tableName))
				{
					continue;
				}

				string			tableNameH = GetNameH(tableName);
				// A table without an H variant has an empty NameHCS and skips this check.
				if (tableNameH != string.Empty)
				{
					ReplicationTools.LoadSourceTableForUpdate(testDataSet, TargetConnection, tableNameH);

					// Any H row at all counts as content; no baseline applies here.
					if (testDataSet.Tables[tableNameH].Rows.Count > 0)
					{
						isEmpty = false;
						break;
					}
				}

				ReplicationTools.LoadSourceTableForUpdate(testDataSet, TargetConnection, tableName);

				int	fillCount = 0;
				if (fillHash.ContainsKey(tableName))
				{
					fillCount = (int)fillHash[tableName];
				}

				if (testDataSet.Tables[tableName].Rows.Count > fillCount)
				{
					isEmpty = false;
					break;
				}
			}
			return isEmpty;
		}

		/// <summary>
		/// Transfer
		/// </summary>
		public void Transfer()
		{
			// Order of work: version check, converter setup, extended-property metadata, delete of
			// the target, the table sets with their sObjInitial rows, checkout, sObjInitial,
			// sSsoLink, and finally sequences.
			if (SourceConnection == null)
			{
				throw new SourceConnectionMissingException();
			}
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}

			// Runs before any target data is touched.
			ReplicationTools.CheckVersion(WorkingSet, TargetConnection);

			InitializeConverter(SourceConnection.Type, TargetConnection.Type);

			// The source ObjectExtInfo is what CheckForNewExtendedProperties compares against the
			// target's copy.
			ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, "ObjectExtInfo");
			ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, "ObjectExtInfo");
			ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, "ObjectInfo");
			DeleteTarget();

			// One step per table set, plus four: checkout, sObjInitial, sSsoLink and sequences.
			int	totalProgress = ImportTableInfo.Count + 4;
			int	progressCt = 0;

			FireTransferProgress(this, ProgressArea.TransferProgress, progressCt, totalProgress);

			// Loading the target's sObjInitial gives WorkingSet the table's schema. Clearing it
			// means it then gathers only the source rows that LoadObjInitialData adds for each
			// table.
			ReplicationTools.LoadSourceTableForUpdate(WorkingSet, TargetConnection, "sObjInitial");
			WorkingSet.Tables["sObjInitial"].Clear();

			foreach (string table in ImportTableInfo)
			{
                Tools.Log.LOG.WriteDebug(Tools.Log.LogDWCore.REPLICATIONContent, "transfer table {0} started", table);
				// Each set is loaded from the source right before it is inserted into the target.
				ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, table);
				ImportTableSet(table);
				LoadObjInitialData(table);

				progressCt++;
				FireTransferProgress(this, ProgressArea.TransferProgress, progressCt, totalProgress);
                Tools.Log.LOG.WriteDebug(Tools.Log.LogDWCore.REPLICATIONContent, "transfer table {0} finished", table);
			}

			LoadSourceCheckoutAsNew();
			ImportCheckout();
			progressCt++;
			FireTransferProgress(this, ProgressArea.TransferProgress, progressCt, totalProgress);

			// Target rows with the same IDObject are removed first, so the insert does not collide
			// with them.
			DeleteTargetsObjInitial(WorkingSet.Tables["sObjInitial"]);
			ImportTable("sObjInitial", false);

			progressCt++;
			FireTransferProgress(this, ProgressArea.TransferProgress, progressCt, totalProgress);

			ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, "sSsoLink");
			// sSsoLink is replaced in full, outside the per-area table sets.
			DeleteTargetTable("sSsoLink");
			ImportTable("sSsoLink", false);
			progressCt++;
			FireTransferProgress(this, ProgressArea.TransferProgress, progressCt, totalProgress);

			TargetConnection.UpdateSequences();
			progressCt++;
			FireTransferProgress(this, ProgressArea.TransferProgress, progressCt, totalProgress);
		}

		protected override string GetFileContentIdentifier()
		{
			// Stored with the file and includes the area name, for example "DWCore content:
			// ReplicateAll".
			return "DWCore content: " + Area.ToString();
		}

		private void CheckForNewExtendedProperties(string tabName)
		{
			// The object is looked up in the target's ObjectInfo. Its extended fields are then
			// compared by exact ExtFieldName between the source and the target. Each source field
			// the target lacks is created there before the table's rows are inserted, so the
			// INSERT can name that column.
			ObjectInfo	sObjInfo = GetObjectInfo(tabName, true);
			if (sObjInfo != null)
			{
				ObjectExtPropInfo[] objOrig = GetObjectExtPropInfo(sObjInfo.ObjectName, false);
				ObjectExtPropInfo[] objTarget = GetObjectExtPropInfo(sObjInfo.ObjectName, true);
				for (int i = 0; i < objOrig.Length; i++)
				{
					bool	found = false;
					for (int j = 0; j < objTarget.Length; j++)
					{
						if (objOrig[i].ExtFieldName == objTarget[j].ExtFieldName)
						{
							found = true;
							break;
						}
					}

					if (!found)
					{
						TargetConnection.CreateExtendedProperty(new Guid(objOrig[i].IDObject), objOrig[i].ExtFieldName, objOrig[i].DataTypeName, objOrig[i].ExtPropName, objOrig[i].ExtPropDescription);
					}
				}
			}
		}

		/// <summary>
		/// Maps the base name to its NameCS spelling when TableInfo has exactly one matching row;
		/// otherwise the name is used as given. The method returns null unless exactly one
		/// ObjectInfo row has that TabName.
		/// </summary>
		private ObjectInfo GetObjectInfo(string tableName, bool useTarget)
		{
			string	tableNameObjectInfo = string.Empty;
			if (useTarget)
			{
				tableNameObjectInfo = "TargetObjectInfo";
			}
			else
			{
				tableNameObjectInfo = "ObjectInfo";
			}

			string	tableNameCs = tableName;
			string	selectStr = string.Format("Name='{0}'", tableName);

			DataRow[]	dr1 = WorkingSet.Tables["TableInfo"].Select(selectStr);
			if (dr1.Length == 1)
			{
				tableNameCs = dr1[0]["NameCS"].ToString();
			}

			selectStr = string.Format("TabName='{0}'", tableNameCs);

			DataRow[]	drs = WorkingSet.Tables[tableNameObjectInfo].Select(selectStr);
			if (drs.Length == 1)
			{
				return new ObjectInfo(drs[0]);
			}

			return null;
		}

		/// <summary>
		/// Returns the object's rows sorted by ExtFieldName, or an empty array when it has none.
		/// </summary>
		private ObjectExtPropInfo[] GetObjectExtPropInfo(string objectType, bool useTarget)
		{
			string	tableNameObjectInfo = string.Empty;
			if (useTarget)
			{
				tableNameObjectInfo = "TargetObjectExtInfo";
			}
			else
			{
				tableNameObjectInfo = "ObjectExtInfo";
			}

			string	selectStr = string.Format("ObjName='{0}'", objectType);
			DataRow[]	drs = WorkingSet.Tables[tableNameObjectInfo].Select(selectStr, "ExtFieldName Asc");
			ObjectExtPropInfo[]	soeis = new ObjectExtPropInfo[drs.Length];

			for (int i = 0; i < drs.Length; i++)
			{
				soeis[i] = new ObjectExtPropInfo(drs[i]);
			}
			return soeis;
		}

		private void DeleteTargetTableSet(string tableBaseName)
		{
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}
			DataRow	tableInfo;
			try
			{
				// When TableInfo has no row for this set, indexing [0] throws. The same exception
				// type is recreated with the set name added to its message.
				tableInfo = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableBaseName + "'")[0];
			}
			catch (Exception e)
			{
				throw (Exception) Activator.CreateInstance(e.GetType(), new object[] { string.Format("Error '{0}' while getting information about tableset '{1}' for deletion in target!", e.Message, tableBaseName) });
			}
			
			DeleteTargetTable(tableInfo["NameYCS"].ToString());
			DeleteTargetTable(tableInfo["NameHCS"].ToString());
			DeleteTargetTable(tableInfo["NameXCS"].ToString());
			DeleteTargetTable(tableInfo["NameCS"].ToString());
			DeleteTargetTable(tableInfo["NameOCS"].ToString());
		}

		private void DeleteTargetTable(string tableName)
		{
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}

			// An empty name means the set has no such variant, and it is skipped.
			if (tableName != string.Empty)
			{
				using(IDbCommand cmd = TargetConnection.CreateCommand())
				{
					cmd.CommandText = "Delete from " + tableName;
					cmd.ExecuteNonQuery();
				}
			}
		}

		private void ImportTableSet(string tableBaseName)
		{
			if (TargetConnection == null)
			{
				throw new TargetConnectionMissingException();
			}

			// Extended properties are created before any row is inserted. The O table is inserted
			// first. The base table reconciles stamp-actor user guids only when TableInfo has a
			// NameO for the set.
			CheckForNewExtendedProperties(tableBaseName);
			DataRow	tableInfo = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableBaseName + "'")[0];
			ImportTable(tableInfo["NameOCS"].ToString(), false);
			ImportTable(tableInfo["NameCS"].ToString(), tableInfo["NameOCS"] != System.DBNull.Value);
			ImportTable(tableInfo["NameXCS"].ToString(), false);
			ImportTable(tableInfo["NameHCS"].ToString(), false);
			ImportTable(tableInfo["NameYCS"].ToString(), false);
		}

		/// <summary>
		/// Resolves the target's own spelling of the name by a case-insensitive match against the
		/// sTable columns Name, NameO, NameH, NameX and NameY, in that order; the first hit wins,
		/// and with no hit the name is kept. It then inserts every WorkingSet row of that table
		/// through a parameterized INSERT built from the target's columns.
		/// </summary>
		private void ImportTable(string tableName, bool hasStampActor)
		{
            if (tableName != string.Empty)
			{

				using (IDbCommand cmd = TargetConnection.CreateCommand())
				{
					// Doubling quotes keeps the name inside the SQL string literal.
					string escapedTableName = tableName.Replace("'", "''");
					cmd.CommandText = "Select Name from sTable where Upper(Name)=Upper('" + escapedTableName + "')";
					object	replacementTable = cmd.ExecuteScalar();
					if (replacementTable == null) 
					{
						cmd.CommandText = "Select NameO from sTable where Upper(NameO)=Upper('" + escapedTableName + "')";
						replacementTable = cmd.ExecuteScalar();
					}
					if (replacementTable == null) 
					{
						cmd.CommandText = "Select NameH from sTable where Upper(NameH)=Upper('" + escapedTableName + "')";
						replacementTable = cmd.ExecuteScalar();
					}
					if (replacementTable == null) 
					{
						cmd.CommandText = "Select NameX from sTable where Upper(NameX)=Upper('" + escapedTableName + "')";
						replacementTable = cmd.ExecuteScalar();
					}
					if (replacementTable == null) 
					{
						cmd.CommandText = "Select NameY from sTable where Upper(NameY)=Upper('" + escapedTableName + "')";
						replacementTable = cmd.ExecuteScalar();
					}
					if (replacementTable != null) 
					{
						tableName = replacementTable.ToString();
					}
				}

				if (hasStampActor)
				{
					ReplicationTools.ReconcileStampActorUserGuids(WorkingSet, TargetConnection, tableName);
                }
                using (IDataAdapterProxy da = TargetConnection.GetDataAdapter("select * from " + tableName))
				{
					// This first load only supplies the target's column list for building the
					// command.
					ReplicationTools.LoadTargetTableForUpdate(WorkingSet, TargetConnection, tableName);
					string tableTargetName = "Target" + tableName;
					using (IDbCommand cmd = TargetConnection.CreateCommand())
					{
						string[] columns = new String[WorkingSet.Tables[tableTargetName].Columns.Count];
						string[] parCol = new String[WorkingSet.Tables[tableTargetName].Columns.Count];
						bool hasId = false;
						int i = 0;

                        Hashtable parTypeHash = new Hashtable();

						foreach (DataColumn dc in WorkingSet.Tables[tableTargetName].Columns)
						{
							// For example, a table whose only column has the caption ID does not
							// get identity insert, but an autoincrement column always triggers it.
							if (dc.AutoIncrement || ((dc.Caption == IDENTITY_INSERT_COLUMN_ID || dc.Caption == IDENTITY_INSERT_COLUMN_INT64) && WorkingSet.Tables[tableTargetName].Columns.Count > 1))
							{
								hasId = true;
							}
							string s = dc.ColumnName;
							// Only SqlCommand column names get the adapter's field delimiters.
							if (cmd is SqlCommand)
							{
								columns.SetValue(da.LeadingFieldDelimiter + s + da.TrailingFieldDelimiter, i);
							}
							else
							{
								columns.SetValue(s, i);
							}
							// ParNameInList supplies each placeholder from the column name and its
							// position.
							parCol.SetValue(ParNameInList(s, i), i);
							i++;
							IDbDataParameter param = cmd.CreateParameter();
							param.ParameterName = "@" + s;
							param.SourceColumn = s;
							cmd.Parameters.Add(param);
							// Types are keyed by the "@"-prefixed parameter name and passed on
							// through SetParameterTypes.
							parTypeHash.Add(param.ParameterName, dc.DataType.ToString());
						}

						cmd.CommandText = "INSERT into " + tableName + " ( " + string.Join(", ", columns) + " ) values ( " + string.Join(", ", parCol) + " )";
						da.InsertCommand = cmd;
                        da.SetParameterTypes(parTypeHash);
						if (hasId) TargetConnection.AllowIdentityInsert(tableName);
						// The target table is dropped and reloaded after the command is built,
						// then filled from the source-side table of the same name.
						WorkingSet.Tables.Remove(tableTargetName);
						ReplicationTools.LoadTargetTableForUpdate(WorkingSet, TargetConnection, tableName);
						
                        if (WorkingSet.Tables[tableName] == null)
                            throw new SourceUserTableMissingException(tableName);
                        
                        // AddRow copies each source row into the target table, and Update then
                        // runs the INSERT for those rows.
                        AddRows(WorkingSet.Tables[tableTargetName], WorkingSet.Tables[tableName].Rows);
						da.Update(WorkingSet, tableTargetName);
						if (hasId) TargetConnection.DisallowIdentityInsert(tableName);

                    }
				}
			}
		}

		private void LoadSourceCheckoutAsNew()
		{
			// Rows kept in the Added state become INSERTs on a later Update; AddWithKey brings the
			// primary key along with the schema.
			using (IDataAdapterProxy da = SourceConnection.GetDataAdapter("select * from sCheckout where IDObjType in (" + ReplicationTools.ObjTypeSelect(SourceConnection.Type, Area) + ")"))
			{
				da.AcceptChangesDuringFill = false;
				da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				da.Fill(WorkingSet, "sCheckout");
			}
		}

		private void LoadObjInitialData(string tableName)
		{
			// Only for tables in InitialObjectsTabs, compared in upper case. The table's first
			// column is taken as the object id, and the source sObjInitial rows with those ids are
			// read.
			if (ReplicationTools.InitialObjectsTabs.Contains(tableName.ToUpperInvariant()))
			{
				string	columnName = WorkingSet.Tables[tableName].Columns[0].ColumnName;
				string	loadCmd = string.Format("select * from {0} where IDOBJECT in (select {1} from {2})", "sObjInitial", columnName, tableName);

                using (IDataAdapterProxy da = SourceConnection.GetDataAdapter(loadCmd))
				{
					da.AcceptChangesDuringFill = false;
					da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
					// Rows are added only when sObjInitial is already in WorkingSet, as Transfer
					// makes sure. Filling a separate DataSet and appending lets rows from several
					// tables add up.
					if (WorkingSet.Tables.Contains("sObjInitial"))
					{
						DataSet	fillSet = new DataSet();
						da.Fill(fillSet, "sObjInitial");
						AddRows(WorkingSet.Tables["sObjInitial"], fillSet.Tables[0].Rows);
					}
				}
			}
		}

		private void DeleteTargetCheckout()
		{
			using (IDbCommand cmd = TargetConnection.CreateCommand())
			{
				// Uses the same Area object-type filter as the export does.
				cmd.CommandText = "Delete from sCheckout where IDObjType in (" + ReplicationTools.ObjTypeSelect(TargetConnection.Type, Area) + ")";
				cmd.ExecuteNonQuery();
			}
		}

		private void DeleteTargetsObjInitial(DataTable dt)
		{
			// Builds a quoted IN list; rows with ids a and b give "'a', 'b'" once the trailing ",
			// " is cut. An empty table sends no command.
			if (dt.Rows.Count > 0)
			{
				using (IDbCommand cmd = TargetConnection.CreateCommand())
				{
					string	guidStr = string.Empty;
					foreach (DataRow dr in dt.Rows)
					{
						guidStr += string.Format("'{0}', ", dr["IDObject"].ToString().Replace("'", "''"));
					}
					guidStr = guidStr.Remove(guidStr.Length-2);
					
					cmd.CommandText = "Delete from sObjInitial where IDObject in (" + guidStr + ")";
					cmd.ExecuteNonQuery();
				}
			}
		}

		private void ImportCheckout()
		{
			// Checkout user guids are reconciled before the insert. The column list comes from the
			// target's actual sCheckout columns. If the adapter update throws, each WorkingSet row
			// is inserted with literal values instead; the j-th value of the row goes to the j-th
			// target column.
			ReplicationTools.ReconcileCheckoutUserGuids(WorkingSet, TargetConnection);

            using (IDataAdapterProxy da = TargetConnection.GetDataAdapter("select * from sCheckout"))
			{
				using (TargetConnection.GetCommandBuilder(da))
				{
					using (IDbCommand cmd = TargetConnection.CreateCommand())
					{
						string[] columns = new String[WorkingSet.Tables["sCheckout"].Columns.Count];
						string[] parCol = new String[WorkingSet.Tables["sCheckout"].Columns.Count];
						string[] parColOdbc = new String[WorkingSet.Tables["sCheckout"].Columns.Count];
						int i = 0;

						DataTable	checkoutSourceStructureTable = new DataTable();
						da.Fill(checkoutSourceStructureTable);

						foreach (DataColumn dc in checkoutSourceStructureTable.Columns)
						{
							string s = dc.ColumnName;
							columns.SetValue(s, i);
							parCol.SetValue(ParNameInList(s, i), i);
							i++;
							IDbDataParameter param = cmd.CreateParameter();
							param.ParameterName = "@" + s;
							param.SourceColumn = s;
							cmd.Parameters.Add(param);
						}

						cmd.CommandText = "INSERT INTO sCheckout (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", parCol) + ")";
						da.InsertCommand = cmd;

                        try
                        {
							da.Update(WorkingSet, "sCheckout");
						} 
						catch 
						{
							foreach (DataRow dr in WorkingSet.Tables["sCheckout"].Rows)
							{
								for (int j = 0; j < parColOdbc.Length; j++)
								{
                                    parColOdbc[j] = ToSqlLiteral(dr.ItemArray[j]);
								}
								cmd.CommandText = "INSERT INTO sCheckout (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", parColOdbc) + ")";
								cmd.ExecuteNonQuery();
							}
						}
					}
				}
			}
		}

		// builds a literal for the direct insert statement
		private static string ToSqlLiteral(object value)
		{
			// NULL for null or DBNull. A DateTime becomes a TO_DATE expression in an invariant
			// 24-hour format. A Guid is upper-cased. Every other value is an invariant string in
			// quotes, with its own quotes doubled, so it's becomes 'it''s'; numbers are quoted as
			// well.
			if (value == null || value == DBNull.Value)
			{
				return "NULL";
			}
			if (value is DateTime)
			{
				return "TO_DATE('" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "', 'YYYY-MM-DD HH24:MI:SS')";
			}
			string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			if (value is Guid)
			{
				text = text.ToUpperInvariant();
			}
			return "'" + text.Replace("'", "''") + "'";
		}

		private Hashtable GetFillCountHashTable()
		{
			Hashtable	countHash = new Hashtable();
			// Keys are upper-cased and RecordCount is parsed with int.Parse. A table listed twice
			// makes Hashtable.Add throw.
			foreach (DataRow dr in m_InitialFill.Tables["InitialFill"].Rows)
			{
				countHash.Add(dr["Table"].ToString().ToUpper(), int.Parse(dr["RecordCount"].ToString()));
			}
			return countHash;
		}

        private string GetNameH(string tableName)
        {
            if (TargetConnection == null)
            {
                throw new TargetConnectionMissingException();
            }
            // Throws when TableInfo has no row for the name; returns the H variant's
            // case-sensitive name.
            DataRow tableInfo = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
            return tableInfo["NameHCS"].ToString();
        }

		private void AddRows(DataTable targetTable, DataRowCollection sourceRows)
		{
			// Each row is handed to AddRow on its own.
			foreach (DataRow dr in sourceRows)
			{
				AddRow(targetTable, dr);
			}
		}
	}
}
