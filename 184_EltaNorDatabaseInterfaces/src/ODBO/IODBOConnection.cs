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
        SCHEMA_XMLREQUEST,

        // Names the database object model (185) and the drivers give these values.
        Unknown,
        DIMENSION_PROPERTIES,
        LEVEL_PROPERTIES,
        DBSchema_Dimensions = SCHEMA_DIMENSIONS,
        OlapHierarchies = SCHEMA_HIERARCHIES,
        OlapSets = SCHEMA_SETS,
        Measures = SCHEMA_MEASURES,
        Members = SCHEMA_MEMBERS,
        Properties = SCHEMA_PROPERTIES,
        KPIs = SCHEMA_KPIS,
        SapVariables = SCHEMA_SAP_VARIABLES,
        DBSchema_Catalogs = SCHEMA_CATALOGS,
        DBSchema_Cubes = SCHEMA_CUBES,
        MDSCHEMA_HIERARCHIES = SCHEMA_HIERARCHIES,
        MDSCHEMA_MEMBERS = SCHEMA_MEMBERS,
        Sets = SCHEMA_SETS,
        Dimensions = SCHEMA_DIMENSIONS,
        Hierachies = SCHEMA_HIERARCHIES,
        Levels = SCHEMA_LEVELS,
        Cubes = SCHEMA_CUBES,
        LEVELS = SCHEMA_LEVELS,
        Hierarchies = SCHEMA_HIERARCHIES,
        Catalogs = SCHEMA_CATALOGS,

        // Names the drivers (158, 189, ...) give these values.
        XmlRequest = SCHEMA_XMLREQUEST,
        MdSchemaProperties = SCHEMA_PROPERTIES,
        MdSchemaLevels = SCHEMA_LEVELS,
        MdSchemaCubes = SCHEMA_CUBES,
        MdSchemaCatalogs = SCHEMA_CATALOGS,
        MDSCHEMA_PROPERTIES = SCHEMA_PROPERTIES,
        MDSCHEMA_CATALOGS = SCHEMA_CATALOGS,
        MDSCHEMA_CUBES = SCHEMA_CUBES,
        MDSCHEMA_DIMENSIONS = SCHEMA_DIMENSIONS,
        MDSCHEMA_LEVELS = SCHEMA_LEVELS,

        // The Alea driver (179) answers the database object model's catalog, cube, dimension,
        // hierarchy and set requests under these names.
        OlapSchemaServers = SCHEMA_CATALOGS,
        OlapSchemaCubes = SCHEMA_CUBES,
        OlapSchemaDimensions = SCHEMA_DIMENSIONS,
        OlapSchemaLevels = SCHEMA_HIERARCHIES,
        OlapSchemaMeasureGroups = SCHEMA_SETS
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
        XML,

        // Names the database object model (185) and the drivers give these values.
        restrictedPropertiesMsolap,
        restrictedPropertiesMondrian,
        TreeOp,
        LEVEL_CAPTION,
        cubeName = CUBE_NAME,
        catalogName = CATALOG_NAME,
        memberUniqueName = MEMBER_UNIQUE_NAME,
        dimensionUniqueName = DIMENSION_UNIQUE_NAME,
        hierarchyUniqueName = HIERARCHY_UNIQUE_NAME,
        memberCaption = MEMBER_CAPTION,
        CatalogName = CATALOG_NAME,
        CubeName = CUBE_NAME,
        DimensionUniqueName = DIMENSION_UNIQUE_NAME,
        HierarchyUniqueName = HIERARCHY_UNIQUE_NAME,
        MemberCaption = MEMBER_CAPTION,
        MemberName = MEMBER_NAME,
        MemberUniqueName = MEMBER_UNIQUE_NAME,
        Dimension_Unique_Name = DIMENSION_UNIQUE_NAME,
        Hierarchy_Unique_Name = HIERARCHY_UNIQUE_NAME,
        Level_Unique_Name = LEVEL_UNIQUE_NAME,
        Member_Unique_Name = MEMBER_UNIQUE_NAME,
        Cube_Name = CUBE_NAME,
        Catalog_Name = CATALOG_NAME,

        // Names the drivers (158, 189, ...) give these values.
        PropertyName = PROPERTY_NAME,
        LevelUniqueName = LEVEL_UNIQUE_NAME,
        CATALOG = CATALOG_NAME,
        CUBE = CUBE_NAME,
        DIMENSION = DIMENSION_NAME,
        HIERARCHY = HIERARCHY_NAME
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
