namespace ZalneZa.Repository.Replication
{
    using global::ZalneZa.Common.Database;
    using global::ZalneZa.Common.Database.Commands;
    using global::System;
    using global::System.Collections.Specialized;
    using global::System.Data;
    using global::System.IO;
    using global::System.Text;
    using global::System.Xml;
    using Common;
    using Common.Exceptions;
    using Common.Replication;
    using ICSharpCode.SharpZipLib.Zip;
    using Connector;
    using ObjectId = global::ZalneZa.Common.ObjectId;

    /// <summary>
    /// Static helpers for replication. All state lives in the DataSet passed in, so callers control
    /// which tables and relations are present between calls.
    /// </summary>
    internal class ReplicationTools
    {
        #region Constants

        internal const string ContentFile = "Content.xml";
        internal const string InformationFile = "Information.xml";

        public const string TablesInfoTab               = "TableInfo";
        public const string CheckoutTab                 = "sCheckout";
        public const string ObjInitialTab               = "sObjInitial";
        private const string UserInfoTab                = "cUser";
        private const string UserInfoIDField            = "Name";
        private const string UserInfoDescriptionField   = "Description";
        private const string UserInfoGuidField          = "IDUser";
        private const string SourceUserTab              = "SourceUser";
        private const string TargetUserTab              = "TargetUser";
        private const string SourceTargetUserRel        = "UserRel";
        private const string CheckoutUserRel            = "COUserRel";
        private const string StampActorRel              = "StampActorRel";
        public const string SsoLinkTab                  = "sSsoLink";
        public const string TargetNameSpacePrefix       = "Target";
        public const string TableRelTab                 = "TableRelations";
        public const string ImportTablesTab             = "ContentTables";
        private const string VersionTable               = "sVersion";
        private const string DBVersionTable             = "sObjStore";
        private const string SelectSchemaVersion        = "Name='Schema Version'";
        private const string VersionColumn              = "Version";
        public const string TABLE_OBJECTINFO            = "ObjectInfo";
        public const string TABLE_OBJECTEXTPROPINFO     = "ObjectExtInfo";

        internal const string sTabName                  = "Name";
        internal const string sTabNameO                 = "NameO";
        internal const string sTabNameH                 = "NameH";
        internal const string sTabNameX                 = "NameX";
        internal const string sTabNameY                 = "NameY";

        internal const string sTabName_CS               = "NameCS";
        internal const string sTabNameO_CS              = "NameOCS";
        internal const string sTabNameH_CS              = "NameHCS";
        internal const string sTabNameX_CS              = "NameXCS";
        internal const string sTabNameY_CS              = "NameYCS";
        const string m_RelationView = "TableRelations";
        private const string SSOSubSysName              = "SSO";
        private const string SharedMediaSubSysName      = "SharedMedia";
        public const string UCInfoTab                   = "UniqueFields";
        public const string StampActorField             = "StampActor";
        public const string ABookingNumberTab           = "aBookingNumber";
        #endregion

        #region Constructor

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Collection of strings containins all of the tables the should not be replicated.
        /// </summary>
        public static readonly System.Collections.Generic.List<string> ExcludeFromReplication = new System.Collections.Generic.List<string> { "CPERM", "OPERM", "CSETTING", "OPROPDEFSET" };
        public static readonly System.Collections.Generic.HashSet<string> InitialObjectsTabs = new System.Collections.Generic.HashSet<string> { "CCOMBMODELROLE", "COCOMBREPROLE" };
        public static readonly DatabaseVersion MinimumRepositoryVersionForPostgres = new DatabaseVersion("1.14.1.1");

        #endregion Properties

        #region Helper methods

        public static void ReconcileCheckoutUserGuids(DataSet infoSource, IReplicationConnect targetConn)
        {
            // add relation between 'SourceUser' and 'sCheckout' table
            AddCheckoutSourceUserRel(infoSource);
            ReconcileUserGuids(infoSource, targetConn, CheckoutTab, UserInfoGuidField, CheckoutUserRel);
            // The relation is removed again so a later call can add it to a fresh table without a
            // name clash.
            infoSource.Relations.Remove(CheckoutUserRel);
        }

        public static void ReconcileStampActorUserGuids(DataSet infoSource, IReplicationConnect targetConn, string tableName)
        {
            if (!infoSource.Tables.Contains(SourceUserTab))
            {
                throw new ReplicationSourceUserTableMissingException(typeof(ReplicationTools), SourceUserTab);
            }

            // add stamp actor relation between 'SourceUser' and given table
            infoSource.Relations.Add(StampActorRel, infoSource.Tables[SourceUserTab].Columns[UserInfoGuidField], infoSource.Tables[tableName].Columns[StampActorField], false);

            ReconcileUserGuids(infoSource, targetConn, tableName, StampActorField, StampActorRel);

            // The temporary relation is dropped so the next table can reuse the same relation
            // name.
            infoSource.Relations.Remove(StampActorRel);
        }

