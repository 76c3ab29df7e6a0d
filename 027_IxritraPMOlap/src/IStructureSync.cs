using System;
using System.Collections.Generic;


namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Interface for synchronizing the OLAP Cube structure with the database.
	/// May implement other methods as well (eg. for setting up RDBMS tables).
	/// </summary>
	public interface IStructureSync : IDisposable
	{
		/// <summary>
		/// Load the columns in the underlying RDBMS table for the specified dimension.
		/// </summary>
		List<ColumnData> LoadStandardDimensionColumns(string dimensionName);

		/// <summary>
		/// Load the nonstandard columns in the underlying RDBMS table for the specified dimension.
		/// Nonstandard columns are member properties.
		/// </summary>
		List<ColumnData> LoadNonStandardDimensionColumns(string dimensionName);

		/// <summary>
		/// Populates the source data to be used for updating RDBMS dimension tables.
		/// </summary>
		/// <param name="connection">The RDBMS transaction connection</param>
		/// <param name="normalizedTableName">Name of the temporary table to be populated</param>
		/// <param name="cubeName">Name of the cube containing the dimensions to be processed.</param>
		/// <param name="dimensionName">Name of the dimension table that the normalized cube data will be merged to.</param>
		/// <param name="clientProductType">Determines how the MemberID for the temporary table is actually found</param>
		/// <param name="distributedQueryConnectionString">Source system SQL connection in AS format</param>
		/// <param name="commonColumns">RDBMS columns common to normalized dimension table and existing relational dimension table</param>
		/// <param name="uniqueColumns">RDBMS columns unique to existing relational dimension table</param>
		/// <param name="isSourceDimension">If true, normalized dimension table has 1 column per level in the dimension. Otherwise,
		/// Normalized dimension table has a single MEM_NAME, and a separate MEM_DESC column for level descriptions.</param>
		void PopulateNormalizedDimensionTable(System.Data.IDbConnection connection, 
			string normalizedTableName, 
			string cubeName, 
			string dimensionName, 
			MpcProductType clientProductType, 
			string distributedQueryConnectionString, 
			List<ColumnData> commonColumns, 
			List<ColumnData> uniqueColumns, 
			bool isSourceDimension);

		/// <summary>
		/// Build the SQL statements to update the underlying relational dimension table from the normalized table data.
		/// </summary>
		/// <param name="distributedQueryConnectionString">Source system SQL connection in AS format</param>
		/// <param name="clientNormalizedTableName">Name of the temporary table to be updated to the RDBMS server</param>
		/// <param name="cubeName">Name of the cube containing the dimensions to be processed.</param>
		/// <param name="dimensionName">Name of the dimension table that the normalized cube data will be merged to.</param>
		/// <param name="standardColumns">RDBMS columns required by Cube Builder in the relational dimension table</param>
		/// <param name="commonColumns">RDBMS columns common to normalized dimension table and existing relational dimension table</param>
		/// <param name="uniqueColumns">RDBMS columns unique to existing relational dimension table</param>
		/// <returns>A List{UpdateSqlData} containing an SQL script to be run in the relational server
		/// and performs the operations relating to updating and inserting into the relational dimension table</returns>
		List<UpdateSqlData> CreateSQLToUpdateFromNormalizedDimensionTable(
			string distributedQueryConnectionString, 
			string clientNormalizedTableName,
			string cubeName, 
			string dimensionName, 
			List<ColumnData> standardColumns, 
			List<ColumnData> commonColumns, 
			List<ColumnData> uniqueColumns);
	}

	/// <summary>
	/// MpcProductType has an extra Mpc value that ModelType lacks, so the two enums cannot be cast
	/// between each other by their ordinal values.
	/// </summary>
	public enum MpcProductType { Unknown, Mpc, MpcAS, StrategyManagement, Planning }

	/// <summary>
	/// One named SQL script from CreateSQLToUpdateFromNormalizedDimensionTable; a caller runs the
	/// scripts in list order.
	/// </summary>
	public struct UpdateSqlData
	{
		/// <summary>
		/// Friendly name of the SQL script to run
		/// </summary>
		public string Name;

		/// <summary>
		/// Actual SQL statement
		/// </summary>
		public string SqlQuery;
	}

	/// <summary>
	/// Describes a relational column; Length applies to string columns, and Default holds the
	/// column default, which may be null.
	/// </summary>
	public struct ColumnData
	{
		public string Name;
		public ColumnType Type;
		public int Length;
		public object Default;
	}

	/// <summary>
	/// The Default value leaves the column type to the implementation.
	/// </summary>
	public enum ColumnType
	{
		Default,
		String,
		Int,
		Float
	}

	/// <summary>
	/// Supplies a new integer member ID for a dimension, chosen according to the product type.
	/// </summary>
	public delegate int NewIDDelegate(string dimensionUniquename, MpcProductType prodType);

	/// <summary>
	/// Constants for standard MPC MER columns
	/// </summary>
	public class StandardNormalizedColumnName
	{
		public const string HierarchyName		= "HIER_NAME";
		public const string MemberDescription	= "MEM_DESC";
		/// <summary>
		/// MEM_ID must exist in the relational table, whereas RELATIONAL_ID below need not.
		/// </summary>
		public const string MemberID			= "MEM_ID";	// ID into relational table. Must exist in relational table.
		public const string MemberName			= "MEM_NAME";
		public const string MemberOrder			= "MEM_ORDER";
		public const string MemberParentID		= "MEM_PID";
		public const string OriginalMemberID	= "ORIG_MEMBER";
		/// <summary>
		/// Used when MemberID is already taken, so a new key can be assigned.
		/// </summary>
		public const string RelationalID		= "RELATIONAL_ID";	// ID into relational table. Doesn't have to exist in relational table, as MemberID might be already in use.
	}

	/// <summary>
	/// Constants for Merge Status column (STATUS_MER) 
	/// in the NormalizedX tables in the relational database
	/// </summary>
	public class NormalizedTableUpdateState
	{
		/// <summary>
		/// Add row from normalized source table into relational dimension table.
		/// </summary>
		public const string Add = "Add";

		/// <summary>
		/// Update row in relational dimension table from row in normalized source table.
		/// </summary>
		public const string Update = "Update";

		/// <summary>
		/// Some column data types don't match between cube and databink
		/// </summary>
		public const string AddWarning = "AddWarning";

		/// <summary>
		/// Problem with one or more of the member's relationships (parent-child or attribute-base member)
		/// </summary>
		public const string RelationshipWarning = "RelationshipWarning";

		/// <summary>
		/// Relationship has been removed, and write out 
		/// the dimension changes back to the relational server.
		/// </summary>
		public const string RemoveRelationship = "RemoveRelationship";
	}
}
