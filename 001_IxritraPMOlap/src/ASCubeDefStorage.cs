namespace Ixritra.PM.Olap
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    using Ixritra.PM.Database.Generic;
    using Ixritra.PM.Diagnostics;

    using MPCASMLLib;

    /// <summary>
    /// Represents the database object used to store a cube definition in an Analysis Server 2005 database.
    /// </summary>
    // 
    // Style Notes:
    // This class uses a naming convention where local variables that are generated for use with MDX or SQL are upper
    // cased with Hungarian notation *and* start with an underscore '_' character.  This is to distinguish these variables
    // from local variables that are created for use with the interop dll.
    // At the same time, parameter and local variable names that are meant for use in other Ixritra classes (NOT MDX or SQL) are
    // camel cased.
    internal class ASCubeDefStorage : ICubeDefStorage, IDisposable
    {
        /// <summary>
        /// Defines the ability to specify options when you are creating columns.
        /// </summary>
        [Flags]
        protected enum CreateColumnOptions
        {
            /// <summary>
            /// No options.
            /// </summary>
            None = 0,

            /// <summary>
            /// The column is an identity column.
            /// </summary>
            Identity = 0x0001,

            /// <summary>
            /// The column is a primary key.
            /// </summary>
            PrimaryKey = 0x0002,

            /// <summary>
            /// The column is unique.
            /// </summary>
            Unique = 0x0004,

            /// <summary>
            /// The column is a foreign key.
            /// </summary>
            ForeignKey = 0x0008,

            /// <summary>
            /// The column cannot contain null values.
            /// </summary>
            NotNull = 0x0010,
        }

        /// <summary>
        /// Specifies the name to use when generating SQL for attributes that apply to all dimensions.
        /// </summary>
        private const String AttributeAppliesToAllDimensionsDimensionName = "";

        /// <summary>
        /// Specifies a special dimension ID value when the attribute applies to all dimensions.
        /// </summary>
        private const int AttributeAppliesToAllDimensionsDimensionID = 0;

        /// <summary>
        /// Defines the column types used by this class.
        /// </summary>
        private readonly GenericColumnType ColumnType;

        /// <summary>
        /// Indicates whether this object has been disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The table names used to store cube definition information. Indexed by the table type, e.g. "Cubes"
        /// </summary>
        private Dictionary<string, string> _cubeDefinitionTableNames = new Dictionary<string, string>();

        /// <summary>
        /// Exposes a wrapper around the database connection used to manage cube definition information.
        /// </summary>
        private GenericDatabase _cubeDefinitionDatabase;

        /// <summary>
        /// The version of the olap server we are working with.
        /// </summary>
        private OlapServerVersion _olapServerVersion;

        /// <summary>
        /// The name of the database in which to work.
        /// </summary>
        private String _databaseName;

        /// <summary>
        /// The model type being managed.
        /// </summary>
        private ModelType _modelType;

        /// <summary>
        /// All the cubes in the database.
        /// </summary>
        private CubeDefList<CubeDefCubeData> _allCubesList;

        /// <summary>
        /// All the dimensions in the database.
        /// </summary>
        private CubeDefList<CubeDefDimensionData> _allDimensionsList;

        /// <summary>
        /// All the dimensions in the database.  Indexed by the name.
        /// </summary>
        private Dictionary<string, CubeDefDimensionData> _allDimensionsDictionary;

        /// <summary>
        /// All the attributes in the database.
        /// </summary>
        private CubeDefList<CubeDefAttributeData> _allAttributesList;

        /// <summary>
        /// All the attributes in the database. Indexed by the dimension name.
        /// </summary>
        private Dictionary<string, CubeDefList<CubeDefAttributeData>> _allDimensionAttributesDictionary;

        /// <summary>
        /// All the dimension levels in the database. Indexed by the dimension name.
        /// </summary>
        private Dictionary<string, CubeDefList<CubeDefLevelData>> _allLevelsList;

        /// <summary>
        /// All the calculations in the database.
        /// </summary>
        private CubeDefList<CubeDefCalculationData> _allCalculationsList;

        /// <summary>
        /// All the calculations in the database.  Indexed by the cube name.
        /// </summary>
        private Dictionary<string, CubeDefList<CubeDefCalculationData>> _allCubeCalculationsDictionary;

        /// <summary>
        /// All the roles in the database.
        /// </summary>
        private CubeDefList<ASCubeDefRoleData> _allRolesList;

        /// <summary>
        /// All the roles in the database.  Indexed by the role id.
        /// </summary>
        private Dictionary<int, ASCubeDefRoleData> _allRolesDictionary;

        /// <summary>
        /// All the cube permissions for a role in the database.
        /// </summary>
        private CubeDefList<CubeDefRolePermissionData> _allCubePermissionsList;

        /// <summary>
        /// All the cube permissions for a role in the database.  Indexed by the cube name.
        /// </summary>
        private Dictionary<string, CubeDefList<ASCubeDefRolePermissionData>> _allCubePermissionsDictionary;

        /// <summary>
        /// All the database role permissions for a role in the database.
        /// </summary>
        private CubeDefList<ASCubeDefRolePermissionData> _allDatabasePermissionsList;

        /// <summary>
        /// All the measures in the database.
        /// </summary>
        private CubeDefList<CubeDefMeasureData> _allMeasuresList;

        /// <summary>
        /// The name of the fact table from which the cached measures were read.
        /// </summary>
        private string _allMeasuresFactTableName;

        /// <summary>
        /// All the system parameters in the database.
        /// </summary>
        private Dictionary<string, string> _allSystemParametersDictionary;

        /// <summary>
        /// A dictionary that maps a dimension's ID to its name.
        /// </summary>
        private Dictionary<int, String> _allDimensionIdsDictionary = new Dictionary<int, string>();

        /// <summary>
        /// A dictionary that maps a cube's ID to its name.
        /// </summary>
        private Dictionary<int, String> _allCubeIdsDictionary = new Dictionary<int, string>();

        /// <summary>
        /// A dictionary that keeps track the ID we generate for newly created cubes.
        /// </summary>
        private Dictionary<String, String> _newCubeIdsDictionary = new Dictionary<string, string>();

        /// <summary>
        /// A dictionary that keeps track the ID we generate for newly created dimensions.
        /// </summary>
        private Dictionary<String, String> _newDimensionIdsDictionary = new Dictionary<string, string>();

        /// <summary>
        /// A dictionary that keeps track the ID we generate for newly created roles.
        /// </summary>
        private Dictionary<String, String> _newRoleIdsDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ASCubeDefStorage"/> class.
        /// <param name="databaseName">The name of the database in which to work.</param>
        /// <param name="cubeDefinitionDatabase">
        /// Exposes a wrapper around the database connection used to manage cube definition information.
        /// </param>
        /// <param name="cubeDefinitionTableNames">
        /// A dictionary that maps a cube definition table's type to its actual name in the database.
        ///     The keys to the dictionary are "Cubes", "Commands", "AttributeDefs", "CubesXDims", "Dimensions", "Roles", "RolePermissions", "CubeRolePermissions" and "DbRolePermissions"
        /// </param>
        /// <param name="olapServerVersion">The version of the olap server we are working with.</param>
        /// </summary>
        public ASCubeDefStorage(string databaseName, GenericDatabase cubeDefinitionDatabase, Dictionary<string, string> cubeDefinitionTableNames, OlapServerVersion olapServerVersion)
            : this(databaseName, cubeDefinitionDatabase, cubeDefinitionTableNames, olapServerVersion, ModelType.Unknown)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ASCubeDefStorage"/> class.
        /// <param name="databaseName">The name of the database in which to work.</param>
        /// <param name="cubeDefinitionDatabase">
        /// Exposes a wrapper around the database connection used to manage cube definition information.
        /// </param>
        /// <param name="cubeDefinitionTableNames">
        /// A dictionary that maps a cube definition table's type to its actual name in the database.
        ///     The keys to the dictionary are "Cubes", "Commands", "AttributeDefs", "CubesXDims", "Dimensions", "Roles", "RolePermissions", "CubeRolePermissions" and "DbRolePermissions"
        /// </param>
        /// <param name="modelType">The model type being managed.</param>
        /// </summary>
        public ASCubeDefStorage(string databaseName, GenericDatabase cubeDefinitionDatabase, Dictionary<string, string> cubeDefinitionTableNames, OlapServerVersion olapServerVersion, ModelType modelType)
        {
            // The connection must already be open; this class never opens or closes it.
            if (cubeDefinitionDatabase == null || cubeDefinitionDatabase.Connection == null)
            {
                throw new ArgumentNullException("cubeDefinitionDatabase", "You must specify the database connection object.");
            }
            if (cubeDefinitionDatabase.Connection.State != ConnectionState.Open)
            {
                throw new ArgumentNullException("cubeDefinitionDatabase", "The database connection must already be open.");
            }
            // Every table key used later must be present. A missing key throws
            // KeyNotFoundException only when that key is first used, not here.
            if (cubeDefinitionTableNames == null || cubeDefinitionTableNames.Count == 0)
            {
                throw new ArgumentNullException("cubeDefinitionDatabase", "You must specify the names of the cube definition tables.");
            }

            _databaseName = databaseName;
            _cubeDefinitionDatabase = cubeDefinitionDatabase;
            _cubeDefinitionTableNames = cubeDefinitionTableNames;
            _olapServerVersion = olapServerVersion;
            // Passing any type other than Unknown skips detection in ReadModelType for the
            // object's whole life.
            _modelType = modelType;

            // The column type strings are the SQL Server ones, matching the T-SQL this class
            // generates.
            ColumnType = new GenericColumnType(Ixritra.PM.DatabaseType.SqlServer);
        }

        /// <summary>
        /// Dispose this object as part of the managed object cleanup process.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of all objects.
        /// </summary>
        /// <param name="disposing">Whether we are disposing objects (true), or finalizing (false).</param>
        private void Dispose(bool disposing)
        {
            // If this object has not yet been disposed...
            if (!_disposed)
            {
                // Only marks the object as disposed; the connection belongs to the caller.
                _disposed = true;
            }
        }

        /// <summary>
        /// Writes the specified data to this storage object.
        /// </summary>
        /// <param name="modelDefinition">The model definition data to write.</param>
        public void Write(CubeDefModelData modelDefinition)
        {
            // Builds one script from all the Append methods and runs it in a single serializable
            // transaction. The order of the Append calls matters: tables must exist before foreign
            // keys reference them, and the ID variables must be declared before later INSERTs use
            // them, all within the first batch.
            string desc = string.Empty;
            if (!string.IsNullOrEmpty(modelDefinition.ModelName))
            {
                desc = "model '" + modelDefinition.ModelName + "' in database '" + _databaseName + "'";
            }
            else
            {
                desc = "database '" + _databaseName + "'";
            }

            // Since we're going to do this in an anonymous block, we need to clear out the dictionaries since
            // there could have been subsequent writes to the storage that should start over from scratch.
            _newCubeIdsDictionary.Clear();
            // These dictionaries map model names to SQL variable names declared only in this
            // script. Entries left from an earlier Write would point to variables this script
            // never declares.
            _newDimensionIdsDictionary.Clear();
            _newRoleIdsDictionary.Clear();

            // Prepare a string containing the relational tables...
            StringBuilder query = new StringBuilder();

            // Note: Order dependant...

            // Create the dimension table(s).
            this.AppendCreateDimensionTableSql(query, modelDefinition);

            // Create the Dimensions table.
            this.AppendCreateDimensionsTableSql(query, modelDefinition);
            // Dimension tables come first because the fact table's foreign keys reference their
            // MEM_ID columns. The Dimensions section must precede the Cubes section, because
            // CubesXDims references Dimensions and uses the @..._dimensionID variables declared
            // there.
            query.Append(Environment.NewLine);

            // Create the fact table.
            this.AppendCreateFactTableSql(query, modelDefinition);
            query.Append(Environment.NewLine);

            // Create the Cubes table.
            this.AppendCreateCubesTableSql(query, modelDefinition);
            // The Cubes section also creates and fills CubesXDims. It declares the @..._cubeID
            // variables that the MdxCubeCommand and CubeRolePermissions inserts use later in this
            // batch.
            query.Append(Environment.NewLine);

            // Create the AttributeDefs table.
            this.AppendCreateAttributeDefsTableSql(query, modelDefinition);
            // AttributeDefs rows use the @..._dimensionID variables declared earlier in this batch
            // by the Dimensions section.
            query.Append(Environment.NewLine);

            // Create the MdxCubeCommand table.
            this.AppendCreateMdxCubeCommandTableSql(query, modelDefinition);
            query.Append(Environment.NewLine);

            // Create the Roles table.
            this.AppendCreateRolesTableSql(query, modelDefinition);
            // Roles must precede CubeRolePermissions, because the role inserts fill
            // _newRoleIdsDictionary and the permission inserts look names up there. An unknown
            // role name throws InvalidOperationException while the script is built.
            query.Append(Environment.NewLine);

            // Create the CubeRolePermissions table.
            this.AppendCreateCubeRolePermissionsTableSql(query, modelDefinition);
            query.Append(Environment.NewLine);

            // Create the SysParams table
            this.AppendCreateSysParamsTableSql(query, modelDefinition);

            // Terminate the currently running SQL batch so that we can dynamically do other work that requires the
            // current tables are already defined.
            query.Append("GO" + Environment.NewLine);

            // If we are handling a planning model, set up the scheduling components...
            if (modelDefinition.Type == ModelType.Planning)
            {
                // Create the stored procedure that flushes writeback.
                this.AppendCreatePlanningFlushWritebackProcedure(query, modelDefinition);
                // The procedure is emitted after a GO so that CREATE PROCEDURE starts its own
                // batch. The procedure text ends with its own GO.
                query.Append(Environment.NewLine);

                // The security description for the database role needs to be updated now that everything
                // has been defined.
                this.AppendUpdatePlanningDbRolePermissionsTableSql(query, modelDefinition);
                // This update runs in the batch after the procedure and uses no variables. It
                // changes the row with ROLE_ID 2, which exists only if this or an earlier Write
                // created it.
                query.Append(Environment.NewLine);
            }

            // The script is built completely before the transaction starts. The existence checks
            // and role reads done while building it therefore run outside the transaction.
            IDbTransaction transaction = null;
            try
            {
                // Make sure this is done in the context of a transaction.
                transaction = _cubeDefinitionDatabase.Connection.BeginTransaction(IsolationLevel.Serializable);

                // Execute the SQL to create the tables...
                string sql = query.ToString();
                this.ExecuteSqlScript(sql, _cubeDefinitionDatabase.GenericConnection, transaction);
                transaction.Commit();
                // Cleared so that if a trace call below throws, the catch block does not call
                // Rollback on a transaction that is already committed.
                transaction = null;

                TraceFormat.Verbose("Creation of relational tables for " + desc + " successful.", "OlapServer");
                TraceFormat.Verbose("The SQL generated to create " + desc + " follows:" + Environment.NewLine + query.ToString(), "OlapServer");
            }
            catch (Exception e)
            {
                // Clean up the transaction...
                if (transaction != null)
                {
                    // Rollback undoes the tables and rows created by every batch run so far. The
                    // exception is logged and rethrown unchanged.
                    transaction.Rollback();
                }
                TraceFormat.Exception("Unable to write the cube definition for " + desc + ".", e);
                TraceFormat.Verbose("The SQL at the time of the failure follows:" + Environment.NewLine + query.ToString(), "OlapServer");
                throw;
            }
        }

        /// <summary>
        /// Reads the data from this storage object and returns it to the caller.
        /// </summary>
        /// <param name="modelName">The name of the model to read.</param>
        /// <returns>All the cube definition data read from the storage object.</returns> 
        public CubeDefModelData Read(string modelName)
        {
            // Determine the model type...
            ReadModelType(modelName);

            // Load all the cubes.  This method also *implicitly* fills in the dimension, calculations and roles data on each cube.
            CubeDefList<CubeDefCubeData> cubes = ReadCubes();

            // Load all the roles.
            CubeDefList<CubeDefRoleData> roles = ReadDatabaseRoles();

            // Load all the system parameters.
            Dictionary<string, string> systemParameters = ReadSysParams();

            // Create a cube definition model so that we can return a very specific type to the caller.
            CubeDefModelData model = new CubeDefModelData();
            // The model type was settled before ReadCubes ran, because GetFactTableName, which
            // ReadCube calls, depends on it.
            model.DatabaseName = _databaseName;
            model.ModelName = modelName;
            model.Type = _modelType;
            model.Cubes = cubes;
            model.Roles = roles;
            model.SystemParameters = systemParameters;

            // Build the list of unique dimensions...
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            // A dimension shared by several cubes appears once, as the instance from the first
            // cube that lists it. Dimensions that no cube references are not included.
            List<CubeDefDimensionData> _allDimensionsList = new List<CubeDefDimensionData>();
            foreach (CubeDefCubeData cube in cubes)
            {
                foreach (CubeDefDimensionData dimension in cube.Dimensions)
                {
                    if (!dictionary.ContainsKey(dimension.Name))
                    {
                        dictionary.Add(dimension.Name, 0);
                        _allDimensionsList.Add(dimension);
                    }
                }
            }

            // Assign the combined set of dimensions to the caller's model...
            model.Dimensions.AddRange(_allDimensionsList);

            return model;
        }

        /// <summary>
        /// Get the model type.
        /// </summary>
        /// <param name="modelName">The name of the model.</param>
        /// <returns>The model type.</returns>
        public ModelType GetModelType(string modelName)
        {
            ModelType modelType = this.ReadModelType(modelName);
            return modelType;
        }

        /// <summary>
        /// Deletes the cube definition.
        /// </summary>
        /// <param name="modelName">The name of the model for which to delete the cube definition data.</param>
        /// <param name="doSilently">
        /// If true, this method ignores any exceptions and deletes as much definition information as it can.
        /// </param>        
        public void DeleteCubeDefinition(string modelName, bool doSilently)
        {
            // Determine the model type...
            this.ReadModelType(modelName);

            // Try and read the cube information before dropping tables because the ReadCubes method uses
            // tables that we are going to delete.
            CubeDefList<CubeDefCubeData> cubeDataList = null;
            // Each step has its own try block. Under doSilently a failed step is logged and the
            // next one still runs; otherwise the first failure is rethrown and later steps are
            // skipped.
            String desc;
            try
            {
                // Cube rows must be read before the Cubes table is dropped below. Subordinate
                // tables are not read, so this works even when dimension or permission tables are
                // already gone.
                cubeDataList = ReadCubes(false);
                foreach (CubeDefCubeData cubeData in cubeDataList)
                {
                    // Fact tables go first because their foreign keys reference the dimension
                    // tables. SQL Server refuses to drop a table that a foreign key still
                    // references.
                    DropTable(cubeData.FactTableName);
                }
            }
            catch (Exception error)
            {
                // Log the error.
                desc = "Failed to delete all the fact tables due to the following error [" + error.Message + "].";
                if (doSilently)
                {
                    TraceFormat.Verbose(desc, "OlapServer");
                }
                else
                {
                    TraceFormat.Exception(desc, error);
                    throw;
                }
            }

            try
            {
                // A null list, left when reading cubes failed under doSilently, makes this a
                // no-op.
                DeleteWritebackTables(cubeDataList, false, doSilently);
            }
            catch (Exception error)
            {
                // Log the error.
                desc = "Failed to delete all the writeback tables due to the following error [" + error.Message + "].";
                if (doSilently)
                {
                    TraceFormat.Verbose(desc, "OlapServer");
                }
                else
                {
                    TraceFormat.Exception(desc, error);
                    throw;
                }
            }

            // Try and read the dimension information before dropping tables because the ReadDimensions method uses
            // tables that we are going to delete.
            try
            {
                // Dimension rows must be read while the Dimensions table still exists. The
                // parent-child shape read here decides whether the levels and multi-level tables
                // are dropped too.
                CubeDefList<CubeDefDimensionData> dimensionDataList = ReadDimensions();
                DeleteDimensionTables(dimensionDataList, false, doSilently);
            }
            catch (Exception error)
            {
                // Log the error.
                desc = "Failed to delete all the dimension tables due to the following error [" + error.Message + "].";
                if (doSilently)
                {
                    TraceFormat.Verbose(desc, "OlapServer");
                }
                else
                {
                    TraceFormat.Exception(desc, error);
                    throw;
                }
            }

            // Now try and remove all the other relational tables.
            try
            {
                // CubesXDims is dropped before the loop because it holds foreign keys to Cubes and
                // Dimensions. The loop reaches it again, and DropTable's IF EXISTS turns that
                // second drop into a no-op.
                String __CubesXDimsTableName = _cubeDefinitionTableNames["CubesXDims"];
                this.DropTable(__CubesXDimsTableName);
            }
            catch (Exception error)
            {
                // Log the error.
                desc = "Failed to delete the CubesXDims table due to the following error [" + error.Message + "].";
                if (doSilently)
                {
                    TraceFormat.Verbose(desc, "OlapServer");
                }
                else
                {
                    TraceFormat.Exception(desc, error);
                    throw;
                }
            }
            foreach (String tableKey in _cubeDefinitionTableNames.Keys)
            {
                // Skip these tables since we already deleted them...
                if (tableKey == "Levels" || tableKey == "MultiLevel" || tableKey == "Base" || tableKey == "Writeback" || tableKey == "Shadow")
                {
                    // For Levels, MultiLevel, Base and Writeback, the dictionary holds suffixes
                    // that are appended to other table names, not whole table names of their own.
                    continue;
                }

                // Skip these tables if we're dealing with a planning model since they may contain security information that we don't want to get rid of...
                if (_modelType == ModelType.Planning && (tableKey == "Roles" || tableKey == "DbRolePermissions"))
                {
                    // Because Roles and DbRolePermissions survive, a later Write finds Roles
                    // present, creates neither table, and continues role IDs after the highest
                    // existing one.
                    continue;
                }

                // Set before the drop so the log names the table that failed.
                String __TableName = null;
                try
                {
                    __TableName = _cubeDefinitionTableNames[tableKey];
                    this.DropTable(__TableName);
                }
                catch (Exception error)
                {
                    // Log the error.
                    desc = "Failed to delete the table [" + __TableName + "] table due to the following error [" + error.Message + "].";
                    if (doSilently)
                    {
                        TraceFormat.Verbose(desc, "OlapServer");
                    }
                    else
                    {
                        TraceFormat.Exception(desc, error);
                        throw;
                    }
                }
            }

            // Delete any other unique tables we may have created with our scheduling stuff...
            try
            {
                // In the future, we may not limit this to planning models, but since we're supporting one cube in planning
                // models and we put provide a cube name as the key for one of our planning tables, currently only
                // supporting planning models is the only way to go.
                if (this._modelType == ModelType.Planning)
                {
                    // Planning objects are named from the cube name, so the procedure name can be
                    // rebuilt without reading anything else. With more than one cube there is no
                    // single name to use.
                    if (cubeDataList.Count > 1)
                    {
                        throw new InvalidOperationException("Currently only one cube per planning model is supported.");
                    }
                    if (cubeDataList.Count > 0 && !string.IsNullOrEmpty(cubeDataList[0].Name))
                    {
                        string storedProcedureName = GetPlanningMergeWritebackStoredProcedureName(cubeDataList[0].Name);
                        // Drops the procedure created by
                        // AppendCreatePlanningFlushWritebackProcedure. Both build the name with
                        // the same helper, so they must keep using it.
                        this.DropStoredProcedure(storedProcedureName);
                    }
                }
            }
            catch (Exception error)
            {
                // Log the error.
                desc = "Failed to delete the CubesXDims table due to the following error [" + error.Message + "].";
                if (doSilently)
                {
                    TraceFormat.Verbose(desc, "OlapServer");
                }
                else
                {
                    TraceFormat.Exception(desc, error);
                    throw;
                }
            }
        }

        /// <summary>
        /// Delete the writeback tables.
        /// </summary>
        /// <param name="onlyDeleteIfEmpty">If true, this method ignores cube referenced by tables that contain data.</param>
        /// <param name="doSilently">
        /// If true, this method ignores any exceptions and deletes as much definition information as it can.
        /// </param>        
        public void DeleteWritebackTables(bool onlyDeleteIfEmpty, bool doSilently)
        {
            // Determine the model type...
            this.ReadModelType(null);
            // Read the cube data and attempt to delete the writeback tables...
            try
            {
                // The cube list is read without subordinate tables, because only the cube and base
                // fact table names are needed.
                CubeDefList<CubeDefCubeData> cubeDataList = this.ReadCubes(false);
                this.DeleteWritebackTables(cubeDataList, onlyDeleteIfEmpty, doSilently);
            }
            catch (Exception error)
            {
                string desc = "Failed to delete all the writeback tables due to the following error [" + error.Message + "].";
                if (doSilently)
                {
                    TraceFormat.Verbose(desc, "OlapServer");
                }
                else
                {
                    TraceFormat.Exception(desc, error);
                    throw;
                }
            }
        }

        /// <summary>
        /// Delete the dimension definition multi-level tables.
        /// </summary>
        /// <param name="doSilently">
        /// If true, this method ignores any exceptions and deletes as much definition information as it can.
        /// </param>        
        public void DeleteMultiLevelTables(bool doSilently)
        {
            // Determine the model type...
            this.ReadModelType(null);

            // Read the dimension data and attempt to delete the multi-level tables...
            try
            {
                // Passing true leaves the dimension tables in place and drops only the levels and
                // multi-level tables of parent-child dimensions.
                CubeDefList<CubeDefDimensionData> dimensionDataList = ReadDimensions();
                this.DeleteDimensionTables(dimensionDataList, true, doSilently);
            }
            catch (Exception error)
            {
                // Log the error...
                string desc = "Failed to delete all the dimension multi-level tables due to the following error [" + error.Message + "].";
                if (doSilently)
                {
                    TraceFormat.Verbose(desc, "OlapServer");
                }
                else
                {
                    TraceFormat.Exception(desc, error);
                    throw;
                }
            }
        }

        /// <summary>
        /// Determine whether there are any writeback tables for the database.
        /// </summary>
        /// <returns>True, if the database has writeback tables; otherwise False.</returns>
        /// <remarks>
        /// This method reads the database for cube definitions and uses those cube definitions to determine whether
        /// writeback tables are being used.  If any cube definitions indicate writeback tables are being used,
        /// this method returns true.
        /// </remarks>
        public bool DatabaseHasWritebackTables()
        {
            bool databaseHasWritebackTables = false;

            // Only cube rows are needed. The writeback table is looked for under BaseFactTableName
            // plus the Writeback suffix, the same name DeleteWritebackTables drops.
            CubeDefList<CubeDefCubeData> cubeDefinitionsList = this.ReadCubes(false);

            string writebackTableName = _cubeDefinitionTableNames["Writeback"];
            foreach (CubeDefCubeData cubeDefinition in cubeDefinitionsList)
            {
                string tableToCheck = cubeDefinition.BaseFactTableName + writebackTableName;
                if (this.DoesTableExist(tableToCheck))
                {
                    databaseHasWritebackTables = true;
                    // Stops at the first cube that has a writeback table.
                    break;
                }
            }

            return databaseHasWritebackTables;
        }

        /// <summary>
        /// Create all the multi-level tables for multi-level dimensions defined in the database.
        /// </summary>
        /// <param name="onlyDoChangedDimensions">Whether we should only create the multi-level tables for changed dimensions.</param>
        /// <remarks>
        /// This method reads the database for dimension definitions and uses those dimension definitions to determine whether
        /// multi-level tables are being used.  If any dimension definitions indicate multi-level tables are being used,
        /// this method creates the necessary multi-level tables.
        /// </remarks>
        public void CreateAllMultiLevelTables(bool onlyDoChangedDimensions)
        {
            if (!onlyDoChangedDimensions)
            {
                TraceFormat.Verbose("Attempting to create the multi-level tables for all multi-level dmensions in database [" + _databaseName + "].", "OlapServer");
            }
            else
            {
                TraceFormat.Verbose("Attempting to create the multi-level tables for all changed multi-level dmensions in database [" + _databaseName + "].", "OlapServer");
            }

            // Get a list of all the dimensions...
            CubeDefList<CubeDefDimensionData> dimensionDefinitionsList = this.ReadDimensions();

            // Create the multi-level tables for the dimensions that need it...
            foreach (CubeDefDimensionData dimensionDefinition in dimensionDefinitionsList)
            {
                string name = dimensionDefinition.Name;
                // Every dimension must be an ASCubeDefDimensionData, which ReadDimension always
                // creates, because DimensionChanges exists only there. Any other type throws, even
                // for a dimension that is not parent-child.
                ASCubeDefDimensionData dimensionData = dimensionDefinition as ASCubeDefDimensionData;
                if (dimensionData == null)
                {
                    throw new InvalidOperationException("This method requires information about how the dimension has changed.");
                }

                // Only parent-child dimensions get levels and multi-level tables;
                // DeleteDimensionTables applies the same test when dropping them.
                if (dimensionData.Shape == OlapDimensionShape.ParentChild)
                {
                    // Either create all the tables, or only create them for changed dimensions...
                    if (!onlyDoChangedDimensions || (onlyDoChangedDimensions && dimensionData.DimensionChanges != DimensionState.None))
                    {
                        TraceFormat.Verbose("Attempting to create the multi-level tables for dimension [" + name + "] in database [" + _databaseName + "].", "OlapServer");
                        // CreateMultiLevelTables drops and rebuilds both tables every time, so
                        // calling it for an unchanged dimension repeats the work without changing
                        // the result.
                        this.CreateMultiLevelTables(dimensionData.TableName);
                        TraceFormat.Verbose("Successfully to created the multi-level tables for dimension [" + name + "] in database [" + _databaseName + "].", "OlapServer");
                    }
                }
                else
                {
                    TraceFormat.Verbose("Dimension [" + name + "] in database [" + _databaseName + "] is not a multi-level dimension.", "OlapServer");
                }
            }

            TraceFormat.Verbose("Successfully created the multi-level tables for database [" + _databaseName + "].", "OlapServer");
        }

        /// <summary>
        /// Determine the type of the model stored based on the tables configured in this storage object.
        /// </summary>
        /// <param name="modelName">The name of the model where write the results.</param>
        /// <returns>The model type.</returns>
        /// <exception cref="Exception">
        /// This method throws an exception if it encounters any error while determining which type of model has been stored.
        /// </exception>
        /// <remarks>
        /// This method uses various heuristics to determine the type of model that is stored.  These include
        /// whether there are certain tables in the database and the types of values stored in the fact table.
        /// </remarks>
        private ModelType ReadModelType(string modelName)
        {
            // If we've already determined the type this object represents...
            if (_modelType != ModelType.Unknown)
            {
                // Unknown doubles as "not yet determined". A model that cannot be classified is
                // therefore probed again on every call, while any other type, including one passed
                // to the constructor, is never rechecked.
                return _modelType;
            }

            try
            {
                TraceFormat.Verbose("Attempting to determine the type of the model [" + modelName + "].", "OlapServer");

                // Look for planning model...
                _modelType = ModelType.Unknown;

                // Read the Cubes table...
                string cubesTableName = _cubeDefinitionTableNames["Cubes"];
                if (!DoesTableExist(cubesTableName))
                {
                    TraceFormat.Warning("No cubes table called [" + cubesTableName + "] found in database [" + _databaseName + "].  Unable to determine model type.");
                    // Without a Cubes table the type stays Unknown and no exception is thrown.
                    return _modelType;
                }

                string sql = "SELECT * FROM [" + cubesTableName + "]";
                DataTable cubesTable = _cubeDefinitionDatabase.GetTable(sql);

                // Loop through the cubes and determine the fact table and type of model...
                foreach (DataRow row in cubesTable.Rows)
                {
                    // The first row that matches a rule decides the type, and rows matching none
                    // are skipped. Comparisons ignore case, so "finper" counts as FINPER and
                    // "SALESFACTTABLE" marks a planning model.
                    string factTableName = row["FACT_TABLE"].ToString();

                    if (String.Compare(factTableName, "FINPER", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        _modelType = ModelType.FinancialConsolidation;
                        break;
                    }
                    if (String.Compare(factTableName, "PLANFACT", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        _modelType = ModelType.Analytical;
                        break;
                    }
                    if (factTableName.EndsWith("FACTTABLE", StringComparison.OrdinalIgnoreCase))
                    {
                        _modelType = ModelType.Planning;
                        break;
                    }
                }

                if(_modelType != ModelType.Unknown)
                {
                    TraceFormat.Verbose("Successfully determined the model type for model [" + modelName + "] to be [" + _modelType + "].", "OlapServer");
                }
                else
                {
                    TraceFormat.Verbose("Unable to determine model type for database [" + _databaseName + "].  Model type is unknown.", "OlapServer");
                }
                return _modelType;
            }
            catch (Exception)
            {
                // Reset so that a failed detection is retried on the next call instead of kept.
                _modelType = ModelType.Unknown;
                throw;
            }
        }

        /// <summary>
        /// Reads all the cube information from this ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing the CubeDefCubeData objects.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the cube information.</exception>
        private CubeDefList<CubeDefCubeData> ReadCubes()
        {
            return this.ReadCubes(true);
        }

        /// <summary>
        /// Reads all the cube information from this ICubeDefStorage object.
        /// </summary>
        /// <param name="readSubordinateTables">Whether to read subordinate tables (e.g. when processing/validation is required).</param>
        /// <returns>CubeDefList containing the CubeDefCubeData objects.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the cube information.</exception>
        private CubeDefList<CubeDefCubeData> ReadCubes(bool readSubordinateTables)
        {
            // The cache is filled only by a full read, but once filled it is returned for either
            // argument. A partial read always queries again, and its cubes have null Dimensions,
            // Calculations, Roles and Measures.
            if (_allCubesList != null)
            {
                return _allCubesList;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load the cube information for database [" + _databaseName + "].", "OlapServer");

                String __CubeDefTableName = this._cubeDefinitionTableNames["Cubes"];
                CubeDefList<CubeDefCubeData> returnValue = new CubeDefList<CubeDefCubeData>();

                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(__CubeDefTableName))
                {
                    TraceFormat.Warning("No cubes table called [" + __CubeDefTableName + "] found in database [" + _databaseName + "].  No cube information can be loaded.");
                    return returnValue;
                }

                // Get all the cube definitions available...
                String __Query = "SELECT * FROM [" + __CubeDefTableName + "]";
                DataTable cubeDefinitions = this._cubeDefinitionDatabase.GetTable(__Query);

                // Check to see if all the rows are populated...
                bool __AreWritebackRowsPopulated = false;
                // Older Cubes tables have no WRITE_ENABLED column; ReadCube then treats every cube
                // as write enabled.
                if (cubeDefinitions.Columns.Contains("WRITE_ENABLED"))
                {
                    __AreWritebackRowsPopulated = true;
                }

                // Cache the cube ids...
                this._allCubeIdsDictionary.Clear();
                // All cube IDs are cached before any cube is read, because calculations and
                // permissions map CUBE_ID back to a name through this cache. A duplicate CUBE_ID
                // makes Dictionary.Add throw.
                int __NumCubeDefinitions = cubeDefinitions.Rows.Count;
                for (int __IndexCube = 0; __IndexCube < __NumCubeDefinitions; __IndexCube++)
                {
                    DataRow __Row = cubeDefinitions.Rows[__IndexCube];
                    // CUBE_ID must be an integer string. Surrounding whitespace is trimmed, and
                    // any other text makes Convert.ToInt32 throw FormatException.
                    int __Id = Convert.ToInt32(__Row["CUBE_ID"].ToString().Trim());
                    string __Name = __Row["CUBE_NAME"].ToString().Trim();

                    this._allCubeIdsDictionary.Add(__Id, __Name);
                }

                // Loop through all the cube definitions...
                for (int __IndexCube = 0; __IndexCube < __NumCubeDefinitions; __IndexCube++)
                {
                    DataRow __Row = cubeDefinitions.Rows[__IndexCube];

                    // Create a cube definition with additional info from other tables, then add it to the result list...
                    CubeDefCubeData __NewCube = ReadCube(__Row, __AreWritebackRowsPopulated, readSubordinateTables);
                    returnValue.Add(__NewCube);
                }

                TraceFormat.Verbose("Successfully loaded the cube information for database [" + _databaseName + "].", "OlapServer");

                // Partial reads are not cached, so a later full read still loads the subordinate
                // data.
                if (readSubordinateTables)
                {
                    this._allCubesList = returnValue;
                }
                return returnValue;
            }
            catch (Exception)
            {
                // Any failure clears the cache, so the next call starts again from the table.
                this._allCubesList = null;
                throw;
            }
        }

        /// <summary>
        /// Reads a single cube definition row.
        /// </summary>
        /// <param name="cubesRow">
        /// The cubes table row to read.
        /// </param>
        /// <param name="rowHasWritebackEnabledColumn">
        /// Whether the rows passed to this method contain a WRITE_ENABLED column.
        /// </param>
        /// <param name="readSubordinateTables">Whether to read subordinate tables (e.g. when processing/validation is required).</param>
        /// <returns>The cube data just read.</returns> 
        private CubeDefCubeData ReadCube(System.Data.DataRow cubesRow, bool rowHasWritebackEnabledColumn, bool readSubordinateTables)
        {
            // The row's DataTable must carry the configured Cubes table name. The other Read
            // methods that take a row apply the same rule with their own table name.
            if (cubesRow == null || cubesRow.Table.TableName != this._cubeDefinitionTableNames["Cubes"])
            {
                throw new ArgumentNullException("cubeRow", "You must specify a row from the cubes table.");
            }

            String __Name = cubesRow["CUBE_NAME"].ToString().Trim();
            TraceFormat.Verbose("Attempting to load cube information for cube [" + __Name + "] in database [" + _databaseName + "].", "OlapServer");

            // Only "F", in any case and after trimming, disables writeback. A missing column, a
            // blank or any other value leaves the cube write enabled.
            bool __WriteEnabled = true;
            if (rowHasWritebackEnabledColumn)
            {
                string __WriteEnabledStringValue = Ixritra.PM.Convert.ToString((System.Object)(cubesRow["WRITE_ENABLED"].ToString())).Trim();
                if (__WriteEnabledStringValue.ToUpper() == "F")
                {
                    __WriteEnabled = false;
                }
            }
            String __BaseFactTableName = cubesRow["FACT_TABLE"].ToString().Trim();
            // Depends on _modelType, so ReadModelType must have run first.
            String __FactTableName = this.GetFactTableName(__BaseFactTableName);
            bool __IgnoreCommandSave = false;
            String __DBIgnoreCmdSave = cubesRow["IgnoreCmdSave"].ToString().ToUpper().Trim();
            // Any value starting with Y, in any case, counts as true; Write always stores 'N'.
            if (__DBIgnoreCmdSave.StartsWith("Y"))
            {
                __IgnoreCommandSave = true;
            }
            String __Description = cubesRow["CUBE_DESC"].ToString().Trim();
            // Derive the type for this model.
            CubeType __Type = this.ConvertToCubeType(cubesRow["CUBE_TYPE"].ToString().Trim());

            // Build up the child collections (e.g. the Dimensions, Calculations, Roles)...
            CubeDefList<CubeDefMeasureData> __Measures = null;   // Will be set below.
            CubeDefList<CubeDefDimensionData> __Dimensions = null;
            CubeDefList<CubeDefCalculationData> __CubeDefCalculationData = null;
            CubeDefList<CubeDefRoleData> __Roles = null;
            // Order matters here. ReadDimensions(name) loads all dimensions, attributes and levels
            // on first use, and the calculation and role reads need the cube ID cache filled by
            // ReadCubes.
            if (readSubordinateTables)
            {
                // Read all the subordinate tables...
                __Measures = this.DeriveMeasureList(__FactTableName);

                __Dimensions = this.ReadDimensions(__Name);
                __CubeDefCalculationData = this.ReadCalculations(__Name);
                __Roles = this.ReadCubeRoles(__Name);
            }

            CubeDefCubeData cubeData = new CubeDefCubeData();
            cubeData.Name = __Name;
            cubeData.Description = __Description;
            cubeData.BaseFactTableName = __BaseFactTableName;
            cubeData.FactTableName = __FactTableName;
            cubeData.Type = __Type;
            cubeData.IgnoreCmdSave = __IgnoreCommandSave;
            cubeData.WriteEnabled = __WriteEnabled;
            cubeData.Dimensions = __Dimensions;
            cubeData.Calculations = __CubeDefCalculationData;
            cubeData.Roles = __Roles;
            cubeData.Measures = __Measures;

            TraceFormat.Verbose("Successfully loaded cube information for cube [" + __Name + "] in database [" + _databaseName + "].", "OlapServer");
            return cubeData;
        }

        /// <summary>
        /// Derive the measure list for the specified cube.
        /// </summary>
        /// <param name="factTableName">The name of the fact table from which to extract the measure list.</param>
        /// <returns>The list of measures from the fact table.</returns>
        private CubeDefList<CubeDefMeasureData> DeriveMeasureList(string factTableName)
        {
            if (string.IsNullOrEmpty(factTableName))
            {
                throw new ArgumentNullException("factTableName", "You must specify the fact table name.");
            }

            // Return any cached results.
            if (_allMeasuresList != null && _allMeasuresFactTableName == factTableName)
            {
                return _allMeasuresList;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load all measures for database [" + _databaseName + "].", "OlapServer");

                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(factTableName))
                {
                    // A missing fact table yields an empty list that is not cached, so the next
                    // call checks again.
                    TraceFormat.Warning("No fact table called [" + factTableName + "] found in database [" + _databaseName + "].  No measure information can be loaded.");
                    return new CubeDefList<CubeDefMeasureData>();
                }

                // Get measure information from the fact table.
                string query = string.Format("SELECT * FROM [{0}] WHERE 0=1", factTableName);
                // WHERE 0=1 returns no rows, only the column schema, so the cost does not grow
                // with the size of the fact table.
                DataTable table = this._cubeDefinitionDatabase.GetTable(query);

                // Loop through all the measures available...
                this._allMeasuresList = new CubeDefList<CubeDefMeasureData>();
                // Only columns that ADO.NET maps to decimal, such as numeric or decimal SQL
                // columns, become measures. The int dimension key columns are left out.
                foreach (DataColumn column in table.Columns)
                {
                    // The client only considers the decimal data types to be measures.
                    if (column.DataType == typeof(decimal))
                    {
                        CubeDefMeasureData measure = new CubeDefMeasureData();
                        measure.Name = column.ColumnName;
                        this._allMeasuresList.Add(measure);
                    }
                }

                this._allMeasuresFactTableName = factTableName;
                TraceFormat.Verbose("Successfully loaded the measures for database [" + this._databaseName + "].", "OlapServer");
                return this._allMeasuresList;
            }
            catch (Exception)
            {
                this._allMeasuresList = null;
                throw;
            }
        }

        /// <summary>
        /// Reads the dimension information from this ICubeDefStorage object.
        /// </summary>
        /// <param name="cubeName">The name of the cube for which to load the dimension information.</param>
        /// <returns>CubeDefList containing dimension information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the dimension information.</exception>
        /// <remarks>
        /// This method is defined to read the dimensions for a specific cube since some storage objects may contain
        /// dimensions that apply to any cube, but not to a specific cube.  Reading subordinate tables is not supported
        /// when this overload of the ReadDimensions method is called.
        /// </remarks>
        private CubeDefList<CubeDefDimensionData> ReadDimensions(String cubeName)
        {
            // Make sure when the server created all our dimensions...
            this.ReadDimensions();

            // Build a query that gets the results of an outer join between the dimensions table and the table that
            // acts as a cross-reference between cubes and dimensions (*X* Dims).
            string __DimensionsTableName = this._cubeDefinitionTableNames["Dimensions"];
            string __CubesTableName = this._cubeDefinitionTableNames["Cubes"];
            String __CubesXDimsTableName = this._cubeDefinitionTableNames["CubesXDims"];

            // The query joins Cubes to CubesXDims on CUBE_ID and CubesXDims to Dimensions on
            // DIM_ID. Only dimensions linked to the named cube are returned, sorted by DIM_ORDER,
            // which Write numbers from 1 in the cube's dimension order.
            StringBuilder __Query = new StringBuilder();
            __Query.AppendFormat("SELECT DIMENSIONS.{0}, DIMENSIONS.{1} ", "DIM_NAME", "DIM_COL_NAME");
            __Query.AppendFormat("FROM [{0}] DIMENSIONS, [{1}] CUBESXDIMS, [{2}] CUBES ", __DimensionsTableName,  __CubesXDimsTableName, __CubesTableName);
            // The cube name is embedded as a literal with its quotes doubled, so O'Neil becomes
            // 'O''Neil'.
            __Query.AppendFormat("WHERE CUBES.{0} = '{1}' AND CUBES.{2} = CUBESXDIMS.{3} AND CUBESXDIMS.{4} = DIMENSIONS.{5} ", "CUBE_NAME", EscapeSQLString(cubeName), "CUBE_ID", "CUBE_ID", "DIM_ID", "DIM_ID");
            __Query.AppendFormat("ORDER BY CUBESXDIMS.{0}", "DIM_ORDER");

            CubeDefList<CubeDefDimensionData> returnValue = new CubeDefList<CubeDefDimensionData>();
            DataTable cubeDefinitions = this._cubeDefinitionDatabase.GetTable(__Query.ToString());

            foreach (System.Data.DataRow row in cubeDefinitions.Rows)
            {
                String __Name = row["DIM_NAME"].ToString().Trim();

                // Every linked dimension must also exist in the Dimensions table read just before.
                if (!this._allDimensionsDictionary.ContainsKey(__Name))
                {
                    throw new InvalidOperationException("The cube dimension [" + __Name + "] does not exist in the database.");
                }
                // The cached object is returned, not a copy, so cubes sharing a dimension share
                // one instance.
                CubeDefDimensionData dimension = this._allDimensionsDictionary[__Name];

                // Add the dimension to our return results...
                returnValue.Add(dimension);
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the dimension information from this ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing dimension information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the dimension information.</exception>
        /// <remarks>
        /// This method is defined to just read the dimensions on their own; not for a specific cube. Some storage objects
        /// may support dimensions that can apply to different cubes, not just specific ones.
        /// </remarks>
        private CubeDefList<CubeDefDimensionData> ReadDimensions()
        {
            // Return any cached results.
            if (this._allDimensionsList != null)
            {
                return this._allDimensionsList;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load all dimensions for database [" + this._databaseName + "].", "OlapServer");

                string dimensionsTableName = _cubeDefinitionTableNames["Dimensions"];
                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(dimensionsTableName))
                {
                    TraceFormat.Warning("No dimensions table called [" + dimensionsTableName + "] found in database [" + _databaseName + "].  No dimension information can be loaded.");
                    // A missing table returns an empty list and leaves the cache fields unset, so
                    // the next call checks again.
                    return new CubeDefList<CubeDefDimensionData>();
                }

                // Get all the dimension definitions available...
                string sql = "SELECT * FROM [" + dimensionsTableName + "]";
                DataTable dimensionDefinitions = _cubeDefinitionDatabase.GetTable(sql);

                // Loop through all the definitions...
                _allDimensionsList = new CubeDefList<CubeDefDimensionData>();
                _allDimensionsDictionary = new Dictionary<string, CubeDefDimensionData>();
                int numDimensionDefinitions = dimensionDefinitions.Rows.Count;
                for (int indexDimension = 0; indexDimension < numDimensionDefinitions; indexDimension++)
                {
                    DataRow row = dimensionDefinitions.Rows[indexDimension];
                    CubeDefDimensionData dimension = this.ReadDimension(row);
                    this._allDimensionsList.Add(dimension);
                    // Dimension names must be unique; a repeat makes Dictionary.Add throw and
                    // clears the cache.
                    this._allDimensionsDictionary.Add(dimension.Name, dimension);

                    // Cache the dimension name for the dimension ID...
                    int id = Convert.ToInt32(row["DIM_ID"].ToString().Trim());
                    // The ID map must hold every dimension before any attributes are read, because
                    // ReadAttributes converts each attribute's DIM_ID to a name through it.
                    this._allDimensionIdsDictionary.Add(id, dimension.Name);
                }

                // For each dimension, make sure we read the attributes for the dimension as well...
                foreach (CubeDefDimensionData dimension in this._allDimensionsList)
                {
                    // Runs after the loop so that every ID and name is already known. Each
                    // dimension also receives the common attributes stored under DIM_ID 0.
                    dimension.Attributes = this.ReadAttributes(dimension.Name);
                    if (dimension.Shape == OlapDimensionShape.ParentChild)
                    {
                        // Levels are read only for parent-child dimensions, from the dimension
                        // table name plus the Levels suffix.
                        dimension.Levels = this.ReadLevels(dimension.Name);
                    }
                }

                TraceFormat.Verbose("Successfully loaded the dimensions for database [" + _databaseName + "].", "OlapServer");
                return _allDimensionsList;
            }
            catch (Exception)
            {
                // Both cache fields are cleared together so that a later call rebuilds them from
                // scratch.
                _allDimensionsList = null;
                _allDimensionsDictionary = null;
                throw;
            }
        }

        /// <summary>
        /// Reads a dimension row from the database and produces an corresponding CubeDefDimensionData object.
        /// </summary>
        /// <param name="dimensionsRow">The dimension row to read.</param>
        /// <returns>The populated CubeDefDimensionData representing the fields presented in the dimension row. You can not
        /// depend on plugins to be populated or returned by this method.</returns>
        private CubeDefDimensionData ReadDimension(DataRow dimensionsRow)
        {
            if (dimensionsRow == null || dimensionsRow.Table.TableName != this._cubeDefinitionTableNames["Dimensions"])
            {
                throw new ArgumentNullException("dimensionsRow", "You must specify a row from the Dimensions table.");
            }

            string name = dimensionsRow["DIM_NAME"].ToString().Trim();
            TraceFormat.Verbose("Attempting to load dimension information for dimension [" + name + "] in database [" + this._databaseName + "].", "OlapServer");

            string description = dimensionsRow["DIM_DESC"].ToString().Trim();
            string shape = dimensionsRow["DIM_SHAPE"].ToString().Trim();
            String table = dimensionsRow["DIM_TABLE"].ToString().Trim();
            String factTablecolumnName = dimensionsRow["DIM_COL_NAME"].ToString().Trim();
            String type = dimensionsRow["DIM_TYPE"].ToString().Trim();
            String levelNaming = dimensionsRow["LEVEL_NAMING"].ToString().Trim();
            string tempCustomRollup = dimensionsRow["CUST_ROLLUP"].ToString().Trim();
            // DIM_CHANGES must be a non-null number. Its value is cast straight to DimensionState
            // with no range check.
            int dimensionChanges = Convert.ToInt32(dimensionsRow["DIM_CHANGES"]);

            string tempDefaultMemberUName = null;
            // Older Dimensions tables may lack this column, in which case DefaultMember stays
            // null.
            if (dimensionsRow.Table.Columns.Contains("DEFAULT_MEM_UNAME"))
            {
                tempDefaultMemberUName = Ixritra.PM.Convert.ToString((Object)dimensionsRow["DEFAULT_MEM_UNAME"].ToString().Trim());
            }
            string tempAllLevel = dimensionsRow["ALL_LEVEL"].ToString().Trim().ToUpper();
            string tempUnaryRollups = dimensionsRow["UNARY_ROLLUPS"].ToString().Trim().ToUpper();
            // Only "Y", in any case, counts as true.
            bool allLevel = tempAllLevel == "Y";
            bool unaryRollups = tempUnaryRollups == "Y";

            ASCubeDefDimensionData dimension = new ASCubeDefDimensionData();
            dimension.Name = name;
            dimension.Description = description;
            dimension.Type = OlapTypeConvert.ConvertToOlapDimensionType(type);
            dimension.Shape = OlapTypeConvert.ConvertToOlapDimensionShape(shape);
            dimension.TableName = table;
            dimension.FactTableColumnName = factTablecolumnName;
            dimension.UseUnaryRollups = unaryRollups;
            dimension.CustomRollup = tempCustomRollup;
            dimension.HasAllLevel = allLevel;
            dimension.LevelNames = levelNaming;
            dimension.DefaultMember = tempDefaultMemberUName;
            dimension.DimensionChanges = (DimensionState)dimensionChanges;

            TraceFormat.Verbose("Successfully loaded the dimension information for [" + name + "] for database [" + _databaseName + "].", "OlapServer");
            return dimension;
        }

        /// <summary>
        /// Reads all the attribute definitions from the ICubeDefStorage object which constitute a particular dimension.
        /// </summary>
        /// <param name="dimensionName">The dimension for which to represent the attribute data.</param>
        /// <returns>CubeDefList containing attribute definition information.</returns>
        private CubeDefList<CubeDefAttributeData> ReadAttributes(String dimensionName)
        {
            // Make sure we've intialized our "caches"...
            this.ReadAttributes();

            // Look up all the attributes for this dimension...
            CubeDefList<CubeDefAttributeData> returnValue = new CubeDefList<CubeDefAttributeData>();

            // First include any attributes that apply across all dimensions...
            if (this._allDimensionAttributesDictionary != null && this._allDimensionAttributesDictionary.ContainsKey(AttributeAppliesToAllDimensionsDimensionName))
            {
                // Common attributes, kept under the empty name with DIM_ID 0, come first, followed
                // by the dimension's own. The same common attribute objects appear in every
                // dimension's list.
                returnValue.AddRange(this._allDimensionAttributesDictionary[AttributeAppliesToAllDimensionsDimensionName]);
            }

            // Then get all the attributes for the specified dimension...
            if (this._allDimensionAttributesDictionary != null && this._allDimensionAttributesDictionary.ContainsKey(dimensionName))
            {
                returnValue.AddRange(this._allDimensionAttributesDictionary[dimensionName]);
            }

            return returnValue;
        }

        /// <summary>
        /// Reads all the attribute definitions from the ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing attribute definition information.</returns>
        private CubeDefList<CubeDefAttributeData> ReadAttributes()
        {
            // Return any cached results.
            if (this._allAttributesList != null)
            {
                return this._allAttributesList;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load all attributes for database [" + this._databaseName + "].", "OlapServer");

                string attributesTableName = _cubeDefinitionTableNames["AttributeDefs"];
                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(attributesTableName))
                {
                    TraceFormat.Warning("No attributes table called [" + attributesTableName + "] found in database [" + this._databaseName + "].  No attribute information can be loaded.");
                    return new CubeDefList<CubeDefAttributeData>();
                }

                // Rows with a negative DIM_ID are left out. DIM_ID 0 is kept as the shared value
                // for common attributes.
                String query = string.Format("SELECT * FROM [{0}] WHERE [{1}]>=0", attributesTableName, "DIM_ID");
                DataTable attributeDefinitions = this._cubeDefinitionDatabase.GetTable(query);

                // Loop through all the attribute definitions, using a map to store the results grouped by dimension...
                this._allAttributesList = new CubeDefList<CubeDefAttributeData>();
                this._allDimensionAttributesDictionary = new Dictionary<string, CubeDefList<CubeDefAttributeData>>();
                int numAttributeDefinitions = attributeDefinitions.Rows.Count;
                for (int indexAttribute = 0; indexAttribute < numAttributeDefinitions; indexAttribute++)
                {
                    DataRow row = attributeDefinitions.Rows[indexAttribute];
                    ASCubeDefAttributeData attribute = this.ReadAttribute(row);
                    this._allAttributesList.Add(attribute);

                    // Associate the attribute with the dimension it belongs to...
                    String dimensionName = ConvertAttributeDimensionIdToName(attribute.DimensionID);
                    // Groups attributes by dimension name. A DIM_ID that is neither 0 nor a known
                    // dimension throws and clears the cache.
                    if (!this._allDimensionAttributesDictionary.ContainsKey(dimensionName))
                    {
                        this._allDimensionAttributesDictionary[dimensionName] = new CubeDefList<CubeDefAttributeData>();
                    }
                    this._allDimensionAttributesDictionary[dimensionName].Add(attribute);
                }

                TraceFormat.Verbose("Successfully loaded the dimensions for database [" + this._databaseName + "].", "OlapServer");
                return this._allAttributesList;
            }
            catch (Exception)
            {
                this._allAttributesList = null;
                this._allDimensionAttributesDictionary = null;
                throw;
            }
        }

        /// <summary>
        /// Reads an attribute definition.
        /// </summary>
        /// <param name="attributesRow">The attribute row to read.</param>
        /// <returns>The filled in attribute definition.</returns>
        private ASCubeDefAttributeData ReadAttribute(System.Data.DataRow attributesRow)
        {
            if (attributesRow == null || attributesRow.Table.TableName != this._cubeDefinitionTableNames["AttributeDefs"])
            {
                throw new ArgumentNullException("attributesRow", "You must specify a row from the AttributeDefs table.");
            }

            string name = attributesRow["ATTR_NAME"].ToString().Trim();
            int dimensionID = Convert.ToInt32(attributesRow["DIM_ID"].ToString().Trim());
            TraceFormat.Verbose("Attempting to load attribute information for attribute [" + name + "] in dimension [" + dimensionID + "] for database [" + this._databaseName + "].", "OlapServer");

            string type = attributesRow["ATTR_TYPE"].ToString().Trim();
            string columnName = attributesRow["COLUMN_NAME"].ToString().Trim();
            string columnType = attributesRow["COLUMN_TYPE"].ToString().Trim();

            ASCubeDefAttributeData attribute = new ASCubeDefAttributeData();
            attribute.Name = name;
            attribute.Type = OlapTypeConvert.ConvertToOlapAttributeType(type);
            attribute.ColumnName = columnName;
            attribute.ColumnType = columnType;
            attribute.DimensionID = dimensionID;

            TraceFormat.Verbose("Successfully loaded the attribute information for [" + name + "] in dimension [" + dimensionID + "] for database [" + this._databaseName + "].", "OlapServer");
            return attribute;
        }

        /// <summary>
        /// Reads all the dimension level definitions from the ICubeDefStorage object which constitute a particular dimension.
        /// </summary>
        /// <param name="dimensionName">The dimension for which to represent the level data.</param>
        /// <returns>CubeDefList containing attribute definition information.</returns>
        /// <remarks>
        /// Multi-level dimensions have an additional levels table on them (named after the dimension table) to store
        /// additional dimension member information.
        /// </remarks>
        private CubeDefList<CubeDefLevelData> ReadLevels(String dimensionName)
        {
            // The cache is kept per dimension. A dimension without a levels table gets no entry,
            // so its table is checked again next time.
            if (this._allLevelsList == null)
            {
                this._allLevelsList = new Dictionary<string, CubeDefList<CubeDefLevelData>>();
            }
            else if (this._allLevelsList.ContainsKey(dimensionName))
            {
                return this._allLevelsList[dimensionName];
            }

            try
            {
                TraceFormat.Verbose("Attempting to load all levels for dimension [" + dimensionName + "] for database [" + this._databaseName + "].", "OlapServer");

                // The dimension must already be in _allDimensionsDictionary, which ReadDimensions
                // fills before calling this.
                CubeDefDimensionData dimension = this._allDimensionsDictionary[dimensionName];

                // The levels table name is the dimension table name plus the configured Levels
                // suffix, the same name CreateMultiLevelTables drops before rebuilding.
                string levelsTableName = dimension.TableName + _cubeDefinitionTableNames["Levels"];
                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(levelsTableName))
                {
                    TraceFormat.Warning("No levels table called [" + levelsTableName + "] found in database [" + this._databaseName + "].  No level information can be loaded.");
                    return new CubeDefList<CubeDefLevelData>();
                }

                // Get all the level definitions available...
                String query = String.Format("SELECT * FROM [{0}] ORDER BY [{1}]", levelsTableName, "LEVEL_ORDER");
                DataTable levelDefinitions = this._cubeDefinitionDatabase.GetTable(query);

                // Loop through all the level definitions...
                CubeDefList<CubeDefLevelData> returnValue = new CubeDefList<CubeDefLevelData>();
                int numLevelDefinitions = levelDefinitions.Rows.Count;
                for (int indexAttribute = 0; indexAttribute < numLevelDefinitions; indexAttribute++)
                {
                    DataRow row = levelDefinitions.Rows[indexAttribute];
                    CubeDefLevelData level = this.ReadLevel(row);
                    returnValue.Add(level);
                }

                this._allLevelsList[dimensionName] = returnValue;

                TraceFormat.Verbose("Successfully loaded the levels for dimension [" + dimensionName + "] for database [" + this._databaseName + "].", "OlapServer");
                return returnValue;
            }
            catch (Exception)
            {
                // A failure clears the levels cached for every dimension, not just this one.
                this._allLevelsList = null;
                throw;
            }
        }

        /// <summary>
        /// Reads a level definition.
        /// </summary>
        /// <param name="levelsRow">The level row to read.</param>
        /// <returns>The filled in level definition.</returns>
        private CubeDefLevelData ReadLevel(System.Data.DataRow levelsRow)
        {
            if (levelsRow == null)
            {
                throw new ArgumentNullException("levelsRow", "You must specify a row from a dimension's levels table.");
            }

            string name = levelsRow["LEVEL_NAME"].ToString().Trim();
            TraceFormat.Verbose("Attempting to load level information for level [" + name + "] in database [" + this._databaseName + "].", "OlapServer");

            string columnNamePrefix = levelsRow["COL_NAME"].ToString().Trim();
            string customRollup = levelsRow["CUSTOM_ROLLUP"].ToString().Trim();

            CubeDefLevelData level = new CubeDefLevelData();
            level.Name = name;
            level.ColumnNamePrefix = columnNamePrefix;
            level.CustomRollup = customRollup;

            TraceFormat.Verbose("Successfully loaded the level information for [" + name + "] for database [" + this._databaseName + "].", "OlapServer");
            return level;
        }

        /// <summary>
        /// Reads all the calculation definitions from the ICubeDefStorage object which constitute a particular cube.
        /// </summary>
        /// <param name="cubeName">The cube for which to represent the calculation data.</param>
        /// <returns>CubeDefList containing calculation definition information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the calculation information.</exception>
        private CubeDefList<CubeDefCalculationData> ReadCalculations(String cubeName)
        {
            // Make sure we've intialized our "caches" first...
            this.ReadCalculations();

            // Look up all the calcs for this cube...
            CubeDefList<CubeDefCalculationData> returnValue = new CubeDefList<CubeDefCalculationData>();
            if (this._allCubeCalculationsDictionary != null && this._allCubeCalculationsDictionary.ContainsKey(cubeName))
            {
                returnValue.AddRange(this._allCubeCalculationsDictionary[cubeName]);
            }

            return returnValue;
        }

        /// <summary>
        /// Reads all the calculation definitions from the ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing calculation definition information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the calculation information.</exception>
        private CubeDefList<CubeDefCalculationData> ReadCalculations()
        {
            // Return any cached results.
            if (this._allCalculationsList != null)
            {
                return this._allCalculationsList;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load all calculations for database [" + this._databaseName + "].", "OlapServer");

                string calculationsTableName = _cubeDefinitionTableNames["MdxCubeCommand"];
                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(calculationsTableName))
                {
                    TraceFormat.Warning("No MdxCubeCommand table called [" + calculationsTableName + "] found in database [" + _databaseName + "].  No calculation information can be loaded.");
                    return new CubeDefList<CubeDefCalculationData>();
                }

                // Get all the calculation definitions available...
                string sql = "SELECT * FROM [" + calculationsTableName + "] ORDER BY CMD_ORDER";
                // Reading in CMD_ORDER order keeps each cube's list in command order, because rows
                // are appended to the per-cube list as they arrive.
                DataTable calculationDefinitions = _cubeDefinitionDatabase.GetTable(sql);

                // Loop through all the calculation definitions, using a map to store the results grouped by cube...
                _allCalculationsList = new CubeDefList<CubeDefCalculationData>();
                _allCubeCalculationsDictionary = new Dictionary<string, CubeDefList<CubeDefCalculationData>>();
                int numCalculationDefinitions = calculationDefinitions.Rows.Count;
                for (int indexCalculation = 0; indexCalculation < numCalculationDefinitions; indexCalculation++)
                {
                    DataRow row = calculationDefinitions.Rows[indexCalculation];
                    ASCubeDefCalculationData calculation = this.ReadCalculation(row);
                    _allCalculationsList.Add(calculation);

                    // Associate the calculation with the cube it belongs to...
                    string cubeName = ConvertCubeIdToName(calculation.CubeId);
                    // CUBE_ID is mapped to a name through the cache ReadCubes fills. A calculation
                    // whose cube is not in the Cubes table throws.
                    if (!_allCubeCalculationsDictionary.ContainsKey(cubeName))
                    {
                        _allCubeCalculationsDictionary[cubeName] = new CubeDefList<CubeDefCalculationData>();
                    }
                    _allCubeCalculationsDictionary[cubeName].Add(calculation);
                }

                TraceFormat.Verbose("Successfully loaded the calculations for database [" + _databaseName + "].", "OlapServer");
                return _allCalculationsList;
            }
            catch (Exception)
            {
                _allCalculationsList = null;
                _allCubeCalculationsDictionary = null;
                throw;
            }
        }

        /// <summary>
        /// Reads a calculation definition.
        /// </summary>
        /// <param name="mdxCubeCommandRow">The calculation data to read.</param>
        /// <returns>The read calculation.</returns>
        private ASCubeDefCalculationData ReadCalculation(DataRow mdxCubeCommandRow)
        {
            if (mdxCubeCommandRow == null || mdxCubeCommandRow.Table.TableName != this._cubeDefinitionTableNames["MdxCubeCommand"])
            {
                throw new ArgumentNullException("mdxCubeCommandRow", "You must specify a row from the MdxCubeCommandRow table.");
            }

            string name = mdxCubeCommandRow["CMD_NAME"].ToString().Trim();
            TraceFormat.Verbose("Attempting to load calculation information for calculation [" + name + "] for database [" + this._databaseName + "].", "OlapServer");

            string description = mdxCubeCommandRow["CMD_DESC"].ToString().Trim();
            string tempType = mdxCubeCommandRow["CMD_TYPE"].ToString().Trim();
            CalculationType type = OlapTypeConvert.ConvertFromCalculationType(tempType);
            // CMD_ORDER and CUBE_ID must be integer strings; null or other text makes
            // Convert.ToInt32 throw.
            int order = Convert.ToInt32(mdxCubeCommandRow["CMD_ORDER"].ToString().Trim());
            string text = mdxCubeCommandRow["MDX"].ToString().Trim();
            int cubeId = Convert.ToInt32(mdxCubeCommandRow["CUBE_ID"].ToString().Trim());

            ASCubeDefCalculationData calculation = new ASCubeDefCalculationData();
            calculation.Name = name;
            calculation.Description = description;
            calculation.Type = type;
            calculation.Order = order;
            calculation.CalculationText = text;
            calculation.CubeId = cubeId;

            TraceFormat.Verbose("Successfully loaded the calculation information for [" + name + "] in database [" + this._databaseName + "].", "OlapServer");
            return calculation;
        }

        /// <summary>
        /// Reads all the cube permission definitions from the ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing cube permission definition information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the cube permission information.</exception>
        private CubeDefList<CubeDefRolePermissionData> ReadCubePermissions()
        {
            // Return any cached results.
            if (this._allCubePermissionsList != null)
            {
                return this._allCubePermissionsList;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load all cube permissions for database [" + this._databaseName + "].", "OlapServer");

                string cubePermissionsTableName = this._cubeDefinitionTableNames["CubeRolePermissions"];
                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(cubePermissionsTableName))
                {
                    TraceFormat.Warning("No cube permissions table called [" + cubePermissionsTableName + "] found in database [" + this._databaseName + "].  No cube permission information can be loaded.");
                    return new CubeDefList<CubeDefRolePermissionData>();
                }

                // Get all the cube permission definitions available...
                String query = "SELECT * FROM [" + cubePermissionsTableName + "]";
                DataTable cubePermissionDefinitions = this._cubeDefinitionDatabase.GetTable(query);

                // Loop through all the cube permissions definitions, using a map to store the results grouped by cube...
                this._allCubePermissionsList = new CubeDefList<CubeDefRolePermissionData>();
                this._allCubePermissionsDictionary = new Dictionary<string, CubeDefList<ASCubeDefRolePermissionData>>();
                int numCubePermissionDefinitions = cubePermissionDefinitions.Rows.Count;
                for (int indexRole = 0; indexRole < numCubePermissionDefinitions; indexRole++)
                {
                    DataRow row = cubePermissionDefinitions.Rows[indexRole];
                    ASCubeDefRolePermissionData cubePermission = this.ReadCubePermission(row);

                    // Cache the permission for the cube...
                    string cubeName = this.ConvertCubeIdToName(cubePermission.CubeID);
                    // Permissions are grouped by cube name through the cube ID cache, so ReadCubes
                    // must have filled it. A CUBE_ID with no matching cube throws.
                    if (!this._allCubePermissionsDictionary.ContainsKey(cubeName))
                    {
                        this._allCubePermissionsDictionary[cubeName] = new CubeDefList<ASCubeDefRolePermissionData>();
                    }
                    this._allCubePermissionsList.Add(cubePermission);

                    // Index the permission by cube name...
                    this._allCubePermissionsDictionary[cubeName].Add(cubePermission);
                }

                TraceFormat.Verbose("Successfully loaded the cube permissions for database [" + this._databaseName + "].", "OlapServer");
                return this._allCubePermissionsList;
            }
            catch (Exception)
            {
                this._allCubePermissionsList = null;
                this._allCubePermissionsDictionary = null;
                throw;
            }
        }

        /// <summary>
        /// Reads a cube permission.
        /// </summary>
        /// <param name="cubePermissionsRow">The cube permission data to read.</param>
        /// <returns>The read cube permission.</returns>
        private ASCubeDefRolePermissionData ReadCubePermission(DataRow cubePermissionsRow)
        {
            if (cubePermissionsRow == null || cubePermissionsRow.Table.TableName != this._cubeDefinitionTableNames["CubeRolePermissions"])
            {
                throw new ArgumentNullException("rolesRow", "You must specify a row from the CubeRolePermissions table.");
            }

            string enforcementLocation = cubePermissionsRow["ENFORCEMENTLOCATION"].ToString().Trim();
            string dimension = cubePermissionsRow["DIMENSION"].ToString().Trim();
            string access = cubePermissionsRow["ACCESS"].ToString().Trim();
            string allowDrillThrough = cubePermissionsRow["ALLOWDRILLTHROUGH"].ToString().Trim();
            string allowLinking = cubePermissionsRow["ALLOWLINKING"].ToString().Trim();
            string allowSqlQueries = cubePermissionsRow["ALLOWSQLQUERIES"].ToString().Trim();
            string cellRead = cubePermissionsRow["CELLREAD"].ToString().Trim();
            string cellReadContingent = cubePermissionsRow["CELLREADCONTINGENT"].ToString().Trim();
            string cellWrite = cubePermissionsRow["CELLWRITE"].ToString().Trim();
            string process = cubePermissionsRow["PROCESS"].ToString().Trim();
            string readDefinitiona = cubePermissionsRow["READDEFINITION"].ToString().Trim();
            int cubeID = Convert.ToInt32(cubePermissionsRow["CUBE_ID"].ToString().Trim());
            int roleID = Convert.ToInt32(cubePermissionsRow["ROLE_ID"].ToString().Trim());

            ASCubeDefRolePermissionData cubePermissionData = new ASCubeDefRolePermissionData();
            cubePermissionData.RoleID = roleID;
            cubePermissionData.CubeID = cubeID;
            cubePermissionData.EnforcementLocation = OlapTypeConvert.ConvertFromRoleEnforcementLocation(enforcementLocation);
            cubePermissionData.Dimension = dimension;
            // Only "rw", in any case, grants ReadWrite; "R", a blank or any other value yields
            // Read. Write stores 'RW' or 'R'.
            if (access.ToLower() == "rw")
            {
                cubePermissionData.Access = RolePermissionLevel.ReadWrite;
            }
            else
            {
                cubePermissionData.Access = RolePermissionLevel.Read;
            }
            // Flags are stored as the text 'True' or 'False'. A blank value gives false without
            // calling the converter, and false is also the fallback passed to it.
            if (!string.IsNullOrEmpty(allowDrillThrough))
            {
                cubePermissionData.AllowDrillThrough = Ixritra.PM.Convert.ToBoolean((Object)allowDrillThrough, false);
            }
            else
            {
                cubePermissionData.AllowDrillThrough = false;
            }
            if (!string.IsNullOrEmpty(allowLinking))
            {
                cubePermissionData.AllowLinking = Ixritra.PM.Convert.ToBoolean((Object)allowLinking, false);
            }
            else
            {
                cubePermissionData.AllowLinking = false;
            }
            if (!string.IsNullOrEmpty(allowSqlQueries))
            {
                cubePermissionData.AllowSqlQueries = Ixritra.PM.Convert.ToBoolean((Object)allowSqlQueries, false);
            }
            else
            {
                cubePermissionData.AllowSqlQueries = false;
            }
            cubePermissionData.CellRead = cellRead;
            cubePermissionData.CellReadContingent = cellReadContingent;
            cubePermissionData.CellWrite = cellWrite;
            if (!string.IsNullOrEmpty(process))
            {
                cubePermissionData.Process = Ixritra.PM.Convert.ToBoolean((Object)process, false);
            }
            else
            {
                cubePermissionData.Process = false;
            }
            // A blank READDEFINITION gives None. Other values go through the converter, which
            // Write feeds 'Allowed', 'Basic' or 'None'.
            if (!string.IsNullOrEmpty(readDefinitiona))
            {
                cubePermissionData.ReadDefinition = OlapTypeConvert.ConvertFromReadDefinitionType(readDefinitiona);
            }
            else
            {
                cubePermissionData.ReadDefinition = ReadDefinitionType.None;
            }

            return cubePermissionData;
        }

        /// <summary>
        /// Reads all the database permission definitions from the ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing database permission definition information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the database permission information.</exception>
        private CubeDefList<ASCubeDefRolePermissionData> ReadDatabasePermissions()
        {
            // Return any cached results.
            if (this._allDatabasePermissionsList != null)
            {
                return this._allDatabasePermissionsList;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load database permissions for database [" + this._databaseName + "].", "OlapServer");

                string databasePermissionsTableName = this._cubeDefinitionTableNames["DbRolePermissions"];
                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(databasePermissionsTableName))
                {
                    TraceFormat.Warning("No database permissions table called [" + databasePermissionsTableName + "] found in database [" + this._databaseName + "].  No database permission information can be loaded.");
                    return new CubeDefList<ASCubeDefRolePermissionData>();
                }

                // Get all the database permission definitions available...
                string query = "SELECT * FROM [" + databasePermissionsTableName + "]";
                DataTable databasePermissionDefinitions = this._cubeDefinitionDatabase.GetTable(query);

                // Loop through all the roles...
                this._allDatabasePermissionsList = new CubeDefList<ASCubeDefRolePermissionData>();
                int numdatabasePermissionDefinitions = databasePermissionDefinitions.Rows.Count;
                for (int indexRole = 0; indexRole < numdatabasePermissionDefinitions; indexRole++)
                {
                    DataRow row = databasePermissionDefinitions.Rows[indexRole];
                    ASCubeDefRolePermissionData databasePermission = this.ReadDatabasePermission(row);

                    // Add the permission to the result...
                    this._allDatabasePermissionsList.Add(databasePermission);
                }

                TraceFormat.Verbose("Successfully loaded the database permissions for database [" + this._databaseName + "].", "OlapServer");
                return this._allDatabasePermissionsList;
            }
            catch (Exception)
            {
                this._allDatabasePermissionsList = null;
                throw;
            }
        }

        /// <summary>
        /// Reads a database permission.
        /// </summary>
        /// <param name="databasePermissionsRow">The database permission data to read.</param>
        /// <returns>The read database permission.</returns>
        private ASCubeDefRolePermissionData ReadDatabasePermission(DataRow databasePermissionsRow)
        {
            if (databasePermissionsRow == null || databasePermissionsRow.Table.TableName != this._cubeDefinitionTableNames["DbRolePermissions"])
            {
                throw new ArgumentNullException("rolesRow", "You must specify a row from the DbRolePermissions table.");
            }

            string enforcementLocation = databasePermissionsRow["ENFORCEMENTLOCATION"].ToString().Trim();
            string dimension = databasePermissionsRow["DIMENSION"].ToString().Trim();
            string administer = databasePermissionsRow["ADMINISTER"].ToString().Trim();
            string process = databasePermissionsRow["PROCESS"].ToString().Trim();
            string readDefinition = databasePermissionsRow["READDEFINITION"].ToString().Trim();
            int roleID = Convert.ToInt32(databasePermissionsRow["ROLE_ID"].ToString().Trim());

            ASCubeDefRolePermissionData permissionData = new ASCubeDefRolePermissionData();
            permissionData.RoleID = roleID;
            permissionData.EnforcementLocation = OlapTypeConvert.ConvertFromRoleEnforcementLocation(enforcementLocation);
            permissionData.Dimension = dimension;
            if (!string.IsNullOrEmpty(process))
            {
                permissionData.Process = Ixritra.PM.Convert.ToBoolean((Object)process, false);
            }
            else
            {
                permissionData.Process = false;
            }
            if (!string.IsNullOrEmpty(administer))
            {
                permissionData.Administer = Ixritra.PM.Convert.ToBoolean((Object)administer, false);
            }
            else
            {
                permissionData.Administer = false;
            }
            if (!string.IsNullOrEmpty(readDefinition))
            {
                permissionData.ReadDefinition = OlapTypeConvert.ConvertFromReadDefinitionType(readDefinition);
            }
            else
            {
                permissionData.ReadDefinition = ReadDefinitionType.None;
            }

            return permissionData;
        }

        /// <summary>
        /// Reads all the database roles from the ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing role definition information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the role information.</exception>
        private CubeDefList<CubeDefRoleData> ReadDatabaseRoles()
        {
            // Make sure we've intialized our "caches" first...
            this.ReadRoles();
            // The result has one entry per DbRolePermissions row, not per role, so a role with two
            // permission rows appears twice.
            CubeDefList<ASCubeDefRolePermissionData> cubeDefDatabaseRolePermissionDatas = this.ReadDatabasePermissions();

            // Remap the roles with the correct permissions...
            CubeDefList<CubeDefRoleData> returnValue = new CubeDefList<CubeDefRoleData>();
            foreach (ASCubeDefRolePermissionData cubeDefDatabaseRolePermissionData in cubeDefDatabaseRolePermissionDatas)
            {
                // Every permission ROLE_ID must exist in the Roles table; otherwise the lookup
                // throws KeyNotFoundException.
                ASCubeDefRoleData role = this._allRolesDictionary[cubeDefDatabaseRolePermissionData.RoleID];

                // Copy the role so that we don't muck up the original copy...
                ASCubeDefRoleData tempRole = new ASCubeDefRoleData();
                // Building a new object per permission row leaves the cached role's Permissions
                // untouched, since the same role can pair with several permission rows.
                tempRole.ID = role.ID;
                tempRole.Name = role.Name;
                tempRole.Description = role.Description;
                tempRole.Users = role.Users;
                tempRole.Permissions = cubeDefDatabaseRolePermissionData;

                returnValue.Add(tempRole);
            }
            return returnValue;
        }

        /// <summary>
        /// Reads all the cube roles from the ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing role definition information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the role information.</exception>
        private CubeDefList<CubeDefRoleData> ReadCubeRoles(string cubeName)
        {
            // Make sure we've intialized our "caches" first...
            this.ReadRoles();
            ReadCubePermissions();

            CubeDefList<CubeDefRoleData> returnValue = new CubeDefList<CubeDefRoleData>();

            // Get the cube roles for the specific cube ...
            if (this._allCubePermissionsDictionary == null || !this._allCubePermissionsDictionary.ContainsKey(cubeName))
            {
                // A cube with no permission rows has no roles.
                return returnValue;
            }
            CubeDefList<ASCubeDefRolePermissionData> cubeDefCubeRolePermissionDatas = this._allCubePermissionsDictionary[cubeName];

            // Remap the roles with the correct permissions...
            if (this._allCubePermissionsDictionary.ContainsKey(cubeName))
            {
                cubeDefCubeRolePermissionDatas = this._allCubePermissionsDictionary[cubeName];
            }
            foreach (ASCubeDefRolePermissionData cubeDefCubeRolePermissionData in cubeDefCubeRolePermissionDatas)
            {
                // As in ReadDatabaseRoles, an unknown ROLE_ID throws KeyNotFoundException.
                ASCubeDefRoleData role = this._allRolesDictionary[cubeDefCubeRolePermissionData.RoleID];

                // Copy the role so that we don't muck up the original copy...
                ASCubeDefRoleData tempRole = new ASCubeDefRoleData();
                tempRole.ID = role.ID;
                tempRole.Name = role.Name;
                tempRole.Description = role.Description;
                tempRole.Users = role.Users;
                tempRole.Permissions = cubeDefCubeRolePermissionData;

                returnValue.Add(tempRole);
            }

            return returnValue;
        }

        /// <summary>
        /// Reads all the role definitions from the ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing role definition information.</returns>
        /// <exception cref="Exception">This method can throw exceptions if there are any issues reading the role information.</exception>
        private CubeDefList<ASCubeDefRoleData> ReadRoles()
        {
            // Return any cached results.
            if (this._allRolesList != null)
            {
                return this._allRolesList;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load all roles for database [" + this._databaseName + "].", "OlapServer");

                string rolesTableName = this._cubeDefinitionTableNames["Roles"];
                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(rolesTableName))
                {
                    TraceFormat.Warning("No roles table called [" + rolesTableName + "] found in database [" + this._databaseName + "].  No role information can be loaded.");
                    // A missing Roles table returns an empty list that is not cached.
                    // AppendInsertRolesTableRowSql then numbers new roles from 1.
                    return new CubeDefList<ASCubeDefRoleData>();
                }

                // Get all the role definitions available...
                string query = "SELECT * FROM [" + rolesTableName + "]";
                DataTable roleDefinitions = this._cubeDefinitionDatabase.GetTable(query);

                // Loop through all the roles...
                this._allRolesList = new CubeDefList<ASCubeDefRoleData>();
                this._allRolesDictionary = new Dictionary<int, ASCubeDefRoleData>();
                int numRoleDefinitions = roleDefinitions.Rows.Count;
                for (int indexRole = 0; indexRole < numRoleDefinitions; indexRole++)
                {
                    DataRow row = roleDefinitions.Rows[indexRole];
                    // ROLE_ID must be unique; a repeat makes Dictionary.Add throw.
                    ASCubeDefRoleData role = this.ReadRole(row);

                    // Cache the role...
                    _allRolesList.Add(role);

                    // Add the role to the dictionary so we can easy get to it...
                    this._allRolesDictionary.Add(role.ID, role);
                }

                TraceFormat.Verbose("Successfully loaded the roles for database [" + _databaseName + "].", "OlapServer");
                return _allRolesList;
            }
            catch (Exception)
            {
                _allRolesList = null;
                _allRolesDictionary = null;
                throw;
            }
        }

        /// <summary>
        /// Reads an role definition.
        /// </summary>
        /// <param name="rolesRow">The role row to read.</param>
        /// <returns>The filled in role definition.</returns>
        private ASCubeDefRoleData ReadRole(System.Data.DataRow rolesRow)
        {
            if (rolesRow == null || rolesRow.Table.TableName != this._cubeDefinitionTableNames["Roles"])
            {
                throw new ArgumentNullException("rolesRow", "You must specify a row from the Roles table.");
            }

            string name = rolesRow["ROLE_NAME"].ToString().Trim();
            TraceFormat.Verbose("Attempting to load role information for role [" + name + "] in database [" + this._databaseName + "].", "OlapServer");

            string description = rolesRow["ROLE_DESC"].ToString().Trim();
            string users = rolesRow["USER_LIST"].ToString().Trim();
            int roleID = Convert.ToInt32(rolesRow["ROLE_ID"].ToString().Trim());

            // USER_LIST is split on ';', the separator Write uses to join the names.
            CubeDefList<CubeDefRoleUserData> userList = this.CreateUserList(users);

            ASCubeDefRoleData role = new ASCubeDefRoleData();
            role.Name = name;
            role.Description = description;
            role.Users = userList;
            role.ID = roleID;

            TraceFormat.Verbose("Successfully loaded the role information for [" + name + "] for database [" + this._databaseName + "].", "OlapServer");
            return role;
        }

        /// <summary>
        /// Reads all the system parameters from the ICubeDefStorage object.
        /// </summary>
        /// <returns>CubeDefList containing system parameter information.</returns>
        private Dictionary<String, String> ReadSysParams()
        {
            // Return any cached results.
            if (this._allSystemParametersDictionary != null)
            {
                return this._allSystemParametersDictionary;
            }

            try
            {
                TraceFormat.Verbose("Attempting to load all system parameters for database [" + this._databaseName + "].", "OlapServer");

                // Get all the system parameters...
                string sysParamsTableName = this._cubeDefinitionTableNames["SysParams"];
                // If the table doesn't exist, we're done (yes, this actually happens, so deal with it)...
                if (!this.DoesTableExist(sysParamsTableName))
                {
                    TraceFormat.Warning("No sys params table called [" + sysParamsTableName + "] found in database [" + this._databaseName + "].  No system parameter information can be loaded.");
                    // A missing table yields an empty dictionary that is not cached.
                    return new Dictionary<string, string>();
                }

                // Get all the system parameter definitions available...
                string query = "SELECT * FROM [" + sysParamsTableName + "]";
                DataTable systemParameterDefinitions = this._cubeDefinitionDatabase.GetTable(query);

                // Loop through the rows, reading the getting all the system parameters...
                this._allSystemParametersDictionary = new Dictionary<string, string>();
                int numParameterDefinitions = systemParameterDefinitions.Rows.Count;
                for (int indexParameter = 0; indexParameter < numParameterDefinitions; indexParameter++)
                {
                    DataRow row = systemParameterDefinitions.Rows[indexParameter];
                    // Names are trimmed and lowercased, so lookups must use lowercase keys.
                    // "MaxRows" and "maxrows" collapse into one entry, and the later row wins.
                    String name = row["PARAM_NAME"].ToString().Trim().ToLower();
                    String value = row["PARAM_VALUE"].ToString().Trim();
                    this._allSystemParametersDictionary[name] = value;
                }

                TraceFormat.Verbose("Successfully loaded the system parameters for database [" + this._databaseName + "].", "OlapServer");
                return this._allSystemParametersDictionary;
            }
            catch (Exception)
            {
                this._allSystemParametersDictionary = null;
                throw;
            }
        }

        /// <summary>
        /// Creates a role user list from the passed raw data.
        /// </summary>
        /// <param name="userListValue">The user list to parse.</param>
        /// <returns>The parsed user list.</returns>
        private CubeDefList<CubeDefRoleUserData> CreateUserList(String userListValue)
        {
            CubeDefList<CubeDefRoleUserData> parsedUsers = new CubeDefList<CubeDefRoleUserData>();

            // Every piece becomes a user, including empty ones: "" gives one user with an empty
            // name, and "a;;b" gives three users with the middle one empty. All are typed as plain
            // users.
            string[] users = userListValue.Split(';');  // ";" is the seperator
            foreach (String user in users)
            {
                CubeDefRoleUserData parsedUser = new CubeDefRoleUserData();
                parsedUser.Name = user;
                parsedUser.UserType = RoleUserType.User;
                parsedUsers.Add(parsedUser);
            }

            return parsedUsers;
        }

        #region ID to Name conversion methods

        /// <summary>
        /// Given a dimension id, try and converts the id to a dimension name.
        /// </summary>
        /// <param name="id">The id to convert to a name.</param>
        /// <returns>The converted id to name.</returns>
        /// <remarks>Can throw exceptions.</remarks>
        private String ConvertAttributeDimensionIdToName(int id)
        {
            String name = null;
            // ID 0 maps to the empty name, the key for attributes shared by all dimensions. Real
            // dimension IDs start at 1, so they never collide with it.
            if (id == ASCubeDefStorage.AttributeAppliesToAllDimensionsDimensionID)
            {
                name = ASCubeDefStorage.AttributeAppliesToAllDimensionsDimensionName;
            }
            else
            {
                if (!this._allDimensionIdsDictionary.ContainsKey(id))
                {
                    // Requires ReadDimensions to have filled the ID map first.
                    throw new InvalidOperationException("An attribute was found that is assigned to dimension ID [" + id + "] but that dimension is not in the database.");
                }
                name = this._allDimensionIdsDictionary[id];
            }
            return name;
        }

        /// <summary>
        /// Given a cube id, try and converts the id to a cube name.
        /// </summary>
        /// <param name="id">The id to convert to a name.</param>
        /// <returns>The converted id to name.</returns>
        /// <remarks>Can throw exceptions.</remarks>
        private String ConvertCubeIdToName(int id)
        {
            // Requires ReadCubes to have filled the ID map first.
            if (!this._allCubeIdsDictionary.ContainsKey(id))
            {
                throw new InvalidOperationException("A cube ID was found that doesn't match any cubes in the database [" + this._databaseName + "].");
            }

            String name = this._allCubeIdsDictionary[id];
            return name;
        }
        #endregion ID to Name conversion methods

        /// <summary>
        /// Gets the appropriate fact table name.
        /// </summary>
        /// <param name="baseFactTableName">The base fact table name.</param>
        /// <returns>The true name of the fact table.</returns>
        /// <remarks>
        /// Some applications store the fact table name in the cube defs differently from other applications.
        /// </remarks>
        private String GetFactTableName(String baseFactTableName)
        {
            if (String.IsNullOrEmpty(baseFactTableName))
            {
                throw new ArgumentNullException("baseFactTableName", "You must specify the base fact table name.");
            }

            // Financial consolidation cubes store the full fact table name. Other models store a
            // base name that gets the configured Base suffix: if Base maps to "_BASE", "PLAN"
            // becomes "PLAN_BASE". A model type of Unknown also takes the suffix.
            String factTableName = baseFactTableName;

            // If we're using a financial consolidation model, it includes all the information we need...
            if (_modelType != ModelType.FinancialConsolidation)
            {
                // We use different fact tables for different models.
                factTableName += _cubeDefinitionTableNames["Base"];
            }

            return factTableName;
        }

        /// <summary>
        /// Converts the passed cube type string to a CubeType.
        /// </summary>
        /// <param name="cubeTypeValue">The CubeType type to convert.</param>
        /// <returns>The corresponding CubeType.</returns>
        /// <exception cref="InvalidEnumValueException">InvalidEnumValueException thrown when a cube type is encountered that is not valid.</exception>
        private CubeType ConvertToCubeType(String cubeTypeValue)
        {
            if (String.IsNullOrEmpty(cubeTypeValue))
            {
                throw new ArgumentNullException("cubeTypeValue", "You must specify the CubeType type string value.");
            }

            // Matching is exact and case-sensitive on the value the caller has trimmed. Write
            // always stores 'F', which reads back as Nominal; anything other than F, X or O
            // throws.
            switch (cubeTypeValue)
            {
                case "F":
                    return CubeType.Nominal;
                case "X":
                    return CubeType.Currency;
                case "O":
                    return CubeType.Distributed;
                default:
                    throw new InvalidEnumValueException("cubeTypeValue", cubeTypeValue, typeof(CubeType));
            }
        }

        /// <summary>
        /// Determines whether the specified table exists in the database.
        /// </summary>
        /// <param name="tableName">The name of the table to look for.</param>
        /// <returns>True if the table exists; otherwise false.</returns>
        private bool DoesTableExist(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName", "You must specify the table name.");
            }

            // sysobjects holds every object type, so a view or procedure with this name also
            // counts as an existing table. The check runs in the connection's current database and
            // ignores the owner.
            object scalarValue = this._cubeDefinitionDatabase.ExecuteScalar("SELECT COUNT(*) FROM sysobjects WHERE Name='" + EscapeSQLString(tableName) + "'");
            int count = Convert.ToInt32(scalarValue);
            if (count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Delete the writeback tables.
        /// </summary>
        /// <param name='cubeDataList'>The cubes for whom the writeback tables should be dropped.</param>
        /// <param name="onlyDeleteIfEmpty">If true, this method ignores cube referenced by tables that contain data.</param>
        /// <param name="doSilently">
        /// If true, this method ignores any exceptions and deletes as much definition information as it can.
        /// </param>        
        private void DeleteWritebackTables(CubeDefList<CubeDefCubeData> cubeDataList, bool onlyDeleteIfEmpty, bool doSilently)
        {
            // Null means the cube list could not be read, so nothing is dropped.
            if(cubeDataList == null)
            {
                return;
            }

            string writebackTableName = this._cubeDefinitionTableNames["Writeback"];
            foreach(CubeDefCubeData cubeData in cubeDataList)
            {
                // The writeback table name is the stored base fact table name plus the configured
                // Writeback suffix.
                String __TableName = cubeData.BaseFactTableName + writebackTableName;
                try
                {
                    // The existence check comes first because the row count query has no guard.
                    // For a missing table the count is skipped and DropTable's own guard makes the
                    // drop a no-op.
                    if (onlyDeleteIfEmpty && DoesTableExist(__TableName))
                    {
                        int count = GetTableRowCount(__TableName);
                        if (count > 0)
                        {
                            // Table has data.  Do not drop it.
                            continue;
                        }
                    }
                    TraceFormat.Verbose("Dropping the writeback table [" + __TableName + "] for cube [" + cubeData.Name + "].", "OlapServer");
                    this.DropTable(__TableName);
                    TraceFormat.Verbose("Writeback table [" + __TableName + "] for cube [" + cubeData.Name + "] dropped.", "OlapServer");
                }
                catch(Exception error)
                {
                    String __Desc = "Failed to drop the writeback table [" + __TableName + "] due to the following error [" + error.Message + "].";
                    // Each cube has its own try block, so under doSilently one failed drop does
                    // not stop the rest.
                    if (doSilently)
                    {
                        TraceFormat.Verbose(__Desc, "OlapServer");
                    }
                    else
                    {
                        TraceFormat.Exception(__Desc, error);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Drops the relational table with the specified name.
        /// </summary>
        /// <param name='tableName'>The name of the table to drop.</param>
        private void DropTable(String tableName)
        {
            if(String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName", "You must specify a table name.");
            }

            GenericCommand command = null;
            try
            {
                StringBuilder dropSql = new StringBuilder();
                // The guard turns dropping a missing table into a no-op. This lets the delete
                // methods call it for tables that may never have been created.
                dropSql.Append("IF EXISTS (SELECT * FROM sysobjects WHERE Name='" + EscapeSQLString(tableName) + "')" + Environment.NewLine);
                dropSql.Append("BEGIN" + Environment.NewLine);
                // The drop uses the bracketed name without the GetOwner prefix that the CREATE
                // statements use.
                dropSql.Append("\tDROP TABLE " + QualifyTable(tableName) + Environment.NewLine);
                dropSql.Append("END" + Environment.NewLine);

                TraceFormat.Verbose("Dropping the table [" + tableName + "] with SQL=\r\n" + dropSql.ToString(), "OlapServer");
                command = new GenericCommand(dropSql.ToString(), this._cubeDefinitionDatabase.GenericConnection);
                command.ExecuteNonQuery();
                TraceFormat.Verbose("Table [" + tableName + "] dropped.", "OlapServer");
            }
            catch(Exception e)
            {
                TraceFormat.Exception("Unable to drop the table [" + tableName + "].", e);
                throw;
            }
            finally
            {
                if(command != null)
                {
                    command.Dispose();
                }
            }
        }

        /// <summary>
        /// Drops the relational stored procedure with the specified name.
        /// </summary>
        /// <param name='storedProcedureName'>The name of the stored procedure tod drop.</param>
        private void DropStoredProcedure(String storedProcedureName)
        {
            if (String.IsNullOrEmpty(storedProcedureName))
            {
                throw new ArgumentNullException("storedProcedureName", "You must specify a stored procedure name.");
            }

            GenericCommand command = null;
            try
            {
                StringBuilder dropSql = new StringBuilder();
                // Produces, for example, dbo.[BUDGET_MergeWritebackData]. There is no existence
                // check, so a missing procedure raises a SQL error that callers handle like any
                // other failed step.
                dropSql.Append("DROP PROCEDURE dbo." + QualifyTable(storedProcedureName));

                TraceFormat.Verbose("Dropping the stored procedure [" + storedProcedureName + "] with SQL=\r\n" + dropSql.ToString(), "OlapServer");
                command = new GenericCommand(dropSql.ToString(), this._cubeDefinitionDatabase.GenericConnection);
                command.ExecuteNonQuery();
                TraceFormat.Verbose("Stored procedure [" + storedProcedureName + "] dropped.", "OlapServer");
            }
            catch (Exception e)
            {
                TraceFormat.Exception("Unable to drop the stored procedure [" + storedProcedureName + "].", e);
                throw;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }
            }
        }

        /// <summary>
        /// Drop the dimension definition tables.
        /// </summary>
        /// <param name='dimensionDataList'>The dimensions to remove from the database.</param>
        /// <param name="multiLevelOnly">
        /// If true, this method only deletes the dimension multi-level tables and not the dimension tables themselves.
        /// </param>
        /// <param name="doSilently">
        /// If true, this method ignores any exceptions and deletes as much definition information as it can.
        /// </param>        
        private void DeleteDimensionTables(CubeDefList<CubeDefDimensionData> dimensionDataList, Boolean multiLevelOnly, bool doSilently)
        {
            // Null means the dimensions could not be read, so nothing is dropped.
            if (dimensionDataList == null)
            {
                return;
            }

            if (multiLevelOnly)
            {
                TraceFormat.Verbose("Attempting to delete the multi-level tables for database [" + this._databaseName + "].", "OlapServer");
            }
            else
            {
                TraceFormat.Verbose("Attempting to delete all dimension tables for database [" + this._databaseName + "].", "OlapServer");
            }

            string levelsSuffix = this._cubeDefinitionTableNames["Levels"];
            string multiLevelSuffix = this._cubeDefinitionTableNames["MultiLevel"];
            foreach (CubeDefDimensionData dimensionData in dimensionDataList)
            {
                String __TableName = dimensionData.TableName;
                try
                {
                    // Delete the dimension table?
                    if (!multiLevelOnly)
                    {
                        TraceFormat.Verbose("Attempting to delete the dimension table for dimension [" + dimensionData.Name + "] in database [" + this._databaseName + "].", "OlapServer");
                        this.DropTable(__TableName);
                        TraceFormat.Verbose("Successfully deleted the dimension table for dimension [" + dimensionData.Name + "] in database [" + this._databaseName + "].", "OlapServer");
                    }

                    // Check to see if this is a multi-level dimension, and if so, delete the levels and attribute tables associated with it...
                    if (dimensionData.Shape == OlapDimensionShape.ParentChild)
                    {
                        TraceFormat.Verbose("Attempting to delete the multi-level tables for dimension [" + dimensionData.Name + "] in database [" + this._databaseName + "].", "OlapServer");
                        // Levels and multi-level table names are the dimension table name plus the
                        // configured suffixes, the same names CreateMultiLevelTables builds.
                        __TableName = dimensionData.TableName + levelsSuffix;
                        this.DropTable(__TableName);
                        __TableName = dimensionData.TableName + multiLevelSuffix;
                        this.DropTable(__TableName);
                        TraceFormat.Verbose("Successfully deleted the multi-level tables for dimension [" + dimensionData.Name + "] in database [" + this._databaseName + "].", "OlapServer");
                    }
                }
                catch (Exception error)
                {
                    // __TableName holds the last table tried, so the message names the table that
                    // failed. Each dimension has its own try block, so under doSilently the
                    // remaining dimensions are still processed.
                    String __Desc = "Failed to drop the dimension table [" + __TableName + "] due to error [" + error.Message + "].";
                    if (doSilently)
                    {
                        TraceFormat.Verbose(__Desc, "OlapServer");
                    }
                    else
                    {
                        TraceFormat.Exception(__Desc, error);
                        throw;
                    }
                }
            }

            if (multiLevelOnly)
            {
                TraceFormat.Verbose("Successfully deleted the multi-level tables for database [" + this._databaseName + "].", "OlapServer");
            }
            else
            {
                TraceFormat.Verbose("Successfully deleted the dimension tables for database [" + this._databaseName + "].", "OlapServer");
            }
        }

        /// <summary>
        /// Gets the number of rows in the specified table.
        /// </summary>
        /// <param name="tableName">The name of the table for which to get the row count.</param>
        /// <returns>The number of rows in the table.</returns>
        private int GetTableRowCount(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName", "You must specify the table name.");
            }

            // The table must exist, because this query has no guard.
            string sql = "SELECT COUNT(*) FROM " + QualifyTable(tableName);
            int count = Convert.ToInt32(this._cubeDefinitionDatabase.ExecuteScalar(sql));
            return count;
        }

        /// <summary>
        /// This method creates the multi-level tables using the "PCML Utility" dll.
        /// </summary>
        /// <param name="tableName">The base table name for which to create the multi-level tables.</param>
        private void CreateMultiLevelTables(String tableName)
        {
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName", "You must specify a table name.");
            }

            string levelsSuffix = this._cubeDefinitionTableNames["Levels"];
            string multiLevelSuffix = this._cubeDefinitionTableNames["MultiLevel"];
            // Both derived tables are dropped first so that the COM call builds them fresh;
            // dropping a missing table is a no-op.
            DropTable(tableName + levelsSuffix);
            DropTable(tableName + multiLevelSuffix);

            // The regex turns "...;User=u1;..." into "...;uid=u1;...". It ignores case, allows
            // spaces before '=', and needs a ';' after the value. A key such as "User ID=", or a
            // user entry at the very end with no ';', is passed through unchanged.
            String __DynamicInitString = this._cubeDefinitionDatabase.GenericConnection.ConnectionStringWithOleDBProvider;
            
            // OpenInitString takes "uid" as a paramater instead of "User ID"
            __DynamicInitString = Regex.Replace(__DynamicInitString, @"(?i:user\s*=)(?<userName>.*?)(;)", "uid=${userName};");
            // The COM object must be opened with the init string before PC2ML is called. It
            // receives a connection string rather than the open connection used by this class.
            PC2MLClass __PC2ML = new PC2MLClass();

            // OpenFromInitString must be called BEFORE PC2ML (obviously).
            __PC2ML.OpenFromInitString(__DynamicInitString);

            // The call to PC2ML is undoubtedly very expensive...
            __PC2ML.PC2ML(tableName);
        }

        /// <summary>
        /// Creates xml that will be used to recreate the dimension tables.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine the dimension sql.</param>
        private void AppendCreateDimensionTableSql(StringBuilder query, CubeDefModelData model)
        {
            // Now loop through all the dimensions...
            int numDimensions = model.Dimensions.Count;
            for (int index = 0; index < numDimensions; index++)
            {
                CubeDefDimensionData dimension = model.Dimensions[index];
                String type = OlapTypeConvert.ConvertToDimensionType(dimension.Type);
                // Attribute and ParentChild dimensions share the parent-child table layout, while
                // FlattenedParentChild gets only the common columns. Any other shape throws while
                // the script is built.
                switch (dimension.Shape)
                {
                    case OlapDimensionShape.Attribute:
                    case OlapDimensionShape.ParentChild:
                        this.AppendCreateParentChildDimensionTableSql(query, model, dimension);
                        break;
                    case OlapDimensionShape.FlattenedParentChild:
                        this.AppendCreateFlatDimensionTableSql(query, model, dimension);
                        break;
                    default:
                        throw new InvalidEnumValueException("dimension.Shape", dimension.Shape.ToString(), typeof(OlapDimensionShape));
                }

                // Member rows are emitted only when the model carries members; the table is
                // created either way.
                if (dimension.Members.Count > 0)
                {
                    this.AppendInsertDimensionTableMembersRowSql(query, model, dimension);
                }
                query.Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// Appends the xml for a dimension table that supports parent-child or attribute shaped dimensions.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine dimension sql.</param>
        /// <param name="dimension">The dimension for which to create xml.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateParentChildDimensionTableSql(StringBuilder query, CubeDefModelData model, CubeDefDimensionData dimension)
        {
            String type = OlapTypeConvert.ConvertToDimensionType(dimension.Type);
            String owner = this.GetOwner(model.DatabaseName);
            // Every CREATE in the script is prefixed with [DATABASE].dbo from GetOwner. The tables
            // therefore land in the model's database whatever database the connection is using.
            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(dimension.TableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            this.AppendSqlForCommonDimensionTableColumns(query, dimension.TableName);
            ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.NotNull;
            // MEM_PID is NOT NULL, so root members still need a stored parent ID; the member
            // inserts write -1 for them.
            query.Append(CreateColumnSql("MEM_PID", this.ColumnType.Int, dimension.TableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("UNARY", this.ColumnType.VarChar1, dimension.TableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ORIG_MEMBER", this.ColumnType.Int, dimension.TableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("HIER_NAME", this.ColumnType.VarChar40, dimension.TableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);

            // Add extra columns for the financials types...
            if (type == "Schedule")
            {
                // Schedule dimensions get CHECK constraints on MEM_TYPE, ACCT_SIGN and
                // FORMULA_TYPE. An inserted code outside the listed ones fails the INSERT and
                // rolls back the whole Write. When the column is omitted, MEM_TYPE defaults to
                // 'PE' and FORMULA_TYPE to 'D'.
                query.Append(CreateColumnSql("MEM_TYPE", this.ColumnType.VarChar2, dimension.TableName, options, "PE"));
                query.Append("  CONSTRAINT " + this.QualifyTable("CHK_" + dimension.TableName + "_LINE_MEM_TYPE") + " CHECK ([MEM_TYPE] = 'PS' or ([MEM_TYPE] = 'BS' or ([MEM_TYPE] = 'BE' or ([MEM_TYPE] = 'TS' or ([MEM_TYPE] = 'PE' or ([MEM_TYPE] = 'PR' or ([MEM_TYPE] = 'BL' or [MEM_TYPE] = 'BA')))))))");
                query.Append("," + Environment.NewLine);

                query.Append(CreateColumnSql("ACCT_SIGN", this.ColumnType.VarChar1, dimension.TableName, ASCubeDefStorage.CreateColumnOptions.None));
                query.Append("  CONSTRAINT " + this.QualifyTable("CHK_" + dimension.TableName + "_LINE_ACCT_SIGN") + " CHECK ([ACCT_SIGN] = '' or ([ACCT_SIGN] = 'S' or ([ACCT_SIGN] = 'D' or [ACCT_SIGN] = 'C')) or [ACCT_SIGN] is null)");
                query.Append("," + Environment.NewLine);

                query.Append(CreateColumnSql("FORMULA_TYPE", this.ColumnType.VarChar1, dimension.TableName, options, "D"));
                query.Append("  CONSTRAINT " + this.QualifyTable("CHK_" + dimension.TableName + "_LINE_FORMULA_TYPE") + " CHECK ([FORMULA_TYPE] = 'A' or ([FORMULA_TYPE] = 'S' or ([FORMULA_TYPE] = 'T' or ([FORMULA_TYPE] = 'O' or ([FORMULA_TYPE] = 'F' or ([FORMULA_TYPE] = 'B' or ([FORMULA_TYPE] = 'C' or ([FORMULA_TYPE] = 'D' or ([FORMULA_TYPE] = 'Q' or ([FORMULA_TYPE] = 'X' or [FORMULA_TYPE] = 'I'))))))))))");
                query.Append("," + Environment.NewLine);

                query.Append(CreateColumnSql("VarianceType", this.ColumnType.VarChar1, dimension.TableName, ASCubeDefStorage.CreateColumnOptions.None));
                query.Append("," + Environment.NewLine);
            }

            // RELATIONAL_ID is written without a trailing comma, and the optional Period column
            // adds its own leading comma, so the column list stays valid either way.
            query.Append(CreateColumnSql("RELATIONAL_ID", this.ColumnType.Int, dimension.TableName, ASCubeDefStorage.CreateColumnOptions.None));
            if (type == "Period")
            {
                query.Append("," + Environment.NewLine);
                query.Append(CreateColumnSql("RELATIONAL_YEAR_ID", this.ColumnType.Int, dimension.TableName, ASCubeDefStorage.CreateColumnOptions.None));
            }
            query.Append(Environment.NewLine);

            query.Append(")");
            query.Append(";" + Environment.NewLine);
        }

        /// <summary>
        /// Appends the xml for a dimension table that supports flat shaped dimensions.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine dimension sql.</param>
        /// <param name="dimension">The dimension for which to create xml.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateFlatDimensionTableSql(StringBuilder query, CubeDefModelData model, CubeDefDimensionData dimension)
        {
            String owner = this.GetOwner(model.DatabaseName);
            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(dimension.TableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            this.AppendSqlForCommonDimensionTableColumns(query, dimension.TableName);
            query.Append(Environment.NewLine);

            query.Append(")");
            query.Append(";" + Environment.NewLine);
        }

        /// <summary>
        /// Appends the xml for adding rows to a dimension "dimension member/level |" table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine dimension sql.</param>
        /// <param name="dimension">The dimension for which to create xml.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertDimensionTableMembersRowSql(StringBuilder query, CubeDefModelData model, CubeDefDimensionData dimension)
        {
            bool isParentChild = false;
            OlapDimensionShape shape = dimension.Shape;
            // ParentChild and Attribute tables have MEM_PID and ORIG_MEMBER columns and flattened
            // tables do not, so those values are written only for the first two shapes.
            switch (shape)
            {
                case OlapDimensionShape.ParentChild:
                case OlapDimensionShape.Attribute:
                    isParentChild = true;
                    break;
                case OlapDimensionShape.FlattenedParentChild:
                    isParentChild = false;
                    break;
                default:
                    throw new InvalidEnumValueException("dimension.Shape", dimension.Shape.ToString(), typeof(OlapDimensionShape));
            }

            String owner = this.GetOwner(model.DatabaseName);
            foreach (CubeDefMemberData memberData in dimension.Members)
            {
                query.Append("INSERT INTO " + owner + "." + this.QualifyTable(dimension.TableName) + " ");
                query.Append("(");
                query.Append("MEM_ID,MEM_NAME,MEM_DESC,MEM_ORDER");
                // Each optional column name and its value are appended under the same condition,
                // which keeps the column list and the VALUES list aligned.
                if (isParentChild)
                {
                    query.Append(",MEM_PID,ORIG_MEMBER");
                }

                // Include any special fields for the financial dimensions...
                string memberAccountType = null;
                string memberFormulaType = null;
                if (dimension.Type == OlapDimensionType.Account)
                {
                    if (memberData.Attributes.ContainsKey("AccountType"))
                    {
                        query.Append(",MEM_TYPE");
                        memberAccountType = memberData.Attributes["AccountType"];
                    }
                    if (memberData.Attributes.ContainsKey("Type"))
                    {
                        query.Append(",FORMULA_TYPE");
                        memberFormulaType = memberData.Attributes["Type"];
                    }
                }

                query.Append(") ");
                int id = memberData.ID;
                // A member without a parent gets -1 as MEM_PID.
                int pid = -1;
                if (memberData.ParentMember != null)
                {
                    pid = memberData.ParentMember.ID;
                }
                String name = memberData.Name;
                String description = memberData.Description;
                int order = memberData.Order;
                // An empty description is replaced by the name, so MEM_DESC is blank only when the
                // name is blank too.
                if (String.IsNullOrEmpty(description))
                {
                    description = name;
                }

                query.Append("VALUES(");
                query.Append(id + ",");
                query.Append("'" + EscapeSQLString(name) + "',");
                query.Append("'" + EscapeSQLString(description) + "',");
                query.Append(order);
                if (isParentChild)
                {
                    // ORIG_MEMBER is set to the member's own ID.
                    query.Append("," + pid + "," + id);
                }

                if (dimension.Type == OlapDimensionType.Account)
                {
                    if (memberData.Attributes.ContainsKey("AccountType"))
                    {
                        if (memberAccountType != null)
                        {
                            query.Append(",'" + EscapeSQLString(memberAccountType) + "'");
                        }
                        else
                        {
                            // A present attribute key with a null value inserts SQL null. A
                            // missing key leaves the column out entirely, so its default applies.
                            query.Append(",null");
                        }
                    }
                    if (memberData.Attributes.ContainsKey("Type"))
                    {
                        if (memberFormulaType != null)
                        {
                            query.Append(",'" + EscapeSQLString(memberFormulaType) + "'");
                        }
                        else
                        {
                            query.Append(",null");
                        }
                    }
                }
                query.Append(");" + Environment.NewLine);

                // Increment the member order...
                order++;
            }
        }

        /// <summary>
        /// Appends the xml to create a dimension table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine dimension sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateDimensionsTableSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = this.GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["Dimensions"];
            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(tableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            // DIM_NAME, DIM_TABLE and DIM_COL_NAME are UNIQUE. Two dimensions sharing a table or a
            // fact column therefore fail the INSERT and roll back the whole Write.
            ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.Unique | ASCubeDefStorage.CreateColumnOptions.NotNull;
            ASCubeDefStorage.CreateColumnOptions optionsNotNullColumnWithDefaultValue = ASCubeDefStorage.CreateColumnOptions.NotNull;
            // DIM_ID is not an identity column; the insert method assigns the IDs itself.
            query.Append(CreateColumnSql("DIM_ID", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.PrimaryKey | ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIM_NAME", this.ColumnType.VarChar50, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIM_DESC", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIM_TYPE", this.ColumnType.VarChar50, tableName, optionsNotNullColumnWithDefaultValue) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIM_SHAPE", this.ColumnType.VarChar1, tableName, optionsNotNullColumnWithDefaultValue) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIM_TABLE", this.ColumnType.VarChar255, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIM_COL_NAME", this.ColumnType.VarChar50, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("UNARY_ROLLUPS", this.ColumnType.VarChar1, tableName, optionsNotNullColumnWithDefaultValue) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CUST_ROLLUP", this.ColumnType.VarChar1024, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ALL_LEVEL", this.ColumnType.VarChar1, tableName, optionsNotNullColumnWithDefaultValue) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("LEVEL_NAMING", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIM_CHANGES", this.ColumnType.Int, tableName, optionsNotNullColumnWithDefaultValue) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("Locked", this.ColumnType.VarChar1, tableName, optionsNotNullColumnWithDefaultValue) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("Locking_User_PID", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("Locking_User_TimeStamp", this.ColumnType.Date, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("Locking_User_Machine", this.ColumnType.VarChar50, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("Locking_User_Message", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(")");
            query.Append(";" + Environment.NewLine);

            // All the dimensions must be recorded...
            this.AppendInsertDimensionsTableRowsSql(query, model);
        }

        /// <summary>
        /// Appends the xml for adding rows to a Dimensions table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine dimension sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertDimensionsTableRowsSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["Dimensions"];

            int numDimensions = model.Dimensions.Count;
            for (int index = 0; index < numDimensions; index++)
            {
                // Every model dimension must be an ASCubeDefDimensionData; any other type throws
                // InvalidCastException while the script is built.
                ASCubeDefDimensionData dimensionData = (ASCubeDefDimensionData)model.Dimensions[index];
                // IDs are the 1-based position in model.Dimensions, so three dimensions get 1, 2
                // and 3. The value 0 is never assigned, because it marks attributes shared by all
                // dimensions.
                int dimensionId = index + 1;
                // The assigned ID is written back onto the caller's dimension object.
                dimensionData.ID = dimensionId;

                String type = OlapTypeConvert.ConvertToDimensionType(dimensionData.Type);
                // Flattened dimensions are stored as 'F', while ParentChild and Attribute are both
                // stored as 'P'. The stored row therefore does not distinguish the Attribute
                // shape.
                String shape = "P";
                if (dimensionData.Shape == OlapDimensionShape.FlattenedParentChild)
                {
                    shape = "F";
                }
                String name = EscapeSQLString(dimensionData.Name);
                String description = EscapeSQLString(dimensionData.Description);
                String table = EscapeSQLString(dimensionData.TableName);
                String columnName = EscapeSQLString(dimensionData.FactTableColumnName);
                // Unary rollups are on for the ParentChild and Attribute shapes and off for
                // flattened ones. The dimension's own UseUnaryRollups value is not consulted.
                String unaryRollups = "N";
                if (dimensionData.Shape == OlapDimensionShape.ParentChild || dimensionData.Shape == OlapDimensionShape.Attribute)
                {
                    unaryRollups = "Y";
                }
                // ALL_LEVEL is always 'N' and HasAllLevel is not consulted, so dimensions written
                // here read back without an All level.
                string allLevel = "N";
                String levelNaming = null;
                if (!String.IsNullOrEmpty(dimensionData.LevelNames))
                {
                    levelNaming = EscapeSQLString(dimensionData.LevelNames);
                }

                query.Append("INSERT INTO " + owner + "." + this.QualifyTable(tableName) + " ");
                query.Append("(");
                query.Append("DIM_ID, DIM_NAME, DIM_DESC, DIM_TYPE, DIM_SHAPE, DIM_TABLE, DIM_COL_NAME, ");
                query.Append("UNARY_ROLLUPS, CUST_ROLLUP, ALL_LEVEL, LEVEL_NAMING, DIM_CHANGES, ");
                query.Append("Locked, Locking_User_PID, Locking_User_TimeStamp, Locking_User_Machine, ");
                query.Append("Locking_User_Message");
                query.Append(") ");
                query.Append("VALUES(");
                query.Append(dimensionId + ", ");
                query.Append("'" + name + "', ");
                query.Append("'" + description + "', ");
                query.Append("'" + type + "', ");
                query.Append("'" + shape + "', ");
                query.Append("'" + table + "', ");
                query.Append("'" + columnName + "', ");
                query.Append("'" + unaryRollups + "', ");
                if (String.IsNullOrEmpty(dimensionData.CustomRollup))
                {
                    query.Append("null, ");
                }
                else
                {
                query.Append("'" + EscapeSQLString(dimensionData.CustomRollup) + "', ");
                }
                query.Append("'" + allLevel + "', ");
                if (levelNaming == null)
                {
                    query.Append("null, ");
                }
                else
                {
                    query.Append("'" + levelNaming + "', ");
                }
                // New rows start unchanged (DIM_CHANGES 0), unlocked ('F') and with no lock owner
                // details.
                query.Append("0, ");
                query.Append("'F', ");
                query.Append("null, ");
                query.Append("null, ");
                query.Append("null, ");
                query.Append("null");
                query.Append(");" + Environment.NewLine);

                // Add the newly created dimension to our dictionary so we can easily find their IDs...
                string scrubbedName = EscapeSQLVariableName(dimensionData.Name);
                // For example, dimension "Line Item" gets @LineItem_dimensionID. Names that differ
                // only in spaces produce the same variable, and declaring it twice in one batch
                // fails. Dimension names must therefore stay distinct after spaces are removed.
                string dimensionIdName = "@" + scrubbedName + "_dimensionID";
                query.Append(Environment.NewLine);
                query.Append("DECLARE " + dimensionIdName + " int;" + Environment.NewLine);
                query.Append("SET " + dimensionIdName + " = " + dimensionId + ";" + Environment.NewLine);
                query.Append(Environment.NewLine);
                // CubesXDims and AttributeDefs look this variable up by the unchanged dimension
                // name. A cube dimension missing from model.Dimensions has no entry, and those
                // lookups throw.
                this._newDimensionIdsDictionary[dimensionData.Name] = dimensionIdName;
            }
        }

        /// <summary>
        /// Creates the SQL for a fact table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine fact table sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateFactTableSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);

            // Loop through all the cubes...
            foreach (CubeDefCubeData cubeData in model.Cubes)
            {
                // The cube's FactTableName is used as given here, while the Cubes row stores
                // BaseFactTableName. The reader derives the fact table name again through
                // GetFactTableName.
                String tableName = cubeData.FactTableName;

                query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(tableName) + Environment.NewLine);
                query.Append("(" + Environment.NewLine);

                // Loop through the dimensions...
                foreach (CubeDefDimensionData dimensionData in cubeData.Dimensions)
                {
                    String dimensionTableName = dimensionData.TableName;
                    String dimensionTableColumnName = dimensionData.FactTableColumnName;
                    ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.ForeignKey | ASCubeDefStorage.CreateColumnOptions.NotNull;
                    // Adds one NOT NULL int column per cube dimension, named by
                    // FactTableColumnName and referencing the dimension table's MEM_ID with ON
                    // DELETE CASCADE. Deleting a member therefore deletes its fact rows. The merge
                    // procedure's positional INSERT relies on this column order.
                    query.Append(CreateColumnSql(dimensionTableColumnName, this.ColumnType.Int, tableName, dimensionTableName, "MEM_ID", options) + "," + Environment.NewLine);
                }

                // Add the value column...
                query.Append(CreateColumnSql("Value", this.ColumnType.Numeric13, tableName, ASCubeDefStorage.CreateColumnOptions.None) + Environment.NewLine);

                query.Append(")");
                query.Append(";" + Environment.NewLine);
            }
        }

        /// <summary>
        /// Appends the xml to create a cube table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateCubesTableSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["Cubes"];
            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(tableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            // CUBE_ID is an identity column, so SQL Server assigns the IDs, and the insert method
            // captures each one with SCOPE_IDENTITY.
            ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.Identity | ASCubeDefStorage.CreateColumnOptions.PrimaryKey | ASCubeDefStorage.CreateColumnOptions.Unique | ASCubeDefStorage.CreateColumnOptions.NotNull;
            query.Append(CreateColumnSql("CUBE_ID", this.ColumnType.Int, tableName, options) + "," + Environment.NewLine);
            options = ASCubeDefStorage.CreateColumnOptions.Unique | ASCubeDefStorage.CreateColumnOptions.NotNull;
            query.Append(CreateColumnSql("CUBE_NAME", this.ColumnType.VarChar50, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CUBE_DESC", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            // FACT_TABLE is unique, like CUBE_NAME, so two cubes sharing a base fact table fail
            // the INSERT.
            options = ASCubeDefStorage.CreateColumnOptions.Unique | ASCubeDefStorage.CreateColumnOptions.NotNull;
            query.Append(CreateColumnSql("FACT_TABLE", this.ColumnType.VarChar255, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CUBE_TYPE", this.ColumnType.Char2, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("IgnoreCmdSave", this.ColumnType.Char2, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(")");
            query.Append(";" + Environment.NewLine);

            // All the cube data must be recorded in the cube table...
            this.AppendInsertCubesTableRowSql(query, model);

            // Create the CubeXDims table that specifies how dimensions are related to specific cubes...
            this.AppendCreateCubeXDimsTableSql(query, model);
        }

        /// <summary>
        /// Appends the xml for adding rows into the Cubes table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertCubesTableRowSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["Cubes"];
            foreach (CubeDefCubeData cubeData in model.Cubes)
            {
                query.Append("INSERT INTO " + owner + "." + this.QualifyTable(tableName) + " ");
                query.Append("(");
                query.Append("CUBE_NAME,");
                query.Append("CUBE_DESC,");
                query.Append("FACT_TABLE,");
                query.Append("CUBE_TYPE,");
                query.Append("IgnoreCmdSave ");
                query.Append(") ");
                var name = EscapeSQLString(cubeData.Name);
                query.Append("VALUES(");
                query.Append("'" + name + "', ");
                query.Append("'" + EscapeSQLString(cubeData.Description) + "', ");
                query.Append("'" + EscapeSQLString(cubeData.BaseFactTableName) + "', ");
                // Every cube is stored with CUBE_TYPE 'F' and IgnoreCmdSave 'N', whatever the cube
                // object holds. They read back as Nominal and false.
                query.Append("'F', ");
                query.Append("'N' ");
                query.Append(");" + Environment.NewLine);

                // Add the newly created cube to our dictionary so we can easily find their IDs...
                string scrubbedName = EscapeSQLVariableName(cubeData.Name);
                string cubeIdName = "@" + scrubbedName + "_cubeID";
                query.Append(Environment.NewLine);
                query.Append("DECLARE " + cubeIdName + " int;" + Environment.NewLine);
                // SCOPE_IDENTITY returns the identity generated by the INSERT just above, in this
                // batch and scope, so each variable holds its own cube's ID. It must stay directly
                // after its INSERT.
                query.Append("SET " + cubeIdName + " = (SELECT SCOPE_IDENTITY());" + Environment.NewLine);
                query.Append(Environment.NewLine);
                // For example, cube "Sales Plan" is recorded as @SalesPlan_cubeID. Later sections
                // look the variable up by the unchanged cube name.
                this._newCubeIdsDictionary[cubeData.Name] = cubeIdName;
            }
        }

        /// <summary>
        /// Appends the xml to create a CubeXDims table. A CubeXDims table stores how dimensions relate to certain cubes.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateCubeXDimsTableSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string cubesTableName = this._cubeDefinitionTableNames["Cubes"];
            string cubesXDimsTableName = this._cubeDefinitionTableNames["CubesXDims"];
            string dimensionsTableName = this._cubeDefinitionTableNames["Dimensions"];
            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(cubesXDimsTableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            // Both columns cascade on delete, so removing a cube or dimension row also removes its
            // links.
            ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.ForeignKey | ASCubeDefStorage.CreateColumnOptions.NotNull;
            query.Append(CreateColumnSql("CUBE_ID", this.ColumnType.Int, cubesXDimsTableName, cubesTableName, "CUBE_ID", options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIM_ID", this.ColumnType.Int, cubesXDimsTableName, dimensionsTableName, "DIM_ID", options) + "," + Environment.NewLine);
            options = ASCubeDefStorage.CreateColumnOptions.NotNull;
            query.Append(CreateColumnSql("DIM_ORDER", this.ColumnType.Int, cubesXDimsTableName, options) + "," + Environment.NewLine);
            query.Append(")");
            query.Append(";" + Environment.NewLine);

            // All the cube and dimension data must be recorded in the cubes x dimension table...
            this.AppendInsertCubesXDimsTableRowsSql(query, model);
        }

        /// <summary>
        /// Appends the xml for adding rows to the CubesXDims table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertCubesXDimsTableRowsSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["CubesXDims"];

            // Loop through all the cubes...
            foreach (CubeDefCubeData cubeData in model.Cubes)
            {
                // Loop through the dimensions for each cube...
                int dimOrder = 1;
                // Each cube's dimensions are numbered from 1 in list order.
                // ReadDimensions(cubeName) sorts by this number, so a cube's dimension order
                // survives a write and read.
                foreach (ASCubeDefDimensionData dimensionData in cubeData.Dimensions)
                {
                    query.Append("INSERT INTO " + owner + "." + this.QualifyTable(tableName) + " ");
                    query.Append("(");
                    query.Append("CUBE_ID,");
                    query.Append("DIM_ID,");
                    query.Append("DIM_ORDER ");
                    query.Append(") ");

                    // The cube and dimension variables must have been emitted earlier in the same
                    // batch. A missing name throws while the script is being built, before
                    // anything runs.
                    if (!this._newCubeIdsDictionary.ContainsKey(cubeData.Name))
                    {
                        throw new InvalidOperationException("Attempted to lookup a cube called '" + cubeData.Name + "' but no such cube was found.");
                    }
                    string cubeIdName = this._newCubeIdsDictionary[cubeData.Name];
                    if (!this._newDimensionIdsDictionary.ContainsKey(dimensionData.Name))
                    {
                        throw new InvalidOperationException("Attempted to lookup a dimension called '" + dimensionData.Name + "' but no such dimension was found.");
                    }
                    string dimensionIdName = this._newDimensionIdsDictionary[dimensionData.Name];
                    query.Append("VALUES(");
                    query.Append(cubeIdName + ", ");
                    query.Append(dimensionIdName + ", ");
                    query.Append(dimOrder + " ");
                    query.Append(");" + Environment.NewLine);
                    dimOrder++;
                }
            }
        }

        /// <summary>
        /// Appends the xml to create a AttributeDefs table. A AttributeDefs table stores how attributes relate to certain members.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateAttributeDefsTableSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["AttributeDefs"];

            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(tableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            // DIM_ID accepts null and 0; the value 0 marks attributes that apply to every
            // dimension.
            query.Append(CreateColumnSql("DIM_ID", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.NotNull;
            query.Append(CreateColumnSql("ATTR_NAME", this.ColumnType.VarChar40, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ATTR_DESCRIPTION", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ATTR_TYPE", this.ColumnType.VarChar40, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("SET_ID", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            options = ASCubeDefStorage.CreateColumnOptions.NotNull;
            query.Append(CreateColumnSql("COLUMN_NAME", this.ColumnType.VarChar16, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("COLUMN_TYPE", this.ColumnType.VarChar16, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("RESTRICTED", this.ColumnType.VarChar1, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("REQUIRED", this.ColumnType.VarChar1, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("READONLY", this.ColumnType.VarChar1, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DEFAULT_VALUE", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("AS_ATTR_TYPE", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("AS_LANGUAGE", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ATTR_DISPLAY_TYPE", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("SYNC_SHARES", this.ColumnType.VarChar1, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("VISIBLE", this.ColumnType.VarChar1, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(")");
            query.Append(";" + Environment.NewLine);

            // All the attribute data must be recorded in the AttributeDefs table
            this.AppendInsertAttributeDefsTableRowSql(query, model);
        }

        /// <summary>
        /// Appends the xml for adding rows to the AttributeDefs table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertAttributeDefsTableRowSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["AttributeDefs"];

            // We alter the query based on whether we are adding an attribute that applies across the dimension or only to specific members...
            StringBuilder memberAttributeQuery = new StringBuilder();
            memberAttributeQuery.Append("INSERT INTO " + owner + "." + this.QualifyTable(tableName) + " ");
            memberAttributeQuery.Append("(");
            memberAttributeQuery.Append("DIM_ID,");
            memberAttributeQuery.Append("ATTR_NAME,");
            memberAttributeQuery.Append("ATTR_TYPE,");
            memberAttributeQuery.Append("COLUMN_NAME,");
            memberAttributeQuery.Append("COLUMN_TYPE ");
            memberAttributeQuery.Append(") ");

            // Loop through all the dimensions...
            CubeDefList<CubeDefAttributeData> attributesAdded = new CubeDefList<CubeDefAttributeData>();
            // Suppose dimensions A and B each list MemOrder and Color. They produce three rows:
            // (0, MemOrder), (@A_dimensionID, Color) and (@B_dimensionID, Color). ReadAttributes
            // later hands the shared MemOrder back to both dimensions.
            foreach (ASCubeDefDimensionData dimensionData in model.Dimensions)
            {
                // Loop through the attributes for each dimension...
                foreach (CubeDefAttributeData attributeData in dimensionData.Attributes)
                {
                    // The lookup runs even for common attributes, so every model dimension that
                    // has attributes must have been written to the Dimensions section.
                    if (!this._newDimensionIdsDictionary.ContainsKey(dimensionData.Name))
                    {
                        throw new InvalidOperationException("Attempted to lookup a dimension called '" + dimensionData.Name + "' but no such dimension was found.");
                    }
                    string dimensionIDName = this._newDimensionIdsDictionary[dimensionData.Name];
                    string dimensionId = dimensionIDName;

                    // Common attributes are recognised by name alone and deduplicated by name
                    // across all dimensions. The first one seen supplies the type and column
                    // details stored under DIM_ID 0.
                    if (IsCommonAttribute(attributeData))
                    {
                        // Make sure we don't get duplicate common attributes...
                        if (attributesAdded.ContainsName(attributeData.Name))
                        {
                            continue;
                        }

                        // Cache the attributes we have added.
                        attributesAdded.Add(attributeData);
                        dimensionId = "0";
                    }

                    // Add the attribute...
                    string attributeType = OlapTypeConvert.ConvertToAttributeType(attributeData.Type);
                    // Each row repeats the shared INSERT prefix built once above.
                    query.Append(memberAttributeQuery.ToString());
                    query.Append("VALUES(");
                    query.Append(dimensionId + ", ");
                    query.Append("'" + EscapeSQLString(attributeData.Name) + "', ");
                    query.Append("'" + attributeType + "', ");
                    query.Append("'" + EscapeSQLString(attributeData.ColumnName) + "', ");
                    query.Append("'" + EscapeSQLString(attributeData.ColumnType) + "' ");
                    query.Append(");" + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Appends the xml to create a MdxCubeCommand table. A MdxCubeCommand table stores custom calculations that can be applied to cubes.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateMdxCubeCommandTableSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["MdxCubeCommand"];
            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(tableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            query.Append(CreateColumnSql("CMD_NAME", this.ColumnType.VarChar50, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CMD_TYPE", this.ColumnType.VarChar20, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CMD_ORDER", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("MDX", this.ColumnType.VarChar7000, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CMD_DESC", this.ColumnType.VarChar80, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CUBE_ID", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(")");
            query.Append(";" + Environment.NewLine);

            // All the mdx cube command data must be recorded in the MdxCubeCommand table...
            this.AppendInsertMdxCubeCommandTableRowSql(query, model);
        }

        /// <summary>
        /// Appends the xml for adding rows to the MdxCubeCommand table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertMdxCubeCommandTableRowSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["MdxCubeCommand"];
            StringBuilder commandQuery = new StringBuilder();
            commandQuery.Append("INSERT INTO " + owner + "." + this.QualifyTable(tableName) + " ");
            commandQuery.Append("(");
            commandQuery.Append("CMD_NAME,");
            commandQuery.Append("CMD_TYPE,");
            commandQuery.Append("CMD_ORDER,");
            commandQuery.Append("MDX,");
            commandQuery.Append("CUBE_ID ");
            commandQuery.Append(") ");

            foreach (CubeDefCubeData cubeData in model.Cubes)
            {
                foreach (CubeDefCalculationData calculationData in cubeData.Calculations)
                {
                    // Quotes are doubled directly rather than through EscapeSQLString, so a null
                    // CalculationText throws NullReferenceException while the script is built.
                    // Calculation text containing a line of just GO would be split into separate
                    // batches by ExecuteSqlScript.
                    String scubedMdx = calculationData.CalculationText.Replace("'", "''");
                    query.Append(commandQuery.ToString());
                    query.Append("VALUES(");
                    query.Append("'" + EscapeSQLString(calculationData.Name) + "', ");
                    // Only Member and Cell calculations can be stored, as 'Member' and
                    // 'CellCalculation'; any other type throws. CMD_DESC is not written.
                    switch (calculationData.Type)
                    {
                        case CalculationType.Member:
                            query.Append("'Member', ");
                            break;
                        case CalculationType.Cell:
                            query.Append("'CellCalculation', ");
                            break;
                        default:
                            throw new InvalidEnumValueException("calculation.Type", calculationData.Type.ToString(), typeof(CalculationType));
                    }

                    if (!this._newCubeIdsDictionary.ContainsKey(cubeData.Name))
                    {
                        throw new InvalidOperationException("Attempted to lookup a cube called '" + cubeData.Name + "' but no such cube was found.");
                    }

                    string cubeIdName = this._newCubeIdsDictionary[cubeData.Name];
                    query.Append(calculationData.Order.ToString() + ", ");
                    query.Append("'" + scubedMdx + "', ");
                    query.Append(cubeIdName);
                    query.Append(");" + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Appends the xml to create a Roles table. A Roles table stores users who have access to the database (and will receive any assoicated permissions).
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateRolesTableSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = this.GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["Roles"];
            string permissionTableName = this._cubeDefinitionTableNames["DbRolePermissions"];

            // If the role table already exists, don't try and do anything with it...
            if (!this.DoesTableExist(tableName))
            {
                // Roles and DbRolePermissions are created together, and only when Roles is
                // missing; if Roles exists, DbRolePermissions is not created either. The check
                // queries the database while the script is being built.
                query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(tableName) + Environment.NewLine);
                query.Append("(" + Environment.NewLine);
                query.Append(CreateColumnSql("ROLE_ID", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
                query.Append(CreateColumnSql("ROLE_NAME", this.ColumnType.VarChar64, tableName, ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
                query.Append(CreateColumnSql("ROLE_DESC", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
                ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.NotNull;
                query.Append(CreateColumnSql("USER_LIST", this.ColumnType.VarChar7000, tableName, options) + "," + Environment.NewLine);
                query.Append(")");
                query.Append(";" + Environment.NewLine);

                // Create the role safety table...
                query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(permissionTableName) + Environment.NewLine);
                query.Append("(" + Environment.NewLine);
                // ROLE_ID here is a plain NOT NULL column with no foreign key to Roles.
                query.Append(CreateColumnSql("ROLE_ID", this.ColumnType.Int, permissionTableName, options) + "," + Environment.NewLine);
                query.Append(CreateColumnSql("ENFORCEMENTLOCATION", this.ColumnType.VarChar10, permissionTableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
                query.Append(CreateColumnSql("DIMENSION", this.ColumnType.VarChar7000, permissionTableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
                query.Append(CreateColumnSql("ADMINISTER", this.ColumnType.VarChar5, permissionTableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
                query.Append(CreateColumnSql("PROCESS", this.ColumnType.VarChar5, permissionTableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
                query.Append(CreateColumnSql("READDEFINITION", this.ColumnType.VarChar20, permissionTableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
                query.Append(")");
                query.Append(";" + Environment.NewLine);
            }

            // All the role data must be recorded in the table...
            this.AppendInsertRolesTableRowSql(query, model);
        }

        /// <summary>
        /// Appends the xml for adding rows to the Roles and DbRolePermissions tables.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertRolesTableRowSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = this.GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["Roles"];
            string permissionTableName = this._cubeDefinitionTableNames["DbRolePermissions"];

            // When adding to a existing model, we need to know the existing ID value to start our ID counter...
            CubeDefList<ASCubeDefRoleData> existingRoles = this.ReadRoles();
            // New role IDs continue after the highest existing one: existing IDs 1, 2 and 5 make
            // the first new role 6. With no Roles table, numbering starts at 1.
            int nextRoleID = 1;
            foreach (ASCubeDefRoleData role in existingRoles)
            {
                if (role.ID >= nextRoleID)
                {
                    nextRoleID = role.ID + 1;
                }
            }

            StringBuilder roleQuery = new StringBuilder();
            roleQuery.Append("INSERT INTO " + owner + "." + this.QualifyTable(tableName) + " ");
            roleQuery.Append("(");
            roleQuery.Append("ROLE_ID,");
            roleQuery.Append("ROLE_NAME,");
            roleQuery.Append("ROLE_DESC,");
            roleQuery.Append("USER_LIST ");
            roleQuery.Append(") ");

            StringBuilder permissionQuery = new StringBuilder();
            permissionQuery.Append("INSERT INTO " + owner + "." + this.QualifyTable(permissionTableName) + " ");
            permissionQuery.Append("(");
            permissionQuery.Append("ROLE_ID,");
            permissionQuery.Append("ENFORCEMENTLOCATION,");
            permissionQuery.Append("DIMENSION,");
            permissionQuery.Append("ADMINISTER,");
            permissionQuery.Append("PROCESS,");
            permissionQuery.Append("READDEFINITION ");
            permissionQuery.Append(") ");

            // Loop through all the cubes...
            foreach (CubeDefCubeData cubeData in model.Cubes)
            {
                foreach(ASCubeDefRoleData roleData in cubeData.Roles)
                {
                    // A role already handled for an earlier cube keeps its variable and rows.
                    if (this._newRoleIdsDictionary.ContainsKey(roleData.Name))
                    {
                        continue;
                    }

                    bool useExistingRoleID = false;
                    int roleIdToUse;
                    // A role whose name already exists keeps its stored ID, and neither its Roles
                    // row nor its DbRolePermissions row is inserted again. Only its variable is
                    // declared, so that cube permissions can refer to it.
                    if (existingRoles.ContainsName(roleData.Name))
                    {
                        ASCubeDefRoleData existingRoleUseForId = existingRoles.FindByName(roleData.Name);
                        useExistingRoleID = true;
                        roleIdToUse = existingRoleUseForId.ID;
                    }
                    else
                    {
                        roleIdToUse = nextRoleID;
                    }

                    // For example, role "Plan Admins" gets @PlanAdmins_roleID. As with dimensions,
                    // role names must stay distinct after spaces are removed.
                    string scrubbedName = this.EscapeSQLVariableName(roleData.Name);
                    string roleIdName = "@" + scrubbedName + "_roleID";
                    query.Append(Environment.NewLine);
                    query.Append("DECLARE " + roleIdName + " int;" + Environment.NewLine);
                    query.Append("SET " + roleIdName + " = " + roleIdToUse + ";" + Environment.NewLine);
                    query.Append(Environment.NewLine);

                    // Cache the role name so that users, or other roles, can get to it later...
                    this._newRoleIdsDictionary[roleData.Name] = roleIdName;

                    // Make sure we don't try and insert a role twice...
                    if (!useExistingRoleID)
                    {
                        // First insert the role...
                        query.Append(roleQuery.ToString());

                        // Build up the user list...
                        StringBuilder userList = new StringBuilder();
                        // Users are joined with ';', which CreateUserList splits on when reading.
                        // A user name that contains ';' reads back as two users.
                        foreach (CubeDefRoleUserData userData in roleData.Users)
                        {
                            if (userList.Length > 0)
                            {
                                // ";" is the character used in pure MSAS2005
                                userList.Append(";");
                            }
                            userList.Append(userData.Name);
                        }

                        query.Append("VALUES(");
                        query.Append(roleIdName + ", ");
                        query.Append("'" + EscapeSQLString(roleData.Name) + "', ");
                        query.Append("'" + EscapeSQLString(roleData.Description) + "', ");
                        query.Append("'" + EscapeSQLString(userList.ToString()) + "' ");
                        query.Append(");" + Environment.NewLine);

                        // ... then the permissions for the role...
                        query.Append(permissionQuery.ToString());
                        query.Append("VALUES(");
                        query.Append(roleIdName + ", ");
                        // Location is stored as 'Client' or 'Server'; any value other than Client
                        // is stored as Server.
                        if (roleData.Permissions.EnforcementLocation == RoleEnforcementLocation.Client)
                        {
                            query.Append("'Client', ");
                        }
                        else
                        {
                            query.Append("'Server', ");
                        }
                        if (string.IsNullOrEmpty(roleData.Permissions.Dimension))
                        {
                            query.Append("null, ");
                        }
                        else
                        {
                            query.Append("'" + EscapeSQLString(roleData.Permissions.Dimension) + "', ");
                        }
                        // Booleans are stored as the text 'True' or 'False', which the readers
                        // convert back to bool.
                        if (roleData.Permissions.Administer)
                        {
                            query.Append("'True', ");
                        }
                        else
                        {
                            query.Append("'False', ");
                        }
                        if (roleData.Permissions.Process)
                        {
                            query.Append("'True', ");
                        }
                        else
                        {
                            query.Append("'False', ");
                        }
                        // Only the three known ReadDefinition values can be stored; any other
                        // value throws while the script is built.
                        switch (roleData.Permissions.ReadDefinition)
                        {
                            case ReadDefinitionType.Allowed:
                                query.Append("'Allowed' ");
                                break;
                            case ReadDefinitionType.Basic:
                                query.Append("'Basic' ");
                                break;
                            case ReadDefinitionType.None:
                                query.Append("'None' ");
                                break;
                            default:
                                throw new InvalidEnumValueException("role", roleData.Permissions.ReadDefinition.ToString(), typeof(ReadDefinitionType));
                        }
                        query.Append(");" + Environment.NewLine);

                        // Increment the role order...
                        nextRoleID++;
                    }
                }
            }
        }

        /// <summary>
        /// Appends the xml to create a CubeRolePermissions table. A CubeRolePermissions table stores security permissions for roles in specific cubes.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateCubeRolePermissionsTableSql(StringBuilder query, CubeDefModelData model)
        {
            // This table is always created, unlike Roles. If it already exists, CREATE TABLE fails
            // and the whole Write rolls back.
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["CubeRolePermissions"];

            // It is unlikely for this to already exist for us, so we won't even bother checking...
            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(tableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.NotNull;
            // ROLE_ID and CUBE_ID have no foreign keys; they hold the values of the role and cube
            // variables used in the inserts.
            query.Append(CreateColumnSql("ROLE_ID", this.ColumnType.Int, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CUBE_ID", this.ColumnType.Int, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ENFORCEMENTLOCATION", this.ColumnType.VarChar10, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("DIMENSION", this.ColumnType.VarChar7000, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ACCESS", this.ColumnType.VarChar2, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ALLOWDRILLTHROUGH", this.ColumnType.VarChar5, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ALLOWLINKING", this.ColumnType.VarChar5, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("ALLOWSQLQUERIES", this.ColumnType.VarChar5, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CELLREAD", this.ColumnType.VarChar7000, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CELLREADCONTINGENT", this.ColumnType.VarChar7000, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CELLWRITE", this.ColumnType.VarChar7000, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("PROCESS", this.ColumnType.VarChar5, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("READDEFINITION", this.ColumnType.VarChar20, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(")");
            query.Append(";" + Environment.NewLine);

            // All the permission data must be recorded in the table...
            this.AppendInsertCubeRolePermissionsTableRowSql(query, model);
        }

        /// <summary>
        /// Appends the xml for adding rows to the CubeRolePermissions table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine cube sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertCubeRolePermissionsTableRowSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["CubeRolePermissions"];
            StringBuilder permissionQuery = new StringBuilder();
            permissionQuery.Append("INSERT INTO " + owner + "." + this.QualifyTable(tableName) + " ");
            permissionQuery.Append("(");
            permissionQuery.Append("ROLE_ID,");
            permissionQuery.Append("CUBE_ID,");
            permissionQuery.Append("ENFORCEMENTLOCATION,");
            permissionQuery.Append("DIMENSION,");
            permissionQuery.Append("ACCESS,");
            permissionQuery.Append("ALLOWDRILLTHROUGH,");
            permissionQuery.Append("ALLOWLINKING,");
            permissionQuery.Append("ALLOWSQLQUERIES,");
            permissionQuery.Append("CELLREAD,");
            permissionQuery.Append("CELLREADCONTINGENT,");
            permissionQuery.Append("CELLWRITE,");
            permissionQuery.Append("PROCESS,");
            permissionQuery.Append("READDEFINITION ");
            permissionQuery.Append(") ");

            // Loop through all the cubes...
            foreach (CubeDefCubeData cubeData in model.Cubes)
            {
                foreach (ASCubeDefRoleData roleData in cubeData.Roles)
                {
                    // Needs the role variable emitted by AppendInsertRolesTableRowSql, so the
                    // Roles section must come first in Write.
                    if (!this._newRoleIdsDictionary.ContainsKey(roleData.Name))
                    {
                        throw new InvalidOperationException("Attempted to lookup a role called '" + roleData.Name + "' but no such role was found.");
                    }

                    string roleIdName = this._newRoleIdsDictionary[roleData.Name];
                    query.Append(permissionQuery.ToString());
                    if (!this._newCubeIdsDictionary.ContainsKey(cubeData.Name))
                    {
                        throw new InvalidOperationException("Attempted to lookup a cube called '" + cubeData.Name + "' but no such cube was found.");
                    }

                    string cubeIdName = this._newCubeIdsDictionary[cubeData.Name];
                    query.Append("VALUES(");
                    query.Append(roleIdName + ", ");
                    query.Append(cubeIdName + ", ");
                    if (roleData.Permissions.EnforcementLocation == RoleEnforcementLocation.Client)
                    {
                        query.Append("'Client', ");
                    }
                    else
                    {
                        query.Append("'Server', ");
                    }
                    if (string.IsNullOrEmpty(roleData.Permissions.Dimension))
                    {
                        query.Append("null, ");
                    }
                    else
                    {
                        query.Append("'" + EscapeSQLString(roleData.Permissions.Dimension) + "', ");
                    }
                    // Access is stored as 'RW' or 'R', which ReadCubePermission maps back by
                    // testing for "rw".
                    if (roleData.Permissions.Access == RolePermissionLevel.ReadWrite)
                    {
                        query.Append("'RW', ");
                    }
                    else
                    {
                        query.Append("'R', ");
                    }
                    if (roleData.Permissions.AllowDrillThrough)
                    {
                        query.Append("'True', ");
                    }
                    else
                    {
                        query.Append("'False', ");
                    }
                    if (roleData.Permissions.AllowLinking)
                    {
                        query.Append("'True', ");
                    }
                    else
                    {
                        query.Append("'False', ");
                    }
                    if (roleData.Permissions.AllowSqlQueries)
                    {
                        query.Append("'True', ");
                    }
                    else
                    {
                        query.Append("'False', ");
                    }
                    // Cell expressions are always quoted. A null expression is stored as an empty
                    // string rather than SQL null, because EscapeSQLString returns null unchanged
                    // and concatenating null yields "".
                    query.Append("'" + EscapeSQLString(roleData.Permissions.CellRead) + "', ");
                    query.Append("'" + EscapeSQLString(roleData.Permissions.CellReadContingent) + "', ");
                    query.Append("'" + EscapeSQLString(roleData.Permissions.CellWrite) + "', ");
                    if (roleData.Permissions.Process)
                    {
                        query.Append("'True', ");
                    }
                    else
                    {
                        query.Append("'False', ");
                    }
                    switch (roleData.Permissions.ReadDefinition)
                    { 
                        case ReadDefinitionType.Allowed:
                            query.Append("'Allowed' ");
                            break;
                        case ReadDefinitionType.Basic:
                            query.Append("'Basic' ");
                            break;
                        case ReadDefinitionType.None:
                            query.Append("'None' ");
                            break;
                        default:
                            throw new InvalidEnumValueException("role", roleData.Permissions.ReadDefinition.ToString(), typeof(ReadDefinitionType));
                    }

                    query.Append(");" + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Appends the xml to create a SysParams table. A Sys Params table stores sundry parameters required to run the application.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine system parameter sql.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendCreateSysParamsTableSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["SysParams"];

            query.Append("CREATE TABLE " + owner + "." + this.QualifyTable(tableName) + Environment.NewLine);
            query.Append("(" + Environment.NewLine);
            // PARAM_NAME is unique, so each name can be stored only once.
            ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.Unique | ASCubeDefStorage.CreateColumnOptions.NotNull;
            query.Append(CreateColumnSql("PARAM_NAME", this.ColumnType.VarChar50, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("PARAM_VALUE", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + ")" + Environment.NewLine);
            query.Append(";" + Environment.NewLine);

            // All the system parameters must be recorded in the SysParams table...
            this.AppendInsertSysParamsTableRowSql(query, model);
        }

        /// <summary>
        /// Appends the xml for adding rows to the SysParams table.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model from which to determine system parameter data.</param>
        /// <exception cref="Exception">This method throws an exception if there is any error while generating the sql.</exception>
        private void AppendInsertSysParamsTableRowSql(StringBuilder query, CubeDefModelData model)
        {
            String owner = GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["SysParams"];

            // For planning models, the system parameters are core to how writeback works.
            Dictionary<String, String> sysParams = null;
            // Planning models take their parameters from their single cube; other models take them
            // from the model itself. The chosen dictionary must not be null.
            if (model.Type == ModelType.Planning)
            {
                // More than one cube throws here, and with no cubes, Cubes[0] throws.
                if (model.Cubes.Count > 1)
                {
                    throw new InvalidOperationException("Currently we only support one cube for a planning model.");
                }

                // Planning models keep their system parameters on the cube...
                sysParams = model.Cubes[0].SystemParameters;
            }
            else
            {
                sysParams = model.SystemParameters;
            }

            // Loop through all the system parameters...
            foreach (String name in sysParams.Keys)
            {
                // Name and value are both quoted literals, so a null value is stored as an empty
                // string, not SQL null.
                String value = sysParams[name];
                query.AppendFormat("INSERT INTO {0}.{1} ", owner, this.QualifyTable(tableName));
                query.Append("(PARAM_NAME, PARAM_VALUE) ");
                query.Append("VALUES('" + EscapeSQLString(name) + "','" + EscapeSQLString(value) + "');" + Environment.NewLine);
                query.Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// Appends xml for creating a stored procedure to flush writeback for planning models.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model.</param>
        private void AppendCreatePlanningFlushWritebackProcedure(StringBuilder query, CubeDefModelData model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            if (model.Type != ModelType.Planning)
            {
                throw new InvalidOperationException("The model must be a planning model.");
            }
            if (model.Cubes == null)
            {
                throw new InvalidOperationException("No cubes exist in the model.");
            }
            if (model.Cubes.Count != 1)
            {
                throw new InvalidOperationException("Planning models currently only support one cube per model.");
            }

            // Create the Stored Procedure under dbo.
            String owner = "dbo";
            CubeDefCubeData cubeData = model.Cubes[0];
            string cubeNameForScheduleTableStartPortion = GetPlanningTableNamePrefix(cubeData.Name);
            string factTableName = cubeData.FactTableName;
            // The name comes from the cube-name prefix, so cube "Budget" gives
            // dbo.[BUDGET_MergedFactBase]. The existence check below compares the unqualified
            // "BUDGET_MergedFactBase", so both must be built from the same prefix.
            string mergedFactTableName = owner + "." + QualifyTable(cubeNameForScheduleTableStartPortion + "MergedFactBase");
            string writebackTableName = cubeData.FactTableName;
            // The writeback table name keeps the fact table name up to its last underscore and
            // appends "_WRITEBACK", so "PLAN_DATA" becomes "PLAN_WRITEBACK". A fact table name
            // with no underscore makes LastIndexOf return -1, and Substring then throws
            // ArgumentOutOfRangeException while the script is being built.
            writebackTableName = writebackTableName.Substring(0, writebackTableName.LastIndexOf('_'));
            writebackTableName += "_WRITEBACK";
            string storedProcedureName = QualifyTable(GetPlanningMergeWritebackStoredProcedureName(cubeData.Name));
            // Generated only for a planning model with exactly one cube. The procedure adds the
            // summed writeback rows into a copy of the fact table, reloads the fact table from
            // that copy, empties writeback, and returns how many fact rows changed. CREATE
            // PROCEDURE must be the first statement of its batch, so Write emits a GO before
            // calling this.
            query.AppendFormat("CREATE PROCEDURE {0}.{1} AS {2}", owner, storedProcedureName, Environment.NewLine);
            query.Append("/* Create a variable that will hold the number of rows we merge into the copy of the fact table.*/" + Environment.NewLine);
            query.Append("DECLARE @numberOfMergedRows int" + Environment.NewLine);
            query.Append("SET @numberOfMergedRows = 0" + Environment.NewLine);

            // Attempt to drop the temporary table if it exists...
            query.Append("/*Make sure the temporary copy of the fact table doesn't already exist.  It might exist if the last thread failed" + Environment.NewLine);
            query.Append("to call UseMergedFactTable.*/" + Environment.NewLine);
            // A copy left behind by an earlier run that stopped before its final DROP would make
            // the SELECT INTO below fail. SELECT INTO requires that its target not exist yet.
            query.AppendFormat("IF EXISTS (SELECT * FROM sysObjects WHERE Name = '{0}MergedFactBase')" + Environment.NewLine, EscapeSQLString(cubeNameForScheduleTableStartPortion));
            query.Append("BEGIN" + Environment.NewLine);
            query.AppendFormat("DROP TABLE {0}" + Environment.NewLine, mergedFactTableName);
            query.Append("END" + Environment.NewLine);

            // Make sure there's stuff in the writeback table...
            query.Append("/*If there is nothing in the writeback table, just quit*/" + Environment.NewLine);
            // Returning here leaves the fact table untouched and the result at 0 when there is
            // nothing to merge. Any leftover copy has already been dropped above.
            query.AppendFormat("if (SELECT COUNT(*) FROM {0}.{1}) = 0" + Environment.NewLine,
                owner, QualifyTable(writebackTableName));
            query.Append("RETURN @numberOfMergedRows" + Environment.NewLine);

            // Copy the current fact table...
            query.Append("/*Create a copy of the current fact table into a temporary copy of the fact table.*/" + Environment.NewLine);
            // SELECT INTO gives the copy the same columns, in the same order, as the fact table.
            // The INSERT ... SELECT * at the end depends on that order.
            query.AppendFormat("SELECT * INTO {0} FROM {1}.{2} ft" + Environment.NewLine, mergedFactTableName, owner, QualifyTable(factTableName));

            // Merge the data.
            query.Append("/* Select and sum rows from the writeback table into a temporary table.*/" + Environment.NewLine);
            query.Append("SELECT ");

            StringBuilder groupByLineItem = new StringBuilder();
            StringBuilder whereClauseMergeWriteback = new StringBuilder();
            StringBuilder insertClauseForWriteback = new StringBuilder();

            int counter = 1;

            string valueColumn = "Value";
            // For AS2005, writeback rows hold their amount in VALUE_0; for other versions they
            // hold it in Value. Either way the sum is named Value in #Writeback_Sums, which the
            // UPDATE and INSERT below rely on.
            if (this._olapServerVersion == OlapServerVersion.AS2005)
            {
                valueColumn = "VALUE_0";
            }

            foreach (CubeDefDimensionData dimensionData in cubeData.Dimensions)
            {
                String dimensionTableName = dimensionData.TableName;
                String factTableColumnName = dimensionData.FactTableColumnName;
                string idColumnName;
                // For AS2005, member ID columns in the writeback table are positional (MEM_ID_1,
                // MEM_ID_2, ...), numbered in the cube's dimension order. For other versions they
                // are name based, so dimension "Line Item" reads "LineItem_L1". The cube's
                // dimension order must therefore match the writeback table's column order.
                if (this._olapServerVersion == OlapServerVersion.AS2005)
                {
                    idColumnName = "MEM_ID_" + counter;
                }
                else
                {
                    idColumnName = dimensionData.Name.Replace(" ", String.Empty) + "_L1";
                }
                // Each writeback ID column is aliased to the fact table column name. This lets
                // #Writeback_Sums be joined to the fact copy on the fact column names.
                query.AppendFormat("wb.{0} AS {1}, ", idColumnName, factTableColumnName);

                if (groupByLineItem.Length == 0)
                {
                    groupByLineItem.AppendFormat("GROUP BY wb.{0}", idColumnName);
                }
                else
                {
                    groupByLineItem.AppendFormat(", wb.{0}", idColumnName);
                }

                if (whereClauseMergeWriteback.Length == 0)
                {
                    // A sum row matches a fact row only when every dimension column is equal. The
                    // same condition is reused by the UPDATE and by the NOT EXISTS test, so both
                    // agree on what counts as the same cell.
                    whereClauseMergeWriteback.AppendFormat("WHERE mft.{0}=wb.{0}", factTableColumnName);
                }
                else
                {
                    whereClauseMergeWriteback.AppendFormat(" AND mft.{0}=wb.{0}", factTableColumnName);
                }
    
                if (insertClauseForWriteback.Length == 0)
                {
                    insertClauseForWriteback.AppendFormat("SELECT wb.{0}", factTableColumnName);
                }
                else
                {
                    insertClauseForWriteback.AppendFormat(", wb.{0}", factTableColumnName);
                }

                counter++;
            }

            // The INSERT below has no column list. This select must therefore produce the
            // dimension columns in cube order followed by Value, which is the order the fact table
            // was created with.
            insertClauseForWriteback.Append(", wb.Value" + Environment.NewLine);

            // Rows are grouped by every member ID, so writeback rows (A,B,5) and (A,B,3) collapse
            // into a single sum row (A,B,8).
            query.Append("SUM(wb." + valueColumn + ") as Value" + Environment.NewLine);
            query.Append("INTO #Writeback_Sums" + Environment.NewLine);
            query.AppendFormat("FROM {0}.{1} wb" + Environment.NewLine, owner, QualifyTable(writebackTableName));
            query.Append(groupByLineItem.ToString() + Environment.NewLine);

            // Update the temporary fact table values on non-intersections with the writeback table...
            query.Append("/* Update the values for currently populated cells in the copy of the fact table. */" + Environment.NewLine);
            // Continuing the example, fact row (A,B,10) becomes (A,B,18) and counts as one merged
            // row. Writeback amounts are added to existing fact values, not substituted for them.
            query.AppendFormat("UPDATE {0}" + Environment.NewLine, mergedFactTableName);
            query.Append("SET Value = mft.Value + wb.Value" + Environment.NewLine);
            query.AppendFormat("FROM {0} mft, #Writeback_Sums wb" + Environment.NewLine, mergedFactTableName);
            query.Append(whereClauseMergeWriteback.ToString() + Environment.NewLine);

            // Add the number of rows we just altered to the count of merged rows...
            query.Append("/* Add the number of rows we just altered in the copy of the fact table to the number of rows that have been" + Environment.NewLine);
            query.Append("merged into the copy of the fact table.*/" + Environment.NewLine);
            // @@ROWCOUNT must be read right after the UPDATE, because any statement in between
            // would reset it.
            query.Append("SET @numberOfMergedRows = @numberOfMergedRows + @@ROWCOUNT" + Environment.NewLine);

            // Insert values that don't exist on the non-intersections with the fact table...
            query.Append("/* Insert new values for unpopulated cells in the copy of the fact table. */" + Environment.NewLine);
            // Sum rows with no fact row for the same cell are appended. An extra sum row (A,C,2)
            // with no fact row (A,C) inserts one row, and the returned count becomes 2.
            query.AppendFormat("INSERT {0}" + Environment.NewLine, mergedFactTableName);
            query.Append(insertClauseForWriteback.ToString() + Environment.NewLine);
            query.Append("FROM #Writeback_Sums wb" + Environment.NewLine);
            query.Append("WHERE NOT EXISTS" + Environment.NewLine);
            query.Append("(SELECT mft.Value" + Environment.NewLine);
            query.AppendFormat("FROM {0} mft" + Environment.NewLine, mergedFactTableName);
            query.AppendFormat("{0})" + Environment.NewLine, whereClauseMergeWriteback.ToString());

            // Add the number of rows we just altered to the count of merged rows...
            query.Append("/* Add the number of rows we just added to the copy of the fact table to the number of rows that have been" + Environment.NewLine);
            query.Append("merged into the copy of the fact table.*/" + Environment.NewLine);
            query.Append("SET @numberOfMergedRows = @numberOfMergedRows + @@ROWCOUNT" + Environment.NewLine);

            query.Append("/* Delete all rows from the writeback table since these values are now accounted for in the mereged copy of the fact table.*/" + Environment.NewLine);
            // Writeback is emptied only after its sums are in the copy. At this point the fact
            // table still holds its old data.
            query.AppendFormat("TRUNCATE TABLE {0}.{1}" + Environment.NewLine, owner, QualifyTable(writebackTableName));

            // Copy the merged table to the FACT table ...
            query.Append("/* Delete contents in the PLANFACT_BASE and then copy contents from MergedPlanFactTable. */" + Environment.NewLine);
            // Truncating and reloading keeps the fact table object itself, so its name and
            // constraints stay as created. The reload copies every column positionally from the
            // merged copy.
            query.AppendFormat("TRUNCATE TABLE  {0}.{1}" + Environment.NewLine, owner, QualifyTable(factTableName));
            query.AppendFormat("INSERT INTO {0}.{1} SELECT * FROM {2}" + Environment.NewLine, owner, QualifyTable(factTableName), mergedFactTableName);

            // Drop the temporary table...
            query.AppendFormat("DROP TABLE {0}" + Environment.NewLine, mergedFactTableName);

            query.Append("/* Return the number of rows that we merged into the copy of the fact table.*/" + Environment.NewLine);
            query.Append("RETURN @numberOfMergedRows" + Environment.NewLine);

            // Use a batch seperator to truminate the procedure...
            query.Append("GO" + Environment.NewLine);
            // The GO appended just above ends the procedure body. Without it, the statements Write
            // appends next would become part of the procedure instead of running once.
            query.Append(Environment.NewLine);
        }

        /// <summary>
        /// Appends xml for updating the DbRolePermissions table with proper dimension security information for planning models.
        /// </summary>
        /// <param name="query">The xml under construction.</param>
        /// <param name="model">The model.</param>
        private void AppendUpdatePlanningDbRolePermissionsTableSql(StringBuilder query, CubeDefModelData model)
        {
            if (model.Type != ModelType.Planning)
            {
                throw new InvalidOperationException("This method is only supported for Planning models.");
            }
            if (model.Cubes.Count != 1)
            {
                throw new InvalidOperationException("Currently we only support one cube for a planning model.");
            }

            // Build the security string...
            string securityXml = "<Database name='" + model.DatabaseName + "'></Database>";
            // Dimension entries are inserted right after the first '>', inside the Database
            // element. "<Database name='D'></Database>" becomes "<Database name='D'><Dimension
            // .../>...</Database>".
            int insertPoint = securityXml.IndexOf('>');
            if (insertPoint < 0)
            {
                throw new InvalidOperationException("The existing dimension secutity information is invalid.  New dimension security information cannot be added.");
            }

            // Create the security for the dimension...
            StringBuilder dimensionSecurity = new StringBuilder();
            foreach (CubeDefDimensionData dimensionData in model.Cubes[0].Dimensions)
            {
                string dimName = dimensionData.Name;
                // For AS2005 the dimension name carries its cube as a prefix, so cube "Plan" and
                // dimension "Account" give "Plan - Account".
                if (this._olapServerVersion == OlapServerVersion.AS2005)
                {
                    dimName = model.Cubes[0].Name + " - " + dimName;
                }
                // Every dimension of the single cube gets Read/Write member security.
                dimensionSecurity.Append("<Dimension name = '" + dimName + "'><MEMBERSECURITY><PERMISSION Access = 'Read/Write' /></MEMBERSECURITY></Dimension>");
            }
            securityXml = securityXml.Insert(insertPoint + 1, dimensionSecurity.ToString());
            // Quotes are doubled once, after the whole XML is built, so it can sit inside the SQL
            // literal below. Escaping the parts earlier would double their quotes twice.
            securityXml = securityXml.Replace("'", "''");

            // The admin account is always the second entry we should create in our create database statement...
            string owner = this.GetOwner(model.DatabaseName);
            string tableName = this._cubeDefinitionTableNames["DbRolePermissions"];
            StringBuilder query_2 = new StringBuilder();
            query_2.Append("UPDATE " + owner + "." + this.QualifyTable(tableName) + " ");

            query_2.Append("SET DIMENSION='" + securityXml + "' ");
            // Only the row with ROLE_ID 2 is updated. If no such row exists, the UPDATE changes
            // nothing and raises no error.
            query_2.Append("WHERE ROLE_ID=2");
            query.Append(query_2.ToString());
            query.Append(Environment.NewLine);
        }

        /// <summary>
        /// Determines whether the member specified is a common attribute.
        /// </summary>
        /// <param name="attribute">The attribute to check.</param>
        /// <returns>True if the attribute is a common attribute; otherwise, false.</returns>
        /// <remarks>Any attributes that are not defined as a common attribute are consider "ExtendedAttributes attributes".</remarks>
        private bool IsCommonAttribute(CubeDefAttributeData attribute)
        {
            // You can't rely on the attribute type only, since this data can come from a table.
            if (attribute.Name == "MemberDescription" ||
                attribute.Name == "MemUsage" ||
                attribute.Name == "MemOrder" ||
                attribute.Name == "Formula")
            {
                // Matching is by exact, case-sensitive name. These four names are stored once
                // under DIM_ID 0 and shared by every dimension.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the owner string that we'll stick in front of all generated SQL.
        /// </summary>
        /// <param name="databaseName">The database name to use when generating the owner.</param>
        /// <returns>The owner string that we'll stick in front of all generated SQL.</returns>
        private String GetOwner(String databaseName)
        {
            // For example, "sales" gives "[SALES].dbo". databaseName must not be null.
            string owner = "[" + databaseName.ToUpper() + "].dbo";
            return (owner);
        }

        /// <summary>
        /// Qualifies a table name by escaping it appropriately.
        /// </summary>
        /// <param name="tableName">The table name to qualify.</param>
        /// <returns>The qualified table name.</returns>
        private String QualifyTable(string tableName)
        {
            // Closing brackets are doubled so the name stays a single identifier: a]b becomes
            // [a]]b].
            tableName = "[" + tableName.Replace("]", "]]") + "]";
            return tableName;
        }

        /// <summary>
        /// Escape the string so we can churn it to relational sql.
        /// </summary>
        /// <param name="originalString">The string to escape.</param>
        /// <returns>The escaped string.</returns>
        private String EscapeSQLString(String originalString)
        {
            // Null and empty strings pass through unchanged. Callers wrap the result in quotes, so
            // both end up stored as ''.
            if (String.IsNullOrEmpty(originalString))
            {
                return originalString;
            }

            // Only single quotes are changed, so O'Brien becomes O''Brien.
            string escapedString = originalString.Replace("'", "''");
            return (escapedString);
        }

        /// <summary>
        /// Escape the string so we can existing in an MDX variable used in SQL.
        /// </summary>
        /// <param name="originalString">The string to escape.</param>
        /// <returns>The escaped string.</returns>
        private String EscapeSQLVariableName(String originalString)
        {
            if (String.IsNullOrEmpty(originalString))
            {
                return originalString;
            }

            // Spaces are removed so the name can form part of a T-SQL variable name: "Sales Plan"
            // gives "SalesPlan". Other characters pass through and must be valid in an identifier.
            string escapedString = originalString.Replace(" ", "");
            escapedString = escapedString.Replace("'", "''");
            return (escapedString);
        }

        /// <summary>
        /// Appends the SQL that is common to all dimension tables.
        /// </summary>
        /// <param name="query">The sql so far.</param>
        /// <param name="tableName">The name of the table.</param>
        private void AppendSqlForCommonDimensionTableColumns(StringBuilder query, String tableName)
        {
            ASCubeDefStorage.CreateColumnOptions options = ASCubeDefStorage.CreateColumnOptions.NotNull;
            // Every dimension table has MEM_ID as its primary key, the column the fact table's
            // foreign keys reference.
            query.Append(CreateColumnSql("MEM_ID", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.PrimaryKey | ASCubeDefStorage.CreateColumnOptions.NotNull) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("MEM_NAME", this.ColumnType.VarChar100, tableName, options) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("MEM_DESC", this.ColumnType.VarChar255, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("MEM_USAGE", this.ColumnType.VarChar40, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("MEM_ORDER", this.ColumnType.Int, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("CALC", this.ColumnType.VarChar7000, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
            query.Append(CreateColumnSql("MEM_OPTIONS", this.ColumnType.VarChar100, tableName, ASCubeDefStorage.CreateColumnOptions.None) + "," + Environment.NewLine);
        }

        #region  Helper Methods
        /// <summary>
        /// Creates column sql.
        /// </summary>
        /// <param name="columnName">The column name for which to create the sql.</param>
        /// <param name="columnType">The column type for which to create the sql.</param>
        /// <param name="tableName">The name of the table to which the column belongs.</param>
        /// <param name="options">Options to influence the sql.</param>
        /// <returns>The column sql.</returns>
        protected string CreateColumnSql(string columnName, string columnType, string tableName, ASCubeDefStorage.CreateColumnOptions options)
        {
            // Passes null for both foreign key names, so these overloads cannot be used with the
            // ForeignKey option.
            return this.CreateColumnSql(columnName, columnType, tableName, null, null, options);
        }

        /// <summary>
        /// Creates column sql.
        /// </summary>
        /// <param name="columnName">The column name for which to create the sql.</param>
        /// <param name="columnType">The column type for which to create the sql.</param>
        /// <param name="tableName">The name of the table to which the column belongs.</param>
        /// <param name="options">Options to influence the sql.</param>
        /// <param name="defaultValue">Default value to be used if column is not present.</param>
        /// <returns>The column sql.</returns>
        protected string CreateColumnSql(string columnName, string columnType, string tableName, ASCubeDefStorage.CreateColumnOptions options, string defaultValue)
        {
            return this.CreateColumnSql(columnName, columnType, tableName, null, null, options, defaultValue);
        }

        /// <summary>
        /// Creates column sql.
        /// </summary>
        /// <param name="columnName">The column name for which to create the sql.</param>
        /// <param name="columnType">The column type for which to create the sql.</param>
        /// <param name="tableName">The name of the table to which the column belongs.</param>
        /// <param name="foreignKeyTableName">The name of the table for which the column represents a foreign key.</param>
        /// <param name="foreignKeyColumnName">The name of the column for which the column represents a foreign key.</param>
        /// <param name="options">Options to influence the sql.</param>
        /// <returns>The column sql.</returns>
        protected string CreateColumnSql(string columnName, string columnType, string tableName, string foreignKeyTableName, string foreignKeyColumnName, ASCubeDefStorage.CreateColumnOptions options)
        {
            return this.CreateColumnSql(columnName, columnType, tableName, foreignKeyTableName, foreignKeyColumnName, options, null);
        }

        /// <summary>
        /// Creates column sql.
        /// </summary>
        /// <param name="columnName">The column name for which to create the sql.</param>
        /// <param name="columnType">The column type for which to create the sql.</param>
        /// <param name="tableName">The name of the table to which the column belongs.</param>
        /// <param name="foreignKeyTableName">The name of the table for which the column represents a foreign key.</param>
        /// <param name="foreignKeyColumnName">The name of the column for which the column represents a foreign key.</param>
        /// <param name="options">Options to influence the sql.</param>
        /// <param name="defaultValue">Default value to be used if column is not present.</param>
        /// <returns>The column sql.</returns>
        protected string CreateColumnSql(string columnName, string columnType, string tableName, string foreignKeyTableName, string foreignKeyColumnName, ASCubeDefStorage.CreateColumnOptions options, string defaultValue)
        {
            // The fragment is built in a fixed order: name and type, DEFAULT, IDENTITY,
            // constraints, NOT NULL.
            StringBuilder sql = new StringBuilder();
            sql.Append("\t" + columnName + " " + columnType);

            if (defaultValue != null)
            {
                // We want the default not to be enclosed for numeric types.
                if (columnType == this.ColumnType.Int || columnType == this.ColumnType.Numeric13)
                {
                    // Int and Numeric13 defaults are written unquoted, as in DEFAULT 0. Char1 and
                    // Char2 defaults become DEFAULT ('x'), and any other type, including VarChar2,
                    // becomes DEFAULT 'x'. defaultValue is not escaped, so it must not contain a
                    // quote.
                    sql.AppendFormat(" DEFAULT {0}", defaultValue);
                }
                // For char types, we want it enclosed in single quotes.
                else if (columnType == this.ColumnType.Char1 || columnType == this.ColumnType.Char2)
                {
                    sql.AppendFormat(" DEFAULT ('{0}')", defaultValue);
                }
                else if (columnType == this.ColumnType.Date)
                {
                    // Date columns cannot take a default; asking for one throws
                    // ApplicationException.
                    throw new ApplicationException("Date column defaults not implemented at this time");
                }
                // Everything else is assumed to be a varchar
                else
                {
                    sql.AppendFormat(" DEFAULT '{0}'", defaultValue);
                }

            }

            // Flags combine; Cubes.CUBE_ID, for instance, uses Identity | PrimaryKey | Unique |
            // NotNull.
            if ((options & ASCubeDefStorage.CreateColumnOptions.Identity) != 0)
            {
                sql.Append("  IDENTITY");
            }

            // Make sure we don't forget the table name when we do a primary key...
            if ((options & ASCubeDefStorage.CreateColumnOptions.PrimaryKey) != 0)
            {
                if (tableName == null)
                {
                    throw new ArgumentNullException("tableName");
                }
                if (tableName.Length == 0)
                {
                    throw new ArgumentException("The table name must be specified to create a primary key.");
                }
                // The constraint is named from the table, for example [PK_Dims] for table Dims.
                // Constraint names must be unique in the database, which holds as long as table
                // names are unique.
                sql.Append("  CONSTRAINT " + QualifyTable("PK_" + tableName) + " PRIMARY KEY");
            }

            // Make sure we don't forget the table name when we do a unique key...
            if ((options & ASCubeDefStorage.CreateColumnOptions.Unique) != 0 && ((options & ASCubeDefStorage.CreateColumnOptions.PrimaryKey) == 0))
            {
                if (tableName == null)
                {
                    throw new ArgumentNullException("tableName");
                }
                if (tableName.Length == 0)
                {
                    throw new ArgumentException("The table name must be specified to create a unique contraint.");
                }
                // Skipped when PrimaryKey is also set, because a primary key already enforces
                // uniqueness. The name has the form [UN_Dims_DIM_NAME].
                sql.Append("  CONSTRAINT " + QualifyTable("UN_" + tableName + "_" + columnName) + " UNIQUE");
            }

            // Make sure we don't forget the both table names when we do a forein key...
            if ((options & ASCubeDefStorage.CreateColumnOptions.ForeignKey) != 0)
            {
                if (tableName == null)
                {
                    throw new ArgumentNullException("tableName");
                }
                if (tableName.Length == 0)
                {
                    throw new ArgumentException("The table name must be specified to create a foreign key contraint.");
                }
                if (columnName == null)
                {
                    throw new ArgumentNullException("columnName");
                }
                if (columnName.Length == 0)
                {
                    throw new ArgumentException("The column name must be specified to create a foreign key  contraint.");
                }
                if (foreignKeyTableName == null)
                {
                    throw new ArgumentNullException("foreignKeyTableName");
                }
                if (foreignKeyTableName.Length == 0)
                {
                    throw new ArgumentException("The table name for the foreign key must be specified to create a foreign key contraint.");
                }
                if (foreignKeyColumnName == null)
                {
                    throw new ArgumentNullException("foreignKeyColumnName");
                }
                if (foreignKeyColumnName.Length == 0)
                {
                    throw new ArgumentException("The column name for the foreign key must be specified to create a foreign key  contraint.");
                }
                // The constraint is named <table>_<column>, for example [CubesXDims_CUBE_ID], and
                // always refers to [dbo] in the current database. ON DELETE CASCADE removes
                // referencing rows when a referenced row is deleted. The referenced table must
                // already exist, which is why Write emits referenced tables first.
                sql.AppendFormat("  CONSTRAINT {0} FOREIGN KEY REFERENCES [dbo].{1} ({2}) ON DELETE CASCADE", this.QualifyTable(tableName + "_" + columnName), this.QualifyTable(foreignKeyTableName), this.QualifyTable(foreignKeyColumnName));
            }

            // NOT NULL always goes last in the fragment.
            if ((options & ASCubeDefStorage.CreateColumnOptions.NotNull) != 0)
            {
                sql.Append("  NOT NULL");
            }
            return (sql.ToString());
        }

        /// <summary>
        /// Executes a search and replace of the SQL Server "GO" statement in the passed query.
        /// </summary>
        /// <param name="query">The SQL that might contain "GO" statements.</param>
        /// <param name="connection">The connection to use when execution the SQL.</param>
        /// <param name="transaction">The transaction to use while executing the SQL.</param>
        protected void ExecuteSqlScript(string query, GenericConnection connection, IDbTransaction transaction)
        {
            StringReader strReader = new StringReader(query);
            StringWriter strWriter = new StringWriter();
            while (strReader.Peek() > -1)
            {
                String sqlStatement = strReader.ReadLine();
                // A line whose trimmed text is GO, in any case, ends the current batch. GO is a
                // client-side batch separator, not T-SQL, so it is never sent to the server. This
                // also applies to a GO line inside generated text such as MDX.
                if (String.Compare(sqlStatement.Trim(), "GO", true) == 0)
                {
                    // Every batch runs on the same connection and transaction. When Write rolls
                    // back after a failure, the tables created by earlier batches are undone as
                    // well.
                    this.ExecuteSingleSqlStatement(strWriter.ToString(), connection, transaction);
                    strWriter.Close();
                    // Variables declared in a batch, such as the @..._cubeID, @..._dimensionID and
                    // @..._roleID values, vanish when the batch ends. Every statement that uses
                    // them must therefore come before the first GO.
                    strWriter = new StringWriter();
                }
                else
                {
                    strWriter.WriteLine(sqlStatement);
                }
            }

            // Text after the last GO, or the whole script if it has no GO, runs as the final
            // batch.
            this.ExecuteSingleSqlStatement(strWriter.ToString(), connection, transaction);
            strWriter.Close();
        }

        /// <summary>
        /// Executes a single batch of SQL that no longer contains "GO" statements.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <param name="connection">The connection to use to execute the query.</param>
        /// <param name="transaction">The transaction in which to execute the query.</param>
        private void ExecuteSingleSqlStatement(String query, GenericConnection connection, IDbTransaction transaction)
        {
            // If the query is empty, don't do anything...
            if (String.Compare(query.Trim(), "", true) == 0)
            {
                // Skips empty batches, such as the lone newline left after a trailing GO.
                return;
            }

            GenericCommand command = new GenericCommand(query, connection);
            // Joins the batch to the transaction that Write commits or rolls back.
            command.Transaction = transaction;
            command.ExecuteNonQuery();
        }

        #endregion  Helper Methods

        /// <summary>
        /// Gets the name of the Stored Procedure that performs writeback for each planning model.
        /// </summary>
        /// <param name="cubeName">The cube name of the cube using writeback.</param>
        /// <returns>Get the name of the writeback SQL procedure for each planning model.</returns>
        private String GetPlanningMergeWritebackStoredProcedureName(string cubeName)
        {
            if (String.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentNullException("cubeName");
            }

            String cubeNameForScheduleTableStartPortion = GetPlanningTableNamePrefix(cubeName);
            // Cube "Budget" gives BUDGET_MergeWritebackData. Both creating and dropping the
            // procedure build the name here, so it must stay stable for procedures that already
            // exist.
            String procName = cubeNameForScheduleTableStartPortion + "MergeWritebackData";
            return procName;
        }

        private String GetPlanningTableNamePrefix(string cubeName)
        {
            if (String.IsNullOrEmpty(cubeName))
            {
                throw new ArgumentNullException("cubeName");
            }

            // Create a name prefix for the writeback procedure based on cube name since cube name is unique within a database.
            String cubeNameForScheduleTableStartPortion = cubeName.ToUpper() + "_";
            // The prefix is the upper-cased cube name plus '_', so "Budget" gives "BUDGET_". Cube
            // names that differ only in case produce the same prefix.
            return cubeNameForScheduleTableStartPortion;
        }
    }
}