        // load the source table tagging the row 'RowState' to be inserted into a target table
        public static void LoadSourceTableSetAsNew(DataSet infoTarget, IReplicationConnect infoConn, string tableBaseName)
        {
            LoadTableSet(infoTarget, infoConn, tableBaseName, false, true, false);
        }

        // load the source table tagging the row 'RowState' to be updated into a target table
        public static void LoadSourceTableForUpdate(DataSet infoTarget, IReplicationConnect infoConn, string tableName)
        {
            LoadTable(infoTarget, infoConn, tableName, false, false, false);
        }

        // load the empty source table tagging the row 'RowState' to be updated into a target table
        public static DataSet LoadEmptySourceTableForUpdate(IReplicationConnect infoConn, string tableName)
        {
            // The 1=0 filter returns no rows and yields only the column layout, which serves as an
            // empty update template.
            string sql = "select * from " + tableName + " where 1=0";
            return LoadTable(infoConn, tableName, sql, false, false);
        }

        // load the source table tagging the row 'RowState' to be inserted into a target table
        public static void LoadSourceTableAsNew(DataSet infoTarget, IReplicationConnect infoConn, string tableName)
        {
            LoadTable(infoTarget, infoConn, tableName, false, true, false);
        }

        // load the source table tagging the row 'RowState' to be inserted into a target table
        public static DataSet LoadSourceTableAsNew(IReplicationConnect infoConn, string tableName, string sql)
        {
            return LoadTable(infoConn, tableName, sql, true, false);
        }

        // load a table for update into the target namespace
        public static void LoadTargetTableSetForUpdate(DataSet infoTarget, IReplicationConnect infoConn, string tableBaseName)
        {
            LoadTableSet(infoTarget, infoConn, tableBaseName, true, false, false);
        }

        // load a table for update into the target namespace
        public static void LoadTargetTableForUpdate(DataSet infoTarget, IReplicationConnect infoConn, string tableName)
        {
            LoadTable(infoTarget, infoConn, tableName, true, false, false);
        }

        // load a table as a new table into the target namespace
        public static void LoadTargetTableAsNew(DataSet infoTarget, IReplicationConnect infoConn, string tableName)
        {
            LoadTable(infoTarget, infoConn, tableName, true, true, true);
        }

        // clears the rows and tables
        public static void ClearSourceTableSet(DataSet infoTarget, string tableBaseName)
        {
            ClearTableSet(infoTarget, tableBaseName, false);
        }

        // clears the rows and tables in the target namespace
        public static void ClearTargetTableSet(DataSet infoTarget, string tableBaseName)
        {
            ClearTableSet(infoTarget, tableBaseName, true);
        }

        // clears the rows and tables in the target namespace
        public static void ClearTargetTable(DataSet infoTarget, string tableName)
        {
            ClearTable(infoTarget, tableName, true);
        }

        // double quotation marks in the specified string
        public static string DoubleQuotation(string value)
        {
            // Only single quotes are doubled, for use inside SQL string literals. Other characters
            // pass through unchanged.
            return value.Replace("'", "''");
        }

