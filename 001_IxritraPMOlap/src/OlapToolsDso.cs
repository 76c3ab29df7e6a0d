/*
 * Connects to an Analysis Services 2000 server through DSO and keeps that connection as the only
 * state the class holds. Connect pulls a server name from the connection string, opens a
 * DSO.Server and stores it in _server; IsConnected and Disconnect read and clear that same field.
 * Every model, role, processing, locking and query operation throws through Unavailable. The
 * exception type depends only on whether _server is set, so callers can tell a missing connection
 * apart from an operation this back end does not carry out. CreateCommands hands each calculation
 * to CreateCommand in list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Xml;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// The Analysis Services 2000 back end: connects through DSO by server name. The model
    /// operations need a connected AS2000 server; without one they report that no server is connected.
    /// </summary>
    internal class OlapToolsDso : OlapTools
    {
        /// <summary>
        /// Pattern that reads the server name from an OLE DB style connection string.
        /// </summary>
        private const string DataSourcePattern = @"(?i:(data\s+source|server)\s*=)(?<server>[^;]*)";

        /// <summary>
        /// DSO server object; null while not connected.
        /// </summary>
        private DSO.Server _server = null;

        public OlapToolsDso()
            : base()
        {
        }

        public OlapToolsDso(string connectString)
            : base(connectString)
        {
        }

        public override bool IsConnected
        {
            // True from a successful Connect until Disconnect. The DSO object's own state is not
            // consulted, so a server that drops the link still reads as connected here.
            get { return _server != null; }
        }

        /// <summary>
        /// Connects to the AS2000 server named by the connection string's Data Source (or the whole
        /// string when it names no Data Source).
        /// </summary>
        public override void Connect(string connectString)
        {
            // Null and empty strings are rejected before any parsing. Whitespace-only text passes
            // this check and trims to an empty server name.
            if (string.IsNullOrEmpty(connectString))
            {
                throw new ArgumentException("Server connection string is not set");
            }

            // Only the key part is case-insensitive, and the server group stops at the first
            // semicolon. For example, "Provider=MSOLAP; Data Source = olap01 ;Initial
            // Catalog=Sales" captures " olap01 ", which Trim turns into "olap01". "Server=" also
            // matches, but "DataSource=" does not, because the pattern needs whitespace between
            // the two words. Only the first match is used.
            Match match = Regex.Match(connectString, DataSourcePattern);
            // With no match, the whole trimmed string is taken as the server name, so a bare
            // "olap01" works. "Data Source=;" does match, and it yields an empty name that goes to
            // the DSO call unchanged.
            string serverName = match.Success ? match.Groups["server"].Value.Trim() : connectString.Trim();

            DSO.Server server = new DSO.Server();
            // The target name is traced before the attempt, so it appears in the verbose log even
            // when the connection fails.
            TraceFormat.Verbose("Attempting DSO connection to [" + serverName + "].", "OlapToolsDso");
            // If this throws, _server keeps its previous value, because the assignment below runs
            // only after the call returns.
            server.Connect(serverName);
            // Any DSO.Server held from an earlier Connect is overwritten here without CloseServer
            // being called on it.
            _server = server;
        }

        public override void Disconnect()
        {
            // Calling Disconnect while not connected, or calling it twice, does nothing.
            if (_server != null)
            {
                _server.CloseServer();
                // Cleared only after CloseServer returns. If CloseServer throws, _server stays set
                // and IsConnected remains true.
                _server = null;
            }
        }

        /// <summary>
        /// Adds the MDX commands to the cube, as OlapToolsAmo.CreateCommands does for AS2005.
        /// </summary>
        public void CreateCommands(string cubeName, List<CalculationInfo> calculationList, Hashtable largeCalculations)
        {
            // Calculations go to CreateCommand one at a time in list order, each with the same
            // largeCalculations table. An exception from one item ends the loop, so later items
            // are not attempted. An empty list returns without any call.
            foreach (CalculationInfo calculationInfo in calculationList)
            {
                CreateCommand(cubeName, calculationInfo, largeCalculations);
            }
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so each member can write throw
        /// Unavailable(). That form also satisfies members that must return a value, and the stack
        /// trace is captured at that throw, inside the calling member.
        /// </summary>
        private Exception Unavailable()
        {
            // Checked on every call, so the same member fails with InvalidOperationException
            // before Connect and with NotSupportedException after it.
            if (!IsConnected)
            {
                return new InvalidOperationException("Not connected to an Analysis Services 2000 server.");
            }
            return new NotSupportedException("The Analysis Services 2000 object model is not available on this machine.");
        }

        /// <summary>
        /// Every override from here to the end ignores its arguments, makes no DSO call and throws
        /// the exception chosen by Unavailable. Arguments are not validated, so null or empty names
        /// produce that same exception.
        /// </summary>
        public override void CreateDatabase(string databaseName, string databaseDescription) { throw Unavailable(); }
        public override void CreateDatasource(string datasourceName, string connectionString) { throw Unavailable(); }
        public override void UpdateDatasource(string datasourceName, string connectionString) { throw Unavailable(); }
        public override void CreateDatasourceView(string datasourceName, string datasourceViewName, DataSet datasourceViewSchema) { throw Unavailable(); }
        public override void UpdateDatasourceView(string datasourceName, string datasourceViewName, DataSet datasourceViewSchema) { throw Unavailable(); }
        public override void CreateDimension(string dimensionName, DimensionInfo dimensionInfo) { throw Unavailable(); }
        public override void SetDefaultMember(string cubeName, string dimensionName, DimensionInfo dimensionInfo) { throw Unavailable(); }
        public override void CreateCube(string cubeName, CubeInfo cubeInfo) { throw Unavailable(); }
        public override void CreateRole(string roleName, List<string> userList) { throw Unavailable(); }
        public override void RemoveRole(string cubeName, string roleName) { throw Unavailable(); }
        /// <summary>
        /// Value-returning members such as this one never return. Callers never receive an empty
        /// list or a default value in place of the exception.
        /// </summary>
        public override List<RoleInfo> GetRolesInformation(string cubeName, bool stripMachineName) { throw Unavailable(); }
        public override string GetRolePermission(string cubeName, string roleName, string permissionKey) { throw Unavailable(); }
        public override void SetRolePermission(string cubeName, string roleName, string permissionKey, string permissionValue) { throw Unavailable(); }
        public override void UpdateRole(string roleName) { throw Unavailable(); }
        public override void UpdateCube(string cubeName) { throw Unavailable(); }
        public override string CreateDimPermissionString(string cubeName, string roleName) { throw Unavailable(); }
        public override void CreateRole(string cubeName, RoleInfo role) { throw Unavailable(); }
        public override void RestoreDimPermission(string cubeName, string roleName, string dimensionName, XmlNode xmlDim) { throw Unavailable(); }
        public override List<CalculationInfo> GetCalculationInfo(string cubeName) { throw Unavailable(); }
        public override void RemoveCommands(string cubeName) { throw Unavailable(); }
        /// <summary>
        /// CreateCommands reaches this override for each calculation, so a non-empty list fails
        /// here on its first item.
        /// </summary>
        public override void CreateCommand(string cubeName, CalculationInfo calculationInfo, Hashtable largeCalculations) { throw Unavailable(); }
        public override void CreateRole(string roleName, List<string> userList, bool ignoreResolveErrors) { throw Unavailable(); }
        public override void CreatePartition(string cubeName, string partitionName, string factTableName, List<MeasureInfo> measureInfoList, OlapStorageMode partitionStorageMode, OlapPartitionType partitionType, List<DimensionInfo> dimensionInfoList) { throw Unavailable(); }
        public override void DeleteDatabase() { throw Unavailable(); }
        public override void DeleteCube(string cubeName) { throw Unavailable(); }
        public override void DeleteDimension(string dimensionName, CubeDimInfo cubeDimInfo) { throw Unavailable(); }
        public override void DeletePartition(string cubeName, string partitionName) { throw Unavailable(); }
        public override void DeleteDatasourceView(string datasourceViewName) { throw Unavailable(); }
        public override void AddRole(string cubeName, string roleName, RolePermissionKey permissionKey, RolePermissionLevel permissionLevel) { throw Unavailable(); }
        public override void AddDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo) { throw Unavailable(); }
        public override void AddCalc(string cubeName, string calcName, CalculationInfo calcInfo) { throw Unavailable(); }
        /// <summary>
        /// The processing, locking and writeback calls below fail the same way before touching the
        /// server. None of them can leave an object partly processed or locked on this back end.
        /// </summary>
        public override void ProcessDatabase(OlapProcessOption processOptions) { throw Unavailable(); }
        public override void ProcessCube(string cubeName, OlapProcessOption processOptions) { throw Unavailable(); }
        public override void ProcessDimension(string dimensionName, CubeDimInfo dimensionInfo, OlapProcessOption processOptions) { throw Unavailable(); }
        public override void ProcessPartitionIncremental(string cubeName, string partitionName, string filter) { throw Unavailable(); }
        public override void LockDatabase(LockType lockType) { throw Unavailable(); }
        public override void UnlockDatabase() { throw Unavailable(); }
        public override void LockCube(string cubeName, LockType lockType) { throw Unavailable(); }
        public override void UnlockCube(string cubeName) { throw Unavailable(); }
        public override void LockPartition(string cubeName, string partitionName, LockType lockType) { throw Unavailable(); }
        public override void UnlockPartition(string cubeName, string partitionName) { throw Unavailable(); }
        public override void LockDimension(string dimensionName, CubeDimInfo dimensionInfo, LockType lockType) { throw Unavailable(); }
        public override void UnlockDimension(string dimensionName, CubeDimInfo dimensionInfo) { throw Unavailable(); }
        public override void EnableWriteback(string cubeName, string partitionName) { throw Unavailable(); }
        public override void DisableWriteback(string cubeName, string partitionName) { throw Unavailable(); }
        public override bool GetWritebackState(string cubeName) { throw Unavailable(); }
        public override bool GetWritebackState(string cubeName, string partitionName) { throw Unavailable(); }
        public override string GetDatasourceName(string cubeName) { throw Unavailable(); }
        public override string GetSqlConnectString(string datasourceName) { throw Unavailable(); }
        public override List<DatabaseInfo> GetDatabases() { throw Unavailable(); }
        public override List<CubeInfo> GetCubes() { throw Unavailable(); }
        public override List<DimensionInfo> GetDatabaseDimensions() { throw Unavailable(); }
        public override List<string> GetCubesUsingDimension(string dimensionName, CubeDimInfo dimensionInfo) { throw Unavailable(); }
        /// <summary>
        /// The principal is not examined. Only the connection state matters, and it picks which
        /// exception is thrown.
        /// </summary>
        public override bool CanProcessDatabase(IPrincipal user) { throw Unavailable(); }
        public override List<PartitionInfo> GetPartitions(string cubeName) { throw Unavailable(); }
        public override void SetPartitions(string cubeName, List<PartitionInfo> partitionInfoList) { throw Unavailable(); }
        public override void RecreateCube(string cubeName) { throw Unavailable(); }
        public override List<DimensionInfo> GetDimensions(string cubeName) { throw Unavailable(); }
        public override void RemoveDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo, bool doUpdate) { throw Unavailable(); }
        public override bool IsCubeProcessed(string cubeName) { throw Unavailable(); }
        public override DateTime GetCubeLastProcessTime(string cubeName) { throw Unavailable(); }
        public override string GetOlapObjectTypeName(object olapObject) { throw Unavailable(); }
        public override string GetOlapObjectName(object olapObject) { throw Unavailable(); }
        public override string GetOlapObjectStatusMessage(object olapObject) { throw Unavailable(); }
    }
}
