/*
 * Moves table data between a source and a target database through IReplicationConnect, holding
 * rows in a caller-owned DataSet in which copies of target tables carry a "Target" prefix. User
 * references are rewritten by matching user names between the source and target cUser tables, and
 * a target user is inserted when no name matches. Import and delete order is worked out level by
 * level from the TableRelations view. Schema versions are compared from the sObjStore table.
 * DataSets travel as XML with an inline schema inside zip archives, whose Content.xml entry
 * carries an identifying comment in its extra data. Several steps add a DataRelation to the shared
 * DataSet for one operation and then remove it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Xml.Serialization;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Resource;

namespace AlnoLix.Replication
{
	internal class ReplicationTools
	{
		public const string TablesInfoTab = "TableInfo";
		public const string CheckoutTab = "sCheckout";
		public const string ObjInitialTab = "sObjInitial";
		public const string SsoLinkTab = "sSsoLink";
		/// <summary>
		/// Prepended to a table name when target rows are loaded, so source and target copies can
		/// sit in one DataSet; for example "sObjStore" from the target becomes "TargetsObjStore".
		/// </summary>
		public const string TargetNameSpacePrefix = "Target";
		public const string TableRelTab = "TableRelations";
		public const string ImportTablesTab = "ContentTables";
		public const string TABLE_OBJECTINFO = "ObjectInfo";
		public const string TABLE_OBJECTEXTPROPINFO = "ObjectExtInfo";
		public const string UCInfoTab = "UniqueFields";
        public const string StampActorField = "StampActor";
		public const string ABookingNumberTab = "aBookingNumber";

        /// <summary>
        /// Lookups use the default HashSet comparer, so they match only the exact upper-case
        /// spelling.
        /// </summary>
        public static readonly System.Collections.Generic.HashSet<string> InitialObjectsTabs = 
            new System.Collections.Generic.HashSet<string>() { "CCOMBMODELROLE", "COCOMBREPROLE" };

		/// <summary>
		/// The cUser table is read twice, from the source into SourceUser and from the target into
		/// TargetUser; the relation names below link those copies to each other and to sCheckout.
		/// </summary>
		private const string UserInfoTab = "cUser";
		private const string UserInfoIDField = "Name";
		private const string UserInfoDescriptionField = "Description";
		private const string UserInfoGuidField = "IDUser";
		private const string SourceUserTab = "SourceUser";
		private const string TargetUserTab = "TargetUser";
		private const string SourceTargetUserRel = "UserRel";
		private const string CheckoutUserRel = "COUserRel";

		private const string VersionTable      = "sVersion";

        private const string DBVersionTable = "sObjStore";
		/// <summary>
		/// A DataTable.Select filter expression, not SQL; it picks the sObjStore row that holds the
		/// schema version.
		/// </summary>
		private const string SelectSchemaVersion   = "Name='Schema Version'";
		private const string VersionColumn   = "Version";

		/// <summary>
		/// Entry name of the DataSet XML inside an archive; ReadCompressedStreamContentType accepts
		/// only an entry with this name.
		/// </summary>
		internal const string ContentFile = "Content.xml";
		internal const string InformationFile = "Information.xml";

        private const string StampActorRel = "StampActorRel";

		/// <summary>
		/// Column names of a TableInfo row. LoadTableSet and ClearTableSet read the CS-suffixed
		/// ones, and an empty value there means the set has no table of that kind, so it is
		/// skipped.
		/// </summary>
		internal const string sTabName	 = "Name";
		internal const string sTabNameO  = "NameO";
		internal const string sTabNameH  = "NameH";
		internal const string sTabNameX  = "NameX";
		internal const string sTabNameY	 = "NameY";
		internal const string sTabName_CS= "NameCS";
		internal const string sTabNameO_CS= "NameOCS";
		internal const string sTabNameH_CS= "NameHCS";
		internal const string sTabNameX_CS= "NameXCS";
		internal const string sTabNameY_CS= "NameYCS";

        private const string m_RelationView = "TableRelations";
        private const string m_TablesView = "ContentTables";
        private const string ParentTableField = "ParentTable";
        private const string BaseTableField = "BaseTable";
        private const string SSOSubSysName = "SSO";

        /// <summary>
        /// Requires sCheckout and SourceUser to be in infoSource already. It rewrites each checkout
        /// row's IDUser from the source user's GUID to the GUID of the same-named target user, and
        /// removes the temporary relation afterwards.
        /// </summary>
        public static void ReconcileCheckoutUserGuids(DataSet infoSource, IReplicationConnect targetConn)
		{
			AddCheckoutSourceUserRel(infoSource);
			ReconcileUserGuids(infoSource, targetConn, CheckoutTab, UserInfoGuidField, CheckoutUserRel);
			infoSource.Relations.Remove(CheckoutUserRel);
		}

        /// <summary>
        /// Same rewrite for the StampActor column of any loaded table. Unlike the checkout variant,
        /// it adds the relation without first checking for one of the same name.
        /// </summary>
        public static void ReconcileStampActorUserGuids(DataSet infoSource, IReplicationConnect targetConn, string tableName)
        {
            if (!infoSource.Tables.Contains(ReplicationTools.SourceUserTab))
            {
                throw new AlnoLix.Tools.SourceUserTableMissingException(ReplicationTools.SourceUserTab);
            }

            // createConstraints is false, so rows whose actor matches no source user are allowed;
            // ReconcileUserGuids leaves those rows unchanged.
            infoSource.Relations.Add(ReplicationTools.StampActorRel,
                infoSource.Tables[ReplicationTools.SourceUserTab].Columns[UserInfoGuidField], 
                infoSource.Tables[tableName].Columns[ReplicationTools.StampActorField], false);
            ReconcileUserGuids(infoSource, targetConn, tableName, ReplicationTools.StampActorField, ReplicationTools.StampActorRel);
            infoSource.Relations.Remove(ReplicationTools.StampActorRel);
        }
		/// <summary>
		/// Loads all five tables of a set under their own names. The rows stay in the Added state,
		/// so a later adapter update against another database inserts them.
		/// </summary>
		public static void LoadSourceTableSetAsNew(DataSet infoTarget, IReplicationConnect infoConn, string tableBaseName)
		{
			LoadTableSet(infoTarget, infoConn, tableBaseName, false, true, false);
		}
		/// <summary>
		/// Rows are accepted during the fill, which leaves them Unchanged, so only later edits
		/// count as changes for an update.
		/// </summary>
		public static void LoadSourceTableForUpdate(DataSet infoTarget, IReplicationConnect infoConn, string tableName)
		{
			LoadTable(infoTarget, infoConn, tableName, false, false, false  );
		}

        /// <summary>
        /// The always-false condition returns no rows, only the column layout, in a new DataSet
        /// named after the table.
        /// </summary>
        public static DataSet LoadEmptySourceTableForUpdate(IReplicationConnect infoConn, string tableName)
        { 
            string sqlQuery = "select * from " + tableName + " where 1=0";
            return LoadTable(infoConn, tableName, sqlQuery, false, false);
        }

		public static void LoadSourceTableAsNew(DataSet infoTarget, IReplicationConnect infoConn, string tableName)
		{
			LoadTable(infoTarget, infoConn, tableName, false, true, false);
		}

        /// <summary>
        /// The arguments set freshFill to true and leave identity columns locked, so the rows come
        /// back in the Added state.
        /// </summary>
        public static DataSet LoadSourceTableAsNew(IReplicationConnect infoConn, string tableName, string sql)
        {
            return LoadTable(infoConn, tableName, sql, true, false);
        }
		
        public static void LoadTargetTableSetForUpdate(DataSet infoTarget, IReplicationConnect infoConn, string tableBaseName)
		{
			LoadTableSet(infoTarget, infoConn, tableBaseName, true, false, false);
		}

		public static void LoadTargetTableForUpdate(DataSet infoTarget, IReplicationConnect infoConn, string tableName)
		{
			LoadTable(infoTarget, infoConn, tableName, true, false, false  );
		}

        /// <summary>
        /// Combines the Target prefix, the Added state and unlocked identity columns, so key values
        /// copied from the source can be assigned to the target rows.
        /// </summary>
        public static void LoadTargetTableAsNew(DataSet infoTarget, IReplicationConnect infoConn, string tableName)
        {
            LoadTable(infoTarget, infoConn, tableName, true, true, true);
        }
		
        public static void ClearSourceTableSet(DataSet infoTarget, string tableBaseName)
        {
			ClearTableSet(infoTarget, tableBaseName, false);
		}
		
        public static void ClearTargetTableSet(DataSet infoTarget, string tableBaseName)
        {
			ClearTableSet(infoTarget, tableBaseName, true);
		}

        public static void ClearTargetTable(DataSet infoTarget, string tableName)
        {
            ClearTable(infoTarget, tableName, true);
        }
        #region Private Methods

		/// <summary>
		/// Refreshes TargetUser from the target connection and links SourceUser to TargetUser by
		/// Name. For each row of sourceTable it finds the source user through sourceUserRel and
		/// writes the matching target user's GUID into sourceUserField. For example, a row holding
		/// source GUID G1 for the user named "alpha", where the target "alpha" has G2, ends up
		/// holding G2. A row with no source user is left as it is.
		/// </summary>
		private static void ReconcileUserGuids(DataSet infoSource, IReplicationConnect targetConn, string sourceTable, string sourceUserField, string sourceUserRel)
		{
			FillTargetUserInfo(infoSource, targetConn);
			AddSourceTargetUserRel(infoSource);

			DataRow sourceUserRow, newRow;			
			DataTable targetTable;
			foreach (DataRow row in infoSource.Tables[sourceTable].Rows)
			{
				// Returns null when no SourceUser row has a GUID equal to this row's user field.
				sourceUserRow = row.GetParentRow(sourceUserRel);
				if (sourceUserRow != null) 
				{
					// No target user has this name yet, so one is created with a new uppercase
					// GUID and the source name and description.
					if (sourceUserRow.GetChildRows(SourceTargetUserRel).Length == 0)
					{
						targetTable = infoSource.Tables[TargetUserTab];
						newRow = targetTable.NewRow();
						newRow[UserInfoGuidField] = Guid.NewGuid().ToString().ToUpper();
						newRow[UserInfoIDField] = sourceUserRow[UserInfoIDField];
						newRow[UserInfoDescriptionField] = sourceUserRow[UserInfoDescriptionField];
						targetTable.Rows.Add(newRow);

                        // The adapter writes the new TargetUser row into cUser. The fill that
                        // follows reloads TargetUser, so later rows with the same user find the
                        // stored entry.
                        using (IDataAdapterProxy da = targetConn.GetDataAdapter("SELECT * FROM " + UserInfoTab))
						{
                            // Called on the adapter before Update; its return value is not kept.
                            targetConn.GetCommandBuilder(da);
							da.Update(infoSource, TargetUserTab);
							da.Fill(infoSource, TargetUserTab);
						}

						// Still unmatched after the round trip means the insert did not produce a
						// same-named target user, so processing stops and the exception names the
						// user.
						if (sourceUserRow.GetChildRows(SourceTargetUserRel).Length == 0)
						{
							throw new TargetUserNotUpdatedException(sourceUserRow[UserInfoIDField].ToString());
						}
					}
					// When several target users share a name, the first child row decides the
					// GUID.
					object targetUserGuid = sourceUserRow.GetChildRows(SourceTargetUserRel)[0][UserInfoGuidField];
					row[sourceUserField] = targetUserGuid;
				}
			}
		}

		/// <summary>
		/// Reloads TableInfo from infoConn, dropping any copy already present, and then loads the
		/// O, base, X, H and Y tables of the set in that order. If no TableInfo row has the given
		/// name, indexing the empty result with [0] throws.
		/// </summary>
		private static void LoadTableSet(DataSet infoTarget, IReplicationConnect infoConn, string tableBaseName, 
            bool useTargetNameSpace, bool freshFill, bool unlockIdentityCols)
		{
			FillTableInfo(infoTarget, infoConn);
			DataRow tableSetRow = infoTarget.Tables[TablesInfoTab].Select("Name = '" + tableBaseName + "'")[0];
			LoadTable(infoTarget, infoConn, tableSetRow[sTabNameO_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
            LoadTable(infoTarget, infoConn, tableSetRow[sTabName_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
			LoadTable(infoTarget, infoConn, tableSetRow[sTabNameX_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
			LoadTable(infoTarget, infoConn, tableSetRow[sTabNameH_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
			LoadTable(infoTarget, infoConn, tableSetRow[sTabNameY_CS].ToString(), useTargetNameSpace, freshFill, unlockIdentityCols);
		}

		/// <summary>
		/// An empty table name loads nothing. Filling into a table that already exists appends its
		/// rows.
		/// </summary>
		private static void LoadTable(DataSet infoTarget, IReplicationConnect infoConn, string tableName, 
            bool useTargetNameSpace, bool freshFill, bool unlockIdentityCols)
		{
			if (tableName != string.Empty)
			{
				using (IDataAdapterProxy da = infoConn.GetDataAdapter("select * from " + tableName))
				{
					// Add creates the missing table and columns from the result but no primary
					// key.
					da.MissingSchemaAction = MissingSchemaAction.Add;
					// freshFill true keeps the filled rows Added, so they count as inserts; false
					// accepts them as Unchanged.
					da.AcceptChangesDuringFill = !freshFill;
					string targetTableName = useTargetNameSpace? TargetNameSpacePrefix + tableName : tableName;
					da.Fill(infoTarget, targetTableName);

                    // An AutoIncrement column would generate its own values and is read-only, so
                    // both settings are turned off to let copied key values be written.
                    if (unlockIdentityCols)
                    { // unlock identity columns
                        foreach (DataColumn column in infoTarget.Tables[targetTableName].Columns)
                        {
                            if (column.AutoIncrement)
                            {
                                column.AutoIncrement = false;
                                column.ReadOnly = false;
                            }
                            column.Dispose();
                        }
                    }
                }
			}
		}

        /// <summary>
        /// Same as the name-based overload, but with the caller's SQL and without the Target
        /// prefix.
        /// </summary>
        private static void LoadTable(DataSet infoTarget, IReplicationConnect infoConn, string tableName,
            string sql, bool freshFill, bool unlockIdentityCols)
        {
            if (tableName != string.Empty)
            {
                using (IDataAdapterProxy da = infoConn.GetDataAdapter(sql))
                {
                    da.MissingSchemaAction = MissingSchemaAction.Add;
                    da.AcceptChangesDuringFill = !freshFill;
                    string targetTableName = tableName;
                    da.Fill(infoTarget, targetTableName);

                    if (unlockIdentityCols)
                    { // unlock identity columns
                        foreach (DataColumn column in infoTarget.Tables[targetTableName].Columns)
                        {
                            if (column.AutoIncrement)
                            {
                                column.AutoIncrement = false;
                                column.ReadOnly = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills a new DataSet named after the table instead of a caller's one, and returns null
        /// when tableName is empty.
        /// </summary>
        private static DataSet LoadTable(IReplicationConnect infoConn, string tableName,
            string sql, bool freshFill, bool unlockIdentityCols)
        {
            DataSet returnSet = null;
            if (tableName != string.Empty)
            {
                returnSet = new DataSet(tableName);
                using (IDataAdapterProxy da = infoConn.GetDataAdapter(sql))
                {
                    da.MissingSchemaAction = MissingSchemaAction.Add;
                    da.AcceptChangesDuringFill = !freshFill;
                    string targetTableName = tableName;
                    da.Fill(returnSet, targetTableName);

                    if (unlockIdentityCols)
                    { // unlock identity columns
                        foreach (DataColumn column in returnSet.Tables[targetTableName].Columns)
                        {
                            if (column.AutoIncrement)
                            {
                                column.AutoIncrement = false;
                                column.ReadOnly = false;
                            }
                        }
                    }
                }
            }
            return returnSet;
        }

		/// <summary>
		/// Uses the TableInfo table already in the DataSet and does not reload it, so FillTableInfo
		/// or LoadTableSet must have run first.
		/// </summary>
		private static void ClearTableSet(DataSet infoTarget, string tableBaseName, bool useTargetNameSpace)
		{
			DataRow tableSetRow = infoTarget.Tables[TablesInfoTab].Select("Name = '" + tableBaseName + "'")[0];
			ClearTable(infoTarget, tableSetRow[sTabNameO_CS].ToString(), useTargetNameSpace);
			ClearTable(infoTarget, tableSetRow[sTabName_CS].ToString(), useTargetNameSpace);
			ClearTable(infoTarget, tableSetRow[sTabNameX_CS].ToString(), useTargetNameSpace);
			ClearTable(infoTarget, tableSetRow[sTabNameH_CS].ToString(), useTargetNameSpace);
			ClearTable(infoTarget, tableSetRow[sTabNameY_CS].ToString(), useTargetNameSpace);
		}

		/// <summary>
		/// Removing a table from its DataSet throws while relations or constraints still refer to
		/// it. The method therefore drops the foreign key constraints in child tables, clears the
		/// relations on both sides, and only then removes the table. A missing table or an empty
		/// name does nothing.
		/// </summary>
		private static void ClearTable(DataSet infoTarget, string tableName, bool useTargetNameSpace)
		{
			if (tableName != string.Empty)
			{
				string targetTableName = useTargetNameSpace? TargetNameSpacePrefix + tableName : tableName;
				if (infoTarget.Tables.Contains(targetTableName))
                { 
					using (DataTable table = infoTarget.Tables[targetTableName]) 
					{ // clear all existing dependencys now, because we have no values in the dependent columns, so the we get dependency violations when clearing the data
						foreach (DataRelation rel in table.ChildRelations)
						{ // remove table relations from child tables (both sides)
							// A foreign key constraint created together with a relation carries
							// the relation's name, which is how it is found in the child table.
							if (rel.ChildTable.Constraints.Contains(rel.RelationName))
							{ 
								rel.ChildTable.Constraints.Remove(rel.RelationName);
							}
						}
						table.ParentRelations.Clear();
						table.ChildRelations.Clear();
						infoTarget.Tables.Remove(targetTableName);
					}
				}
			}
		}
		#endregion
		#region DependencyInfo
        /// <summary>
        /// BottumUp serves import and yields parents before children; TopDown serves delete and
        /// yields children before parents.
        /// </summary>
        private enum DependencyOrder
        {
            BottumUp,
            TopDown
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
        /// Collects tables level by level into DataSet tables Level0, Level1 and so on, then lists
        /// them from the highest level down. With the relations B→A and C→B (base → parent),
        /// BottumUp gives Level0 = C, Level1 = B and Level2 = A, so the order is A, B, C. TopDown
        /// starts at the roots, so its order is C, B, A.
        /// </summary>
        private static StringCollection FillTableDependcyInfo(DependencyOrder direction,  ReplicationArea area, IReplicationConnect infoConn)
        {
            StringCollection tablesInOrder = new StringCollection();

            string replicationAreaCondition, parentCommand, baseCommand;
            switch (direction)
            {
                case DependencyOrder.BottumUp:
                {
                    // The area filter is applied only to the starting level; tables reached at
                    // later levels are not filtered by subsystem.
                    if (area == ReplicationArea.ReplicateSSO)
                    {
                        replicationAreaCondition = " and BaseSubSys = 'SSO'";
                    }
                    else if (area == ReplicationArea.ReplicateDWCore)
                    {
                        replicationAreaCondition = " and (BaseSubSys != 'SSO' or BaseSubSys is null)";
                    }
                    else
                    {
                        replicationAreaCondition = String.Empty;
                    }
                    // Import direction: start from base tables that are never a parent, then climb
                    // to the parents of each level.
                    parentCommand = "select distinct ParentTable as Name from TableRelations where BaseTable in ( ";
                    baseCommand = "select distinct BaseTable as Name from TableRelations where BaseTable not in (select ParentTable from TableRelations )" + replicationAreaCondition;
                    break;
                }
                case DependencyOrder.TopDown:
                default:
                {
                    if (area == ReplicationArea.ReplicateSSO)
                    {
                        replicationAreaCondition = " and (ParentSubSys = 'SSO' or UPPER(ParentTable) = 'OCOMBAUTHOBJ')";
                    }
                    else if (area == ReplicationArea.ReplicateDWCore)
                    {
                        replicationAreaCondition = " and (ParentSubSys  != 'SSO' or ParentSubSys is null) and UPPER(ParentTable) != 'OCOMBAUTHOBJ'";
                    }
                    else
                    {
                        replicationAreaCondition = String.Empty;
                    }
                    // Delete direction: start from parent tables that are never a base, then
                    // descend to the children of each level.
                    parentCommand = "select distinct BaseTable as Name from TableRelations where ParentTable in ( ";
                    baseCommand = "select distinct ParentTable as Name from TableRelations where ParentTable not in (select BaseTable from TableRelations )" + replicationAreaCondition;
                    break;
                }
            }
            using (DataSet ds = new DataSet())
            {
                // One adapter serves every level; only its command text changes between fills.
                using (IDataAdapterProxy da = infoConn.GetDataAdapter(baseCommand))
                {
                    da.Fill(ds, "Level0");
                    int level = 0;
                    System.Collections.Generic.HashSet<string> seenTables = new System.Collections.Generic.HashSet<string>();
                    // A level with no rows ends the loop, so a relation graph with no starting
                    // tables yields an empty list before the extra tables are appended.
                    while (ds.Tables[level].Rows.Count > 0)
                    { // for all tables without parents
                        StringBuilder selectList = new StringBuilder(4096);
                        //Write list of table names for next query
                        foreach (DataRow row in ds.Tables[level].Rows)
                        {
                            // Quotes are doubled for the SQL literal. Each name adds a leading ",
                            // ", so 'A' and 'B' give ", 'A', 'B'", and removing the first two
                            // characters leaves "'A', 'B'".
                            selectList.Append(", '" + row["Name"].ToString().Replace("'", "''") + "'");
                            seenTables.Add(row["Name"].ToString());
                        }
                        // Without cycles a level number stays below the count of distinct tables
                        // found so far; reaching it means the relations loop back on themselves.
                        if (level >= seenTables.Count)
                        {
                            break;
                        }
                        // remove first comma
                        selectList.Remove(0, 2);
                        da.SelectCommand.CommandText = parentCommand + selectList.ToString() + ")";
                        level++;
                        // Tables are added in level order, so ds.Tables[level] by position matches
                        // the name LevelN.
                        da.Fill(ds, string.Format("Level{0}", level));
                    }
                }
                // now we have the tables in the dataset and have to put them into an order
                for (int i = ds.Tables.Count - 1; i >= 0; i--)
                { // Descending
                    // A table found on several levels keeps its place from the highest level,
                    // because levels are read from the top down and later repeats are skipped.
                    foreach (DataRow row in ds.Tables[i].Rows)
                    { // for each retrieved table
                        string tableName = row["Name"].ToString();
                        if (!tablesInOrder.Contains(tableName))
                        { // add tables which are not yet added

                            tablesInOrder.Add(tableName);
                        }
                    }
                }
            }

            // These fixed tables go after the dependency-ordered ones in both directions:
            // OCUSTOMSSO for every area except DWCore, OSETTING for SSO and All, and
            // aBookingNumber for DWCore and All.
            if (area != ReplicationArea.ReplicateDWCore && !tablesInOrder.Contains("OCUSTOMSSO"))
            { // SSO has special table
                tablesInOrder.Add("OCUSTOMSSO");
            }
            if ((area == ReplicationArea.ReplicateSSO || ReplicationArea.ReplicateAll == area) &&
                (!tablesInOrder.Contains("OSETTING")))
            {
                tablesInOrder.Add("OSETTING");
            }
            if (area == ReplicationArea.ReplicateDWCore || ReplicationArea.ReplicateAll == area)
            {
                if (!tablesInOrder.Contains(ABookingNumberTab))
                {
                    tablesInOrder.Add(ABookingNumberTab);
                }
            }

            return tablesInOrder;
        }
		#endregion
		#region Checks
		/// <summary>
		/// Add the sVersion Tag into the export data set
		/// </summary>
		/// <param name="info"></param>
		/// <param name="conn"></param>
		public static void AddVersionInfo(DataSet info, IReplicationConnect conn)
		{
			// Tables already present are not reloaded; both are loaded under their own names with
			// accepted rows.
			if (!info.Tables.Contains(VersionTable))
				LoadSourceTableForUpdate(info, conn, VersionTable);

            if (!info.Tables.Contains(DBVersionTable))
                LoadSourceTableForUpdate(info, conn, DBVersionTable);
		}

		/// <summary>
		/// Delivers the Version Information of the Source DataSource
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public static string HighestSourceVersion(DataSet info)
		{
			// Any failure, such as a missing sObjStore table or no 'Schema Version' row, returns
			// this resource text instead of throwing. The first matching row supplies the value.
			string returnValue = Strings.Replication_UnableToRetrieveSourceVersion;
			
			try 
			{
                DataRow[] rows = info.Tables[DBVersionTable].Select(SelectSchemaVersion);
                returnValue = rows[0][VersionColumn].ToString();
			}
			catch (Exception)
			{
			}

			return returnValue;
		}

		/// <summary>
		/// Delivers the Version Information of the Target DataSource
		/// </summary>
		/// <param name="conn"></param>
		/// <returns></returns>
		public static string HighestTargetVersion(IReplicationConnect conn)
		{
			string returnValue = Strings.Replication_UnableToRetrieveTargetVersion;

            using (DataSet info = new DataSet())
            {
                try
                {
                    // The DataSet was just created, so the target sObjStore is always loaded here,
                    // under the name "TargetsObjStore".
                    if (!info.Tables.Contains(TargetNameSpacePrefix + DBVersionTable))
                        LoadTargetTableForUpdate(info, conn, DBVersionTable);
                    DataRow[] rows = info.Tables[TargetNameSpacePrefix + DBVersionTable].Select(SelectSchemaVersion);
                    returnValue = rows[0][VersionColumn].ToString();
                }
                catch (Exception)
                {
                }
            }
            return returnValue;
		}
		/// <summary>
		/// Raises an exception if the  high source version doesn't 
		/// match the high target source version
		/// </summary>
		/// <param name="sourceInfo">Source data set containing the schema version</param>
		/// <param name="targetConn">Connection to the target database</param>
		public static void CheckVersion(DataSet sourceInfo, IReplicationConnect targetConn)
		{
			string sourceVersion = HighestSourceVersion(sourceInfo);
			string targetVersion = HighestTargetVersion(targetConn);

			// The comparison is an exact, case-sensitive string match. A failed lookup on either
			// side yields resource text instead of a version.
			if (sourceVersion != targetVersion)
			{
                throw new ContentReplicationVersionMismatchException();
			}
		}
		#endregion
		#region  User Reconciliation
		/// <summary>
		/// Fills the source userinfo table
		/// </summary>
		/// <param name="infoConn"></param>
		/// <param name="infoTarget"></param>
		public static void FillSourceUserInfo(DataSet infoTarget, IReplicationConnect infoConn)
		{
			// Dropping the old SourceUser also drops every relation on it, so relations such as
			// UserRel must be added again after a refill.
			ClearTable(infoTarget, SourceUserTab, false);
            using (IDataAdapterProxy da = infoConn.GetDataAdapter("select * from " + UserInfoTab))
			{
				da.MissingSchemaAction = MissingSchemaAction.Add;
				da.Fill(infoTarget, SourceUserTab);
			}
		}
		/// <summary>
		/// Fills the target userinfo table
		/// </summary>
		/// <param name="infoConn"></param>
		/// <param name="infoTarget"></param>
		public static void FillTargetUserInfo(DataSet infoTarget, IReplicationConnect infoConn)
		{
			// ReconcileUserGuids calls this before AddSourceTargetUserRel, because the refill
			// removes the previous UserRel.
			ClearTable(infoTarget, TargetUserTab, false);
            using (IDataAdapterProxy da = infoConn.GetDataAdapter("select * from " + UserInfoTab))
			{
				da.MissingSchemaAction = MissingSchemaAction.Add;
				da.Fill(infoTarget, TargetUserTab);
			}
		}


		/// <summary>
		/// Adds a a relation to the table containing the target sUser table.
		/// Must be removed, if the client doesn't use it anymore.
		/// </summary>
		/// <param name="infoTarget"></param>
		public static void AddSourceTargetUserRel(DataSet infoTarget)
		{
			if (!infoTarget.Tables.Contains(SourceUserTab))
			{
				throw new SourceUserTableMissingException(SourceUserTab);
			}
			if (!infoTarget.Tables.Contains(TargetUserTab))
			{
				throw new TargetUserTableMissingException(TargetUserTab);
			}
			if (!infoTarget.Relations.Contains(SourceTargetUserRel))
			{
				// Links the tables by user Name, not by GUID. With createConstraints false, names
				// need not be unique and source users without a target match are allowed.
				infoTarget.Relations.Add(SourceTargetUserRel, 
					infoTarget.Tables[SourceUserTab].Columns[UserInfoIDField], infoTarget.Tables[TargetUserTab].Columns[UserInfoIDField], false);
			}
		}
		#endregion
		#region Get Table Infos
		/// <summary>
		/// Fills the table info table
		/// </summary>
		/// <param name="infoConn"></param>
		/// <param name="infoTarget"></param>
		public static void FillTableInfo(DataSet infoTarget, IReplicationConnect infoConn)
		{
			ClearTable(infoTarget, TablesInfoTab, false);
            using (IDataAdapterProxy da = infoConn.GetDataAdapter("select * from " + TablesInfoTab)) 
			{
				// AddWithKey also brings the primary key into the DataSet, unlike the other info
				// loads, which use the adapter's default handling.
				da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				da.Fill(infoTarget, TablesInfoTab);
			}
		}
		/// <summary>
		/// Fills the table relations table
		/// </summary>
		/// <param name="infoConn"></param>
		/// <param name="infoTarget"></param>
		public static void FillTableRelInfo(DataSet infoTarget, IReplicationConnect infoConn)
		{
			ClearTable(infoTarget, TableRelTab, false);
            using (IDataAdapterProxy da = infoConn.GetDataAdapter("select * from " + TableRelTab))
			{
				da.Fill(infoTarget, TableRelTab);
			}
		}
		#region Import 
		/// <summary>
		/// Fills the table list table used for ordering in import
		/// </summary>
		/// <param name="infoConn"></param>
		/// <param name="infoTarget"></param>
		public static void FillImportTableInfo(DataSet infoTarget, IReplicationConnect infoConn)
		{
			ClearTable(infoTarget, ImportTablesTab, false);
            using (IDataAdapterProxy da = infoConn.GetDataAdapter("select * from " + ImportTablesTab))
			{
				da.Fill(infoTarget, ImportTablesTab);
			}
		}
		#endregion
		#region Unique Constraints
		/// <summary>
		/// Fills the unique contraint table
		/// </summary>
		/// <param name="infoConn"></param>
		/// <param name="infoTarget"></param>
		public static void FillUniqueContraintInfo(DataSet infoTarget, IReplicationConnect infoConn)
		{
			ClearTable(infoTarget, UCInfoTab, false);
            using (IDataAdapterProxy da = infoConn.GetDataAdapter("select * from " + UCInfoTab))
			{
				da.Fill(infoTarget, UCInfoTab);
			}
		}
		#endregion
		#endregion
		#region Misc
		/// <summary>
		/// runs a statement on the target db
		/// </summary>
		/// <param name="infoConn"></param>
		/// <param name="sqlStatement"></param>
		public static void RunSQLStatement(IReplicationConnect infoConn, string sqlStatement)
		{
            using (IDbCommand command = infoConn.CreateCommand())
			{
				command.CommandText = sqlStatement;
				// The text runs exactly as given, without parameters, and the affected-row count
				// is discarded.
				command.ExecuteNonQuery();
			}
		}
		#endregion
		#region Old Stuff
		/// <summary>
		/// Adds a a relation to the table containing the target sUser table.
		/// Must be removed, if the client doesn't use it anymore.
		/// </summary>
		/// <param name="infoTarget"></param>
		private static void AddCheckoutSourceUserRel(DataSet infoTarget)
		{
			// Links source users to checkout rows by IDUser on both sides. The relation is added
			// only if absent, so repeated calls are harmless.
			if (!infoTarget.Tables.Contains(CheckoutTab))
			{
				throw new CheckoutTableMissingException();
			}
			if (!infoTarget.Tables.Contains(SourceUserTab))
			{
				throw new SourceUserTableMissingException(SourceUserTab);
			}
			if (!infoTarget.Relations.Contains(CheckoutUserRel))
			{
				infoTarget.Relations.Add(CheckoutUserRel, 
					infoTarget.Tables[SourceUserTab].Columns[UserInfoGuidField], infoTarget.Tables[CheckoutTab].Columns[UserInfoGuidField], false);
			}
		}
		#endregion
		#region Zip Compressed Datasets
		/// <summary>
		/// Reads only the first archive entry. Its extra-data comment must equal fileComment,
		/// otherwise InvalidImportFileException is passed through unchanged. The rest of that entry
		/// is parsed as DataSet XML.
		/// </summary>
		public static DataSet LoadCompressedStream(Stream input, string fileComment)
		{
			DataSet info = new DataSet();
			try
			{
				using (ZipInputStream inStream = new ZipInputStream(input))
				{
					ZipEntry entry = inStream.GetNextEntry();
					string streamComment = CommentOf(entry);
					if (streamComment != fileComment)
					{
						throw new InvalidImportFileException(fileComment, streamComment);
					}
					info = LoadStream(inStream);
					inStream.Close();
				}
			}
			catch (InvalidImportFileException)
			{
				throw;
			}
			catch (Exception ex)
			{
                // Any other error is rethrown as a new instance of the same exception type with a
                // prefixed message. This requires that type to have a constructor taking one
                // string; otherwise Activator throws instead.
                object[] args = new object[] { string.Format("Error reading input stream: {0}", ex.Message) };
                Exception newEx = (Exception)Activator.CreateInstance(ex.GetType(), args);
				throw newEx;
            }
            return info;
		}

		public static void LoadFileCompressedStream(Stream input, Stream output, string identifier)
        {
            try
            {
                using (ZipInputStream inStream = new ZipInputStream(input))
                {
                    ZipEntry entry = inStream.GetNextEntry();
                    // When the first entry's name differs from identifier, the stream moves on
                    // exactly once, and that second entry is copied without a name check.
                    if(entry.Name != identifier)
                        entry = inStream.GetNextEntry();
                    // The starting value of 4096 only lets the loop run once; Read returning 0
                    // ends it after a final zero-length write.
                    int bytesRead = 4096;
                    byte[] data = new byte[bytesRead];

                    while (bytesRead > 0)
                    {
                        bytesRead = inStream.Read(data, 0, data.Length);
                        output.Write(data, 0, bytesRead);
                    }

                    // Both the output and the zip stream are closed here, so the caller cannot
                    // keep writing to output.
                    output.Close();
                    inStream.Close();
                }
            }
            catch (InvalidImportFileException)
            {
                throw;
            }
            catch (Exception ex)
            {
                object[] args = new object[] { string.Format("Error reading input stream: {0}", ex.Message) };
                Exception newEx = (Exception)Activator.CreateInstance(ex.GetType(), args);
                throw newEx;
            }
        }

		/// <summary>
		/// Loads a DataSet from a zip compressed stream without loading it intermediately to memory
		/// No Memory Check
		/// </summary>
		/// <param name="input">input stream containing the compressed data</param>
		/// <param name="output">output stream receiving the uncompressed data</param>
		/// <param name="fileComment">file comment for the import file identification</param>
		public static void LoadCompressedStream(Stream input, Stream output, string fileComment)
		{            
            try
            {
                using (ZipInputStream inStream = new ZipInputStream(input))
                {
                    ZipEntry entry = inStream.GetNextEntry();
                    // Stricter than the DataSet overload: the entry must be Content.xml, and its
                    // comment must contain the ReplicateObject name before the exact comparison.
                    string contentType = ReadCompressedStreamContentType(entry);
                    if (contentType != fileComment)
                    {
                        throw new InvalidImportFileException(fileComment, contentType);
                    }
                    int bytesRead = 4096;
                    byte[] data = new byte[bytesRead];

                    while (bytesRead > 0)
                    {
                        bytesRead = inStream.Read(data, 0, data.Length);
                        output.Write(data, 0, bytesRead);
                    }

                    output.Close();
                    inStream.Close();
                }
            }
            catch (InvalidImportFileException)
            {
                throw;
            }
            catch (Exception ex)
            {
                object[] args = new object[] { string.Format("Error reading input stream: {0}", ex.Message) };
				Exception newEx = (Exception)Activator.CreateInstance(ex.GetType(), args);
                throw newEx;
            }
		}

		/// <summary>
		/// Reads the contents type of a compressed Stream
		/// </summary>
		/// <param name="entry"></param>
		/// <returns></returns>
		/// <summary>Tag of the zip extra data block that holds the export comment.</summary>
		private const int CommentTag = 0x4457;

		/// <summary>The comment as a tagged extra data block, the form zip entries take.</summary>
		private static byte[] CommentExtraData(string comment)
		{
			// The block holds the tag, a length and the UTF-8 bytes of the comment, the layout
			// SharpZipLib uses for entry extra data.
			ZipExtraData extra = new ZipExtraData();
			extra.AddEntry(CommentTag, new UTF8Encoding().GetBytes(comment));
			return extra.GetEntryData();
		}

		/// <summary>The comment of an entry's extra data; empty when it holds none.</summary>
		private static string CommentOf(ZipEntry entry)
		{
			// Find places CurrentReadIndex at the start of the tagged value and sets ValueLength,
			// so only that slice of ExtraData is decoded.
			ZipExtraData extra = new ZipExtraData(entry.ExtraData);
			return extra.Find(CommentTag) ? new UTF8Encoding().GetString(entry.ExtraData, extra.CurrentReadIndex, extra.ValueLength) : string.Empty;
		}

		/// <summary>
		/// Returns the entry's full comment only when the entry is Content.xml and the comment
		/// contains "ReplicateObject", the enum member's name. For example, "XReplicateObjectY"
		/// passes. Every other case throws the version-mismatch exception.
		/// </summary>
		public static string ReadCompressedStreamContentType(ZipEntry entry)
		{
			if (entry.Name == ContentFile)
			{
				if(entry.ExtraData != null)
				{
					string extraInfo        = CommentOf(entry);
					if (extraInfo.Contains(ReplicationArea.ReplicateObject.ToString()))
					{
						return extraInfo;
					}
				}
			}
			throw new ContentReplicationVersionMismatchException();
		}

		/// <summary>
		/// Loads a DataSet from a normal stream
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
        public static DataSet LoadStream(Stream input)
		{
			DataSet info = new DataSet();
			try
			{
                // ReadSchema reads the inline schema written by SaveStream first, so tables and
                // column types are rebuilt before the rows load.
                info.ReadXml(input, XmlReadMode.ReadSchema);
			}
            catch (Exception ex)
			{
                object[] args = new object[] { string.Format("Error reading input stream: {0}", ex.Message) };
                Exception newEx = (Exception)Activator.CreateInstance(ex.GetType(), args);
				throw newEx;
			}
            return info;
		}

        public static void SaveCompressedStream(DataSet info, Stream output, string fileComment, ObjectReplicationInformation RepInfo)
        {
            try
            {
                // The zip stream is not disposed, and Finish writes the central directory without
                // closing output, so the caller's stream stays open.
                ZipOutputStream outStream = new ZipOutputStream(output);
                if (outStream != null)
                {
                    // The comment is stored twice: as the archive comment, and as extra data on
                    // Content.xml, the copy the load methods check.
                    outStream.SetComment(fileComment);
                    ZipEntry entry = new ZipEntry(ContentFile);
                    entry.ExtraData = CommentExtraData(fileComment);
                    outStream.PutNextEntry(entry);
                    SaveStream(info, outStream);

                    ZipEntry entry2 = new ZipEntry(InformationFile);
                    outStream.PutNextEntry(entry2);
                    // The serializer is built for the runtime type of RepInfo, so a derived type
                    // is written with its own members.
                    XmlSerializer serializer = new XmlSerializer(RepInfo.GetType());
                    serializer.Serialize(outStream, RepInfo);

                    outStream.Finish();
                }
            }
            catch (Exception ex)
            {
                object[] args = new object[] { string.Format("Error writing to output stream: {0}", ex.Message) };
                Exception newEx = (Exception)Activator.CreateInstance(ex.GetType(), args);
                throw newEx;
            }
        }

		/// <summary>
		/// Same archive as the overload above, without the Information.xml entry.
		/// </summary>
		public static void SaveCompressedStream(DataSet info, Stream output, string fileComment)
		{
			try
			{
				ZipOutputStream outStream = new ZipOutputStream(output);
				if (outStream != null)
				{
					outStream.SetComment(fileComment);
					ZipEntry entry = new ZipEntry(ContentFile);
					entry.ExtraData = CommentExtraData(fileComment);
					outStream.PutNextEntry(entry);
					SaveStream(info, outStream);
					outStream.Finish();
				}
			}
			catch (Exception ex)
			{
                object[] args = new object[] { string.Format("Error writing to output stream: {0}", ex.Message) };
                Exception newEx = (Exception)Activator.CreateInstance(ex.GetType(), args);
                throw newEx;
            }
		}

        /// <summary>
        /// Disposing the zip stream through using closes output too under SharpZipLib's default
        /// stream ownership, unlike the DataSet overloads.
        /// </summary>
        public static void SaveCompressedStream(Stream input, Stream output, string fileComment, ObjectReplicationInformation RepInfo)
        {
            try
            {
                using (ZipOutputStream outStream = new ZipOutputStream(output))
                {
                    outStream.SetComment(fileComment);
                    ZipEntry entry = new ZipEntry(ContentFile);
                    entry.ExtraData = CommentExtraData(fileComment);
                    outStream.PutNextEntry(entry);

                    long inputLength = input.Length;
                    // The input is rewound and copied until Length bytes are consumed, so it must
                    // be seekable. For 10000 bytes the reads are 4096, 4096 and 1808.
                    input.Position = 0;
                    byte[] buffer = new byte[4096];

                    while (inputLength > 0)
                    {
                        int count = input.Read(buffer, 0, buffer.Length);
                        outStream.Write(buffer, 0, count);
                        inputLength -= count;
                    }

                    ZipEntry entry2 = new ZipEntry(InformationFile);
                    outStream.PutNextEntry(entry2);                    
                    // Written through RepInfo's own Serialize method instead of the XmlSerializer
                    // used by the DataSet overload.
                    RepInfo.Serialize(outStream, RepInfo);                    

                    outStream.Finish();
                }
            }
            catch (Exception ex)
            {
                object[] args = new object[] { string.Format("Error writing to output stream: {0}", ex.Message) };
                Exception newEx = (Exception)Activator.CreateInstance(ex.GetType(), args);
                throw newEx;
            }
        }

		/// <summary>
		/// Saves a stream to a zip compressed stream without clearing the Memory before 
		/// No Memory Check
		/// </summary>
		/// <param name="input">input stream containing the uncompressed data</param>
		/// <param name="output">output stream receiving the compressed data</param>
		/// <param name="fileComment">file comment for the export file identification</param>
		public static void SaveCompressedStream(Stream input, Stream output, string fileComment)
		{
			// Same as the overload above, but the archive holds only Content.xml.
			try
			{
                using (ZipOutputStream outStream = new ZipOutputStream(output))
				{
					outStream.SetComment(fileComment);
					ZipEntry entry = new ZipEntry(ContentFile);
					entry.ExtraData = CommentExtraData(fileComment);
					outStream.PutNextEntry(entry);

					long inputLength = input.Length;
					input.Position = 0;
					byte[] buffer = new byte[4096];

					while(inputLength > 0){
						int count = input.Read(buffer, 0, buffer.Length);
						outStream.Write(buffer, 0, count);
						inputLength -= count;
					}
					outStream.Finish();
				}
			}
			catch (Exception ex)
			{
                object[] args = new object[] { string.Format("Error writing to output stream: {0}", ex.Message) };
                Exception newEx = (Exception)Activator.CreateInstance(ex.GetType(), args);
                throw newEx;
            }
		}
		
		/// <summary>
		/// saves the dataset uncompressed, used for intermediate files
		/// </summary>
		/// <param name="info"></param>
		/// <param name="output"></param>
		public static void SaveStream(DataSet info, Stream output)
		{
			// The inline schema lets LoadStream rebuild column types without a separate schema
			// file.
			info.WriteXml(output, XmlWriteMode.WriteSchema);
		}
		#endregion
        /// <summary>
        /// Builds a query for object type ids, joined with their subsystems and filtered by area.
        /// SqlServer2000 uses an ANSI join with no WHERE, so its filter starts with WHERE; other
        /// providers already have a WHERE, so theirs starts with AND. For SSO on a
        /// non-SqlServer2000 provider the result ends "... SU.IDSubsystem  AND SU.Name = 'SSO'".
        /// Areas other than SSO and DWCore get no filter.
        /// </summary>
        public static string ObjTypeSelect(DatabaseProviderType dataBaseType, ReplicationArea area)
        {
            string andOrWhere = dataBaseType == DatabaseProviderType.SqlServer2000 ? " WHERE " : " AND ";
            switch (area)
            {
                case ReplicationArea.ReplicateSSO:
                    andOrWhere += "SU.Name = '" + SSOSubSysName + "'";
                    break;
                case ReplicationArea.ReplicateDWCore:
                    andOrWhere += "SU.Name != '" + SSOSubSysName + "'";
                    break;
                default:
                    andOrWhere = string.Empty;
                    break;
            }

			string selectObjType = string.Empty;
			if(dataBaseType == DatabaseProviderType.SqlServer2000){
				selectObjType =  "SELECT OT.IDObjType FROM sObjType OT INNER JOIN sSubsystem SU ON OT.IDSubsystem = SU.IDSubsystem ";
			}else
			{
				selectObjType =  "SELECT OT.IDObjType FROM sObjType OT, sSubsystem SU WHERE OT.IDSubsystem = SU.IDSubsystem ";
			}
			return selectObjType += andOrWhere;
        }

        /// <summary>
        /// Returns a T-SQL block that calls both cache procedures with null arguments, only for
        /// SqlServer2000; every other provider gets an empty string.
        /// </summary>
        public static string PermissionCacheSynchronization(DatabaseProviderType dataBaseType)
        {
            string permissionCacheSynchronization = string.Empty;
            if (dataBaseType == DatabaseProviderType.SqlServer2000)
            {
                permissionCacheSynchronization =
@" -- initialize the report/folder view permission cache
 begin
     exec sfSyncViewPermCache @IDRole=null, @IDCombRep=null
     exec sfSyncView2PermCache @IDAuthObj=null, @IDCombRep=null
 end
";
            }
            return permissionCacheSynchronization;
        }
	}
}