        private static void ReconcileUserGuids(DataSet infoSource, IReplicationConnect targetConn, string sourceTable, string sourceUserField, string sourceUserRel)
        {
            // get target user info
            FillTargetUserInfo(infoSource, targetConn);

            // add relation between 'SourceUser' and 'TargetUser' tables
            AddSourceTargetUserRel(infoSource);

            // set 'sCheckout.IDUser' per the user name in the target database
            foreach (DataRow rowCheckout in infoSource.Tables[sourceTable].Rows)
            {
                // Rows whose user GUID has no match in SourceUser get a null parent and are left
                // unchanged.
                DataRow rowSource = rowCheckout.GetParentRow(sourceUserRel);
                if (rowSource != null)
                {
                    // if there is no 'static child' then create new row in 'TargetUser' with same 'Name'/'Description' as 'SourceUser'
                    // and give it a new GUID and then update the Target database and fill the table again
                    if (rowSource.GetChildRows(SourceTargetUserRel).Length == 0)
                    {
                        DataTable infoTargetUser = infoSource.Tables[TargetUserTab];
                        DataRow newRow = infoTargetUser.NewRow();
                        newRow[UserInfoGuidField] = ObjectId.NewId().ToString();
                        newRow[UserInfoIDField] = rowSource[UserInfoIDField];
                        newRow[UserInfoDescriptionField] = rowSource[UserInfoDescriptionField];
                        infoTargetUser.Rows.Add(newRow);

                        // update cUser in target database
                        using (IDataAdapterProxy adapter = targetConn.GetDataAdapter("SELECT * FROM cUser"))
                        {
                            // The command builder is attached so Update can generate the INSERT
                            // for the new cUser row. Refilling afterwards picks up the values the
                            // database stored.
                            targetConn.GetCommandBuilder(adapter);
                            adapter.Update(infoSource, TargetUserTab);
                            adapter.Fill(infoSource, TargetUserTab);
                        }

                        // If the insert did not make a matching Name visible after the refill,
                        // processing stops instead of assigning a null GUID.
                        if (rowSource.GetChildRows(SourceTargetUserRel).Length == 0)
                        {
                            // raise an exception if the static child of target is still missing
                            throw new ReplicationTargetUserNotUpdatedException(typeof(ReplicationTools), rowSource[UserInfoIDField].ToString());
                        }
                    }

                    // assign new 'IDUser'
                    object newUserGuidValue = rowSource.GetChildRows(SourceTargetUserRel)[0][UserInfoGuidField];
                    rowCheckout[sourceUserField] = newUserGuidValue;
                }
            }
        }

