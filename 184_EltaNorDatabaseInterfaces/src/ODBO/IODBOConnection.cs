using System;
using System.Collections.Generic;
using System.Data;
using EltaNor.DatabaseInterfaces.MemberInfo;

namespace EltaNor.DatabaseInterfaces.ODBO
{
#pragma warning disable 1591
    /// <summary>
    /// OLE DB for OLAP connection with schema reads, readers, MDX datasets and write-back
    /// transactions.
    /// </summary>
    public interface IODBOConnection : IDatabaseConnection, IDisposable
    {
        /// <summary>
        /// Returns seesion server version
        /// </summary>
        string GetServerVersion();



        /// <summary>
        /// Get catalogs and datasource for connectionString without default catalog
        /// </summary>
        List<CatalogDescriptor> GetCatalogsAndDataSources(ConnectionString connectionString);
        /// <summary>
        /// Returns the metadata about ODBO schemas:
        /// Dimensions, Levels, Hierarchies, Measures, Members, Cubes etc.
        /// </summary>
        bool GetSchemaMetaData(OlapSchemaType schema, string[] columns, Restriction[] restrictions, out ISchemaRows rows);

        /// <summary>
        /// Returns a datatable containing the columns available 
        /// for a schema
        /// </summary>
        DataTable GetAvailableColumns(OlapSchemaType schema, Restriction[] restrictions);

        /// <summary>
        /// Opens up a datareader, which is returned 
        /// for caller to iterate
        /// </summary>
        IODBODataReader GetDataReader(OlapSchemaType schema, DataTable dataTableIn, Restriction[] restrictions, int granularity);

        /// <summary>
        /// Opens up a datareader, which is returned 
        /// for caller to iterate
        /// </summary>
        IODBODataReader GetDataReader(string query, DataTable dataTableIn, int granularity);

        /// <summary>
        /// Runs an MDX query and returns the result 
        /// the caller to enumerate
        /// </summary>
        IODBODataSet GetDataset(string query);

        /// <summary>
        /// Returns the type of data for a data field
        /// </summary>
        Type ResolveDBType(int dbType);

        /// <summary>
        /// Checks to see if this connection has begun
        /// a transaction
        /// </summary>
        bool IsTransactionStarted { get; }

        /// <summary>
        /// Starts a transaction, useful for batch
        /// data entry/change
        /// </summary>
        bool StartTransaction();

        /// <summary>
        /// Commits the started transaction
        /// </summary>
        bool CommitTransaction();

        /// <summary>
        /// Rolls back a transaction, useful for abroting
        /// upped updates
        /// </summary>
        bool AbortTransaction();

        /// <summary>
        /// Runs an update statement and reports success as a bool.
        /// </summary>
        bool ExecuteUpdateQuery(string query);

        bool ExecuteQueryNoResult(string query);

        bool CloseSharedConnection();

        /// <summary>
        /// Sets the database target used by later calls.
        /// </summary>
        void SetDatabaseDescriptor(DatabaseDescriptor descriptor);

        SimpleMemberInfoResult ReadMembersInfo(MemberGetParams memberGetParams);
    }

    /// <summary>
    /// Schema kinds for GetSchemaMetaData; zero is the catalogs schema.
    /// </summary>
    public enum OlapSchemaType
    {
        SCHEMA_CATALOGS = 0,
        SCHEMA_CUBES,
        SCHEMA_DIMENSIONS,
        SCHEMA_HIERARCHIES,
        SCHEMA_LEVELS,
        SCHEMA_MEASURES,
        SCHEMA_PROPERTIES,
        SCHEMA_MEMBERS,
        SCHEMA_SETS,
        SCHEMA_SAP_VARIABLES,
        SCHEMA_KPIS,
        SCHEMA_XMLREQUEST
    }

    /// <summary>
    /// Zero is NOT_SET, so a default restriction names no column.
    /// </summary>
    public enum RestrictionColumnName
    {
        NOT_SET = 0,
        CATALOG_NAME,
        CUBE_NAME,
        DIMENSION_NAME,
        DIMENSION_UNIQUE_NAME,
        HIERARCHY_NAME,
        HIERARCHY_UNIQUE_NAME,
        LEVEL_NAME,
        LEVEL_UNIQUE_NAME,
        LEVEL_NUMBER,
        MEASURE_NAME,
        MEASURE_UNIQUE_NAME,
        PROPERTY_NAME,
        PROPERTY_TYPE,
        SET_NAME,
        SCOPE,
        MEMBER_UNIQUE_NAME,
        MEMBER_CAPTION,
        MEMBER_NAME,
        MEMBER_TYPE,
        ALEAXML,
        XML
    }

    /// <summary>
    /// The column is fixed, and only the constraint value can be changed.
    /// </summary>
    public interface IRestriction
    {
        RestrictionColumnName ColumnName { get; }

        string Constraint { set; get; }
    }
#pragma warning restore 1591
}
