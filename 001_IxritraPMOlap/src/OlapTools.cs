using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Security;
using System.Security.Principal;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using Microsoft.Win32;

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// Base abstract class for Olap tools.
    /// </summary>
    internal abstract class OlapTools : IOlapAdminTools, IDisposable
    {
        /// <summary>
        /// Makes Dispose idempotent. Once true, the instance stays disposed, and nothing here
        /// resets it.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Gets whether or not it is connected to the database.
        /// </summary>
        public abstract bool IsConnected { get;}

        /// <summary>
        /// Connect to the database.
        /// </summary>
        /// <param name="connectString"></param>
        public abstract void Connect(string connectString);

        /// <summary>
        /// Disconnect from the server.
        /// </summary>
        public abstract void Disconnect();

        /// <summary>
        /// Create an Olap database.
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="databaseDescription"></param>
        public abstract void CreateDatabase(string databaseName, string databaseDescription);

        /// <summary>
        /// Create a database data source.
        /// </summary>
        /// <param name="datasourceName"></param>
        /// <param name="connectionString"></param>
        public abstract void CreateDatasource(string datasourceName, string connectionString);

        /// <summary>
        /// Update a database data source.
        /// </summary>
        /// <param name="datasourceName"></param>
        /// <param name="connectionString"></param>
        public abstract void UpdateDatasource(string datasourceName, string connectionString);

        /// <summary>
        /// Create a database datasource view.
        /// </summary>
        /// <param name="datasourceName"></param>
        /// <param name="datasourceViewName"></param>
        /// <param name="datasourceViewSchema"></param>
        public abstract void CreateDatasourceView(string datasourceName, string datasourceViewName, DataSet datasourceViewSchema);

        /// <summary>
        /// Update a database datasource view.
        /// </summary>
        /// <param name="datasourceName"></param>
        /// <param name="datasourceViewName"></param>
        /// <param name="datasourceViewSchema"></param>
        public abstract void UpdateDatasourceView(string datasourceName, string datasourceViewName, DataSet datasourceViewSchema);

        /// <summary>
        /// Create a database dimension.
        /// </summary>
        /// <param name="dimensionName"></param>
        /// <param name="dimensionInfo"></param>
        public abstract void CreateDimension(string dimensionName, DimensionInfo dimensionInfo);

        /// <summary>
        /// Set a cube clculation to be a default member based on the dimension members
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="dimensionName"></param>
        /// <param name="dimensionInfo"></param>
        public abstract void SetDefaultMember(string cubeName, string dimensionName, DimensionInfo dimensionInfo);

        /// <summary>
        /// Create a database cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="cubeInfo"></param>
        public abstract void CreateCube(string cubeName, CubeInfo cubeInfo);

        /// <summary>
        /// Create (or replace) a database role.
        /// </summary>
        /// <param name="roleName"></param>
        /// <param name="userList"></param>
        public abstract void CreateRole(string roleName, List<string> userList);

        /// <summary>
        /// Remove (or replace) a database role.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="roleName"></param>
        public abstract void RemoveRole(string cubeName, string roleName);

        /// <summary>
        /// Get rolesinformation for a cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="stripMachineName"></param>
        /// <returns></returns>
        public abstract List<RoleInfo> GetRolesInformation(
            string cubeName,
            bool stripMachineName);
        /// <summary>
        /// Get a roles permission
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="roleName"></param>
        /// <param name="permissionKey"></param>
        /// <returns></returns>
        public abstract string GetRolePermission(
            string cubeName,
            string roleName,
            string permissionKey);
        /// <summary>
        /// Set a roles permission.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="roleName"></param>
        /// <param name="permissionKey"></param>
        /// <param name="permissionValue"></param>
        public abstract void SetRolePermission(
            string cubeName,
            string roleName,
            string permissionKey, 
            string permissionValue);

        /// <summary>
        /// Update a database role; this method is used when Dimension(s) have changed,
        /// since a role keeps a link for permissions to dimension members and cells.
        /// </summary>
        /// <param name="roleName"></param>
        public abstract void UpdateRole(string roleName);

        /// <summary>
        /// Update a database cube; this method is used when Dimension(s) have changed.
        /// </summary>
        /// <param name="cubeName"></param>
        public abstract void UpdateCube(string cubeName);

        /// <summary>
        /// Create the dimension permission string of a role for the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="roleName"></param>
        public abstract string CreateDimPermissionString(string cubeName, string roleName);

        /// <summary>
        /// Create (or replace) a database role.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="role"></param>
        public abstract void CreateRole(string cubeName, RoleInfo role);

        /// <summary>
        /// Restore the dimenion permissions for a role
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="roleName"></param>
        /// <param name="dimensionName"></param>
        /// <param name="xmlDim"></param>
        public abstract void RestoreDimPermission(string cubeName, string roleName, string dimensionName, XmlNode xmlDim);

        /// <summary>
        /// Get calculation informations for the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        public abstract List<CalculationInfo> GetCalculationInfo(string cubeName);

        /// <summary>
        /// Delete all the cube commands from a cube.
        /// </summary>
        /// <param name="cubeName"></param>
        public abstract void RemoveCommands(string cubeName);

        /// <summary>
        /// Create a cube command.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="calculationInfo"></param>
        /// <param name="largeCalculations"></param>
        public abstract void CreateCommand(string cubeName, CalculationInfo calculationInfo, Hashtable largeCalculations);

        /// <summary>
        /// Create (or replace) a database role.
        /// </summary>
        /// <param name="roleName"></param>
        /// <param name="userList"></param>
        /// <param name="ignoreResolveErrors"></param>
        public abstract void CreateRole(string roleName, List<string> userList, bool ignoreResolveErrors);

        /// <summary>
        /// Create a cube partition.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="partitionName"></param>
        /// <param name="factTableName"></param>
        /// <param name="measureInfoList"></param>
        /// <param name="partitionStorageMode"></param>
        /// <param name="partitionType"></param>
        /// <param name="dimensionInfoList"></param>
        public abstract void CreatePartition(string cubeName, string partitionName, string factTableName, List<MeasureInfo> measureInfoList, OlapStorageMode partitionStorageMode, OlapPartitionType partitionType, List<DimensionInfo> dimensionInfoList);

        /// <summary>
        /// Delete the database.
        /// </summary>
        public abstract void DeleteDatabase();

        /// <summary>
        /// Delete the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        public abstract void DeleteCube(string cubeName);

        /// <summary>
        /// Delete the dimension.
        /// </summary>
        /// <param name="dimensionName"></param>
        /// <param name="cubeDimInfo"></param>
        public abstract void DeleteDimension(string dimensionName, CubeDimInfo cubeDimInfo);

        /// <summary>
        /// Delete the partition.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="partitionName"></param>
        public abstract void DeletePartition(string cubeName, string partitionName);

        /// <summary>
        /// Delete the datasource view.
        /// </summary>
        /// <param name="datasourceViewName"></param>
        public abstract void DeleteDatasourceView(string datasourceViewName);

        /// <summary>
        /// Add a role.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="roleName"></param>
        /// <param name="permissionKey"></param>
        /// <param name="permissionLevel"></param>
        public abstract void AddRole(string cubeName, string roleName,  RolePermissionKey permissionKey, RolePermissionLevel permissionLevel);

        /// <summary>
        /// Add a dimension.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="dimensionName"></param>
        /// <param name="dimensionInfo"></param>
        public abstract void AddDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo);

        /// <summary>
        /// Add a calc.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="calcName"></param>
        /// <param name="calcInfo"></param>
        public abstract void AddCalc(string cubeName, string calcName, CalculationInfo calcInfo);

        /// <summary>
        /// Process the database.
        /// </summary>
        /// <param name="processOptions"></param>
        public abstract void ProcessDatabase(OlapProcessOption processOptions);

        /// <summary>
        /// Process the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="processOptions"></param>
        public abstract void ProcessCube(string cubeName, OlapProcessOption processOptions);

        /// <summary>
        /// Process the dimension.
        /// </summary>
        /// <param name="dimensionName"></param>
        /// <param name="dimensionInfo"></param>
        /// <param name="processOptions"></param>
        public abstract void ProcessDimension(string dimensionName, CubeDimInfo dimensionInfo, OlapProcessOption processOptions);

        /// <summary>
        /// Process the partition incrementally.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="partitionName"></param>
        /// <param name="filter"></param>
        public abstract void ProcessPartitionIncremental(string cubeName, string partitionName, string filter);


        /// <summary>
        /// Locks the database.
        /// </summary>
        /// <param name="lockType"></param>
        public abstract void LockDatabase(LockType lockType);

        /// <summary>
        /// Unlocks the database.
        /// </summary>
        public abstract void UnlockDatabase();

        /// <summary>
        /// Locks the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="lockType"></param>
        public abstract void LockCube(string cubeName, LockType lockType);

        /// <summary>
        /// Unlocks the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        public abstract void UnlockCube(string cubeName);

        /// <summary>
        /// Locks the partition.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="partitionName"></param>
        /// <param name="lockType"></param>
        public abstract void LockPartition(string cubeName, string partitionName, LockType lockType);

        /// <summary>
        /// Unlocks the partition.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="partitionName"></param>
        public abstract void UnlockPartition(string cubeName, string partitionName);

        /// <summary>
        /// Locks the dimension.
        /// </summary>
        /// <param name="dimensionName"></param>
        /// <param name="dimensionInfo"></param>
        /// <param name="lockType"></param>
        public abstract void LockDimension(string dimensionName, CubeDimInfo dimensionInfo, LockType lockType);

        /// <summary>
        /// Unlocks the dimension.
        /// </summary>
        /// <param name="dimensionName"></param>
        /// <param name="dimensionInfo"></param>
        public abstract void UnlockDimension(string dimensionName, CubeDimInfo dimensionInfo);


        /// <summary>
        /// Enable the writeback option on the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="partitionName"></param>
        public abstract void EnableWriteback(string cubeName, string partitionName);

        /// <summary>
        /// Disable the writeback on the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="partitionName"></param>
        public abstract void DisableWriteback(string cubeName, string partitionName);

        /// <summary>
        /// Check if cube's writeback is turned ON.
        /// </summary>
        /// <param name="cubeName"></param>
        public abstract bool GetWritebackState(string cubeName);

        /// <summary>
        /// Check if partition's writeback is turned ON.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="partitionName"></param>
        public abstract bool GetWritebackState(string cubeName, string partitionName);

        /// <summary>
        /// Get the data source name for the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <returns></returns>
        public abstract string GetDatasourceName(string cubeName);

        /// <summary>
        /// Get the connect string for the data source.
        /// </summary>
        /// <param name="datasourceName"></param>
        /// <returns></returns>
        public abstract string GetSqlConnectString(string datasourceName);

        /// <summary>
        /// Get the databases.
        /// </summary>
        /// <returns></returns>
        public abstract List<DatabaseInfo> GetDatabases();

        /// <summary>
        /// Get the cubes.
        /// </summary>
        /// <returns></returns>
        public abstract List<CubeInfo> GetCubes();

        /// <summary>
        /// Get the dimensions.
        /// </summary>
        /// <returns></returns>
        public abstract List<DimensionInfo> GetDatabaseDimensions();

        /// <summary>
        /// returns the cube names that use the dimension
        /// </summary>
        /// <param name="dimensionName"></param>
        /// <param name="dimensionInfo"></param>
        /// <returns></returns>
        public abstract List<string> GetCubesUsingDimension(string dimensionName, CubeDimInfo dimensionInfo);

        /// <summary>
        /// Returns true if user has CanProcessDatabase permission.
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public abstract bool CanProcessDatabase(IPrincipal user);

        /// <summary>
        /// Get the partitions.
        /// </summary>
        /// <returns></returns>
        public abstract List<PartitionInfo> GetPartitions(string cubeName);

        /// <summary>
        /// Set the partitions.
        /// </summary>
        public abstract void SetPartitions(string cubeName, List<PartitionInfo> partitionInfoList);

        /// <summary>
        /// Recreates cube.
        /// </summary>
        /// <param name="cubeName"></param>
        public abstract void RecreateCube(string cubeName);

        /// <summary>
        /// Get the dimensions of the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <returns></returns>
        public abstract List<DimensionInfo> GetDimensions(string cubeName);

        /// <summary>
        /// Remove a dimension from the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <param name="dimensionName"></param>
        /// <param name="dimensionInfo"></param>
        /// <param name="doUpdate"></param>
        public abstract void RemoveDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo, bool doUpdate);

        /// <summary>
        /// Returns true if the cube has been processed.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <returns></returns>
        public abstract bool IsCubeProcessed(string cubeName);

        /// <summary>
        /// Gets last process time for the cube.
        /// </summary>
        /// <param name="cubeName"></param>
        /// <returns></returns>
        public abstract DateTime GetCubeLastProcessTime(string cubeName);

        /// <summary>
        /// Gets a string representing the type of Olap object.
        /// </summary>
        /// <param name="olapObject"></param>
        /// <returns></returns>
        public abstract string GetOlapObjectTypeName(object olapObject);

        /// <summary>
        /// Gets a string representing the name of Olap object.
        /// </summary>
        /// <param name="olapObject"></param>
        /// <returns></returns>
        public abstract string GetOlapObjectName(object olapObject);

        /// <summary>
        /// Gets a string representing the status of Olap object.
        /// </summary>
        /// <param name="olapObject"></param>
        /// <returns></returns>
        public abstract string GetOlapObjectStatusMessage(object olapObject);
        #region Public Events

        /// <summary>
        /// Raised by derived classes through OnStatusSteps. Subscribers are notified on the thread
        /// that does the work.
        /// </summary>
        public event StatusStepsEventHandler StatusSteps;
        /// <summary>
        /// Raises the StatusSteps Event.
        /// </summary>
        /// <param name="statusStepsEventArgs"></param>
        protected virtual void OnStatusSteps(StatusStepsEventArgs statusStepsEventArgs)
        {
            // The delegate is copied to a local first. Without the copy, a handler removed on
            // another thread between the null check and the call could leave a null delegate to
            // invoke.
            StatusStepsEventHandler statusStepsEventHandler = StatusSteps;
            if (statusStepsEventHandler != null)
            {
                // Handlers run synchronously on the raising thread with this instance as sender.
                // If one handler throws, later handlers are skipped and the exception reaches the
                // code that raised the event.
                statusStepsEventHandler(this, statusStepsEventArgs);
            }
        }


        /// <summary>
        /// Raised through OnStatus. No handler is required.
        /// </summary>
        public event StatusEventHandler Status;
        /// <summary>
        /// Raises the Status Event.
        /// </summary>
        /// <param name="statusEventArgs"></param>
        protected virtual void OnStatus(StatusEventArgs statusEventArgs)
        {
            // Copied to a local for the same reason as the other raisers: the null check and the
            // call must see the same delegate.
            StatusEventHandler statusEventHandler = Status;
            if (statusEventHandler != null)
            {
                // An exception from a Status handler propagates into whatever operation reported
                // the status.
                statusEventHandler(this, statusEventArgs);
            }
        }

        /// <summary>
        /// Raised through OnProcessError when processing reports a failure.
        /// </summary>
        public event ProcessErrorEventHandler ProcessError;
        /// <summary>
        /// Raises the ProcessError Event.
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void OnProcessError(ProcessErrorEventArgs eventArgs)
        {
            // Taken as a local so that an unsubscribe between the check and the call cannot cause
            // a null dereference.
            ProcessErrorEventHandler processErrorEventHandler = ProcessError;
            if (processErrorEventHandler != null)
            {
                // If there are no subscribers, the error is not reported anywhere by this method.
                // Callers that need the failure must also throw or log it themselves.
                processErrorEventHandler(this, eventArgs);
            }
        }

        /// <summary>
        /// Raised through OnProcessBefore, ahead of a processing step.
        /// </summary>
        public event ProcessBeforeEventHandler ProcessBefore;
        /// <summary>
        /// Raises the ProcessBefore Event.
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void OnProcessBefore(ProcessBeforeEventArgs eventArgs)
        {
            // Same local-copy pattern; the event may have no subscribers.
            ProcessBeforeEventHandler processBeforeEventHandler = ProcessBefore;
            if (processBeforeEventHandler != null)
            {
                // Handlers get the args instance itself, so any field a handler changes is visible
                // to the code that raised the event after this returns.
                processBeforeEventHandler(this, eventArgs);
            }
        }

        /// <summary>
        /// Raised through OnProcessAfter, after a processing step.
        /// </summary>
        public event ProcessAfterEventHandler ProcessAfter;
        /// <summary>
        /// Raises the ProcessAfter Event.
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void OnProcessAfter(ProcessAfterEventArgs eventArgs)
        {
            // Same local-copy pattern as the other raisers.
            ProcessAfterEventHandler processAfterEventHandler = ProcessAfter;
            if (processAfterEventHandler != null)
            {
                processAfterEventHandler(this, eventArgs);
            }
        }

        /// <summary>
        /// Raised through OnProcessProgress while processing is running.
        /// </summary>
        public event ProcessProgressEventHandler ProcessProgress;

        /// <summary>
        /// Raises the ProcessProgress Event.
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void OnProcessProgress(ProcessProgressEventArgs eventArgs)
        {
            // Progress can be raised often during processing. With no subscribers this costs only
            // the null check.
            ProcessProgressEventHandler processProgressEventHandler = ProcessProgress;
            if (processProgressEventHandler != null)
            {
                // Handlers run inline, so a slow handler slows down the processing that reports
                // progress.
                processProgressEventHandler(this, eventArgs);
            }
        }
        #endregion Public Events

        /// <summary>
        /// This constructor does not connect. The caller must call Connect and set DatabaseName
        /// before using any operation that needs the server.
        /// </summary>
        public OlapTools() { }

        /// <summary>
        /// Create a OlapTools class.
        /// </summary>
        /// <param name="connectString"></param>
        public OlapTools(string connectString) : this(connectString, null) { }

        /// <summary>
        /// Create a OlapTools class.
        /// </summary>
        /// <param name="connectString"></param>
        /// <param name="databaseName"></param>
        public OlapTools(string connectString, string databaseName)
        {
            // Connect is abstract, so this runs the derived override before the derived
            // constructor body has run. Only the derived class's field initializers have run by
            // then. An override must not rely on state that its own constructor sets.
            Connect(connectString);
            // The database name is stored only after Connect returns, so Connect still sees
            // DatabaseName as null. The one-argument constructor passes null here, which leaves
            // the name unset until the property is assigned.
            _databaseName = databaseName;
        }

        #region IDisposable Members
        /// <summary>
        /// Disconnect from the server.
        /// </summary>
        public void Dispose()
        {
            // The public Dispose always passes true, so it is the only path that calls Disconnect.
            Dispose(true);
            // Finalization is skipped because Disconnect has already run. This matters only if a
            // derived class adds a finalizer that calls into cleanup.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The flag is set before Disconnect runs, so if Disconnect throws, a later Dispose
                // call will not try again. Every call after the first does nothing.
                _disposed = true;
                // Only the explicit Dispose path disconnects. With disposing false, nothing is
                // released, because the connection objects are managed and may already be gone.
                if (disposing) { Disconnect(); }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null unless the two-argument constructor or the setter supplies a name.
        /// </summary>
        private string _databaseName;
        /// <summary>
        /// Gets and Sets Olap database name.
        /// </summary>
        public string DatabaseName
        {
            get { return _databaseName; }
            // No validation and no reconnect. Changing the name after Connect only affects
            // operations that read DatabaseName afterwards.
            set { _databaseName = value; }
        }
        #endregion Properties
        #region Utility Functions

        /// <summary>
        /// Remove unwanted characters from object names for safe insertion into SQLServer.
        /// </summary>
        /// <param name="objectName"></param>
        /// <returns></returns>
        internal static string SanitizeSqlObjectName (string objectName) 
        {
            // A null objectName throws NullReferenceException here. An empty name comes back
            // empty.
            objectName = objectName.Replace(" ",string.Empty);
            // Only spaces and periods are removed; every other character is kept. For example,
            // "Sales Data.v2" becomes "SalesDatav2". Distinct names can collapse to the same
            // result: "A.B", "A B" and "AB" all give "AB".
            objectName = objectName.Replace(".",string.Empty);
            return objectName;
        }

        /// <summary>
        /// Gets the localized name for the OlapAction.
        /// </summary>
        /// <param name="olapAction"></param>
        /// <returns></returns>
        public static string GetOlapActionName(OlapAction olapAction)
        {
            // Every branch of the switch assigns rVal, so the null initial value is never
            // returned.
            string rVal = null;
            // Each OlapAction member maps to its own resource string. A member added to the enum
            // without a case here falls through to the default branch.
            switch(olapAction)
            {
                case OlapAction.Process:
                    rVal = CubeBuilder_Localization.OlapAction_Process;
                    break;
                case OlapAction.Merge:
                    rVal = CubeBuilder_Localization.OlapAction_Merge;
                    break;
                case OlapAction.Delete:
                    rVal = CubeBuilder_Localization.OlapAction_Delete;
                    break;
                case OlapAction.DeleteOldAggregations:
                    rVal = CubeBuilder_Localization.OlapAction_DeleteOldAggregations;
                    break;
                case OlapAction.Rebuild:
                    rVal = CubeBuilder_Localization.OlapAction_Rebuild;
                    break;
                case OlapAction.Commit:
                    rVal = CubeBuilder_Localization.OlapAction_Commit;
                    break;
                case OlapAction.Rollback:
                    rVal = CubeBuilder_Localization.OlapAction_Rollback;
                    break;
                case OlapAction.CreateIndexes:
                    rVal = CubeBuilder_Localization.OlapAction_CreateIndexes;
                    break;
                case OlapAction.CreateTable:
                    rVal = CubeBuilder_Localization.OlapAction_CreateTable;
                    break;
                case OlapAction.InsertInto:
                    rVal = CubeBuilder_Localization.OlapAction_InsertInto;
                    break;
                case OlapAction.Transaction:
                    rVal = CubeBuilder_Localization.OlapAction_Transaction;
                    break;
                case OlapAction.Initialize:
                    rVal = CubeBuilder_Localization.OlapAction_Initialize;
                    break;
                case OlapAction.CreateView:
                    rVal = CubeBuilder_Localization.OlapAction_CreateView;
                    break;
                case OlapAction.WriteData:
                    rVal = CubeBuilder_Localization.OlapAction_WriteData;
                    break;
                case OlapAction.ReadData:
                    rVal = CubeBuilder_Localization.OlapAction_ReadData;
                    break;
                case OlapAction.Aggregate:
                    rVal = CubeBuilder_Localization.OlapAction_Aggregate;
                    break;
                case OlapAction.ExecuteSQL:
                    rVal = CubeBuilder_Localization.OlapAction_ExecuteSQL;
                    break;
                case OlapAction.NowExecutingSQL:
                    rVal = CubeBuilder_Localization.OlapAction_NowExecutingSQL;
                    break;
                case OlapAction.ExecuteModifiedSQL:
                    rVal = CubeBuilder_Localization.OlapAction_ExecuteModifiedSQL;
                    break;
                case OlapAction.Connecting:
                    rVal = CubeBuilder_Localization.OlapAction_Connecting;
                    break;
                case OlapAction.RowsAffected:
                    rVal = CubeBuilder_Localization.OlapAction_RowsAffected;
                    break;
                case OlapAction.Error:
                    rVal = CubeBuilder_Localization.OlapAction_Error;
                    break;
                case OlapAction.WriteAggsAndIndexes:
                    rVal = CubeBuilder_Localization.OlapAction_WriteAggsAndIndexes;
                    break;
                case OlapAction.WriteSegment:
                    rVal = CubeBuilder_Localization.OlapAction_WriteSegment;
                    break;
                case OlapAction.DataMiningProgress:
                    rVal = CubeBuilder_Localization.OlapAction_DataMiningProgress;
                    break;
                default:
                    // The resource string receives the enum's ToString as argument {0}. For a
                    // value outside the defined members, ToString gives the number, for example
                    // "99". A resource text with a placeholder index above {0} would make
                    // string.Format throw FormatException.
                    rVal = string.Format(CubeBuilder_Localization.OlapActionUnknown, olapAction.ToString());
                    break;
            }
            // The result comes straight from the resource class, so whether it can be null depends
            // on that class.
            return rVal;
        }
        #endregion
    }
}