        /// <summary>
        /// Load a table set from the appropriate connection into the namespace 'infoTarget' and if 'useTargetNameSpace'  then
        /// it will be named 'TargetxxxY' otherwise 'xxxY', where xxx is the table base name.
        /// </summary>
        /// <param name="infoTarget">              The name space to which the table set will be added.</param>
        /// <param name="infoConn">                The connection to be used.</param>
        /// <param name="tableBaseName">           The base name of the table.</param>
        /// <param name="useTargetNameSpace">      Set to true to set the name space to <c>"Target"</c>.</param>
        /// <param name="freshFill">               Set to true to reset change tracking.</param>
        /// <param name="unlockIdentityCols">      Determines if we unlock identity columns, needed when we want to insert rows into identity columns.</param>
        private static void LoadTableSet(DataSet infoTarget, IReplicationConnect infoConn, string tableBaseName, bool useTargetNameSpace, bool freshFill, bool unlockIdentityCols)
        {
            // find the appropriate table set names
            FillTableInfo(infoTarget, infoConn);
            // The [0] index throws if TableInfo has no row with this base name. A quote in the
            // name would also break the filter expression, because it is not doubled here.
            DataRow rowTable = infoTarget.Tables[TablesInfoTab].Select(string.Format("Name = '{0}'", tableBaseName))[0];

            // replicate the tables if they exists
            LoadTable(infoTarget, infoConn, rowTable[sTabNameO_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
            // The five variants load in a fixed order, O, base, X, H, Y. A variant column holding
            // an empty string is skipped by LoadTable.
            LoadTable(infoTarget, infoConn, rowTable[sTabName_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
            LoadTable(infoTarget, infoConn, rowTable[sTabNameX_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
            LoadTable(infoTarget, infoConn, rowTable[sTabNameH_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
            LoadTable(infoTarget, infoConn, rowTable[sTabNameY_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
        }

        /// <summary>
        /// Load the specified table from the specified connection into the namespace 'infoTarget' and if 'useTargetNameSpace' then
        /// the table 'Y' will be named 'TargetY'.
        /// </summary>
        /// <param name="infoTarget">          The name space to which the table will be added.</param>
        /// <param name="infoConn">            The connection to be used.</param>
        /// <param name="tableName">           The name of the table.</param>
        /// <param name="useTargetNameSpace">  Set to true to set the name space to <c>"Target"</c>.</param>
        /// <param name="freshFill">           Set to true to reset change tracking.</param>
        /// <param name="unlockIdentityCols">  if set to <c>true</c> [unlock identity cols].</param>
        private static void LoadTable(DataSet infoTarget, IReplicationConnect infoConn, string tableName, bool useTargetNameSpace, bool freshFill, bool unlockIdentityCols)
        {
            if (tableName != string.Empty)
            {
                using (var adapter = infoConn.GetDataAdapter("select * from " + tableName))
                {
                    adapter.MissingSchemaAction = MissingSchemaAction.Add;
                    // With freshFill the rows keep the Added state, so a later adapter Update
                    // inserts them rather than treating them as unchanged.
                    adapter.AcceptChangesDuringFill = !freshFill;

                    // fill the table and all its relations
                    string localTableName = useTargetNameSpace ? TargetNameSpacePrefix + tableName : tableName;
                    adapter.Fill(infoTarget, localTableName);
                    if (unlockIdentityCols)
                    {
                        foreach (DataColumn col in infoTarget.Tables[localTableName].Columns)
                        {
                            if (col.AutoIncrement)
                            {
                                // AutoIncrement is cleared so loaded identity values can be kept
                                // and inserted as they are. ReadOnly is cleared so those values
                                // can be assigned.
                                col.AutoIncrement = false;
                                col.ReadOnly = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load the specified table from the specified connection into the namespace 'infoTarget' and if 'useTargetNameSpace' then
        /// the table 'Y' will be named 'TargetY'.
        /// </summary>
        /// <param name="infoTarget">          The name space to which the table will be added.</param>
        /// <param name="infoConn">            The connection to be used.</param>
        /// <param name="tableName">           The name of the table.</param>
        /// <param name="freshFill">           Set to true to reset change tracking.</param>
        /// <param name="unlockIdentityCols">  if set to <c>true</c> [unlock identity cols].</param>
        private static void LoadTable(DataSet infoTarget, IReplicationConnect infoConn, string tableName, string sql, bool freshFill, bool unlockIdentityCols)
        {
            if (tableName != string.Empty)
            {
                using (var adapter = infoConn.GetDataAdapter(sql))
                {
                    adapter.MissingSchemaAction = MissingSchemaAction.Add;
                    adapter.AcceptChangesDuringFill = !freshFill;

                    // fill the table and all its relations
                    string localTableName = tableName;
                    adapter.Fill(infoTarget, localTableName);
                    if (unlockIdentityCols)
                    {
                        foreach (DataColumn col in infoTarget.Tables[localTableName].Columns)
                        {
                            if (col.AutoIncrement)
                            {
                                col.AutoIncrement = false;
                                col.ReadOnly = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load the specified table.
        /// </summary>
        /// <param name="infoConn">            The connection to be used.</param>
        /// <param name="tableName">           The name of the table.</param>
        /// <param name="freshFill">           Set to true to reset change tracking.</param>
        /// <param name="unlockIdentityCols">  if set to <c>true</c> [unlock identity cols].</param>
        private static DataSet LoadTable(IReplicationConnect infoConn, string tableName, string sql, bool freshFill, bool unlockIdentityCols)
        {
            DataSet infoTarget = null;
            if (tableName != string.Empty)
            {
                // The DataSet is named after the table. When tableName is empty, null is returned.
                infoTarget = new DataSet(tableName);
                using (var adapter = infoConn.GetDataAdapter(sql))
                {
                    adapter.MissingSchemaAction = MissingSchemaAction.Add;
                    adapter.AcceptChangesDuringFill = !freshFill;

                    // Fill the schema and remove all relations.
                    adapter.FillSchema(infoTarget, SchemaType.Source, tableName);

                    adapter.Fill(infoTarget, tableName);

                    if (unlockIdentityCols)
                    {
                        foreach (DataColumn col in infoTarget.Tables[tableName].Columns)
                        {
                            if (col.AutoIncrement)
                            {
                                col.AutoIncrement = false;
                                col.ReadOnly = false;
                            }
                        }
                    }
                }
            }
            return infoTarget;
        }

        /// <summary>
        /// Removes all of the specified data table and relations from the specified DataSet.
        /// </summary>
        /// <param name="infoTarget">          The data set the holds the table.</param>
        /// <param name="tableBaseName">       The base name of the table to be removed.</param>
        /// <param name="useTargetNameSpace">  Set to true to set the name space to <c>"Target"</c>.</param>
        private static void ClearTableSet(DataSet infoTarget, string tableBaseName, bool useTargetNameSpace)
        {
            // Find the appropriate table set names
            DataRow rowTable = infoTarget.Tables[TablesInfoTab].Select(string.Format("Name = '{0}'", tableBaseName))[0];

            ClearTable(infoTarget, rowTable[sTabNameO_CS].ToString(), useTargetNameSpace);
            ClearTable(infoTarget, rowTable[sTabName_CS].ToString(), useTargetNameSpace);
            ClearTable(infoTarget, rowTable[sTabNameX_CS].ToString(), useTargetNameSpace);
            ClearTable(infoTarget, rowTable[sTabNameH_CS].ToString(), useTargetNameSpace);
            ClearTable(infoTarget, rowTable[sTabNameY_CS].ToString(), useTargetNameSpace);
        }

        /// <summary>
        /// Removes the specified data table and all of its relations from the specified DataSet.
        /// </summary>
        /// <param name="infoTarget">          The data set the holds the table.</param>
        /// <param name="tableName">           The name of the table to be removed.</param>
        /// <param name="useTargetNameSpace">  Set to true to set the name space to <c>"Target"</c>.</param>
        private static void ClearTable(DataSet infoTarget, string tableName, bool useTargetNameSpace)
        {
            if (tableName != string.Empty)
            {
                string localTableName = useTargetNameSpace ? TargetNameSpacePrefix + tableName : tableName;

                if (infoTarget.Tables.Contains(localTableName))
                {
                    // Disposing the table after it is removed means callers must not keep
                    // references to it.
                    using (DataTable tableToRemove = infoTarget.Tables[localTableName])
                    {
                        // removed all of the child relations constraints
                        foreach (DataRelation rel in tableToRemove.ChildRelations)
                        {
                            if (rel.ChildTable.Constraints.Contains(rel.RelationName))
                            {
                                rel.ChildTable.Constraints.Remove(rel.RelationName);
                            }
                        }

                        // remove all relations
                        tableToRemove.ParentRelations.Clear();
                        tableToRemove.ChildRelations.Clear();

                        // remove the table
                        infoTarget.Tables.Remove(localTableName);
                    }
                }
            }
        }

        public static StringCollection FillDeleteDependencyInfo(ReplicationArea area, IReplicationConnect infoConn)
        {
            return FillTableDependcyInfo(DependencyOrder.TopDown, area, infoConn);
        }

        public static StringCollection FillImportDependencyInfo(ReplicationArea area, IReplicationConnect infoConn)
        {
            return FillTableDependcyInfo(DependencyOrder.BottumUp, area, infoConn);
        }

        /// <summary>
        /// Walks TableRelations level by level from an anchor set. BottumUp gives the order for
        /// import and TopDown the order for deletion. Example: for A→B→C with BottumUp, Level0 is
        /// {C}, Level1 is {B} and Level2 is {A}. Reading the levels backwards gives A, B, C.
        /// </summary>
        private static StringCollection FillTableDependcyInfo(DependencyOrder direction, ReplicationArea area, IReplicationConnect infoConn)
        {
            // build the table deleting/replicating order information 
            StringCollection keyList = new StringCollection();

            string areaClause;
            string recursionClause;
            string anchorClause;

            if (direction == DependencyOrder.BottumUp)
            {
                if (area == ReplicationArea.SingleSignOn)
                {
                    areaClause = " and BaseSubSys = 'SSO'";
                }
                else if (area == ReplicationArea.Metadata)
                {
                    areaClause = " and (BaseSubSys != 'SSO' or BaseSubSys is null)";
                }
                else
                {
                    if (area == ReplicationArea.ProjectSharedMedia)
                    {
                        // SharedMedia gets no relational order for import. It returns an empty
                        // list, so the OCUSTOMSSO and other additions below are skipped.
                        return keyList;
                    }

                    areaClause = string.Empty;
                }

                recursionClause = string.Format("select distinct ParentTable as Name from {0} where BaseTable in ( ", m_RelationView);
                anchorClause = string.Format("select distinct BaseTable as Name from {0} where BaseTable not in (select ParentTable from {0} )", m_RelationView) + areaClause;
            }
            else
            {
                if (area == ReplicationArea.SingleSignOn)
                {
                    areaClause = " and (ParentSubSys = 'SSO' or UPPER(ParentTable) = 'OCOMBAUTHOBJ')";
                }
                else if (area == ReplicationArea.Metadata)
                {
                    areaClause = " and (ParentSubSys  != 'SSO' or ParentSubSys is null) and UPPER(ParentTable) != 'OCOMBAUTHOBJ'";
                }
                else
                {
                    areaClause = string.Empty;
                }

                recursionClause = string.Format("select distinct BaseTable as Name from {0} where ParentTable in ( ", m_RelationView);
                anchorClause = string.Format("select distinct ParentTable as Name from {0} where ParentTable not in (select BaseTable from {0} )", m_RelationView) + areaClause;
            }

            using (DataSet ds = new DataSet())
            {
                // create the ordered tables
                using (var adapter = infoConn.GetDataAdapter(anchorClause))
                {
                    // create the anchor table
                    adapter.Fill(ds, "Level0");

                    // create the recursive table from the anchor
                    int i = 0;
                    var seenNames = new System.Collections.Generic.HashSet<string>();
                    // The loop stops when a level returns no rows, or, for a cycle in
                    // TableRelations, when the level number reaches the count of distinct names.
                    while (ds.Tables[i].Rows.Count > 0)
                    {
                        StringBuilder strSelectName = new StringBuilder(4096);

                        foreach (DataRow row in ds.Tables[i].Rows)
                        {
                            // add the key values
                            strSelectName.Append(", '" + DoubleQuotation(row["Name"].ToString()) + "'");
                            seenNames.Add(row["Name"].ToString());
                        }
                        if (i >= seenNames.Count)
                        {
                            break;
                        }

                        // Strips the leading ", " left by the first append. This is only reached
                        // when the level has at least one row.
                        strSelectName.Remove(0, 2);

                        // set the recursive from clause
                        adapter.SelectCommand.CommandText = recursionClause + strSelectName.ToString() + ")";

                        // fill the recursive elements
                        i++;
                        adapter.Fill(ds, string.Format("Level{0}", i));

                    }
                }

                // build the list of items in descending order with duplicates removed
                string strValue;

                // Levels are read deepest first, and a duplicate keeps its deepest position. Names
                // in ExcludeFromReplication are compared in upper case.
                for (int i = ds.Tables.Count - 1; i >= 0; i--)
                {
                    foreach (DataRow row in ds.Tables[i].Rows)
                    {
                        strValue = row["Name"].ToString();
                        if (!keyList.Contains(strValue) && !ExcludeFromReplication.Contains(strValue.ToUpperInvariant()))
                        {
                            keyList.Add(strValue);
                        }
                    }
                }
            }

            // These fixed tables go at the end of the list after the computed order. Each is added
            // only once.
            if (area != ReplicationArea.Metadata)
            {
                // SSO/SHAREDMEDIA replication areas does include the 'OCUSTOMSSO' object type
                if (!keyList.Contains("OCUSTOMSSO"))
                {
                    keyList.Add("OCUSTOMSSO");
                }
            }

            if (area == ReplicationArea.SingleSignOn || area == ReplicationArea.Repository)
            {
                // SSO/ALLDATA replication area does include the 'OSETTING' table
                if (!keyList.Contains("OSETTING"))
                {
                    keyList.Add("OSETTING");
                }
            }

            if (area == ReplicationArea.SingleSignOn || area == ReplicationArea.Repository)
            {
                // SSO/ALLDATA replication area does include the 'SSSOLINK' table
                if (!keyList.Contains("SSSOLINK"))
                {
                    keyList.Add("SSSOLINK");
                }
            }
            
            
            if (area == ReplicationArea.Metadata || area == ReplicationArea.Repository)
            {
                // NONSSO/ALLDATA replication area does include the 'aBookingNumber' table
                if (!keyList.Contains(ABookingNumberTab))
                {
                    keyList.Add(ABookingNumberTab);
                }
            }

            

            return keyList;
        }

        /* Version Handling */
        public static void AddVersionInfo(DataSet info, IReplicationConnect conn)
        {
            if (!info.Tables.Contains(VersionTable))
                LoadSourceTableForUpdate(info, conn, VersionTable);
            if (!info.Tables.Contains(DBVersionTable))
                LoadSourceTableForUpdate(info, conn, DBVersionTable);
        }

        public static DatabaseVersion HighestSourceVersion(DataSet info)
        {
            try
            {
                DataRow[] vrows = info.Tables[DBVersionTable].Select(SelectSchemaVersion);
                return new DatabaseVersion(vrows[0][VersionColumn].ToString());
            }
            catch (Exception)
            {
                return new DatabaseVersion(0, 0, 0, 0);
            }
        }

        public static DatabaseVersion HighestTargetVersion(IReplicationConnect conn)
        {
            using (DataSet info = new DataSet())
            {
                try
                {
                    if (!info.Tables.Contains("TargetsObjStore"))
                    {
                        // LoadTargetTableForUpdate adds the "Target" prefix, so sObjStore is
                        // loaded as TargetsObjStore.
                        LoadTargetTableForUpdate(info, conn, DBVersionTable);
                    }
                    DataRow[] vrows = info.Tables["TargetsObjStore"].Select(SelectSchemaVersion);
                    return new DatabaseVersion(vrows[0][VersionColumn].ToString());
                }
                catch (Exception)
                {
                }
            }
            return new DatabaseVersion(0, 0, 0, 0);
        }

        public static void CheckVersion(DataSet sourceInfo, IReplicationConnect targetConn)
        {
            DatabaseVersion vs = HighestSourceVersion(sourceInfo);
            DatabaseVersion vd = HighestTargetVersion(targetConn);
            if (vs != vd)
                throw new ReplicationContentReplicationVersionMismatchException(typeof(ReplicationTools));
        }

        // add the source user table
        public static void FillSourceUserInfo(DataSet infoTarget, IReplicationConnect infoConn)
        {
            ClearTable(infoTarget, SourceUserTab, false);
            using (IDataAdapterProxy adapter = infoConn.GetDataAdapter("select * from " + UserInfoTab))
            {
                adapter.MissingSchemaAction = MissingSchemaAction.Add;

                adapter.Fill(infoTarget, SourceUserTab);
            }
        }

        // add the target user table
        public static void FillTargetUserInfo(DataSet infoTarget, IReplicationConnect infoConn)
        {
            ClearTable(infoTarget, TargetUserTab, false);
            using (IDataAdapterProxy adapter = infoConn.GetDataAdapter("select * from " + UserInfoTab))
            {
                adapter.MissingSchemaAction = MissingSchemaAction.Add;

                adapter.Fill(infoTarget, TargetUserTab);
            }
        }

        // create a relation between the source and target user tables
        public static void AddSourceTargetUserRel(DataSet infoTarget)
        {
            if (!infoTarget.Tables.Contains(SourceUserTab))
            {
                throw new ReplicationSourceUserTableMissingException(typeof(ReplicationTools), SourceUserTab);
            }

            if (!infoTarget.Tables.Contains(TargetUserTab))
            {
                throw new ReplicationTargetUserTableMissingException(typeof(ReplicationTools), TargetUserTab);
            }

            if (!infoTarget.Relations.Contains(SourceTargetUserRel))
            {
                // Users are joined on Name without constraints, so a source user can have zero
                // target matches or several.
                infoTarget.Relations.Add(SourceTargetUserRel, infoTarget.Tables[SourceUserTab].Columns["Name"], infoTarget.Tables[TargetUserTab].Columns["Name"], false);
            }
        }

        // add the table info table
        public static void FillTableInfo(DataSet infoTarget, IReplicationConnect infoConn)
        {
            ClearTable(infoTarget, TablesInfoTab, false);
            using (var adapter = infoConn.GetDataAdapter("select * from " + TablesInfoTab))
            {
                // AddWithKey brings in the primary key, which Select and row lookups on TableInfo
                // depend on.
                adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                adapter.Fill(infoTarget, TablesInfoTab);
            }
        }

        // add the table relations table
        public static void FillTableRelInfo(DataSet infoTarget, IReplicationConnect infoConn)
        {
            ClearTable(infoTarget, m_RelationView, false);
            using (var adapter = infoConn.GetDataAdapter("select * from " + m_RelationView))
            {
                adapter.Fill(infoTarget, m_RelationView);
            }
        }

        // add the contenttable info table
        public static void FillImportTableInfo(DataSet infoTarget, IReplicationConnect infoConn)
        {
            ClearTable(infoTarget, ImportTablesTab, false);
            using (var adapter = infoConn.GetDataAdapter("select * from " + ImportTablesTab))
                adapter.Fill(infoTarget, ImportTablesTab);
        }

        //add unique constraint table
        public static void FillUniqueContraintInfo(DataSet infoTarget, IReplicationConnect infoConn)
        {
            ClearTable(infoTarget, UCInfoTab, false);
            using (var adapter = infoConn.GetDataAdapter("select * from " + UCInfoTab))
                adapter.Fill(infoTarget, UCInfoTab);
        }

        public static void RunSQLStatement(IReplicationConnect infoConn, string sqlStatement)
        {
            using (DatabaseCommand command = infoConn.CreateCommand(sqlStatement, CommandType.Text))
            {
                command.ExecuteNonQuery();
            }
        }

        private static void AddCheckoutSourceUserRel(DataSet infoTarget)
        {
            if (!infoTarget.Tables.Contains(CheckoutTab))
            {
                throw new ReplicationCheckoutTableMissingException(typeof(ReplicationTools));
            }

            if (!infoTarget.Tables.Contains(SourceUserTab))
            {
                throw new ReplicationSourceUserTableMissingException(typeof(ReplicationTools), SourceUserTab);
            }

            if (!infoTarget.Relations.Contains(CheckoutUserRel))
            {
                infoTarget.Relations.Add(CheckoutUserRel, infoTarget.Tables[SourceUserTab].Columns[UserInfoGuidField], infoTarget.Tables[CheckoutTab].Columns[UserInfoGuidField], false);
            }
        }

        public static DataSet LoadCompressedStream(Stream input, string fileComment)
        {
            DataSet info = new DataSet();
            try
            {
                using (ZipInputStream inputStream = new ZipInputStream(input))
                {
                    // Only the first zip entry is read. Any further entries are ignored.
                    inputStream.GetNextEntry();
                    info = LoadStream(inputStream);
                    inputStream.Close();
                }
            }
            catch(ReplicationInvalidImportFileException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The exception is rebuilt as the same type using its message constructor. A type
                // without a (string) constructor throws from here instead, and the original stack
                // trace is lost.
                Exception exOut = (Exception)Activator.CreateInstance(ex.GetType(), string.Format("Error reading input stream: {0}", ex.Message));
                throw exOut;
            }
            return info;
        }

        public static DataSet LoadStream(Stream input)
        {
            DataSet info = new DataSet();
            try
            {
                // DTD processing and external resolution are turned off while the imported XML is
                // read.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(input, settings))
                {
                    info.ReadXml(reader, XmlReadMode.ReadSchema);
                }
            }
            catch (Exception ex)
            {
                Exception exOut = (Exception)Activator.CreateInstance(ex.GetType(), string.Format("Error reading input stream: {0}", ex.Message));
                throw exOut;
            }
            return info;
        }

        public static void SaveCompressedStream(DataSet info, Stream output, string fileComment)
        {
            try
            {
                ZipOutputStream outputStream = new ZipOutputStream(output);
                if (outputStream != null)
                {
                    // Zip64 is forced on because the size of the content entry is not known in
                    // advance.
                    outputStream.UseZip64 = UseZip64.On;
                    outputStream.SetComment(fileComment);
                    ZipEntry entry = new ZipEntry(ContentFile);
                    outputStream.PutNextEntry(entry);
                    SaveStream(info, outputStream);
                    // Finish writes the zip trailer without closing the caller's stream. The
                    // stream is left open for the caller to own.
                    outputStream.Finish();
                }
            }
            catch (Exception ex)
            {
                Exception exOut = (Exception)Activator.CreateInstance(ex.GetType(), string.Format("Error writing to output stream: {0}", ex.Message));
                throw exOut;
            }
        }

        public static void SaveStream(DataSet info, Stream output)
        {
            info.WriteXml(output, XmlWriteMode.WriteSchema);
        }

        public static string ObjTypeSelect(ProviderType dataBaseType, ReplicationArea area)
        {
            // SqlServer uses an INNER JOIN, so the filter opens a WHERE clause. Other providers
            // already have a WHERE in the join, so they append with AND.
            string where = dataBaseType == ProviderType.SqlServer ? " WHERE " : " AND ";

            if (area == ReplicationArea.SingleSignOn)
            {
                where += string.Format("SU.Name = '{0}'", SSOSubSysName);
            }
            else if (area == ReplicationArea.Metadata)
            {
                where += string.Format("SU.Name != '{0}'", SSOSubSysName);
            }
            else if (area == ReplicationArea.ProjectSharedMedia)
            {
                where += string.Format("SU.Name = '{0}'", SharedMediaSubSysName);
            }
            else
                where = string.Empty;
            
            string select;
            if (dataBaseType == ProviderType.SqlServer)
            //NOTE: The whole sentence is case sensitive, leave the case of OT/SU/IDObjType/IDSubsystem as they are, it won't impact sqlserver, 
            //but the other providers like Oracle/Postgres and etc. are. 
            {
                select = "SELECT OT.IDObjType FROM sObjType OT INNER JOIN sSubsystem SU ON OT.IDSubsystem = SU.IDSubsystem ";
            }
            else
            {
                select = "SELECT OT.IDObjType FROM sObjType OT, sSubsystem SU WHERE OT.IDSubsystem = SU.IDSubsystem ";
            }

            return select + where;
        }

        /// <summary>
        /// Builds the permission cache synchronization SQL.
        /// </summary>
        /// <param name="dataBaseType">Type of the data base.</param>
        /// <returns>A sql which syncronizes a permission cache.</returns>
        public static string PermissionCacheSynchronization(ProviderType dataBaseType)
        {
            string sql = string.Empty;

            // Only supported on SQL Server
            if (dataBaseType == ProviderType.SqlServer)
            {
                sql = " -- initialize the report/folder view permission cache\r\n" 
                    + " begin\r\n"
                    + "     exec sfSyncViewPermCache @IDRole=null, @IDCombRep=null\r\n"
                    + "     exec sfSyncView2PermCache @IDAuthObj=null, @IDCombRep=null\r\n"
                    + " end\r\n";
            }
            return sql;
        }
        #endregion

        private enum DependencyOrder { BottumUp, TopDown } 
    }
}
