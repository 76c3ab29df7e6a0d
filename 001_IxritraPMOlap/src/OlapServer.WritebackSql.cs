using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

using Ixritra.PM.Database.Generic;

namespace Ixritra.PM.Olap
{ 
	public partial class OlapServer : IDisposable
	{
        #region MPC specific

        /// <summary>
        /// This returns the WRITE_ENABLED value, trimmed and upper-cased, for the first row whose
        /// CUBE_NAME matches cubeName ignoring case. When no row matches, or the table is empty, it
        /// returns an empty string.
        /// </summary>
        private string GetWritebackEnabledValue(string cubeName)
        {
            string writebackEnabled = "";
            string tableName = _cubeDefinitionTableNames["Cubes"];
            string query = "SELECT * FROM [" + tableName + "]";
            DataTable table = _cubeDefinitionDatabase.GetTable(query);
            for (int rowIndex = 0, rowCount = table.Rows.Count; rowIndex < rowCount; ++rowIndex)
            {
                DataRow row = table.Rows[rowIndex];
                string rowValue = table.Rows[rowIndex]["CUBE_NAME"].ToString();
                // The third argument true makes the comparison ignore case.
                if (string.Compare(rowValue, cubeName, true) == 0)
                {
                    writebackEnabled = Ixritra.PM.Convert.ToString(row["WRITE_ENABLED"].ToString()).Trim().ToUpper();
                    break;
                }
            }
            return writebackEnabled;
        }
        #endregion

        #region MPC writeback table
        /// <summary>
        /// The table name is the cube's base fact table name followed by the configured writeback
        /// suffix. The trigger method builds it the same way, so both target the same table.
        /// </summary>
        private string CreateMpcWritebackTableSql(CubeInfo cubeInfo, List<DimensionInfo> dimensionInfoList)
        {
            // Check incoming parameters.
            if (cubeInfo == null)
            {
                throw new ArgumentNullException("cubeInfo", "The cube information cannot be null.");
            }
            if (cubeInfo.DimensionList == null || cubeInfo.DimensionList.Count < 1)
            {
                throw new ArgumentNullException("cubeInfo", "There are no dimensions associated with the cube.");
            }
            if (dimensionInfoList == null || dimensionInfoList.Count < 1)
            {
                throw new ArgumentNullException("dimensionInfoList", "The dimension list cannot be null or empty.");
            }

            // Get the writeback table name and delegate to the appropriate method
            // for the concrete subclass.
            string writebackTableSuffix = _cubeDefinitionTableNames[DefaultWritebackPartitionName];
            string writebackTableName = cubeInfo.BaseFactTableName + writebackTableSuffix;
            string createWritebackTableSql = null;
            // AMO tools build the AS2005 layout and DSO tools build the AS2000 layout. The two
            // layouts differ in column names and order, so the table and trigger must come from
            // the same branch.
            if (_olapTools is OlapToolsAmo)
            {
                createWritebackTableSql = CreateMpcAS2005WritebackTableSql(cubeInfo, dimensionInfoList, writebackTableName);
            }
            else if (_olapTools is OlapToolsDso)
            {
                createWritebackTableSql = CreateMpcAS2000WritebackTableSql(cubeInfo, dimensionInfoList, writebackTableName);
            }
            else
            {
                throw new InvalidOperationException("Unknown OlapTools object type found.");
            }
            return createWritebackTableSql;
        }

