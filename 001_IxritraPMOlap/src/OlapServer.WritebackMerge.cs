/*
 * Builds and runs the SQL that folds writeback data back into a cube's base fact table, and
 * prepares pieces of the MPC writeback trigger and of the datasource cube and dimension
 * definitions. MergeMpcWritebackTable first checks that writeback is off and finds the cube's fact
 * table. It then uses GetMpcCurrencyRowCount and GetTableRowCount to decide whether there is
 * anything to merge. CreateMpcMergeWritebackTableSql produces a script that sums shadow rows (plus
 * currency rows for multi-currency financial cubes) by key, adds them to matching fact rows and
 * inserts the rest. The source tables are then truncated in the same transaction, with table names
 * coming from _cubeDefinitionTableNames.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;

using Ixritra.PM;
using Ixritra.PM.Olap;
using Ixritra.PM.Olap.Constants;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Database.Generic;

using DSO;  // Microsoft.AnalysisServices.DSO CLR Wrapper for OLAP Server Multidimensional Objects
using Microsoft.AnalysisServices.AdomdClient;

namespace Ixritra.PM.Olap
{
	/// <summary>
    /// OlapServer, implements the operatioins required to create various OLAP
	/// objects on OLAP Server.
	/// </summary>
    public partial class OlapServer: IDisposable
    {
        /// <summary>
        /// Static, so one lock object is shared by every OlapServer instance in the process.
        /// </summary>
        static object s_lockDbRolePermissionsTable = new object();

		/// <summary>
		/// Also static, so its contents are shared across all OlapServer instances for the life of
		/// the process.
		/// </summary>
		static Dictionary<string, string> _knownOlapServers = new Dictionary<string, string>();

        #region private methods

        /// <summary>
        /// Adds one dimension's part to four clause builders for the shadow writeback trigger;
        /// columnIndex picks the writeback column w.MEM_ID_n. Example: shape P, TableName ACCT,
        /// ColumnName ACCOUNT_ID and columnIndex 2 append ACCT1.ORIG_MEMBER AS ACCOUNT_ID, the FROM
        /// item ACCT ACCT1, the insert column ACCOUNT_ID and the condition w.MEM_ID_2 =
        /// ACCT1.MEM_ID. Shape F adds only w.MEM_ID_2 AS ACCOUNT_ID and the insert column.
        /// </summary>
        private void AppendMpcAS2005WritebackTriggerSqlForShadow(
			// NOTE: Do NOT pass in a string builder as an existing instance with data in it.
			// Only pass in one newly created.  If you already have the data then pass the string builder
			// constructor a copy of the data.  Otherwise you'll get an unintended concatenation.
			StringBuilder selectClauseA,
			StringBuilder selectClauseB,
			StringBuilder insertValuesClause,
			StringBuilder whereClause,
			DimensionInfo dimensionInfo,
			int columnIndex)
		{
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

            OlapTools.SanitizeSqlObjectName(dimensionInfo.Name);

			// NOTE: This isn't meant to be pretty nor reused.  It works for now.
			string memberIdColumnName = null;
			string cubeDimensionColumnName = dimensionInfo.ColumnName;
			
			// Multiple segment hierarchies should use dimension shape "M" to be handled properly MPC AS2005.
			
			switch (dimensionInfo.Shape)
			{
				// The shape is checked before any builder is touched, so an unknown shape throws
				// without leaving a half-appended dimension.
				case "F":
					memberIdColumnName = "w.MEM_ID_" + columnIndex;
					break;
				case "P":
				case "M":	
					// P and M dimensions read the original member through an alias formed by
					// appending 1 to the table name, and that alias is joined to the writeback row
					// in the WHERE clause below.
					memberIdColumnName = dimensionInfo.TableName + "1.ORIG_MEMBER";
					break;
				default:
					throw new InvalidEnumValueException("dimensionInfo.Shape", dimensionInfo.Shape, typeof(DimensionShape));
			}
			// Each separator is added only when its builder already holds text, so the first
			// dimension appended gets no leading comma or AND.
			if (selectClauseA.Length > 0)
			{
				selectClauseA.Append("," + Environment.NewLine + "\t");
			}
			selectClauseA.Append(memberIdColumnName + " AS " + cubeDimensionColumnName);

			if (dimensionInfo.Shape != "F")
			{
				if (selectClauseB.Length > 0)
				{
					selectClauseB.Append("," + Environment.NewLine + "\t");
				}
				selectClauseB.Append(dimensionInfo.TableName + " " + dimensionInfo.TableName + "1");
			}
			if (insertValuesClause.Length > 0)
			{
				insertValuesClause.Append("," + Environment.NewLine + "\t");
			}
			insertValuesClause.Append(cubeDimensionColumnName);

			if (dimensionInfo.Shape != "F")
			{
				if (whereClause.Length > 0)
				{
					whereClause.Append(" AND " + Environment.NewLine + "\t");
				}
				GetLastLevel(dimensionInfo);
				// Joins the writeback column to the aliased member table on MEM_ID; only P and M
				// shapes reach this point.
				whereClause.Append("w.MEM_ID_" + columnIndex);
				whereClause.Append(" = ");
				whereClause.Append(dimensionInfo.TableName + "1.MEM_ID");
			}
		}

        private void MergeMpcWritebackTable(string cubeName)
        {

            if (string.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentNullException("cubeName", "You must specify the cube name.");
            }
            // Writeback must be disabled first, or this throws before any table is read.
            if (_olapTools.GetWritebackState(cubeName))
            {
				throw new InvalidOperationException("Writeback must be disabled before attempting to merge it into the fact table.");
            }

            string cubesTableName = _cubeDefinitionTableNames["Cubes"];
            string sql = string.Format(
                    "SELECT FACT_TABLE FROM [{0}] WHERE CUBE_NAME = '{1}'",
                    cubesTableName, cubeName.Replace("'", "''"));

            // Single quotes in the cube name are doubled for the literal. FACT_TABLE is the base
            // name to which the Base and Shadow suffixes from _cubeDefinitionTableNames are
            // appended.
            string baseFactTableName = _cubeDefinitionDatabase.ExecuteScalar(sql).ToString();
            string shadowFactTableName = _cubeDefinitionTableNames["Shadow"];
            string shadowAndBaseFactTableName = baseFactTableName + shadowFactTableName;

            // Merge all transactions into the fact table.
            bool currencyMerged = false;

            int currencyRowCount = GetMpcCurrencyRowCount(cubeName);
            // A positive count can only come from a financial cube with multiple currencies turned
            // on. currencyMerged therefore also tells the script builder to read the currency
            // table.
            if (currencyRowCount > 0)
            {
                currencyMerged = true;
            }

            int shadowRowCount = GetTableRowCount(shadowAndBaseFactTableName);
            // When both the currency and shadow tables are empty, nothing is executed and no
            // transaction is opened.
            if (currencyRowCount > 0 || shadowRowCount > 0)
            {
                string dataMergeSql = CreateMpcMergeWritebackTableSql(baseFactTableName, currencyMerged);
                // The temporary-table drops before and after the merge script, the merge itself
                // and both truncations all share one transaction. If any step fails, the rollback
                // keeps the shadow and currency rows along with the merge changes' undoing.
                IDbTransaction transaction = _cubeDefinitionDatabase.GenericConnection.BeginTransaction();
                try
                {
                    string dropTableSql = CreateDropTableSql(DefaultMpcASTempWritebackTableName);
                    _cubeDefinitionDatabase.ExecuteNonQuery(dropTableSql, transaction);
                    _cubeDefinitionDatabase.ExecuteNonQuery(dataMergeSql, transaction);
                    _cubeDefinitionDatabase.ExecuteNonQuery(dropTableSql, transaction);

                    // Reset shadow table.
                    _cubeDefinitionDatabase.ExecuteNonQuery("TRUNCATE TABLE [" + shadowAndBaseFactTableName + "]", transaction);

                    // Reset currency table.
                    if (currencyMerged)
                    {
                        string currencyTableName = _cubeDefinitionTableNames[DefaultCurrencyPartitionName];
                        _cubeDefinitionDatabase.ExecuteNonQuery("TRUNCATE TABLE [" + currencyTableName + "]", transaction);
                    }

                    // Commit the transaction.
                    transaction.Commit();
                }
                catch (Exception exception)
                {
                    Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to merge writeback table into fact table using the SQL [" + dataMergeSql + "]", exception);
                    // Logs the full script first, then rolls back, then rethrows the original
                    // exception to the caller.
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the MPC currency row count.
        /// </summary>
        /// <param name="cubeName">Name of the cube.</param>
        /// <returns>The MPC currency row count</returns>
        private int GetMpcCurrencyRowCount(string cubeName)
        {
            if (string.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentNullException("cubeName", "You must specify the cube name.");
            }

            string cubesTableName = _cubeDefinitionTableNames["Cubes"];
            string sql = string.Format(
                    "SELECT CUBE_TYPE FROM [{0}] WHERE CUBE_NAME = '{1}'",
                    cubesTableName, cubeName.Replace("'", "''"));

            string cubeType = _cubeDefinitionDatabase.ExecuteScalar(sql).ToString();
            CubeType currentCubeType = ConvertToCubeType(cubeType);
            // Only Financial cubes can carry currency rows. Any other CUBE_TYPE returns 0 without
            // reading system parameters.
            if (currentCubeType != CubeType.Financial)
            {
                return 0;
            }

            // See if we are running multiple currencies.
            string multipleCurrencies = GetSysParamsValue(SysParamsParameter.MultipleCurrencies);
            // The flag must be exactly Y. Any other value, including lower-case y, counts as
            // single currency and returns 0.
            if (multipleCurrencies != "Y")
            {
                return 0;
            }

            // Get the currency partition info.
            string currencyTableName = _cubeDefinitionTableNames[DefaultCurrencyPartitionName];
            int currencyRowCount = GetTableRowCount(currencyTableName);
            return currencyRowCount;
        }

        /// <summary>
        /// Creates the MPC merge writeback tables SQL string.
        /// </summary>
        /// <param name="baseFactTableName">Base name of the fact table.</param>
        /// <param name="mergeCurrency">if set to <c>true</c> [merge currency].</param>
        /// <returns>The MPC merge writeback tables SQL string</returns>
        private string CreateMpcMergeWritebackTableSql(string baseFactTableName, bool mergeCurrency)
        {
            if (string.IsNullOrEmpty(baseFactTableName))
            {
                throw new ArgumentNullException("baseFactTableName", "You must specify the base fact table name.");
            }

            string baseTableName = _cubeDefinitionTableNames["Base"];
            string factTableName = baseFactTableName + baseTableName;
            string shadowFactTableName = _cubeDefinitionTableNames["Shadow"];
            string shadowTableName = baseFactTableName + shadowFactTableName;

            StringBuilder sqlScriptBuilder = new StringBuilder();

            // WHERE 0=1 returns no rows, so this fetches only the fact table's columns and their
            // types.
            DataTable factTable = _cubeDefinitionDatabase.GetTable("SELECT * FROM [" + factTableName + "] WHERE 0=1");
            int columnCount = factTable.Columns.Count;
            int column = 0;

            // The key columns are the leading run of int columns, and the scan stops at the first
            // non-int column. Example: A int, B int, VALUE decimal, C int gives columnCount 2, so
            // C is not part of the key. The script relies on the fact table starting with at least
            // one int column.
            for (; column < columnCount; column++)
            {
                if (factTable.Columns[column].DataType != typeof(int))
                {
                    break;
                }
            }
            columnCount = column;

            StringBuilder fullColumnsClause = new StringBuilder();
            StringBuilder joinClause = new StringBuilder();

            for (column = 0; column < columnCount; column++)
            {
                if (column != 0)
                {
                    fullColumnsClause.Append(", ");
                    joinClause.Append(" AND " + Environment.NewLine + "\t");
                }
                string columnName = factTable.Columns[column].ColumnName;
                // Each column gets a {0} prefix placeholder so the clause can be reused with
                // different aliases. With keys A and B it reads "{0}A, {0}B", which formats to "A,
                // B" with an empty string or to "wb.A, wb.B" with "wb.".
                fullColumnsClause.Append("{0}" + columnName);
                joinClause.Append("ft." + columnName + " = wb." + columnName);
            }
            StringBuilder selectClause = new StringBuilder();
            selectClause.Append("SELECT ");
            // Summing the value per key collapses several writeback rows for the same cell into
            // one row of Writeback_Sums.
            selectClause.AppendFormat(fullColumnsClause.ToString() + ", ", string.Empty);
            selectClause.Append("SUM(" + FactTableValueColumnName + ") AS [" + FactTableValueColumnName + "]" + Environment.NewLine);
            selectClause.Append("INTO [Writeback_Sums]" + Environment.NewLine);

            if (mergeCurrency)
            {
                string currencyTableName = _cubeDefinitionTableNames[DefaultCurrencyPartitionName];
                selectClause.Append("FROM (SELECT ");
                selectClause.AppendFormat(fullColumnsClause.ToString() + ", {0}" + FactTableValueColumnName + Environment.NewLine, "f.");
                selectClause.Append("	FROM [" + currencyTableName + "] f" + Environment.NewLine);
                selectClause.Append("	UNION" + Environment.NewLine); // Do not use 'UNION ALL' because we don't want to merge duplicated twice
                selectClause.Append("	SELECT ");
                selectClause.AppendFormat(fullColumnsClause.ToString() + ", {0}" + FactTableValueColumnName + Environment.NewLine, "s.");
                selectClause.Append("	FROM [" + shadowTableName + "] s) DERIVED" + Environment.NewLine);
            }
            else
            {
                selectClause.Append("FROM [" + shadowTableName + "]" + Environment.NewLine);
            }
            selectClause.AppendFormat("GROUP BY " + fullColumnsClause.ToString() + Environment.NewLine, string.Empty);
            sqlScriptBuilder.Append(selectClause.ToString());

            sqlScriptBuilder.Append(Environment.NewLine);
            // Existing fact rows with a matching key get the summed value added, and a null fact
            // value counts as 0.
            sqlScriptBuilder.Append("UPDATE [" + factTableName + "]" + Environment.NewLine);
            sqlScriptBuilder.AppendFormat("SET VALUE = ISNULL(ft.[{0}],0) + wb.[{0}]" + Environment.NewLine, FactTableValueColumnName);
            sqlScriptBuilder.AppendFormat("FROM [{0}] ft, [{1}] wb" + Environment.NewLine, factTableName, DefaultMpcASTempWritebackTableName);
            sqlScriptBuilder.Append("WHERE " + joinClause + Environment.NewLine);

            sqlScriptBuilder.Append(Environment.NewLine);
            // Key combinations with no fact row yet are inserted. Because this follows the UPDATE,
            // rows inserted here are not matched by that UPDATE's join.
            sqlScriptBuilder.Append("INSERT [" + factTableName + "]" + Environment.NewLine);
            sqlScriptBuilder.AppendFormat("SELECT " + fullColumnsClause.ToString() + ", {0}" + FactTableValueColumnName + Environment.NewLine, "wb.");
            sqlScriptBuilder.Append("FROM [Writeback_Sums] wb" + Environment.NewLine);
            sqlScriptBuilder.Append("WHERE NOT EXISTS" + Environment.NewLine);
            sqlScriptBuilder.Append("	(SELECT ft.[" + FactTableValueColumnName + "]" + Environment.NewLine);
            sqlScriptBuilder.Append("	FROM [" + factTableName + "] ft" + Environment.NewLine);
            sqlScriptBuilder.Append("	WHERE " + joinClause);
            sqlScriptBuilder.Append(")" + Environment.NewLine);
            return sqlScriptBuilder.ToString();
        }

        /// <summary>
        /// Creates the MPC datasource cube info.
        /// </summary>
        /// <param name="datasourceCubeName">Name of the datasource cube.</param>
        /// <param name="datasourceName">Name of the datasource.</param>
        /// <param name="datasourceViewName">Name of the datasource view.</param>
        /// <returns>An instance of the CubeInfo class</returns>
        private CubeInfo CreateMpcDatasourceCubeInfo(string datasourceCubeName, string datasourceName, string datasourceViewName)
        {
            // Builds a one-dimension, one-measure MOLAP cube that is not write-enabled. The cube,
            // its fact and base fact tables and its dimension all take datasourceCubeName and are
            // keyed by SERVER_ID.
            CubeDimInfo cubeDimInfo = new CubeDimInfo();
            cubeDimInfo.CubeName = datasourceCubeName;
            cubeDimInfo.FactColumn = "SERVER_ID";
            cubeDimInfo.IsPrivate = false;
            cubeDimInfo.DimensionName = datasourceCubeName;

            MeasureInfo measureInfo = new MeasureInfo();
            measureInfo.AggregationType = AggregationType.SUM;
            // this column name is unused. it is not in the database for these cubes.
            measureInfo.FactTableColumnName = "PLACEHOLDER";
            measureInfo.MeasureMemberName = "Value";
            measureInfo.ColumnType = "INT";

            // Create a cube info object.
            CubeInfo cubeInfo = new CubeInfo();
            cubeInfo.BaseFactTableName = datasourceCubeName;
            cubeInfo.DatasourceName = datasourceName;
            cubeInfo.DatasourceViewName = datasourceViewName;
            cubeInfo.DimensionList = new List<CubeDimInfo>();
            cubeInfo.DimensionList.Add(cubeDimInfo);
            cubeInfo.FactTableName = datasourceCubeName;
            cubeInfo.InitialFactTableSize = 1;
            cubeInfo.MeasureList = new List<MeasureInfo>();
            cubeInfo.MeasureList.Add(measureInfo);
            cubeInfo.Name = datasourceCubeName;
            cubeInfo.StorageMode = OlapStorageMode.MOLAP;
            cubeInfo.WriteEnabled = false;
            return cubeInfo;
        }

        /// <summary>
        /// Creates the MPC datasource dimension info.
        /// </summary>
        /// <param name="datasourceCubeName">Name of the datasource cube.</param>
        /// <param name="datasourceDimensionName">Name of the datasource dimension.</param>
        /// <param name="datasourceName">Name of the datasource.</param>
        /// <param name="datasourceViewName">Name of the datasource view.</param>
        /// <returns>An instance of the DimensionInfo class</returns>
        private DimensionInfo CreateMpcDatasourceDimensionInfo(string datasourceCubeName, string datasourceDimensionName, string datasourceName, string datasourceViewName)
        {
            // Describes a flat shape F dimension with no All level, one level read from SERVER,
            // and three member properties: SCHEMA_NAME, USER_NAME and SID. Its column SERVER_ID
            // matches the fact column set in CreateMpcDatasourceCubeInfo.
            DimensionInfo dimensionInfo = new DimensionInfo();
            dimensionInfo.AllMemberName = null;
            dimensionInfo.CaptionColumnName = null;
            dimensionInfo.ColumnName = "SERVER_ID";
            dimensionInfo.CubeName = datasourceCubeName;
            dimensionInfo.DatasourceName = datasourceName;
            dimensionInfo.DatasourceViewName = datasourceViewName;
            dimensionInfo.DefaultMember = null;
            dimensionInfo.Name = datasourceDimensionName;
            dimensionInfo.Description = null;
            dimensionInfo.HasAllLevel = false;
            dimensionInfo.IsPrivate = false;
            dimensionInfo.Shape = "F";
            dimensionInfo.TableName = datasourceDimensionName;
            dimensionInfo.Type = OlapDimensionType.Unknown;
            dimensionInfo.LevelNaming = null;

            // Add the level.
            LevelInfo levelInfo = new LevelInfo();
            levelInfo.ColumnName = "SERVER";
            levelInfo.Name = "Server Name";
            dimensionInfo.LevelInfoList.Add(levelInfo);

            // Add the member properties.
            MemberPropertyInfo memberPropertyInfo1 = new MemberPropertyInfo();
            memberPropertyInfo1.ColumnName = "SCHEMA_NAME";
            memberPropertyInfo1.ColumnType = "VARCHAR(50)";
            memberPropertyInfo1.Name = "SCHEMA NAME";
            memberPropertyInfo1.Type = "SCHEMA_NAME";
            dimensionInfo.MemberPropertyInfoList.Add(memberPropertyInfo1);
            MemberPropertyInfo memberPropertyInfo2 = new MemberPropertyInfo();
            memberPropertyInfo2.ColumnName = "USER_NAME";
            memberPropertyInfo2.ColumnType = "VARCHAR(50)";
            memberPropertyInfo2.Name = "USER NAME";
            memberPropertyInfo2.Type = "USER_NAME";
            dimensionInfo.MemberPropertyInfoList.Add(memberPropertyInfo2);
            MemberPropertyInfo memberPropertyInfo3 = new MemberPropertyInfo();
            memberPropertyInfo3.ColumnName = "SID";
            memberPropertyInfo3.ColumnType = "VARBINARY(50)";
            memberPropertyInfo3.Name = "SID";
            memberPropertyInfo3.Type = "SID";
            dimensionInfo.MemberPropertyInfoList.Add(memberPropertyInfo3);
            
            return dimensionInfo;
        }

        /// <summary>
        /// Adds the datasource dimension to datasource view.
        /// </summary>
        /// <param name="schemaDataSet">The schema data set.</param>
        /// <param name="datasourceTableName">Name of the datasource table.</param>
        private void AddDatasourceDimensionToDatasourceView(DataSet schemaDataSet, string datasourceTableName)
        {
            // The query returns no rows, so FillSchema adds or updates a table named
            // datasourceTableName in schemaDataSet with the source columns and keys but no data.
            GenericCommand sqlCommand = new GenericCommand(null, _cubeDefinitionDatabase.GenericConnection);
            GenericDataAdapter sqlAdapter = new GenericDataAdapter(sqlCommand);

            // Get the schema information of the datasoruce table.
            sqlAdapter.SelectCommand.CommandText = string.Format("SELECT * FROM [{0}] WHERE 0=1", datasourceTableName);
            sqlAdapter.FillSchema(schemaDataSet, SchemaType.Source, datasourceTableName);
        }

        /// <summary>
        /// Gets the table row count.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>The number of rows in the specified table</returns>
        private int GetTableRowCount(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName", "You must specify the table name.");
            }

            // Counts every row with COUNT(*), wrapping the table name in square brackets as the
            // other queries here do.
            string sql = string.Format("SELECT COUNT(*) FROM [" + tableName + "]");
            int rowCount = System.Convert.ToInt32(_cubeDefinitionDatabase.ExecuteScalar(sql));
            return rowCount;
        }


        /// <summary>
        /// A container for the methods to be cached.
        /// </summary>
        private class MethodCache
        {
            /// <summary>
            /// A plain field holder: each field starts null until whoever fills the cache sets it.
            /// </summary>
            public string DatabaseName;
            public string ModelName;
            public string DatasourceName;
            public string DatasourceViewName;
            public CubeDefModelData CubeDefModelData;
            public ICubeDefStorage CubeDefStorage;
        }
        #endregion private methods

		#region enums

        /// <summary>
        /// Unknown is 0, the enum's default value. GetMpcCurrencyRowCount only goes on past the
        /// type check for Financial.
        /// </summary>
        private enum CubeType
        {
            Unknown = 0,
            Financial,
            ExchangeRates,
            Customer
        }

        /// <summary>
        /// Constant system parameter keys. MultipleCurrencies is the key GetMpcCurrencyRowCount
        /// reads and compares with Y.
        /// </summary>
        public struct SysParamsParameter
        {
            public const string WriteBackTableIndex = "WriteBackTableIndex";
            public const string MultipleCurrencies = "Multiple_Currencies";
            public const string FactTableRowsBase = "FactTableRows:";
            public const string FileSegmentsBase = "FileSegments:";
        }


		#endregion enums
    }
}
