/*
 * Copies a fixed list of user setting and permission tables from one database to another, either
 * directly through Transfer or in two steps through Export to a file or stream and Import from it.
 * All work happens in the inherited WorkingSet DataSet. Source rows sit under bare table names and
 * target rows under "Target" plus the name, next to metadata tables such as TableInfo,
 * TableRelations, UniqueFields and ContentTables. Before any copy, each listed table must pass a
 * check that no row has StampActor set. Each table is then merged by MergeTableSet, which maps
 * auth object IDs to their target equivalents, resolves unique key clashes and writes rows back
 * through UpdateTable. The LoadSourceInfo and LoadTargetInfo overrides prepare the auth object
 * tables and the "AuthObjRel" relation that this mapping relies on.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Security.Cryptography;

using ZalneZa.Common.Application;

using AlnoLix.Tools.Configuration;
using AlnoLix.Tools;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Provider;

using DPType = AlnoLix.Tools.Configuration.DatabaseProviderType;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Members such as WorkingSet, SourceConnection, TargetConnection, ImportTableInfo,
    /// ConvertField, AddRow, Save and Load are not declared here and come from ReplicationBase.
    /// </summary>
    public sealed class PermissionAndSettingsReplication : ReplicationBase
    {
        // ---------------------------------------------------------
        // const
        // ---------------------------------------------------------
        private const string m_csAuthObjTab = "cAuthObj";
        /// <summary>
        /// The target copy of this table gets a new ID row for each auth object added to the target
        /// and, when hasCmr is set, for each merged row. Like the auth object table, Export never
        /// uses it as a relation parent.
        /// </summary>
        private const string m_csCMRATab = "cCombMRoleAuth";
        /// <summary>
        /// Compared only in MergeTableSet, where it is one of the two tables being merged that can
        /// turn on the cCombMRoleAuth insert.
        /// </summary>
        private const string m_csCombModelRoleTab = "cCombModelRole";

        // ---------------------------------------------------------
        // static vars
        // ---------------------------------------------------------
        private static readonly string[] m_csUserSettingTablesArray = new string[]{
            "coUserConParm",
            "coJoinedUser",
            "coTaskUser",
            "coTask",
            "coTaskReport",
            "coTaskListview",
            "coTaskPOV",
            "cCombModelRCL",
            "coCombRepSCL",
            "coCombRepRCL",
            "cCombModelSCL" ,
            "cCombModelRole",
            "cCMRolePerm",
            "cCMPreRoleAObj",
            "cCMRoleAuthObj",
            "cCMAuthPerm",
            "coCombRepRole",
            "coCombRepAuth",
            "cRoleAuthObj",
            "coVarValue"
       };

        /// <summary>
        /// Chooses which connection CheckCheckedIn queries.
        /// </summary>
        private enum CheckedinCheckLocation { CheckSource, CheckTarget };

        // ---------------------------------------------------------
        // c'tor
        // ---------------------------------------------------------
        public PermissionAndSettingsReplication(string sourceConnectString, DPType sourceProvider, string targetConnectString, DPType targetProvider)
        {
            // A null connect string leaves that side unset, so an export-only or import-only
            // instance can be built. Construction fails only when neither connection exists after
            // both checks.
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.ctor: from<" + sourceProvider.ToString() + "> to<" + targetProvider.ToString() + ">");
            // established source and target connections
            if (sourceConnectString != null)
                SetSourceConnection(sourceConnectString, sourceProvider);
            if (targetConnectString != null)
                SetTargetConnection(targetConnectString, targetProvider);
            if (TargetConnection == null && SourceConnection == null)
                throw new BothConnectionsMissingException();

            // The base qualifier is needed because the private Area property declared below hides
            // the inherited member inside this class.
            base.Area = ReplicationArea.ReplicateDWCore;
        }

        // ---------------------------------------------------------
        // export / import
        // ---------------------------------------------------------
        public void Export(string exportFile)
        {
            // Export builds the WorkingSet first, so Save writes the loaded tables together with
            // the relations added between them.
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Export file=" + exportFile);
            Export();
            Save(exportFile);
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Export file=" + exportFile + " finished");
        }

        public void Export(Stream exportStream)
        {
            // Same sequence as the file overload; the Export call shares the logging line.
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Export stream"); Export();
            Save(exportStream);
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Export stream finished");
        }

        /// <summary>
        /// Loads each listed table from the source into WorkingSet and links it to the parents
        /// already loaded, ready for Save.
        /// </summary>
        private void Export()
        {
            if (SourceConnection == null)
                throw new SourceConnectionMissingException();

            // Keys are stored uppercased. A table from ImportTableInfo is handled only when its
            // name equals a key, and the key is removed afterwards, so a name that repeats is
            // exported once.
            Hashtable tableHash = new Hashtable();
            foreach (string table in m_csUserSettingTablesArray)
                tableHash.Add(table.Trim().ToUpper(), null);

            // The list holds 20 tables, so the maximum is 22: one step for the check-in test, one
            // for the relation info and one per table.
            int progressMax = m_csUserSettingTablesArray.Length + 2;
            int progress = 0;
            FireTransferProgress(this, ProgressArea.ExportProgress, progress, progressMax);

            // The database check runs only when SourceSettingChecked is false. A single row with
            // StampActor set in any listed table stops the export.
            if (!SourceSettingChecked && !SourceSettingsCheckedIn())
                throw new SourceSettingsNotCheckedInException();
            progress++;
            FireTransferProgress(this, ProgressArea.ExportProgress, progress, progressMax);

            // gets availible tabletime structures
            ReplicationTools.FillTableRelInfo(WorkingSet, SourceConnection);
            // The loop below reads TableRelations, so FillTableRelInfo has to run before it.
            progress++;
            FireTransferProgress(this, ProgressArea.ExportProgress, progress, progressMax);

            // Tables are visited in ImportTableInfo order. A relation is added only when its
            // parent table is already in WorkingSet, so a parent that comes later in the order is
            // not linked.
            foreach (string tableName in ImportTableInfo)
            {
                if (tableHash.ContainsKey(tableName))
                {
                    ApplicationContext.Log.Debug(GetType(), 205, "PermissionAndSettingsReplication.Export table " + tableName + " started");
                    // Loads this table's source rows into WorkingSet under its bare name.
                    ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, tableName);

                    // get o table relation too
                    AddOTableRelation(tableName, false);

                    // sets relations
                    DataRow[] tableRows = WorkingSet.Tables["TableRelations"].Select("BaseTable = '" + tableName + "'");
                    // Each TableRelations row names a parent table, the parent's key field and the
                    // link field in this table.
                    foreach (DataRow tableRow in tableRows)
                    {
                        string parentName = tableRow["ParentTable"].ToString();
                        string parentField = tableRow["ParentField"].ToString();
                        string linkField = tableRow["LinkField"].ToString();

                        // Parents not yet loaded are skipped, and so are cAuthObj and
                        // cCombMRoleAuth, because links to those tables are rebuilt on import by
                        // remapping IDs.
                        if (WorkingSet.Tables.Contains(parentName) & parentName != m_csAuthObjTab & parentName != m_csCMRATab)
                        {
                            string parentNameO = GetNameO(parentName);

                            // Example: parent "coTask", table "coTaskUser", fields "A" and "B"
                            // give the name "coTaskcoTaskUserABRel".
                            string relationName = parentName + tableName + parentField + linkField + "Rel";
                            // The parent column comes from the parent's O table as named by
                            // GetNameO. Passing true also creates a foreign key constraint, so a
                            // child row without a loaded parent throws here.
                            WorkingSet.Relations.Add(relationName, WorkingSet.Tables[parentNameO].Columns[parentField], WorkingSet.Tables[tableName].Columns[linkField], true);
                        }
                    }
                    tableHash.Remove(tableName);
                    ApplicationContext.Log.Debug(GetType(), 205, "PermissionAndSettingsReplication.Export table " + tableName + " finished with " + tableRows.Length.ToString() + " rows");
                    progress++;
                    FireTransferProgress(this, ProgressArea.ExportProgress, progress, progressMax);
                }
            }
        }

        /// <summary>
        /// The target must exist before Load, so nothing is read from the file without somewhere to
        /// write it.
        /// </summary>
        public void Import(string importFile)
        {
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Import file=" + importFile);
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();

            Load(importFile);
            // Load fills WorkingSet from the file, and Import then merges it into the target.
            Import();
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Import file=" + importFile + " finished");
        }

        public void Import(Stream importStream)
        {
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Stream");
            // Same precondition as the file overload.
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();

            Load(importStream);
            Import();
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Stream finished");
        }

        /// <summary>
        /// Merges every listed table found in the loaded WorkingSet into the target connection.
        /// </summary>
        private void Import()
        {
            Hashtable tableHash = new Hashtable();
            foreach (string table in m_csUserSettingTablesArray)
                tableHash.Add(table.Trim().ToUpper(), null);

            // 20 tables plus 3 steps (check-in test, converter setup, sequence update) gives 23.
            int progressMax = m_csUserSettingTablesArray.Length + 3;
            int progress = 0;
            FireTransferProgress(this, ProgressArea.ImportProgress, progress, progressMax);

            // check if settings are checked in
            if (!TargetSettingChecked && !TargetSettingsCheckedIn())
                throw new TargetSettingsNotCheckedInException();
            // The check is skipped when TargetSettingChecked is already true; otherwise any row
            // with StampActor set in a target table stops the import.
            progress++;
            FireTransferProgress(this, ProgressArea.ImportProgress, progress, progressMax);

            // initialize conversion
            InitializeConverter(GetDBTypeFromWorkingset(), TargetConnection.Type);
            // The converter above maps from the database type recorded in the loaded WorkingSet to
            // the target type, so ConvertField in MergeTableSet translates values between the two
            // providers.
            progress++;
            FireTransferProgress(this, ProgressArea.ImportProgress, progress, progressMax);

            // copy/update target
            foreach (string tableName in ImportTableInfo)
            {
                // Tables listed in ImportTableInfo but missing from the setting list are ignored.
                if (tableHash.ContainsKey(tableName))
                {
                    ApplicationContext.Log.Debug(GetType(), 205, "PermissionAndSettingsReplication.Import table " + tableName + " started");
                    // MergeTableSet returns its string.Empty result in every path, so the log line
                    // ends with an empty suffix.
                    string mergeResult = MergeTableSet(tableName);
                    tableHash.Remove(tableName);

                    ApplicationContext.Log.Debug(GetType(), 205, "PermissionAndSettingsReplication.Import table " + tableName + " finished " + mergeResult);
                    progress++;
                    FireTransferProgress(this, ProgressArea.ImportProgress, progress, progressMax);
                }
            }

            // Runs once, after every table has been merged, as its own progress step.
            TargetConnection.UpdateSequences();
            progress++;
            FireTransferProgress(this, ProgressArea.ImportProgress, progress, progressMax);
        }

        // ---------------------------------------------------------
        // transfer
        // ---------------------------------------------------------
        public void Transfer()
        {
            // Direct copy: each table is read from the source and merged into the target within
            // one call, with no file in between.
            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Transfer");
            if (SourceConnection == null)
                throw new SourceConnectionMissingException();
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();

            Hashtable tableHash = new Hashtable();
            foreach (string table in m_csUserSettingTablesArray)
                tableHash.Add(table.Trim().ToUpper(), null);

            // 20 tables plus 4 steps (two check-in tests, converter setup, sequence update) gives
            // 24.
            int progressMax = m_csUserSettingTablesArray.Length + 4;
            int progress = 0;
            FireTransferProgress(this, ProgressArea.TransferProgress, progress, progressMax);

            if (!SourceSettingChecked && !SourceSettingsCheckedIn())
                throw new SourceSettingsNotCheckedInException();
            progress++;
            FireTransferProgress(this, ProgressArea.TransferProgress, progress, progressMax);

            if (!TargetSettingChecked && !TargetSettingsCheckedIn())
                throw new TargetSettingsNotCheckedInException();
            progress++;
            FireTransferProgress(this, ProgressArea.TransferProgress, progress, progressMax);

            // Unlike Import, the source type comes from the live source connection rather than
            // from the WorkingSet.
            InitializeConverter(SourceConnection.Type, TargetConnection.Type);
            progress++;
            FireTransferProgress(this, ProgressArea.TransferProgress, progress, progressMax);

            foreach (string tableName in ImportTableInfo)
            {
                // Here the name is uppercased before the lookup, matching the uppercased keys.
                if (tableHash.ContainsKey(tableName.ToUpper()))
                {
                    ApplicationContext.Log.Debug(GetType(), 205, "PermissionAndSettingsReplication.Transfer table " + tableName + " started");
                    // Each table is loaded just before it is merged, so MergeTableSet finds its
                    // source rows under the bare name.
                    ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, tableName);
                    string mergeResult = MergeTableSet(tableName);
                    tableHash.Remove(tableName);

                    ApplicationContext.Log.Debug(GetType(), 205, "PermissionAndSettingsReplication.Transfer table " + tableName + " finished " + mergeResult);
                    progress++;
                    FireTransferProgress(this, ProgressArea.TransferProgress, progress, progressMax);
                }
            }

            TargetConnection.UpdateSequences();
            progress++;
            FireTransferProgress(this, ProgressArea.TransferProgress, progress, progressMax);

            ApplicationContext.Log.Info(GetType(), 205, "PermissionAndSettingsReplication.Transfer finished");
        }

        // ---------------------------------------------------------
        // check
        // ---------------------------------------------------------
        public bool SourceSettingsCheckedIn()
        { 
            // checks whether audituser or modifier is null
            if (SourceConnection == null) 
                throw new SourceConnectionMissingException(); 
                // True only when no listed table on the source has a row with StampActor set.
                return CheckCheckedIn(CheckedinCheckLocation.CheckSource);
 
        }

        /// <summary>
        /// True only when no listed table on the target has a row with StampActor set; throws when
        /// there is no target connection.
        /// </summary>
        public bool TargetSettingsCheckedIn()
        { // checks whether audituser or modifier is null
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();
            return CheckCheckedIn(CheckedinCheckLocation.CheckTarget);
        }

        /// <summary>
        /// Always reads as ReplicateDWCore and ignores assignment; inside this class it hides the
        /// inherited Area.
        /// </summary>
        private ReplicationArea Area
        {
            get { return ReplicationArea.ReplicateDWCore; }
            set { }
        }

        /// <summary>
        /// Identifying text for the content of exported data.
        /// </summary>
        protected override string GetFileContentIdentifier()
        {
            return "DWCore permissions and settings."; ;
        }

        /// <summary>
        /// The base loading runs first, then PrepareSourceInfo adds the auth object tables and the
        /// import table list to the set it leaves.
        /// </summary>
        protected override void LoadSourceInfo()
        {
            base.LoadSourceInfo();
            PrepareSourceInfo();
        }

        /// <summary>
        /// The base loading runs first, then PrepareTargetInfo adds the target metadata, the auth
        /// object tables and cCombMRoleAuth.
        /// </summary>
        protected override void LoadTargetInfo()
        {
            base.LoadTargetInfo();
            PrepareTargetInfo();
        }

        /// <summary>
        /// Runs one COUNT query per listed table on the chosen connection and stops at the first
        /// table that has a row with StampActor set.
        /// </summary>
        private bool CheckCheckedIn(CheckedinCheckLocation check)
        {
            bool res = true;

            IReplicationConnect con = null;
            if (check == CheckedinCheckLocation.CheckSource)
                con = SourceConnection;
            else
                con = TargetConnection;

            foreach (string table in m_csUserSettingTablesArray)
            {
                IDbCommand com = con.CreateCommand();
                // Counts rows whose StampActor is not null. The table name comes from the constant
                // list.
                com.CommandText = "SELECT COUNT(*) FROM " + table + " WHERE NOT StampActor is null";

                // Convert.ToInt32 accepts whatever numeric type the provider returns for COUNT(*).
                int lineCount = Convert.ToInt32(com.ExecuteScalar());
                // The command is disposed before the early break below, so no command stays open
                // when the loop stops.
                com.Dispose();
                if (lineCount != 0)
                {
                    res = false;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Merges the source rows of one table into its target copy. New rows are inserted into the
        /// O table and the main table; existing rows are overwritten; derived H rows are replaced.
        /// Everything is then written to the database in a fixed order.
        /// </summary>
        private string MergeTableSet(string mergeTableName)
        {
            string res = string.Empty;
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();

            // Loads the current target rows under the name "Target" plus the table name.
            ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, mergeTableName);
            string targetMergeTableName = "Target" + mergeTableName;

            // get o table relation too
            AddOTableRelation(mergeTableName, true);

            #region addunique constaint on targettable - needed for updating
            // Builds one unique constraint per ULevel from 1 to 3. For example, two UniqueFields
            // rows at ULevel 1 with UField A and B become constraint "u1" on (A, B). These
            // constraints make AddRow raise the ConstraintException handled below.
            for (int i = 1; i < 4; i++)
            {
                DataRow[] rows = WorkingSet.Tables["UniqueFields"].Select("Name = '" + mergeTableName + "' AND ULevel = " + i);
                DataColumnCollection cols = WorkingSet.Tables[targetMergeTableName].Columns;
                if (rows.Length > 0)
                {
                    DataColumn[] uniqueCols = new DataColumn[rows.Length];
                    for (int j = 0; j < rows.Length; j++)
                    {
                        uniqueCols[j] = cols[rows[j]["UField"].ToString()];
                    }
                    WorkingSet.Tables[targetMergeTableName].Constraints.Add("u" + i, uniqueCols, false);
                }
            }
            #endregion

            // get all table relations
            ReplicationTools.FillTableRelInfo(WorkingSet, TargetConnection);

            // TableRelations was just refreshed from the target, so the flags below reflect the
            // target schema.
            bool hasAuthObj = false;
            bool hasCmr = false;
            string mergeTableAOForeignKeyField = string.Empty;
            // Each parent relation of the merged table is attached to the target copies, and the
            // same pass records whether the auth object table or cCombMRoleAuth is involved.
            DataRow[] tableRelationRows = WorkingSet.Tables["TableRelations"].Select("BaseTable = '" + mergeTableName + "'");
            foreach (DataRow tableRow in tableRelationRows)
            {
                string parentName = tableRow["ParentTable"].ToString();
                string parentNameTarget = "Target" + parentName;
                string parentField = tableRow["ParentField"].ToString();
                string linkField = tableRow["LinkField"].ToString();

                // A link to cAuthObj means the link field holds an auth object ID that has to be
                // remapped to the target's ID for each row.
                if (parentName.ToUpper() == m_csAuthObjTab.ToUpper())
                {
                    hasAuthObj = true;
                    mergeTableAOForeignKeyField = linkField;
                }
                if (parentName.ToUpper() == m_csCMRATab.ToUpper())
                {
                    // The cCombMRoleAuth insert is turned on only when merging cAuthObj or
                    // cCombModelRole.
                    if (mergeTableName.ToUpper() == m_csAuthObjTab.ToUpper() || mergeTableName.ToUpper() == m_csCombModelRoleTab.ToUpper())
                        hasCmr = true;
                }
                // Missing parent tables are loaded from the target so the relation below has both
                // ends.
                if (!WorkingSet.Tables.Contains(parentNameTarget))
                {
                    ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, parentName);
                }
                string parentTargetNameO = "Target" + GetNameO(parentName);

                string relationName = parentNameTarget + mergeTableName + parentField + linkField + "Rel";


                // The parent side is the target O table of the parent. Constraints are on, so a
                // row without a target parent raises InvalidConstraintException in AddRow.
                WorkingSet.Relations.Add(relationName, WorkingSet.Tables[parentTargetNameO].Columns[parentField], WorkingSet.Tables[targetMergeTableName].Columns[linkField], true);
            }


            DataTable table_cAuthObj = WorkingSet.Tables["TargetcAuthObj"];
            DataTable table_cAuthObjO = WorkingSet.Tables["Target" + GetNameO(m_csAuthObjTab)];

            // targetTableNameO decides whether a row already exists; targetTableNameH holds the
            // derived rows that are replaced for each key.
            DataTable cmrTable = WorkingSet.Tables["TargetcCombMRoleAuth"];
            DataTable targetTable = WorkingSet.Tables[targetMergeTableName];
            DataTable targetTableNameO = WorkingSet.Tables["Target" + GetNameO(mergeTableName)];
            DataTable targetTableNameH = WorkingSet.Tables["Target" + GetNameH(mergeTableName)];


            object guidReplaceFromAuth = DBNull.Value;
            foreach (DataRow sourceRow in WorkingSet.Tables[mergeTableName].Rows)
            {
                // Reset for each row, so a remapped auth ID never carries over to the next row.
                guidReplaceFromAuth = DBNull.Value;

                // The key name comes from ContentTables, except for cAuthObj, which uses a fixed
                // name.
                string pkField = GetPKFieldName(mergeTableName);
                string pkValue = sourceRow[pkField].ToString();

                //increase idcombmroleauth or use existing
                if (hasAuthObj && sourceRow[mergeTableAOForeignKeyField] != DBNull.Value)
                {
                    // Gets the target auth object ID that matches the source one, creating it in
                    // the target first if it is missing.
                    string targetGuid = UpdateTargetAuthObj(sourceRow[mergeTableAOForeignKeyField].ToString());
                    guidReplaceFromAuth = new Guid(targetGuid);
                }

                //try to insert the new cmr id
                if (hasCmr)
                {
                    // At most one cCombMRoleAuth row is added for each key value.
                    if (cmrTable.Select("IDCombMRoleAuth = '" + pkValue + "'").Length == 0)
                    {
                        DataRow cmrRow = cmrTable.NewRow();
                        cmrRow["IDCombMRoleAuth"] = ConvertField(cmrTable.Columns["IDCombMRoleAuth"], sourceRow[pkField]);
                        cmrTable.Rows.Add(cmrRow);
                    }
                }

                // Existence is judged by the target O table only, matching the key converted by
                // ConvertGuidString.
                bool rowExitsts = targetTableNameO.Select(pkField + " = '" + ConvertGuidString(pkValue) + "'").Length > 0;
                if (!rowExitsts)
                {
                    // The O row is added before the main row so the RelO constraint sees its
                    // parent; it is deleted again if the main row is rejected.
                    DataRow targetRow = targetTableNameO.NewRow();
                    targetRow[pkField] = ConvertField(targetTableNameO.Columns[pkField], sourceRow[pkField]);
                    targetTableNameO.Rows.Add(targetRow);

                    // Without an auth link the source row is added as it is. Otherwise a separate
                    // target row is taken from GetTargetRow, so the remapped ID is not written
                    // into the source row.
                    DataRow insertRow = sourceRow;
                    try
                    {
                        if (hasAuthObj)
                        {
                            insertRow = GetTargetRow(targetTable, sourceRow);
                            try
                            {
                                // The remapped ID is converted back to source form and then to the
                                // target column type.
                                insertRow[mergeTableAOForeignKeyField] = ConvertField(targetTable.Columns[mergeTableAOForeignKeyField], ConvertGuidToSource(guidReplaceFromAuth.ToString()));
                            }
                            catch (ArgumentException fe)
                            {
                                // Only an ArgumentException wrapping a FormatException is
                                // swallowed; the row is then added with the foreign key left as it
                                // was.
                                if (fe.InnerException == null || !(fe.InnerException is FormatException))
                                {
                                    throw;
                                }
                                //Ignore format exception, should only occur when foreignkey contains empty guid 
                                //for example with object definition search values of forms
                            }
                        }
                        AddRow(targetTable, insertRow);
                    }
                    catch (InvalidConstraintException)
                    {
                        // A missing parent rejects the row. Its O row is removed, and continue
                        // skips both the update and the derived-row steps for it.
                        targetRow.Delete();
                        continue;
                    }
                    catch (ConstraintException)
                    {
                        // A unique clash means the target already holds the same data under
                        // another key. The loop looks for an existing row matching on a
                        // non-autoincrement unique constraint and adopts its key.
                        foreach (Constraint c in targetTable.Constraints)
                        {
                            if (c.GetType() == typeof(UniqueConstraint))
                            {
                                UniqueConstraint u = (UniqueConstraint)c;
                                if (!u.Columns[0].AutoIncrement)
                                {
                                    //a different localization with same data
                                    //update all entries with same pk to tartgetrow pk
                                    string selectString = String.Empty;
                                    foreach (DataColumn column in u.Columns)
                                    {
                                        // Builds " AND col = 'v'" for each column, then
                                        // Substring(5) removes the first " AND ". For example,
                                        // columns A and B with values x and y give "A = 'x' AND B
                                        // = 'y'".
                                        selectString += " AND " + column.ColumnName + " = '" + ConvertField(column, insertRow[column.ColumnName]) + "'";
                                    }
                                    selectString = selectString.Substring(5);
                                    DataRow[] targetRows = targetTable.Select(selectString);
                                    if (targetRows.Length > 0)
                                    {
                                        object newPK = ConvertGuidToSource(targetRows[0][pkField].ToString());
                                        // The source O and H rows are rewritten to the adopted
                                        // key, so the derived-row lookup at the end finds them.
                                        DataRow[] sourceRows = WorkingSet.Tables[GetNameO(mergeTableName)].Select(pkField + " = '" + pkValue + "'");
                                        sourceRows[0][pkField] = newPK;

                                        DataRow[] sourceRowsH = WorkingSet.Tables[GetNameH(mergeTableName)].Select(pkField + " = '" + pkValue + "'");
                                        foreach (DataRow h in sourceRowsH)
                                        {
                                            h[pkField] = newPK;
                                        }

                                        // From here on the row is treated as existing, so the
                                        // update path below writes over the matched target row.
                                        pkValue = newPK.ToString();
                                        rowExitsts = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // Rethrown when no unique constraint led to a matching target row.
                        if (!rowExitsts)
                            throw;
                    }
                }

                if (rowExitsts)
                {
                    // Precondition: the main target table has a row with this key. Autoincrement
                    // columns are kept, the auth link gets the remapped ID, and every other column
                    // is copied from the source.
                    DataRow targetRow = targetTable.Select(pkField + " = '" + ConvertGuidString(pkValue) + "'")[0];
                    foreach (DataColumn col in targetTable.Columns)
                    {
                        if (col.ColumnName.ToUpper() == mergeTableAOForeignKeyField.ToUpper() && guidReplaceFromAuth != DBNull.Value)
                            targetRow[col.ColumnName] = ConvertField(col, ConvertGuidToSource(guidReplaceFromAuth.ToString()));
                        else if (!col.AutoIncrement)
                            targetRow[col.ColumnName] = ConvertField(col, sourceRow[col.ColumnName]);
                    }

                    //get rid of old derived data entries
                    DataRow[] delRows = targetTableNameH.Select(pkField + " = '" + ConvertGuidString(pkValue) + "'");
                    // Old derived rows for this key are deleted so the source's derived rows fully
                    // replace them.
                    foreach (DataRow delRow in delRows)
                    {
                        delRow.Delete();
                    }
                }

                //add new derived data rows
                DataRow[] derivedRows = WorkingSet.Tables[GetNameH(mergeTableName)].Select(pkField + " = '" + pkValue + "'");
                // Runs for both new and existing rows, using the key that may have been adopted
                // above.
                AddRows(targetTableNameH, derivedRows);
            }

            // Write order: cCombMRoleAuth first, then the O table, the main table and the H table.
            // The O table goes before the main table because it is the parent in the RelO
            // relation.
            IDataAdapterProxy commitAdapter = TargetConnection.GetDataAdapter("select * from cCombMRoleAuth");
            {
                ICommandBuilderProxy commitCBuilder = TargetConnection.GetCommandBuilder(commitAdapter);

                commitAdapter.Update(WorkingSet, "TargetcCombMRoleAuth");

                // The first argument is the database table name and the second is the local
                // "Target" table that holds its rows.
                UpdateTable(GetNameO(mergeTableName), "Target" + GetNameO(mergeTableName), commitAdapter, commitCBuilder);
                UpdateTable(GetName(mergeTableName), targetMergeTableName, commitAdapter, commitCBuilder);
                UpdateTable(GetNameH(mergeTableName), "Target" + GetNameH(mergeTableName), commitAdapter, commitCBuilder);

                return res;
            }
        }

        /// <summary>
        /// Writes one local table to a database table row by row, through a temporary table with
        /// the database schema, so a failure on one row does not stop the rest.
        /// </summary>
        private void UpdateTable(string mergeTableName, string targetMergeTableName, IDataAdapterProxy commitAdapter, ICommandBuilderProxy commitCBuilder)
        {
            // Auf Schemainfos vom Zieltable setzen.
            commitAdapter.SelectCommand.CommandText = "Select * from " + mergeTableName;
            // The command builder reloads its schema so the commands it builds match the new
            // select.
            commitCBuilder.RefreshSchema();

            string tempTable = "tempTable";

            // Tabelle mit den selben Schema aufbauen wie das Zieltable.
            commitAdapter.FillSchema(WorkingSet, SchemaType.Source);
            // FillSchema on a DataSet creates a table named "Table". Renaming it frees that name
            // for the next call, and the table is removed again at the end.
            DataTable table = WorkingSet.Tables["Table"];
            table.TableName = tempTable;

            DataRow targetRow = null;
            foreach (DataRow row in WorkingSet.Tables[targetMergeTableName].Rows)
            {
                bool isDeleted = false;
                // The values of a deleted row cannot be read, so RejectChanges brings them back
                // long enough to copy them.
                if (row.RowState == DataRowState.Deleted)
                {
                    isDeleted = true;
                    row.RejectChanges();
                }
                targetRow = table.Rows.Add(row.ItemArray);
                if (isDeleted)
                {
                    // AcceptChanges then Delete turns the copy into a row marked deleted, so
                    // Update sends a DELETE. The original row is then deleted again to restore its
                    // state.
                    targetRow.AcceptChanges();
                    targetRow.Delete();
                    commitAdapter.Update(WorkingSet, tempTable);
                    row.Delete();
                }
                else
                {
                    try
                    {
                        bool fillErrors = false;
                        // Update sends the single row held in the temporary table; fillErrors
                        // reports a duplicate key as described below.
                        commitAdapter.Update(WorkingSet, tempTable, out fillErrors);
                        // fillErrors is only true if: 
                        //  Violation of UNIQUE KEY constraint '' Cannot insert duplicate key in object '' The duplicate key value is ('')
                        if (fillErrors)
                        {
                            // Only ULevel 1 fields are used to find the conflicting database row.
                            DataRow[] uRows = WorkingSet.Tables["UniqueFields"].Select("Name = '" + mergeTableName + "' AND ULevel = 1");
                            DataColumnCollection cols = table.Columns;
                            DataColumn[] uniqueCols = null;
                            if (uRows.Length > 0)
                            {
                                uniqueCols = new DataColumn[uRows.Length];
                                for (int j = 0; j < uRows.Length; j++)
                                {
                                    uniqueCols[j] = cols[uRows[j]["UField"].ToString()];
                                }

                                string sql = "delete from " + mergeTableName + " where ";

                                for (int j = 0; j < uniqueCols.Length; j++)
                                {
                                    DataColumn col = uniqueCols[j];

                                    // Single quotes are doubled, so O'Brien becomes 'O''Brien'. A
                                    // null or empty value is written as the word null.
                                    string value = (targetRow[col.ColumnName] != null && !String.IsNullOrEmpty(targetRow[col.ColumnName].ToString())) ? "'" + targetRow[col.ColumnName].ToString().Replace("'", "''") + "'" : "null";

                                    sql += col.ColumnName + "=" + value;
                                    // Example: columns A and B give "delete from T where A='x' and
                                    // B='y'".
                                    if (uniqueCols.Length > 1 && j != uniqueCols.Length - 1) sql += " and ";
                                }

                                using (IDbCommand com = TargetConnection.CreateCommand())
                                {
                                    com.CommandText = sql;
                                    com.ExecuteNonQuery();
                                }
                            }
                            // Retries the same row after the conflicting database row has been
                            // deleted.
                            commitAdapter.Update(WorkingSet, tempTable);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception for this row is logged at debug level, and the loop goes
                        // on with the next row.
                        ApplicationContext.Log.Debug(GetType(), 205, "PermissionAndSettingsReplication.UpdateTable table " + mergeTableName + ": " + e.ToString());
                    }
                }
                // Clearing leaves the temporary table with only the next row, so each Update sends
                // just one row.
                table.Rows.Clear();
            }
            WorkingSet.Tables.Remove(table);
        }

        /// <summary>
        /// Reloads the source auth object tables and the import table list; does nothing without a
        /// source connection.
        /// </summary>
        private void PrepareSourceInfo()
        {
            if (SourceConnection == null) return;
            // get additional table structs
            ReplicationTools.ClearSourceTableSet(WorkingSet, m_csAuthObjTab);
            ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, m_csAuthObjTab);

            ReplicationTools.ClearSourceTableSet(WorkingSet, m_csCMRATab);
            ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, m_csCMRATab);

            // set parent relation
            if (!WorkingSet.Relations.Contains("AuthObjRel"))
            {
                try
                {
                    WorkingSet.Relations.Add("AuthObjRel",
                        WorkingSet.Tables[m_csAuthObjTab].Columns["Identifier"],
                        WorkingSet.Tables["TargetcAuthObj"].Columns["Identifier"], false);
                }
                catch (NullReferenceException)
                {
                   // no data in source table, so ignore relation
                }
            }

            // ImportTableInfo filled here sets which tables the Export and Transfer loops visit,
            // and in what order.
            ReplicationTools.FillImportTableInfo(WorkingSet, SourceConnection);
        }

        /// <summary>
        /// Loads target metadata, the target auth object tables and cCombMRoleAuth; does nothing
        /// without a target connection.
        /// </summary>
        private void PrepareTargetInfo()
        {
            if (TargetConnection == null) return;
            // gets availible tabletime structures
            ReplicationTools.FillImportTableInfo(WorkingSet, TargetConnection);
            ReplicationTools.FillTableRelInfo(WorkingSet, TargetConnection);
            // UniqueFields filled here is read by MergeTableSet and UpdateTable.
            ReplicationTools.FillUniqueContraintInfo(WorkingSet, TargetConnection);

            // get additional table structs
            ReplicationTools.ClearTargetTableSet(WorkingSet, m_csAuthObjTab);
            // The target cAuthObj is loaded under "TargetcAuthObj", as UpdateTargetAuthObj
            // expects.
            ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, m_csAuthObjTab);

            // get o table relation too
            AddOTableRelation(m_csAuthObjTab, true);

             // set parent relation
            if (!WorkingSet.Relations.Contains("AuthObjRel"))
            {
                try
                {
                    WorkingSet.Relations.Add("AuthObjRel", WorkingSet.Tables[m_csAuthObjTab].Columns["Identifier"],
                        WorkingSet.Tables["TargetcAuthObj"].Columns["Identifier"], false);
                }
                catch (NullReferenceException)
                {
                    // no data in source table, so ignore relation
                }
            }
            // Loaded with the single-table calls, unlike the table set loads used for cAuthObj.
            ReplicationTools.ClearTargetTable(WorkingSet, m_csCMRATab);
            ReplicationTools.LoadTargetTableForUpdate(WorkingSet, TargetConnection, m_csCMRATab);
        }

        /// <summary>
        /// Links a table's key column to the same column in its O table as parent, with
        /// constraints. There must be a TableInfo row for the table; an empty NameO adds nothing.
        /// Example: NameO "X" with the target namespace gives parent "TargetX" and relation
        /// "TargetXRelO".
        /// </summary>
        private void AddOTableRelation(string tableName, bool useTargetNameSpace)
        {
            string ts = (useTargetNameSpace) ? "Target" + tableName : tableName;

            if (!WorkingSet.Relations.Contains(ts + "RelO"))
            {
                DataRow tableRow = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
                if (tableRow["NameO"].ToString() != string.Empty)
                {
                    string tableIDFieldName = GetPKFieldName(tableName);

                    string parent = (useTargetNameSpace) ? "Target" : string.Empty;
                    string parentNameO = parent + tableRow["NameO"].ToString();

                    string relationName = parentNameO + "RelO";
                    WorkingSet.Relations.Add(relationName, WorkingSet.Tables[parentNameO].Columns[tableIDFieldName], WorkingSet.Tables[ts].Columns[tableIDFieldName], true);
                }
            }
        }

        /// <summary>
        /// Database name of the main table: NameCS when set, otherwise the name itself; throws when
        /// TableInfo has no row for it.
        /// </summary>
        private string GetName(string tableName)
        {
            DataRow[] row = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'");
            if (row[0]["NameCS"].ToString() != string.Empty)
                return row[0]["NameCS"].ToString();
            return tableName;
        }

        /// <summary>
        /// O table name: NameOCS when set, otherwise the name itself; same TableInfo requirement.
        /// </summary>
        private string GetNameO(string tableName)
        {
            DataRow[] row = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'");
            if (row[0]["NameOCS"].ToString() != string.Empty)
                return row[0]["NameOCS"].ToString();
            return tableName;
        }

        /// <summary>
        /// H table name: NameHCS when set, otherwise the name itself. It needs a target connection
        /// even though it only reads TableInfo.
        /// </summary>
        private string GetNameH(string tableName)
        {
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();

            DataRow[] row = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'");
            if (row[0]["NameHCS"].ToString() != string.Empty)
                return row[0]["NameHCS"].ToString();
            return tableName;
        }

        /// <summary>
        /// cAuthObj uses IDAuthObj; every other table needs a ContentTables row, or the [0] index
        /// throws.
        /// </summary>
        private string GetPKFieldName(string tableName)
        {
            if (tableName == m_csAuthObjTab)
                return "IDAuthObj";

            DataRow[] row = WorkingSet.Tables["ContentTables"].Select("Name = '" + tableName + "'");
            return row[0]["PKName"].ToString();
        }

        /// <summary>
        /// Returns the target IDAuthObj linked to the given source ID through AuthObjRel. If there
        /// is none, it adds rows to the target O table, cAuthObj and cCombMRoleAuth, writes and
        /// reloads them, and throws with the Identifier if the link is still missing.
        /// </summary>
        private string UpdateTargetAuthObj(string sourceGuid)
        {
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();

            DataRow[] rows = WorkingSet.Tables[m_csAuthObjTab].Select("IDAuthObj = '" + sourceGuid + "'");
            if (rows[0].GetChildRows("AuthObjRel").Length == 0)
            {// insert new AuthObj IDs in tables cAuthObj, cAuthObjO and cCombMRoleAuth
                DataTable targetTable = WorkingSet.Tables["Target" + GetNameO(m_csAuthObjTab)];
                DataRow newRow = targetTable.NewRow();
                newRow["IDAuthObj"] = ConvertField(targetTable.Columns["IDAuthObj"], rows[0]["IDAuthObj"]);
                targetTable.Rows.Add(newRow);

                targetTable = WorkingSet.Tables["TargetcAuthObj"];
                AddRow(targetTable, rows[0]);

                targetTable = WorkingSet.Tables["TargetcCombMRoleAuth"];
                newRow = targetTable.NewRow();
                newRow["IDCombMRoleAuth"] = ConvertField(targetTable.Columns["IDAuthObj"], rows[0]["IDAuthObj"]);
                targetTable.Rows.Add(newRow);

                // Writing and refilling brings the new target rows into the set so the relation
                // can find them.
                RefreshTargetcAuthObjInfo();
                if (rows[0].GetChildRows("AuthObjRel").Length == 0)
                    throw new TargetAuthObjNotUpdatedException(rows[0]["Identifier"].ToString());
            }
            return rows[0].GetChildRows("AuthObjRel")[0]["IDAuthObj"].ToString();
        }

        /// <summary>
        /// Writes and reloads cCombMRoleAuth, then the cAuthObj O table, then cAuthObj, reusing one
        /// adapter by switching its select and refreshing its schema each time.
        /// </summary>
        private void RefreshTargetcAuthObjInfo()
        {
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();

            IDataAdapterProxy targetAdapter = TargetConnection.GetDataAdapter("SELECT * FROM cCombMRoleAuth");
            ICommandBuilderProxy com = TargetConnection.GetCommandBuilder(targetAdapter);

            try
            {
                // If the write fails, the catch still refills and logs at debug level, and the
                // later tables are written anyway.
                targetAdapter.Update(WorkingSet, "TargetcCombMRoleAuth");
                targetAdapter.Fill(WorkingSet, "TargetcCombMRoleAuth");
            }
            catch (Exception e)
            {
                targetAdapter.Fill(WorkingSet, "TargetcCombMRoleAuth");
                ApplicationContext.Log.Debug(GetType(), 205, "PermissionAndSettingsReplication.RefreshTargetcAuthObjInfo: " + e.ToString());
            }

            targetAdapter.SelectCommand.CommandText = "SELECT * FROM " + GetNameO(m_csAuthObjTab);
            com.RefreshSchema();
            targetAdapter.Update(WorkingSet, "Target" + GetNameO(m_csAuthObjTab));
            targetAdapter.Fill(WorkingSet, "Target" + GetNameO(m_csAuthObjTab));

            targetAdapter.SelectCommand.CommandText = "SELECT * FROM cAuthObj";
            com.RefreshSchema();
            targetAdapter.Update(WorkingSet, "TargetcAuthObj");
            targetAdapter.Fill(WorkingSet, "TargetcAuthObj");
        }
        /// <summary>
        /// Adds each given row to the target table through AddRow, in array order.
        /// </summary>
        private void AddRows(DataTable targetTable, DataRow[] sourceRows)
        {
            foreach (DataRow sourceRow in sourceRows)
            {
                AddRow(targetTable, sourceRow);
            }
        }
    }
}