        /// <summary>
        /// Creates a query string used to create the writeback table for an
        /// MPC cube in AS2000.
        /// </summary>
        /// <param name="cubeInfo">
        /// The <see cref="CubeInfo"/> object that contains information about
        /// the cube for which the writeback table is to be created; this
        /// object must not be a <see langword="null" /> reference and its
        /// <see cref="CubeInfo.DimensionList"/> property must not be a
        /// <see langword="null" /> reference of empty.
        /// </param>
        /// <param name="dimensionInfoList">
        /// A list of all of the dimensions that have been added to the
        /// database; this cannot be a <see langword="null" /> reference or
        /// empty.
        /// </param>
        /// <returns>
        /// A string containing a query that will create the MPC writeback
        /// table for the specified cube.
        /// </returns>
        private string CreateMpcAS2000WritebackTableSql(
            CubeInfo cubeInfo, List<DimensionInfo> dimensionInfoList,
            string writebackTableName)
        {
            // Check incoming parameters.
            if (cubeInfo == null)
            {
                throw new ArgumentNullException("cubeInfo", "The cube information cannot be null.");
            }
            if (cubeInfo.DimensionList == null || cubeInfo.DimensionList.Count < 1)
            {
                throw new ArgumentNullException("cubeInfo", "There are no dimensions associated with the cube.");
            }
            if (dimensionInfoList == null || dimensionInfoList.Count < 1)
            {
                throw new ArgumentNullException("dimensionInfoList", "The dimension list cannot be null or empty.");
            }
            if (string.IsNullOrEmpty(writebackTableName))
            {
                throw new ArgumentNullException("writebackTableName", "You must specify the writeback table name.");
            }

            // Create the SQL query to create the writeback table.
            StringBuilder query = new StringBuilder();
            query.Append("CREATE TABLE [dbo].[" + writebackTableName + "]" + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            // In the AS2000 layout the audit user and audit time columns come first, while in
            // AS2005 they come last. The trigger for each version follows its own order.
            query.Append("\tMS_AUDIT_USER varchar(32)," + Environment.NewLine);
            query.Append("\tMS_AUDIT_TIME DateTime," + Environment.NewLine);

            // Append the columns for each dimension.
            foreach (CubeDimInfo cubeDimInfo in cubeInfo.DimensionList)
            {
                // Find returns null when no dimension has this name. The append method then throws
                // ArgumentNullException for dimensionInfo.
                DimensionInfo dimInfo = dimensionInfoList.Find(
                    new DimensionInfoSearcher(cubeDimInfo.DimensionName).FindDimensionName);

                AppendMpcAS2000WritebackDimensionColumnsSql(query, dimInfo);
            }

            // Append the measure columns.
            for (int measureIndex = 0, measureCount = cubeInfo.MeasureList.Count; measureIndex < measureCount; ++measureIndex)
            {
                MeasureInfo measureInfo = cubeInfo.MeasureList[measureIndex];

                string writebackColumnName = OlapTools.SanitizeSqlObjectName(measureInfo.FactTableColumnName);
                // A measure whose sanitized column name equals FactTableValueColumnName (ignoring
                // case) is renamed to WritebackTableValueColumnName in the writeback table. The
                // AS2000 trigger applies the same rule when it selects from INSERTED.
                if (string.Compare(writebackColumnName, FactTableValueColumnName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    writebackColumnName = WritebackTableValueColumnName;
                }

                // This sets the name on the shared MeasureInfo as a side effect, so later code
                // that reads WritebackTableColumnName depends on this method having run first.
                measureInfo.WritebackTableColumnName = writebackColumnName;

                // NUMERIC(28, 9) holds 19 integer digits and 9 decimal places.
                query.Append("\t" + measureInfo.WritebackTableColumnName + " NUMERIC(28, 9)");
                // No comma after the last measure, because it is the last column of the table.
                if (measureIndex < measureCount - 1)
                {
                    query.Append(",");
                }
                query.Append(Environment.NewLine);
            }
            query.Append(")" + Environment.NewLine);
            return query.ToString();
        }

        /// <summary>
        /// Creates a query string used to create the writeback table for an
        /// MPC cube in AS2005.
        /// </summary>
        /// <param name="cubeInfo">
        /// The <see cref="CubeInfo"/> object that contains information about
        /// the cube for which the writeback table is to be created; this
        /// object must not be a <see langword="null" /> reference and its
        /// <see cref="CubeInfo.DimensionList"/> property must not be a
        /// <see langword="null" /> reference of empty.
        /// </param>
        /// <param name="dimensionInfoList">
        /// A list of all of the dimensions that have been added to the
        /// database; this cannot be a <see langword="null" /> reference or
        /// empty.
        /// </param>
        /// <returns>
        /// A string containing a query that will create the MPC writeback
        /// table for the specified cube.
        /// </returns>
        private string CreateMpcAS2005WritebackTableSql(
            CubeInfo cubeInfo, List<DimensionInfo> dimensionInfoList,
            string writebackTableName)
        {
            // Check incoming parameters.
            if (cubeInfo == null)
            {
                throw new ArgumentNullException("cubeInfo", "The cube information cannot be null.");
            }
            if (cubeInfo.DimensionList == null || cubeInfo.DimensionList.Count < 1)
            {
                throw new ArgumentNullException("cubeInfo", "There are no dimensions associated with the cube.");
            }
            if (dimensionInfoList == null || dimensionInfoList.Count < 1)
            {
                throw new ArgumentNullException("dimensionInfoList", "The dimension list cannot be null or empty.");
            }
            if (string.IsNullOrEmpty(writebackTableName))
            {
                throw new ArgumentNullException("writebackTableName", "You must specify the writeback table name.");
            }

            // Create the SQL query to create the writeback table.
            StringBuilder query = new StringBuilder();
            query.Append("CREATE TABLE [dbo].[" + writebackTableName + "]" + Environment.NewLine);
            query.Append("(" + Environment.NewLine);

            // Append the measure columns.
            int columnIndex = 0;
            foreach (MeasureInfo measureInfo in cubeInfo.MeasureList)
            {
                string writebackMeasureColumnName = OlapTools.SanitizeSqlObjectName(measureInfo.FactTableColumnName);
                // Each measure column gets the running column index as a suffix, so names stay
                // unique even when two sanitized fact column names collide. With two measures,
                // Sales and Qty, the columns are Sales_0 and Qty_1. The trigger rebuilds these
                // names with the same counter, so the order of MeasureList must match between the
                // two.
                measureInfo.WritebackTableColumnName = string.Concat(writebackMeasureColumnName, "_", columnIndex);
                query.Append("\t" + measureInfo.WritebackTableColumnName + " NUMERIC(28, 9)");
                query.Append("," + Environment.NewLine);
                ++columnIndex;
            }

            // Append the columns for each dimension.
            foreach (CubeDimInfo cubeDimInfo in cubeInfo.DimensionList)
            {
                // Dimension columns carry on the same counter after the measures, so they are
                // named by position, not by dimension name. With two measures and three dimensions
                // they are MEM_ID_2, MEM_ID_3 and MEM_ID_4. The trigger and the shadow SQL
                // recompute these indices by starting at MeasureList.Count.
                query.Append("\tMEM_ID_" + columnIndex + " INTEGER");
                query.Append("," + Environment.NewLine);
                ++columnIndex;
            }

            // Create writeback time and user columns; it is important that the names
            // for these two columns appear as the last two columns since the MDX query
            // for the writeback table and shadow subcube rely on positions in the
            // result set to identify the writeback audit time and audit user.
            query.Append("\tMS_AUDIT_TIME_" + columnIndex + " DateTime," + Environment.NewLine);
            ++columnIndex;
            query.Append("\tMS_AUDIT_USER_" + columnIndex + " varchar(32)" + Environment.NewLine);
            query.Append(")" + Environment.NewLine);
            return query.ToString();
        }

        /// <summary>
        /// Appends the member column names for a dimension to a query string
        /// for the writeback table for an MPC cube in AS2000.   The column names are
        /// appended for all of the dimension levels that may have a parameter value.
        /// All of the columns are suffixed with the level index.
        /// </summary>
        /// <param name="query">
        /// The <see cref="StringBuilder"/> object to which the query is to be
        /// appended; this must not be a <see langword="null" /> reference or
        /// empty.
        /// </param>
        /// <param name="dimensionInfo">
        /// The dimension information object; this must not be a
        /// <see langword="null" /> reference.
        /// </param>
        private void AppendMpcAS2000WritebackDimensionColumnsSql(StringBuilder query, DimensionInfo dimensionInfo)
        {
            // Check incoming parameters.
            if (query == null)
            {
                throw new ArgumentNullException("query", "The query cannot be null.");
            }
            if (dimensionInfo == null)
            {
                throw new ArgumentNullException("dimensionInfo", "The dimension information cannot be null.");
            }

            // Determine out the first and last dimension levels that may
            // have parameter values.
            int firstLevel = GetFirstLevel(dimensionInfo);
            int lastLevel = GetLastLevel(dimensionInfo);

            // Append all of the dimension member coumns.
            string sanitizedDimensionName = OlapTools.SanitizeSqlObjectName(dimensionInfo.Name);
            // There is one INTEGER column for each level from firstLevel to lastLevel, inclusive,
            // named by the real level index. For a dimension Region with levels 2 to 4 they are
            // Region_L2, Region_L3 and Region_L4. Each ends with a comma because the measure
            // columns always follow.
            for (int levelIndex = firstLevel; levelIndex <= lastLevel; ++levelIndex)
            {
                string columnName = string.Concat(sanitizedDimensionName, "_L", levelIndex);
                query.Append("\t" + columnName + " INTEGER");
                query.Append("," + Environment.NewLine);
            }
        }
        #endregion

        #region MPC writeback table trigger
		/// <summary>
		/// Creates the trigger to handle shadow updates.
		/// </summary>
		/// <param name="cubeInfo">
		/// The <see cref="CubeInfo"/> object that contains information about
		/// the cube for which the writeback table is to be created; this
		/// object must not be a <see langword="null" /> reference and its
		/// <see cref="CubeInfo.DimensionList"/> property must not be a
		/// <see langword="null" /> reference of empty.
		/// </param>
		/// <param name="dimensionInfoList">
		/// A list of all of the dimensions that have been added to the
		/// database; this cannot be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <returns>
		/// A string containing a query that will create the trigger for the
		/// MPC writeback table for the specified cube.
		/// </returns>
		private string CreateMpcWritebackTableTriggerSql(CubeInfo cubeInfo, List<DimensionInfo> dimensionInfoList)
		{
			// Check incoming parameters.
			if (cubeInfo == null)
			{
				throw new ArgumentNullException("cubeInfo", "The cube information cannot be null.");
			}
			if (cubeInfo.DimensionList == null || cubeInfo.DimensionList.Count < 1)
			{
				throw new ArgumentNullException("cubeInfo", "There are no dimensions associated with the cube.");
			}
			if (dimensionInfoList == null || dimensionInfoList.Count < 1)
			{
				throw new ArgumentNullException("dimensionInfoList", "The dimension list cannot be null or empty.");
			}

			// Get the writeback table name and delegate to the appropriate method
			// for the concrete subclass.
			string writebackTableSuffix = _cubeDefinitionTableNames[DefaultWritebackPartitionName];
			// This must give the same name as CreateMpcWritebackTableSql, because the trigger is
			// created on that table.
			string writebackTableName = cubeInfo.BaseFactTableName + writebackTableSuffix;
			string createWritebackTableSql = null;
			if (_olapTools is OlapToolsAmo)
			{
				createWritebackTableSql = CreateMpcAS2005WritebackTableTriggerSql(cubeInfo, dimensionInfoList, writebackTableName);
			}
			else if (_olapTools is OlapToolsDso)
			{
				createWritebackTableSql = CreateMpcAS2000WritebackTableTriggerSql(cubeInfo, dimensionInfoList, writebackTableName);
			}
			else
			{
				throw new InvalidOperationException("Unknown OlapTools object type found.");
			}
			return createWritebackTableSql;
		}

		/// <summary>
		/// Creates a query string used to create the trigger for the writeback
		/// table for an MPC cube in AS2000.
		/// </summary>
		/// <param name="cubeInfo">
		/// The <see cref="CubeInfo"/> object that contains information about
		/// the cube for which the writeback table is to be created; this
		/// object must not be a <see langword="null" /> reference and its
		/// <see cref="CubeInfo.DimensionList"/> property must not be a
		/// <see langword="null" /> reference of empty.
		/// </param>
		/// <param name="dimensionInfoList">
		/// A list of all of the dimensions that have been added to the
		/// database; this cannot be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <returns>
		/// A string containing a query that will create the trigger for the
		/// MPC writeback table for the specified cube.
		/// </returns>
		private string CreateMpcAS2000WritebackTableTriggerSql(
			CubeInfo cubeInfo, List<DimensionInfo> dimensionInfoList,
			string writebackTableName)
		{
			// Check incoming parameters.
			if (cubeInfo == null)
			{
				throw new ArgumentNullException("cubeInfo", "The cube information cannot be null.");
			}
			if (cubeInfo.DimensionList == null || cubeInfo.DimensionList.Count < 1)
			{
				throw new ArgumentNullException("cubeInfo", "There are no dimensions associated with the cube.");
			}
			if (dimensionInfoList == null || dimensionInfoList.Count < 1)
			{
				throw new ArgumentNullException("dimensionInfoList", "The dimension list cannot be null or empty.");
			}

			// Create the SQL query to create the writeback table.
			StringBuilder query = new StringBuilder();
			// As with AS2005, this INSTEAD OF trigger reinserts the remapped rows into the
			// writeback table itself and then copies them into the shadow table. The inner INSERT
			// has no column list, so the SELECT must list the columns in exactly the order
			// CreateMpcAS2000WritebackTableSql created them: audit user, audit time, dimension
			// level columns, then measures.
			query.Append("CREATE TRIGGER " + writebackTableName + "_ShadowUpdates ON " + writebackTableName +
				" INSTEAD OF INSERT AS" + Environment.NewLine);
			query.Append(Environment.NewLine);
			query.Append("INSERT INTO " + writebackTableName + Environment.NewLine);
			query.Append("SELECT w.MS_AUDIT_USER," + Environment.NewLine);
			query.Append("\tw.MS_AUDIT_TIME," + Environment.NewLine);
			StringBuilder writebackSelectClause = new StringBuilder();
			StringBuilder writebackFromClause = new StringBuilder();
			StringBuilder writebackWhereClause = new StringBuilder();

			// Append the dimension member columns.
			foreach (CubeDimInfo cubeDimInfo in cubeInfo.DimensionList)
			{
				DimensionInfo dimInfo = dimensionInfoList.Find(
					new DimensionInfoSearcher(cubeDimInfo.DimensionName).FindDimensionName);

				AppendMpcAS2000WritebackTriggerSqlForWriteback(
					writebackSelectClause, writebackFromClause, writebackWhereClause, dimInfo);
			}
			// The dimension columns are joined with leading commas by the append method, so one
			// separating comma is needed here before the first measure.
			writebackSelectClause.Append("," + Environment.NewLine);

			// Append the measure column names.
			for (int measureIndex = 0, measureCount = cubeInfo.MeasureList.Count; measureIndex < measureCount; ++measureIndex)
			{
				MeasureInfo measureInfo = cubeInfo.MeasureList[measureIndex];

				string writebackColumnName = OlapTools.SanitizeSqlObjectName(measureInfo.FactTableColumnName);
				// This repeats the rename done when the table was created, rather than reading
				// WritebackTableColumnName, so this SQL comes out the same even if the table SQL
				// was never built for this cubeInfo. The two rules must stay in step.
				if (string.Compare(writebackColumnName, FactTableValueColumnName, StringComparison.OrdinalIgnoreCase) == 0)
				{
					writebackColumnName = WritebackTableValueColumnName;
				}

				writebackSelectClause.Append("\tw." + writebackColumnName);
				if (measureIndex < measureCount - 1)
				{
					writebackSelectClause.Append(",");
				}
				writebackSelectClause.Append(Environment.NewLine);
			}

			// Generate the writeback SQL.
			query.Append(writebackSelectClause.ToString());
			query.Append("FROM INSERTED w" + (writebackFromClause.Length > 0 ? "," : "") + Environment.NewLine);
			query.Append(writebackFromClause.ToString() + Environment.NewLine);
			query.Append(writebackWhereClause.Length > 0 ? "WHERE " : "");
			query.Append(writebackWhereClause.ToString() + Environment.NewLine);

			// Create the SQL for the shadow updates.
			StringBuilder shadowSelectClauseA = new StringBuilder();
			StringBuilder shadowSelectClauseB = new StringBuilder();
			StringBuilder shadowInsertValuesClause = new StringBuilder();
			StringBuilder shadowWhereClause = new StringBuilder();

            // Create the shadow subcube table SQL; the parameter dimensions are not
            // used for the shadow parameters.
            foreach (CubeDimInfo cubeDimInfo in cubeInfo.DimensionList)
            {
                DimensionInfo dimInfo = dimensionInfoList.Find(
                    new DimensionInfoSearcher(cubeDimInfo.DimensionName).FindDimensionName);

                AppendMpcAS2000WritebackTriggerSqlForShadow(
                    shadowSelectClauseA, shadowSelectClauseB, shadowInsertValuesClause,
                    shadowWhereClause, dimInfo);
            }
            // This comma separates the dimension columns from the measure columns in both the
            // SELECT list and the INSERT column list. It relies on there being at least one
            // dimension, which the checks above enforce.
            shadowSelectClauseA.Append("," + Environment.NewLine);
            shadowInsertValuesClause.Append("," + Environment.NewLine);

            // Append the shadow measure columns.
            for (int measureIndex = 0, measureCount = cubeInfo.MeasureList.Count; measureIndex < measureCount; ++measureIndex)
			{
                MeasureInfo measureInfo = cubeInfo.MeasureList[measureIndex];

                string measureColumnName = OlapTools.SanitizeSqlObjectName(measureInfo.FactTableColumnName);
                string originalMeasureColumnName = measureColumnName;
                if (string.Compare(measureColumnName, FactTableValueColumnName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    measureColumnName = WritebackTableValueColumnName;
                }

                // The shadow table keeps the sanitized fact table column name, so a measure
                // renamed for the writeback table is aliased back to its original name here.
                shadowSelectClauseA.Append("\tw." + measureColumnName + " AS " + originalMeasureColumnName);
                shadowInsertValuesClause.Append("\t" + originalMeasureColumnName);

                if (measureIndex < measureCount - 1)
                {
                    shadowSelectClauseA.Append("," + Environment.NewLine);
                    shadowInsertValuesClause.Append("," + Environment.NewLine);
                }
			}

            // SELECT <subcube-measures>, <filters>
            // FROM <dimension-tables>, <fact-table>
            // WHERE <shadow-filter-conditions>
            shadowSelectClauseA.Append(" FROM INSERTED w" + (shadowSelectClauseB.Length > 0 ? "," : ""));
            string shadowTableSuffix = _cubeDefinitionTableNames["Shadow"];
            string shadowTableName = cubeInfo.BaseFactTableName + shadowTableSuffix;
            query.Append(Environment.NewLine);
            query.Append("INSERT INTO " + shadowTableName + "(" + shadowInsertValuesClause.ToString() + ")" +
                Environment.NewLine);
            query.Append("SELECT " + shadowSelectClauseA.ToString() + Environment.NewLine);
            query.Append("\t" + shadowSelectClauseB.ToString() + Environment.NewLine);
            query.Append((shadowWhereClause.Length > 0 ? "WHERE " : "") + shadowWhereClause.ToString() + Environment.NewLine);

			return query.ToString();
		}

		/// <summary>
		/// Appends the dimension parameter column names mapped by the parameter dimension
		/// (if necessary) to a query string for the trigger for the writeback table for an MPC
		/// cube in AS2000. The column names are appended for all of the dimension
		/// levels that may have a dimension parameter value.
		/// </summary>
		/// <param name="selectClause">
		/// The <see cref="StringBuilder"/> object to which the SELECT clause
		/// for the trigger for the subcube is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <param name="fromClause">
		/// The <see cref="StringBuilder"/> object to which the FROM clause
		/// for the trigger for the subcube is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <param name="whereClause">
		/// The <see cref="StringBuilder"/> object to which the WHERE clause
		/// for the trigger for the subcube is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <param name="dimensionInfo">
		/// The dimension information object; this must not be a
		/// <see langword="null" /> reference.
		/// </param>
		private void AppendMpcAS2000WritebackTriggerSqlForWriteback(StringBuilder selectClause,
			StringBuilder fromClause, StringBuilder whereClause,
			DimensionInfo dimensionInfo)
		{
			// Check incoming parameters.
			if (selectClause == null)
			{
				throw new ArgumentNullException("selectClause", "The SELECT clause cannot be null.");
			}
			if (fromClause == null)
			{
				throw new ArgumentNullException("fromClause", "The FROM clause query cannot be null.");
			}
			if (whereClause == null)
			{
				throw new ArgumentNullException("whereClause", "The WHERE clause cannot be null.");
			}
			if (dimensionInfo == null)
			{
				throw new ArgumentNullException("dimensionInfo", "The dimension information cannot be null.");
			}

			// Determine out the first and last dimension levels that may
			// have parameter values.
			int firstLevel = GetFirstLevel(dimensionInfo);
			int lastLevel = GetLastLevel(dimensionInfo);
            string sanitizedDimensionName = OlapTools.SanitizeSqlObjectName(dimensionInfo.Name);
			string selectLhsName = null;
            string selectRhsName = null;
            // This copy index counts from 1 no matter which level firstLevel is, so for M-shaped
            // dimensions level firstLevel maps to column L1_ID, the next level to L2_ID, and so
            // on. With levels 2 to 4, Region_L2, Region_L3 and Region_L4 are fed from L1_ID, L2_ID
            // and L3_ID of the alias <TableName>1.
            int tableCopyIndex = 1;
            for (int levelIndex = firstLevel; levelIndex <= lastLevel; ++levelIndex)
			{
				// F (flat) passes the inserted value through unchanged. M and P replace it with a
				// value looked up in the dimension table through the two aliases <TableName>1 and
				// <TableName>2 joined on ORIG_MEMBER. Any other shape throws an exception.
				switch (dimensionInfo.Shape)
				{
				case "F":
                    selectLhsName = string.Concat("w.", sanitizedDimensionName, "_L", levelIndex);
                    selectRhsName = null;
                    break;
				case "M":
                    selectLhsName = string.Concat(dimensionInfo.TableName, "1.L", tableCopyIndex, "_ID");
                    selectRhsName = string.Concat(sanitizedDimensionName, "_L", levelIndex);
					break;
				case "P":
					selectLhsName = dimensionInfo.TableName + "1.MEM_ID";
					selectRhsName = string.Concat(sanitizedDimensionName, "_L", levelIndex);
					break;
				default:
					throw new InvalidEnumValueException("dimensionInfo.Shape",
						dimensionInfo.Shape, typeof(Constants.DimensionShape));
				}

                // Append the next column.                    
                if (selectClause.Length > 0)
                {
                    selectClause.Append("," + Environment.NewLine);
                }
                selectClause.Append("\t" + selectLhsName );
				if( !string.IsNullOrEmpty(selectRhsName) )
				{
					selectClause.Append( " AS " + selectRhsName);
				}

                ++tableCopyIndex;
            }

			// Flat dimensions need no lookup, so they add no tables to FROM. The two aliases let
			// the inserted member be found in copy 2 by MEM_ID and mapped to the row of copy 1
			// with the same ORIG_MEMBER.
			if (dimensionInfo.Shape != "F")
			{
				if (fromClause.Length > 0)
				{
					fromClause.Append("," + Environment.NewLine);
				}
				fromClause.Append("\t" + dimensionInfo.TableName + " " + dimensionInfo.TableName + "1," + Environment.NewLine);
				fromClause.Append("\t" + dimensionInfo.TableName + " " + dimensionInfo.TableName + "2");
			}

			// After the loop, selectRhsName holds the name for lastLevel only, so the join
			// condition matches w.<name>_L<lastLevel> against <TableName>2.MEM_ID. It is null only
			// for flat dimensions, which add no condition.
			if (!string.IsNullOrEmpty(selectRhsName))
			{
				if( whereClause.Length > 0 )
				{
					whereClause.Append( " AND " + Environment.NewLine + "\t");
				}
				whereClause.Append("w." + selectRhsName);
				whereClause.Append( " = ");
				whereClause.Append( dimensionInfo.TableName + "2.MEM_ID");
                whereClause.Append(" AND " + Environment.NewLine);
                whereClause.Append("\t");
                whereClause.Append(dimensionInfo.TableName + "1.ORIG_MEMBER");
                whereClause.Append( " = ");
				whereClause.Append( dimensionInfo.TableName + "2.ORIG_MEMBER");
			}
		}

		/// <summary>
		/// Appends the dimension parameter column names mapped by the parameter dimension
		/// (if necessary) to a query string for the subcube that holds the
		/// before changed data.
		/// </summary>
		/// <param name="selectClauseA">
		/// The <see cref="StringBuilder"/> object to which the SELECT clause
		/// for the main query for the subcube is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <param name="selectClauseB">
		/// The <see cref="StringBuilder"/> object to which the SELECT clause
		/// for the secondary query for the subcube is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
        /// <param name="insertValuesClause">
        /// The <see cref="StringBuilder"/> object to which the SELECT clause
        /// for the after changed data that is to be inserted into the shadow
        /// subcube fact table.
        /// </param>
		/// <param name="whereClause">
		/// The <see cref="StringBuilder"/> object to which the WHERE clause
		/// that is only applicable to dimensions with a non-flat shape
		/// is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <param name="dimensionInfo">
		/// The dimension information object; this must not be a
		/// <see langword="null" /> reference.
		/// </param>
		private void AppendMpcAS2000WritebackTriggerSqlForShadow(StringBuilder selectClauseA,
			StringBuilder selectClauseB, StringBuilder insertValuesClause,
			StringBuilder whereClause,
			DimensionInfo dimensionInfo)
		{
			// Check incoming parameters.
			if (selectClauseA == null)
			{
				throw new ArgumentNullException("selectClauseA", "The main SELECT clause cannot be null.");
			}
            if (selectClauseB == null)
            {
                throw new ArgumentNullException("selectClauseB", "The secondary SELECT clause cannot be null.");
            }
            if (insertValuesClause == null)
            {
                throw new ArgumentNullException("insertValuesClause", "The insert values clause cannot be null.");
            }
			if (whereClause == null)
			{
				throw new ArgumentNullException("whereClause", "The WHERE clause cannot be null.");
			}
			if (dimensionInfo == null)
			{
				throw new ArgumentNullException("dimensionInfo", "The dimension information cannot be null.");
			}

            // Determine column names we need.
            string sanitizedDimensionName = OlapTools.SanitizeSqlObjectName(dimensionInfo.Name);
            string lhsPropertyName = null;
            string rhsPropertyName = dimensionInfo.ColumnName;

            // Use the first level for the name since flat dimensions and dimensions that
            // do not have mapped dimension parameter values do not have multiple levels.
			int firstLevel = GetFirstLevel(dimensionInfo);

            // Append the appropriate column names based upon the dimension shape.
            switch (dimensionInfo.Shape)
            {
                case "F":
                    // For flat dimensions the shadow takes the first level column as stored in the
                    // writeback row. For M and P it takes the ORIG_MEMBER of the mapped row
                    // instead.
                    lhsPropertyName = string.Concat("w.", sanitizedDimensionName, "_L", firstLevel);
                    break;
                case "M":
                case "P":
                    lhsPropertyName = dimensionInfo.TableName + "1.ORIG_MEMBER";
                    break;
                default:
				    throw new InvalidEnumValueException("dimensionInfo.Shape",
					    dimensionInfo.Shape, typeof(Constants.DimensionShape));
            }

            // Append the next column.
            if (selectClauseA.Length > 0)
            {
                selectClauseA.Append("," + Environment.NewLine + "\t");
            }
            // The value is aliased to dimensionInfo.ColumnName, and the same name goes into the
            // INSERT column list below, so the shadow table uses the dimension's own column names.
            selectClauseA.Append(lhsPropertyName + " AS " + rhsPropertyName);
			if (dimensionInfo.Shape != "F")
			{                
                // Append the next table name.
                if (selectClauseB.Length > 0)
                {
                    selectClauseB.Append("," + Environment.NewLine + "\t");
                }
                // Only one alias of the dimension table is needed here, since the shadow join goes
                // straight from the writeback column to MEM_ID.
                selectClauseB.Append(dimensionInfo.TableName + " " + dimensionInfo.TableName + "1");
            }

            // Add the column to the insert clause.
            if (insertValuesClause.Length > 0)
            {
                insertValuesClause.Append("," + Environment.NewLine + "\t");
            }
            insertValuesClause.Append(rhsPropertyName);

			// Append the WHERE condition only for non-flat dimensions.
			if (dimensionInfo.Shape != "F")
			{
				if (whereClause.Length > 0)
				{
					whereClause.Append( " AND " + Environment.NewLine + "\t");
				}
                // Only the last (most specific) level column is joined to <TableName>1.MEM_ID, so
                // that level alone decides which ORIG_MEMBER is taken.
                int lastLevel = GetLastLevel(dimensionInfo);
                whereClause.Append("w." + sanitizedDimensionName + "_L" + lastLevel);
                whereClause.Append(" = ");
                whereClause.Append(dimensionInfo.TableName + "1.MEM_ID");
            }
		}

		/// <summary>
		/// Creates a query string used to create the trigger for the writeback
		/// table for an MPC cube in AS2005.
		/// </summary>
		/// <param name="cubeInfo">
		/// The <see cref="CubeInfo"/> object that contains information about
		/// the cube for which the writeback table is to be created; this
		/// object must not be a <see langword="null" /> reference and its
		/// <see cref="CubeInfo.DimensionList"/> property must not be a
		/// <see langword="null" /> reference of empty.
		/// </param>
		/// <param name="dimensionInfoList">
		/// A list of all of the dimensions that have been added to the
		/// database; this cannot be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <returns>
		/// A string containing a query that will create the trigger for the
		/// MPC writeback table for the specified cube.
		/// </returns>
		private string CreateMpcAS2005WritebackTableTriggerSql(
			CubeInfo cubeInfo, List<DimensionInfo> dimensionInfoList,
			string writebackTableName)
		{
			// Check incoming parameters.
			if (cubeInfo == null)
			{
				throw new ArgumentNullException("cubeInfo", "The cube information cannot be null.");
			}
			if (cubeInfo.DimensionList == null || cubeInfo.DimensionList.Count < 1)
			{
				throw new ArgumentNullException("cubeInfo", "There are no dimensions associated with the cube.");
			}
			if (dimensionInfoList == null || dimensionInfoList.Count < 1)
			{
				throw new ArgumentNullException("dimensionInfoList", "The dimension list cannot be null or empty.");
			}

			// Create the SQL query to create the writeback table.
			StringBuilder query = new StringBuilder();
			// The INSTEAD OF INSERT trigger replaces the incoming insert with its own INSERT into
			// the same table. SQL Server does not fire an INSTEAD OF trigger again for an insert
			// made on its own table from inside it, so the rows are stored once, remapped through
			// the dimension tables, and then copied to the shadow table.
			query.Append("CREATE TRIGGER " + writebackTableName + "_ShadowUpdates ON " + writebackTableName +
				" INSTEAD OF INSERT AS" + Environment.NewLine);
			query.Append(Environment.NewLine);
			query.Append("INSERT INTO " + writebackTableName + Environment.NewLine);
			query.Append("SELECT ");

			// Append the measure columns.
			int columnIndex = 0;
			for (int measureIndex = 0, measureCount = cubeInfo.MeasureList.Count; measureIndex < measureCount; ++measureIndex)
			{
				MeasureInfo measureInfo = cubeInfo.MeasureList[measureIndex];

				string writebackMeasureColumnName = OlapTools.SanitizeSqlObjectName(measureInfo.FactTableColumnName);

                // The first column goes straight after "SELECT ", and later columns are indented.
                // Every measure ends with a comma because the dimension and audit columns always
                // follow.
                if (columnIndex > 0)
                {
                    query.Append("\t");
                }
                query.Append("w." + writebackMeasureColumnName + "_" + columnIndex + ",");
                query.Append(Environment.NewLine);
                ++columnIndex;
            }

			StringBuilder writebackSelectClause = new StringBuilder();
			StringBuilder writebackFromClause = new StringBuilder();
			StringBuilder writebackWhereClause = new StringBuilder();

			// Append the dimension member columns.
			for (int dimensionIndex = 0, dimensionCount = cubeInfo.DimensionList.Count;
				dimensionIndex < dimensionCount; ++dimensionIndex)
			{
				CubeDimInfo cubeDimInfo = cubeInfo.DimensionList[dimensionIndex];
				DimensionInfo dimInfo = dimensionInfoList.Find(
					new DimensionInfoSearcher(cubeDimInfo.DimensionName).FindDimensionName);

				// The index passed here must equal the MEM_ID_n index that
				// CreateMpcAS2005WritebackTableSql gave this dimension, so it is advanced once per
				// dimension, including flat ones.
				AppendMpcAS2005WritebackTriggerSqlForWriteback(
					writebackSelectClause, writebackFromClause, writebackWhereClause, dimInfo, columnIndex);
				++columnIndex;
			}

			// Append the time and user columns.
			writebackSelectClause.Append("\tw.MS_AUDIT_TIME_" + columnIndex + "," + Environment.NewLine);
			++columnIndex;
			writebackSelectClause.Append("\tw.MS_AUDIT_USER_" + columnIndex + Environment.NewLine);

			// Generate the writeback SQL.
			query.Append(writebackSelectClause.ToString());
			query.Append("FROM INSERTED w" + (writebackFromClause.Length > 0 ? "," : "") + Environment.NewLine);
			query.Append(writebackFromClause.ToString());
			query.Append(Environment.NewLine);
			query.Append(writebackWhereClause.Length > 0 ? "WHERE " : "");
			query.Append(writebackWhereClause.ToString() + Environment.NewLine);

			// Create the artifacts necessary to create the subcube tables.
			StringBuilder shadowSelectClauseA = new StringBuilder();
            StringBuilder shadowSelectClauseB = new StringBuilder();
            StringBuilder shadowInsertValuesClause = new StringBuilder();
            StringBuilder shadowWhereClause = new StringBuilder();

			// Create the shadow subcube table SQL; the parameter dimensions are not
			// used for the shadow parameters.
			columnIndex = cubeInfo.MeasureList.Count;
			for (int dimensionIndex = 0, dimensionCount = cubeInfo.DimensionList.Count;
				dimensionIndex < dimensionCount; ++dimensionIndex)
			{
				CubeDimInfo cubeDimInfo = cubeInfo.DimensionList[dimensionIndex];
				DimensionInfo dimInfo = dimensionInfoList.Find(
					new DimensionInfoSearcher(cubeDimInfo.DimensionName).FindDimensionName);

				AppendMpcAS2005WritebackTriggerSqlForShadow(shadowSelectClauseA, shadowSelectClauseB,
                    shadowInsertValuesClause, shadowWhereClause,
                    dimInfo, columnIndex);
				++columnIndex;
			}
            // This comma separates the dimension columns from the measure columns in both lists.
            shadowSelectClauseA.Append("," + Environment.NewLine);
            shadowInsertValuesClause.Append("," + Environment.NewLine);

            // Append the shadow measure columns.
            columnIndex = 0;
            for (int measureIndex = 0, measureCount = cubeInfo.MeasureList.Count; measureIndex < measureCount; ++measureIndex)
			{
				MeasureInfo measureInfo = cubeInfo.MeasureList[measureIndex];

				string measureColumnName = OlapTools.SanitizeSqlObjectName(measureInfo.FactTableColumnName);
                string originalMeasureColumnName = measureColumnName;
				measureColumnName = measureColumnName + "_" + columnIndex;
                
                shadowSelectClauseA.Append("\tw." + measureColumnName + " AS " + originalMeasureColumnName);
                shadowInsertValuesClause.Append("\t" + originalMeasureColumnName);

                if (measureIndex < measureCount - 1)
                {
                    shadowSelectClauseA.Append("," + Environment.NewLine);
                    shadowInsertValuesClause.Append("," + Environment.NewLine);
				}
                ++columnIndex;
			}

            // SELECT <subcube-measures>, <filters>
            // FROM <dimension-tables>, <fact-table>
            // WHERE <shadow-filter-conditions>
            shadowSelectClauseA.Append(" FROM INSERTED w" + (shadowSelectClauseB.Length > 0 ? "," : ""));
            string shadowTableSuffix = _cubeDefinitionTableNames["Shadow"];
            string shadowTableName = cubeInfo.BaseFactTableName + shadowTableSuffix;
            query.Append(Environment.NewLine);
            query.Append("INSERT INTO " + shadowTableName + "(" + shadowInsertValuesClause.ToString() + ")" +
                Environment.NewLine);
            query.Append("SELECT " + shadowSelectClauseA.ToString() + Environment.NewLine);
            query.Append("\t" + shadowSelectClauseB.ToString() + Environment.NewLine);
            query.Append((shadowWhereClause.Length > 0 ? "WHERE " : "") + shadowWhereClause.ToString());

			return query.ToString();
		}

		/// <summary>
		/// Appends the dimension parameter column names mapped by the parameter dimension
		/// (if necessary) to a query string for the MPC writeback table in AS2005.
		/// The column name is appended for the most specific dimension level that may
		/// have a dimension parameter value.   All of the columns are suffixed with the
		/// column index.
		/// </summary>
		/// <param name="selectClause">
		/// The <see cref="StringBuilder"/> object to which the SELECT clause
		/// for the trigger for the writeback table is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <param name="fromClause">
		/// The <see cref="StringBuilder"/> object to which the FROM clause
		/// for the trigger for the writeback table is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <param name="whereClause">
		/// The <see cref="StringBuilder"/> object to which the WHERE clause
		/// for the trigger for the writeback table is to be appended;
		/// this must not be a <see langword="null" /> reference or
		/// empty.
		/// </param>
		/// <param name="dimensionInfo">
		/// The dimension information object; this must not be a
		/// <see langword="null" /> reference.
		/// </param>
		/// <param name="columnIndex">
		/// The index that is used to identify all of the column names uniquely.
		/// </param>
		private void AppendMpcAS2005WritebackTriggerSqlForWriteback(StringBuilder selectClause,
			StringBuilder fromClause, StringBuilder whereClause,
			DimensionInfo dimensionInfo, int columnIndex)
		{
			// Check incoming parameters.
			if (selectClause == null)
			{
				throw new ArgumentNullException("selectClause", "The SELECT clause cannot be null.");
			}
			if (fromClause == null)
			{
				throw new ArgumentNullException("fromClause", "The FROM clause query cannot be null.");
			}
			if (whereClause == null)
			{
				throw new ArgumentNullException("whereClause", "The WHERE clause cannot be null.");
			}
			if (dimensionInfo == null)
			{
				throw new ArgumentNullException("dimensionInfo", "The dimension information cannot be null.");
			}

			// Determine out the last dimension level that may
			// have a parameter value.
			int lastLevel = GetLastLevel(dimensionInfo);

			string selectLhsName = null;
			string selectRhsName = null;

			// Get the column name for the most sepcfic dimension level that could have a
			// dimension parameter value.
			switch (dimensionInfo.Shape)
			{
				case "F":
					// A flat dimension keeps its inserted member id unchanged, so no alias, join
					// or WHERE condition is added for it.
					selectLhsName = "w.MEM_ID_" + columnIndex;
					selectRhsName = null;
					break;
				case "M":
					// For M-shaped dimensions the deepest level column, L<LevelInfoList.Count>_ID,
					// is used. With 3 levels this is L3_ID of alias <TableName>1.
					selectLhsName = string.Concat(dimensionInfo.TableName, "1.L", dimensionInfo.LevelInfoList.Count, "_ID");
					selectRhsName = "MEM_ID_" + columnIndex;
					break;
				case "P":
					selectLhsName = dimensionInfo.TableName + "1.MEM_ID";
					selectRhsName = "MEM_ID_" + columnIndex;
					break;
				default:
					throw new InvalidEnumValueException("dimensionInfo.Shape",
						dimensionInfo.Shape, typeof(Constants.DimensionShape));
			}

			// Append the next column.
			selectClause.Append("\t" + selectLhsName );
			if( !string.IsNullOrEmpty(selectRhsName) )
			{
				selectClause.Append( " AS " + selectRhsName);
			}
			// There is always a trailing comma, because the audit time and user columns always
			// follow the dimension columns.
			selectClause.Append("," + Environment.NewLine);

			if (dimensionInfo.Shape != "F")
			{
				if (fromClause.Length > 0)
				{
					fromClause.Append("," + Environment.NewLine);
				}
				fromClause.Append("\t" + dimensionInfo.TableName + " " + dimensionInfo.TableName + "1," + Environment.NewLine);
				fromClause.Append("\t" + dimensionInfo.TableName + " " + dimensionInfo.TableName + "2");
			}

			if (!string.IsNullOrEmpty(selectRhsName))
			{
				if( whereClause.Length > 0 )
				{
					whereClause.Append( " AND " + Environment.NewLine + "\t");
				}
				whereClause.Append("w." + selectRhsName);
				whereClause.Append( " = ");
				whereClause.Append( dimensionInfo.TableName + "2.MEM_ID");
                whereClause.Append(" AND " + Environment.NewLine);
                whereClause.Append("\t");
                whereClause.Append(dimensionInfo.TableName + "1.ORIG_MEMBER");
                whereClause.Append( " = ");
				whereClause.Append( dimensionInfo.TableName + "2.ORIG_MEMBER");
			}
		}
		#endregion
    }    
}
