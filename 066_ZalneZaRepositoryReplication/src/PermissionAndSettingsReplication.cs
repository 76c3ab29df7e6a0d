/*
 * Copies a fixed set of permission and user-setting tables between repositories, through the
 * shared WorkingSet DataSet. Export loads the source tables and saves them to a file or stream,
 * Import loads such a file or stream and merges it into the target, and Transfer merges straight
 * from source to target. Each path first requires the involved repository to be checked in,
 * meaning no listed table has a row with a non-null StampActor. MergeTableSet matches every
 * incoming row to a target row by primary key or unique constraint and remaps auth-object ids
 * through UpdateTargetAuthObj. UpdateTable then writes the O table, main table and H table row by
 * row. The LoadSourceInfo and LoadTargetInfo overrides preload cAuthObj and cCombMRoleAuth and
 * link source and target auth objects by Identifier.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Connector;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;

namespace ZalneZa.Repository.Replication
{
    internal sealed class PermissionAndSettingsReplication : ReplicationBase
    {
        #region fields

        private const string m_csAuthObjTab = "cAuthObj";
        private const string m_csCMRATab = "cCombMRoleAuth";
        private const string m_csCombModelRoleTab = "cCombModelRole";
        /// <summary>
        /// These are the only tables that Export, Import and Transfer process and that
        /// CheckCheckedIn queries; they are processed in ImportTableInfo order, not in the order
        /// given here.
        /// </summary>
        private static readonly string[] m_csUserSettingTablesArray = new[] { "coUserConParm", "coJoinedUser", "cCombModelRCL", "coCombRepSCL", "coCombRepRCL", "cCombModelSCL", "cCombModelRole", "cCMRolePerm", "cCMPreRoleAObj", "cCMRoleAuthObj", "cCMAuthPerm", "coCombRepRole", "coCombRepAuth", "cRoleAuthObj", "coVarValue", "cAuthObjType" };

        /// <summary>
        /// Tells CheckCheckedIn whether to query SourceConnection or TargetConnection.
        /// </summary>
        private enum CheckedinCheckLocation
        {
            CheckSource,
            CheckTarget
        }

        #endregion

        #region constructors

        public PermissionAndSettingsReplication()
        {
            // The private Area property below hides the inherited one inside this class, so
            // base.Area is used to set the inherited value.
            base.Area = ReplicationArea.Content;
        }

        #endregion
               
        /// <summary>
        /// Export must finish building the working set before Save writes it out; an exception from
        /// Export leaves the file unwritten.
        /// </summary>
        public void Export(string exportFile)
        {
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Export file="+ exportFile);
            Export();
            Save(exportFile);
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Export file="+ exportFile + " finished");
        }

        public void Export(Stream exportStream)
        {
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Export stream");
            Export();
            Save(exportStream);
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Export stream finished");
        }

        /// <summary>
        /// Needs a source connection and checked-in source settings; the check is skipped when
        /// SourceSettingChecked is already true. Each listed table is loaded into WorkingSet under
        /// its own name, is related to its O table, and is linked to every parent table that is
        /// already loaded.
        /// </summary>
        private void Export()
        {
            if (SourceConnection == null)
            {
                throw new ReplicationSourceConnectionMissingException(GetType());
            }
            // Keys are stored trimmed and uppercased, so a lookup only matches when it uses the
            // same form.
            var ht = new Hashtable();
            foreach (string table in m_csUserSettingTablesArray)
            {
                ht.Add(table.Trim().ToUpper(), null);
            }

            if (!SourceSettingChecked)
            {
                if (!SourceSettingsCheckedIn())
                {
                    throw new ReplicationSourceSettingsNotCheckedInException(GetType());
                }
            }
            // TableRelations must be filled before the loop below selects parent links from it.
            ReplicationTools.FillTableRelInfo(WorkingSet, SourceConnection);            
            foreach (string tabName in ImportTableInfo)
            {
                if (ht.ContainsKey(tabName))
                {
                    ApplicationContext.Log.Debug(GetType(), 2600, "PermissionAndSettingsReplication.Export table " + tabName + " started");
                    ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, tabName);
                    // false keeps the relation in the source namespace, where table names have no
                    // "Target" prefix.
                    AddOTableRelation(tabName, false);
                    DataRow[] relTableInfo = WorkingSet.Tables["TableRelations"].Select("BaseTable = '" + tabName + "'");
                    foreach (DataRow parenttab in relTableInfo)
                    {
                        string parentTable = parenttab["ParentTable"].ToString();
                        string parentField = parenttab["ParentField"].ToString();
                        string linkField = parenttab["LinkField"].ToString();
                        // The cAuthObj and cCombMRoleAuth parents are left out, compared
                        // case-insensitively; parents not yet in the working set get no relation.
                        // The relation's parent is the table returned by GetNameO, i.e. NameOCS or
                        // the plain parent name.
                        if (WorkingSet.Tables.Contains(parentTable) &
                            parentTable.ToUpper() != m_csAuthObjTab.ToUpper() &
                            parentTable.ToUpper() != m_csCMRATab.ToUpper())
                        {
                            string parentTableCs = GetNameO(parentTable);
                            // Example: parent P, child C, fields Id and PId give the relation name
                            // "PCIdPIdRel"; adding it again under the same name throws.
                            string relName = parentTable + tabName + parentField + linkField + "Rel";
                            WorkingSet.Relations.Add(relName, WorkingSet.Tables[parentTableCs].Columns[parentField],
                                                             WorkingSet.Tables[tabName].Columns[linkField], true);
                        }
                    }
                    // Removing the key means a name that appears twice in ImportTableInfo is
                    // processed only once.
                    ht.Remove(tabName);
                    // The count logged here is the number of TableRelations rows for the table,
                    // not the number of data rows loaded.
                    ApplicationContext.Log.Debug(GetType(), 2600, "PermissionAndSettingsReplication.Export table " + tabName + " finished with " + relTableInfo.Length + " rows");
                }
            }
        }

        public void Import(string importFile)
        {
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Import file="+ importFile);
            // Checking the connection before Load makes a missing target fail before the file is
            // read.
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }            
            Load(importFile);            
            Import();
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Import file="+ importFile + " finished");
        }

        public void Import(Stream importStream)
        {
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Stream");
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            Load(importStream);
            Import();
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Stream finished");
        }

        /// <summary>
        /// Needs checked-in target settings unless TargetSettingChecked is already true. The data
        /// comes from a working set that Load has already filled, so nothing is read from a source
        /// connection.
        /// </summary>
        private void Import()
        {
            var ht = new Hashtable();
            foreach (string table in m_csUserSettingTablesArray)
            {
                ht.Add(table.Trim().ToUpper(), null);
            }
            if (!TargetSettingChecked)
            {
                if (!TargetSettingsCheckedIn())
                {
                    throw new ReplicationTargetSettingsNotCheckedInException(GetType());
                }
            }

            // The converter maps from the database type recorded in the loaded working set to the
            // target's type, and it must be set before any table is merged.
            InitializeConverter(GetDBTypeFromWorkingset(), TargetConnection.Type);

            foreach (string tabName in ImportTableInfo)
            {
                if (ht.ContainsKey(tabName))
                {
                    ApplicationContext.Log.Debug(GetType(), 2600, "PermissionAndSettingsReplication.Import table " + tabName + " started");
                    string updateInfo = MergeTableSet(tabName);
                    ht.Remove(tabName);
                    ApplicationContext.Log.Debug(GetType(), 2600, "PermissionAndSettingsReplication.Import table " + tabName + " finished " + updateInfo);
                }
            }
            // Sequences are updated once, after every listed table has been written.
            TargetConnection.UpdateSequences();
        }

        /// <summary>
        /// Both connections must exist and both repositories must be checked in before any table is
        /// touched; the converter maps source type to target type directly, with no file in
        /// between.
        /// </summary>
        public void Transfer()
        {
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Transfer");
            if (SourceConnection == null)
            {
                throw new ReplicationSourceConnectionMissingException(GetType());
            }
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            var ht = new Hashtable();
            foreach (string table in m_csUserSettingTablesArray)
            {
                ht.Add(table.Trim().ToUpper(), null);
            }

            if (!SourceSettingChecked)
            {
                if (!SourceSettingsCheckedIn())
                {
                    throw new ReplicationSourceSettingsNotCheckedInException(GetType());
                }
            }
            if (!TargetSettingChecked)
            {
                if (!TargetSettingsCheckedIn())
                {
                    throw new ReplicationTargetSettingsNotCheckedInException(GetType());
                }
            }

            InitializeConverter(SourceConnection.Type, TargetConnection.Type);

            foreach (string tabName in ImportTableInfo)
            {
                // The name is uppercased here to match the Hashtable keys.
                if (ht.ContainsKey(tabName.ToUpper()))
                {
                    ApplicationContext.Log.Debug(GetType(), 2600, "PermissionAndSettingsReplication.Transfer table " + tabName + " started");
                    // The source rows are loaded one table at a time, just before that table is
                    // merged.
                    ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, tabName);
                    string updateInfo = MergeTableSet(tabName);
                    ht.Remove(tabName);
                    ApplicationContext.Log.Debug(GetType(), 2600, "PermissionAndSettingsReplication.Transfer table " + tabName + " finished " + updateInfo);
                }
            }
            TargetConnection.UpdateSequences();
            ApplicationContext.Log.Info(GetType(), 2600, "PermissionAndSettingsReplication.Transfer finished");
        }

        
        /// <summary>
        /// Throws when there is no source connection, so callers get an exception rather than false
        /// for a missing repository.
        /// </summary>
        public bool SourceSettingsCheckedIn()
        {
            if (SourceConnection == null)
            {
                throw new ReplicationSourceConnectionMissingException(GetType());
            }
            return CheckCheckedIn(CheckedinCheckLocation.CheckSource);
        }

        /// <summary>
        /// Throws when there is no target connection, so callers get an exception rather than false
        /// for a missing repository.
        /// </summary>
        public bool TargetSettingsCheckedIn()
        {
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            return CheckCheckedIn(CheckedinCheckLocation.CheckTarget);
        }

        
        /// <summary>
        /// Inside this class reads always give Content and assignments are discarded; the inherited
        /// value is set through base.Area in the constructor.
        /// </summary>
        private ReplicationArea Area
        {
            get { return ReplicationArea.Content; }
            set { }
        }

        #region overrides

        protected override string GetFileContentIdentifier()
        {
            return "DWCore permissions and settings.";
        }

        protected override void LoadSourceInfo()
        {
            // Base loading runs first, then the auth-object tables, the AuthObjRel relation and
            // ImportTableInfo are added on top of it.
            base.LoadSourceInfo();
            PrepareSourceInfo();
        }

        protected override void LoadTargetInfo()
        {
            // Base loading runs first, then table metadata, unique-constraint info and the target
            // auth-object tables are added.
            base.LoadTargetInfo();
            PrepareTargetInfo();
        }

        #endregion overrides
        #region privates

        /// <summary>
        /// Runs a COUNT of rows with a non-null StampActor against each listed table and returns
        /// false at the first non-zero count, without querying the remaining tables. For example, 3
        /// stamped rows in cCombModelRole give false; empty tables count as 0 and leave the result
        /// true.
        /// </summary>
        private bool CheckCheckedIn(CheckedinCheckLocation check)
        {
            bool result = true;
            IReplicationConnect con = null;
            if (check == CheckedinCheckLocation.CheckSource)
            {
                con = SourceConnection;
            }
            else
            {
                con = TargetConnection;
            }
            foreach (string tabName in m_csUserSettingTablesArray)
            {
                using (DatabaseCommand cmd = con.CreateCommand("SELECT COUNT(*) FROM " + tabName + " WHERE NOT StampActor is null", CommandType.Text))
                {
                    int check2 = Convert.ToInt32(cmd.ExecuteScalar());
                    if (check2 != 0)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Merges the working-set copy of one table into the target. It loads the target copy as
        /// "Target"+name, adds unique constraints and parent relations, then handles each incoming
        /// row on an insert path or an update path and finally commits to the database. The
        /// returned string stays empty in this method; callers only log it.
        /// </summary>
        private string MergeTableSet(string mergeTableName)
        {
            string result = string.Empty;
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, mergeTableName);
            string targetMergeTableName = "Target" + mergeTableName;
            AddOTableRelation(mergeTableName, true);
            // Unique levels 1 to 3 come from UniqueFields. Example: level 1 with Name and ModelId
            // on a table that has StampConstraint gives constraint "u1" over Name, ModelId and
            // StampConstraint. Adding it throws if existing target rows already repeat those
            // values.
            for (int i = 1; i < 4; i++)
            {
                DataRow[] uniqueInfo = WorkingSet.Tables["UniqueFields"].Select("Name = '" + mergeTableName + "' AND ULevel = " + i);
                var tabCols = WorkingSet.Tables[targetMergeTableName].Columns;
                if (uniqueInfo.Length > 0)
                {
                    var cols = uniqueInfo.Select(t => tabCols[t["UField"].ToString()]).ToList();
                    if (tabCols.Contains("StampConstraint"))
                    {
                        cols.Add(tabCols["StampConstraint"]);
                    }
                    WorkingSet.Tables[targetMergeTableName].Constraints.Add("u" + i, cols.ToArray(), false);
                }
            }

            // Relation info is reloaded from the target so the parent links below describe the
            // target schema.
            ReplicationTools.FillTableRelInfo(WorkingSet, TargetConnection);
            bool checkAuth = false;
            bool checkCombi = false;
            string authObjF = string.Empty;
            DataRow[] relTableInfo = WorkingSet.Tables["TableRelations"].Select("BaseTable = '" + mergeTableName + "'");
            foreach (DataRow parentTab in relTableInfo)
            {
                string parentTable = parentTab["ParentTable"].ToString();
                string parentTableTarget = "Target" + parentTable;
                string parentField = parentTab["ParentField"].ToString();
                string linkField = parentTab["LinkField"].ToString();
                // A parent of cAuthObj turns on auth-object remapping, and the linking column is
                // remembered as authObjF.
                if (parentTable.ToUpper() == m_csAuthObjTab.ToUpper())
                {
                    checkAuth = true;
                    authObjF = linkField;
                }
                // Rows of a cCombMRoleAuth parent are created on the fly only when the merged
                // table itself is cAuthObj or cCombModelRole.
                if (parentTable.ToUpper() == m_csCMRATab.ToUpper())
                {
                    if (mergeTableName.ToUpper() == m_csAuthObjTab.ToUpper() || mergeTableName.ToUpper() == m_csCombModelRoleTab.ToUpper())
                    {
                        checkCombi = true;
                    }
                }
                // A parent table that is not loaded yet is fetched from the target so the relation
                // below has a parent.
                if (!WorkingSet.Tables.Contains(parentTableTarget))
                {
                    ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, parentTable);
                }
                // The relation's parent is the target copy of the parent's O-table name, while its
                // name uses the plain parent name.
                string parentTableTargetCs = "Target" + GetNameO(parentTable);
                WorkingSet.Relations.Add(parentTableTarget + mergeTableName + parentField + linkField + "Rel",
                                         WorkingSet.Tables[parentTableTargetCs].Columns[parentField],
                                         WorkingSet.Tables[targetMergeTableName].Columns[linkField], true);
            }

            DataTable tabTargetcAuthObj = WorkingSet.Tables["TargetcAuthObj"];
            DataTable tabTargetcAuthObj2 = WorkingSet.Tables["Target" + GetNameO(m_csAuthObjTab)];
            DataTable tabTargetcCombMRoleAuth = WorkingSet.Tables["TargetcCombMRoleAuth"];
            DataTable tabTargetStandard = WorkingSet.Tables[targetMergeTableName];
            DataTable tabTargetCustO = WorkingSet.Tables["Target" + GetNameO(mergeTableName)];
            DataTable tabTargetCustH = WorkingSet.Tables["Target" + GetNameH(mergeTableName)];
            object newAuthObj = DBNull.Value;
            foreach (DataRow customRow in WorkingSet.Tables[mergeTableName].Rows)
            {
                // Reset for each row so a mapped id from one row is never applied to the next.
                newAuthObj = DBNull.Value;
                string conKey = GetPKFieldName(mergeTableName);
                string conObjId = customRow[conKey].ToString();
                if (checkAuth)
                {
                    // A null auth-object reference leaves newAuthObj as DBNull, and the column is
                    // then copied unchanged later.
                    if (customRow[authObjF] != DBNull.Value)
                    {
                        string updResult = UpdateTargetAuthObj(customRow[authObjF].ToString());
                        newAuthObj = new ObjectId(updResult);
                    }
                }
                if (checkCombi)
                {
                    // Ensures a cCombMRoleAuth target row exists whose IDCombMRoleAuth equals this
                    // row's key; it is committed at the end of the method.
                    DataRow[] combiCheck = tabTargetcCombMRoleAuth.Select("IDCombMRoleAuth = '" + conObjId + "'");
                    if (combiCheck.Length == 0)
                    {
                        DataRow NewCMRARow = tabTargetcCombMRoleAuth.NewRow();
                        NewCMRARow["IDCombMRoleAuth"] = ConvertField(tabTargetcCombMRoleAuth.Columns["IDCombMRoleAuth"], customRow[conKey]);
                        tabTargetcCombMRoleAuth.Rows.Add(NewCMRARow);
                    }
                }
                // A matching key in the target O table selects the update path; otherwise the row
                // is inserted as new.
                bool doSomething = tabTargetCustO.Select(conKey + " = '" + ConvertGuidString(conObjId) + "'").Length > 0;

                if (!doSomething)
                {
                    // The O row is added before the main row so the RelO constraint finds its
                    // parent.
                    DataRow t = tabTargetCustO.NewRow();
                    t[conKey] = ConvertField(tabTargetCustO.Columns[conKey], customRow[conKey]);
                    tabTargetCustO.Rows.Add(t);
                    var newRow = customRow;
                    try
                    {
                        if (checkAuth)
                        {
                            newRow = GetTargetRow(tabTargetStandard, customRow);
                            try
                            {
                                // An ArgumentException caused by a FormatException is ignored,
                                // leaving the auth column as GetTargetRow produced it; any other
                                // ArgumentException is rethrown.
                                newRow[authObjF] = ConvertField(tabTargetStandard.Columns[authObjF], ConvertGuidToSource(newAuthObj.ToString()));
                            }
                            catch (ArgumentException ex)
                            {
                                if (ex.InnerException == null || !(ex.InnerException is FormatException))
                                {
                                    throw;
                                }
                            }
                        }
                        AddRow(tabTargetStandard, newRow);
                    }
                    catch (InvalidConstraintException)
                    {
                        t.Delete();
                        continue;
                    }
                    catch (ConstraintException)
                    {
                        foreach (Constraint constraint in tabTargetStandard.Constraints)
                        {
                            if (constraint.GetType() == typeof(UniqueConstraint))
                            {
                                var con = (UniqueConstraint)constraint;
                                if (!con.Columns[0].AutoIncrement)
                                {
                                    string constr = string.Empty;
                                    foreach (DataColumn col in con.Columns)
                                    {
                                        constr = constr + " AND " + col.ColumnName + " = '" + ConvertField(col, newRow[col.ColumnName]) + "'";
                                    }
                                    // Strips the leading " AND ". Example: columns Name and
                                    // StampConstraint give "Name = 'x' AND StampConstraint = 'y'".
                                    constr = constr.Substring(5);
                                    var check3 = tabTargetStandard.Select(constr);
                                    if (check3.Length > 0)
                                    {
                                        var newId = ConvertGuidToSource(check3[0][conKey].ToString());
                                        DataRow[] tabO = WorkingSet.Tables[GetNameO(mergeTableName)].Select(conKey + " = '" + conObjId + "'");
                                        tabO[0][conKey] = newId;
                                        DataRow[] tabH = WorkingSet.Tables[GetNameH(mergeTableName)].Select(conKey + " = '" + conObjId + "'");
                                        foreach (DataRow row in tabH)
                                        {
                                            row[conKey] = newId;
                                        }
                                        // conObjId now holds the target id, so the update and
                                        // H-row steps below use the existing target row.
                                        conObjId = newId.ToString();
                                        doSomething = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!doSomething)
                        {
                            throw;
                        }
                    }
                }

                if (doSomething)
                {
                    // Every column except auto-increment ones is overwritten from the source row.
                    // The auth column takes the mapped target id when one exists; otherwise it is
                    // copied like any other column.
                    DataRow updateRowF = tabTargetStandard.Select(conKey + " = '" + ConvertGuidString(conObjId) + "'")[0];
                    foreach (DataColumn col in tabTargetStandard.Columns)
                    {
                        if (col.ColumnName.ToUpper() == authObjF.ToUpper() && newAuthObj != DBNull.Value)
                        {
                            updateRowF[col.ColumnName] = ConvertField(col, ConvertGuidToSource(newAuthObj.ToString()));
                        }
                        else if (!col.AutoIncrement)
                        {
                            updateRowF[col.ColumnName] = ConvertField(col, customRow[col.ColumnName]);
                        }
                    }
                    // Existing target H rows for the key are deleted so that only the source's H
                    // rows remain after the add below.
                    DataRow[] target3 = tabTargetCustH.Select(conKey + " = '" + ConvertGuidString(conObjId) + "'");
                    foreach (DataRow row in target3)
                    {
                        row.Delete();
                    }
                }
                // Runs on both paths. Because source H rows were rekeyed in the clash branch,
                // selecting by conObjId finds them under the target id too.
                DataRow[] target2 = WorkingSet.Tables[GetNameH(mergeTableName)].Select(conKey + " = '" + conObjId + "'");
                AddRows(tabTargetCustH, target2);

            }
            // cCombMRoleAuth is saved first. The O, main and H tables then follow in
            // parent-before-child order, matching the relations built above, and all share one
            // adapter whose select text UpdateTable changes each time.
            var commitAdapter = TargetConnection.GetDataAdapter("select * from cCombMRoleAuth");
            var commitCBuilder = TargetConnection.GetCommandBuilder(commitAdapter);
            commitAdapter.Update(WorkingSet, "TargetcCombMRoleAuth");
            UpdateTable(GetNameO(mergeTableName), "Target" + GetNameO(mergeTableName), commitAdapter, commitCBuilder);
            UpdateTable(GetName(mergeTableName), targetMergeTableName, commitAdapter, commitCBuilder);
            UpdateTable(GetNameH(mergeTableName), "Target" + GetNameH(mergeTableName), commitAdapter, commitCBuilder);
            return result;
        }

        /// <summary>
        /// Writes one working-set table to a database table one row at a time through a temporary
        /// table built from the database schema. Deleted rows are sent as deletes. Every other row
        /// is copied in as a new row and inserted. If that insert reports an error, the existing
        /// database row matched by the level-1 unique fields is deleted and the insert is retried.
        /// </summary>
        private void UpdateTable(string mergeTableName, string targetMergeTableName, IDataAdapterProxy commitAdapter, ICommandBuilderProxy commitCBuilder)
        {
            // The shared adapter is re-pointed at this table, and RefreshSchema makes the command
            // builder generate commands for it.
            commitAdapter.SelectCommand.CommandText = "Select * from " + mergeTableName;
            commitCBuilder.RefreshSchema();
            string tablename = "tempTable";
            // FillSchema adds an empty table named "Table" with the database columns; it is
            // renamed so the next call can create "Table" again.
            commitAdapter.FillSchema(WorkingSet, SchemaType.Source);
            DataTable commitTable = WorkingSet.Tables["Table"];
            commitTable.TableName = tablename;
            DataRow tempRow = null;
            bool deleted = false;
            foreach (DataRow r in WorkingSet.Tables[targetMergeTableName].Rows)
            {
                deleted = false;
                if (r.RowState == DataRowState.Deleted)
                {
                    deleted = true;
                    // The values of a deleted row cannot be read, so its deletion is undone first
                    // so that ItemArray is available.
                    r.RejectChanges();
                }
                tempRow = commitTable.Rows.Add(r.ItemArray);
                if (deleted)
                {
                    // AcceptChanges makes the copy Unchanged, so Delete marks it Deleted and the
                    // adapter sends a DELETE; deleting an Added row would simply drop it. The
                    // original row is deleted again afterwards.
                    tempRow.AcceptChanges();
                    tempRow.Delete();
                    commitAdapter.Update(WorkingSet, tablename);
                    r.Delete();
                }
                else
                {
                    try
                    {
                        var hasError = false;
                        commitAdapter.Update(WorkingSet, tablename, out hasError);
                        if (hasError)
                        {
                            // The unique fields are looked up under the physical table name passed
                            // in, not under the logical merge name.
                            DataRow[] uniqueInfo = WorkingSet.Tables["UniqueFields"].Select("Name = '" + mergeTableName + "' AND ULevel = 1");
                            DataColumnCollection tabCols = commitTable.Columns;
                            DataColumn[] columns = null;
                            if (uniqueInfo.Length > 0)
                            {
                                columns = new DataColumn[uniqueInfo.Length];
                                for (int i = 0; i < uniqueInfo.Length; i++)
                                {
                                    columns[i] = tabCols[uniqueInfo[i]["UField"].ToString()];
                                }
                                string tabName = mergeTableName;
                                DataColumn[] cols = columns;
                                string deleteStatement = "delete from " + tabName + " where ";
                                for (int j = 0; j < cols.Length; j++)
                                {
                                    DataColumn col = cols[j];
                                    // Values are single-quoted with embedded quotes doubled, so
                                    // it's becomes 'it''s'; null or empty values are written as
                                    // the literal null. Example: two fields give "delete from T
                                    // where A='x' and B=null".
                                    string value = tempRow[col.ColumnName] != null && !string.IsNullOrEmpty(tempRow[col.ColumnName].ToString()) ? "'" + tempRow[col.ColumnName].ToString().Replace("'", "''") + "'" : "null";
                                    deleteStatement += col.ColumnName + "=" + value;
                                    if (cols.Length > 1 && j != cols.Length - 1)
                                    {
                                        deleteStatement += " and ";
                                    }
                                }

                                using (DatabaseCommand cmd = TargetConnection.CreateCommand(deleteStatement, CommandType.Text))
                                {
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            // Runs even when no level-1 fields exist, in which case nothing was
                            // deleted before the retry.
                            commitAdapter.Update(WorkingSet, tablename);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception is only logged at debug level; the row is skipped and the
                        // loop carries on with the next one.
                        ApplicationContext.Log.Debug(GetType(), 2600, "PermissionAndSettingsReplication.UpdateTable table " + mergeTableName + ": " + ex.ToString());
                    }
                }
                // Clearing keeps a single row in the temporary table, so each Update call sends
                // only the current row.
                commitTable.Rows.Clear();
            }
            // Removing the temporary table frees the name "tempTable" for the next UpdateTable
            // call.
            WorkingSet.Tables.Remove(commitTable);
        }
        
        /// <summary>
        /// Source cAuthObj and cCombMRoleAuth are cleared and reloaded so the working set holds
        /// only current source rows.
        /// </summary>
        private void PrepareSourceInfo()
        {
            if (SourceConnection != null)
            {
                // Fill DataTables
                ReplicationTools.ClearSourceTableSet(WorkingSet, m_csAuthObjTab);
                ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, m_csAuthObjTab);
                ReplicationTools.ClearSourceTableSet(WorkingSet, m_csCMRATab);
                ReplicationTools.LoadSourceTableSetAsNew(WorkingSet, SourceConnection, m_csCMRATab);

                // Define relations              
                if (!WorkingSet.Relations.Contains("AuthObjRel"))
                {
                    try
                    {
                        // AuthObjRel links source and target auth objects by Identifier without
                        // constraints. When TargetcAuthObj is not loaded yet, the
                        // NullReferenceException is swallowed and the relation is left for
                        // PrepareTargetInfo, so whichever side is prepared second creates it.
                        WorkingSet.Relations.Add(
                            "AuthObjRel",
                            WorkingSet.Tables[m_csAuthObjTab].Columns["Identifier"],
                            WorkingSet.Tables["TargetcAuthObj"].Columns["Identifier"], false);
                    }
                    catch (NullReferenceException) { }
                }
                ReplicationTools.FillImportTableInfo(WorkingSet, SourceConnection);
            }
        }

        /// <summary>
        /// Fills import, relation and unique-constraint metadata from the target and loads target
        /// cAuthObj with its O-table relation. The AuthObjRel relation is added if the source side
        /// is already present. Only the single table cCombMRoleAuth is loaded, not its whole table
        /// set.
        /// </summary>
        private void PrepareTargetInfo()
        {
            if (TargetConnection != null)
            {
                ReplicationTools.FillImportTableInfo(WorkingSet, TargetConnection);
                ReplicationTools.FillTableRelInfo(WorkingSet, TargetConnection);
                ReplicationTools.FillUniqueContraintInfo(WorkingSet, TargetConnection);

                // Fill DataTables
                ReplicationTools.ClearTargetTableSet(WorkingSet, m_csAuthObjTab);
                ReplicationTools.LoadTargetTableSetForUpdate(WorkingSet, TargetConnection, m_csAuthObjTab);
                AddOTableRelation(m_csAuthObjTab, true);

                // Define relations                             
                if (!WorkingSet.Relations.Contains("AuthObjRel"))
                    try
                    {
                        WorkingSet.Relations.Add(
                            "AuthObjRel",
                            WorkingSet.Tables[m_csAuthObjTab].Columns["Identifier"],
                            WorkingSet.Tables["TargetcAuthObj"].Columns["Identifier"], false);
                    }
                    catch (NullReferenceException) { }
                ReplicationTools.ClearTargetTable(WorkingSet, m_csCMRATab);
                ReplicationTools.LoadTargetTableForUpdate(WorkingSet, TargetConnection, m_csCMRATab);
            }
        }

        /// <summary>
        /// Links a table's O table to the table on the primary key with constraints, so each table
        /// row needs its O row. Tables whose TableInfo NameO is empty get no relation. Example: X
        /// with NameO "XO" in the target namespace gives the relation "TargetXORelO" from TargetXO
        /// to TargetX. A table missing from TableInfo throws IndexOutOfRangeException.
        /// </summary>
        private void AddOTableRelation(string tableName, bool useTargetNameSpace)
        {
            string tableNameTarget = useTargetNameSpace ? "Target" + tableName : tableName;
            if (!WorkingSet.Relations.Contains(tableNameTarget + "RelO"))
            {
                DataRow tabInfo = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
                if (tabInfo["NameO"].ToString() != string.Empty)
                {
                    string pk_field = GetPKFieldName(tableName);
                    string tableNameO = (useTargetNameSpace ? "Target" : string.Empty) + tabInfo["NameO"].ToString();
                    string relName = tableNameO + "RelO";
                    if (!WorkingSet.Relations.Contains(relName))
                    WorkingSet.Relations.Add(
                        relName,
                        WorkingSet.Tables[tableNameO].Columns[pk_field],
                        WorkingSet.Tables[tableNameTarget].Columns[pk_field],
                        true);
                }
            }
        }

        /// <summary>
        /// Returns NameCS from TableInfo, or the name itself when that field is empty; a name
        /// absent from TableInfo throws IndexOutOfRangeException.
        /// </summary>
        private string GetName(string tableName)
        {
            DataRow tab = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
            if (tab["NameCS"].ToString() != string.Empty)
            {
                return tab["NameCS"].ToString();
            }
            return tableName;
        }

        /// <summary>
        /// Same lookup using NameOCS. Example: empty NameOCS for cRoleAuthObj returns
        /// "cRoleAuthObj".
        /// </summary>
        private string GetNameO(string tableName)
        {
            DataRow tab = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
            if (tab["NameOCS"].ToString() != string.Empty)
            {
                return tab["NameOCS"].ToString();
            }
            return tableName;
        }

        /// <summary>
        /// Same lookup using NameHCS, but it first requires a target connection.
        /// </summary>
        private string GetNameH(string tableName)
        {
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            DataRow tab = WorkingSet.Tables["TableInfo"].Select("Name = '" + tableName + "'")[0];
            if (tab["NameHCS"].ToString() != string.Empty)
            {
                return tab["NameHCS"].ToString();
            }
            return tableName;
        }

        /// <summary>
        /// cAuthObj is matched case-sensitively and gets a fixed key; every other table reads
        /// PKName from ContentTables.
        /// </summary>
        private string GetPKFieldName(string tableName)
        {
            if (tableName == m_csAuthObjTab)
            {
                return "IDAuthObj";
            }
            DataRow tab = WorkingSet.Tables["ContentTables"].Select("Name = '" + tableName + "'")[0];
            return tab["PKName"].ToString();
        }

        /// <summary>
        /// Maps a source auth-object id to the target id. Example: source id A with Identifier X,
        /// and the target already has Identifier X under id B, returns B without writing anything.
        /// With no match, the object is created in the target O table, cAuthObj and cCombMRoleAuth,
        /// and then committed and reloaded. A relation still empty after that throws
        /// ReplicationTargetAuthObjNotUpdatedException.
        /// </summary>
        private string UpdateTargetAuthObj(string sourceGuid)
        {
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            // The source row must exist; a missing id throws IndexOutOfRangeException.
            DataRow authRow = WorkingSet.Tables[m_csAuthObjTab].Select("IDAuthObj = '" + sourceGuid + "'")[0];
            if (authRow.GetChildRows("AuthObjRel").Length == 0)
            {
                var tabTargetAuthObj = WorkingSet.Tables["Target" + GetNameO(m_csAuthObjTab)];
                var newRow = tabTargetAuthObj.NewRow();
                newRow["IDAuthObj"] = ConvertField(tabTargetAuthObj.Columns["IDAuthObj"], authRow["IDAuthObj"]);
                tabTargetAuthObj.Rows.Add(newRow);
                
                var tabTargetcAuthObj = WorkingSet.Tables["TargetcAuthObj"];                
                AddRow(tabTargetcAuthObj, authRow);
                
                var tabTargetcCombiRoleAuth = WorkingSet.Tables["TargetcCombMRoleAuth"];
                newRow = tabTargetcCombiRoleAuth.NewRow();
                newRow["IDCombMRoleAuth"] = ConvertField(tabTargetcCombiRoleAuth.Columns["IDAuthObj"], authRow["IDAuthObj"]);
                tabTargetcCombiRoleAuth.Rows.Add(newRow);

                // Saving and reloading the target tables is what lets GetChildRows see the new
                // target row, since the relation matches by Identifier.
                RefreshTargetcAuthObjInfo();
                if (authRow.GetChildRows("AuthObjRel").Length == 0)
                {
                    throw new ReplicationTargetAuthObjNotUpdatedException(GetType(), authRow["Identifier"].ToString());
                }               
            }
            return authRow.GetChildRows("AuthObjRel")[0]["IDAuthObj"].ToString();
        }

        /// <summary>
        /// Saves and reloads cCombMRoleAuth, then the auth-object O table, then cAuthObj,
        /// re-pointing one adapter before each step. A failure in the first step is logged and
        /// followed by a reload; failures in the later steps propagate to the caller.
        /// </summary>
        private void RefreshTargetcAuthObjInfo()
        {
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(GetType());
            }
            IDataAdapterProxy da = TargetConnection.GetDataAdapter("SELECT * FROM cCombMRoleAuth");
            ICommandBuilderProxy cb = TargetConnection.GetCommandBuilder(da);
            try
            {
                da.Update(WorkingSet, "TargetcCombMRoleAuth");
                da.Fill(WorkingSet, "TargetcCombMRoleAuth");
            }
            catch (Exception ex)
            {
                da.Fill(WorkingSet, "TargetcCombMRoleAuth");
                ApplicationContext.Log.Debug(GetType(), 2600, "PermissionAndSettingsReplication.RefreshTargetcAuthObjInfo: " + ex.ToString());
            }

            da.SelectCommand.CommandText = "SELECT * FROM " + GetNameO(m_csAuthObjTab);
            cb.RefreshSchema();
            da.Update(WorkingSet, ("Target" + GetNameO(m_csAuthObjTab)));
            da.Fill(WorkingSet, ("Target" + GetNameO(m_csAuthObjTab)));
            da.SelectCommand.CommandText = "SELECT * FROM cAuthObj";
            cb.RefreshSchema();
            da.Update(WorkingSet, "TargetcAuthObj");
            da.Fill(WorkingSet, "TargetcAuthObj");
        }

        /// <summary>
        /// Adds each row through AddRow in array order; an empty array adds nothing.
        /// </summary>
        private void AddRows(DataTable targetTable, DataRow[] sourceRows)
        {
            foreach (DataRow row in sourceRows)
            {
                AddRow(targetTable, row);
            }
        }

        #endregion privates
    }
}
