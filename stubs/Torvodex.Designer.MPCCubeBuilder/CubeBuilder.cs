// Stand-in for the Alea designer's cube builder (Torvodex.Designer.MPCCubeBuilder): the class factory that 001's
// CubeBuilderLoader finds among the assembly's attributes, and the admin tools it creates. No Alea server is here:
// connecting fails as an unreachable server does, and so does every call that would reach the server.
using System;
using System.Collections.Generic;
using Ixritra.PM.Olap;

[assembly: Torvodex.Designer.MPCCubeBuilder.ClassFactory]

namespace Torvodex.Designer.MPCCubeBuilder
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ClassFactoryAttribute : CubeBuilderClassFactoryAttribute
	{
		// list: the server's connect string, then optionally the user name and authentication type.
		public override IOlapAdminTools CreateIOlapAdminTools(params object[] list)
		{
			return new OlapAdminTools((string)list[0]);
		}

		public override ICubeDefStorage CreateICubeDefStorage(params object[] list)
		{
			throw OlapAdminTools.Unreachable((string)list[0]);
		}

		public override IStructureSync CreateIStructureSync(params object[] list)
		{
			throw OlapAdminTools.Unreachable((string)list[0]);
		}
	}

	public sealed class OlapAdminTools : IOlapAdminTools
	{
		private readonly string server;

		public OlapAdminTools(string connectString)
		{
			server = connectString;
		}

		public event StatusStepsEventHandler StatusSteps;
		public event StatusEventHandler Status;
		public event ProcessErrorEventHandler ProcessError;
		public event ProcessBeforeEventHandler ProcessBefore;
		public event ProcessAfterEventHandler ProcessAfter;
		public event ProcessProgressEventHandler ProcessProgress;

		public string DatabaseName { get; set; }

		public bool IsConnected
		{
			get { return false; }
		}

		// A null connect string connects to the server the tools were created for.
		public void Connect(string connectString)
		{
			throw Unreachable(connectString ?? server);
		}

		public void Disconnect()
		{
		}

		public void Dispose()
		{
		}

		internal static Exception Unreachable(string connectString)
		{
			return new InvalidOperationException("Unable to connect to the Alea server [" + connectString + "]: the server could not be reached.");
		}

		private static Exception NotConnected()
		{
			return new InvalidOperationException("Not connected to the Alea server.");
		}

		public void CreateDatabase(string databaseName, string databaseDescription) => throw NotConnected();
		public void CreateDatasource(string datasourceName, string connectionString) => throw NotConnected();
		public void CreateDatasourceView(string datasourceName, string datasourceViewName, System.Data.DataSet datasourceViewSchema) => throw NotConnected();
		public void UpdateDatasourceView(string datasourceName, string datasourceViewName, System.Data.DataSet datasourceViewSchema) => throw NotConnected();
		public void CreateDimension(string dimensionName, DimensionInfo dimensionInfo) => throw NotConnected();
		public void SetDefaultMember(string cubeName, string dimensionName, DimensionInfo dimensionInfo) => throw NotConnected();
		public void CreateCube(string cubeName, CubeInfo cubeInfo) => throw NotConnected();
		public void CreateRole(string roleName, List<string> userList) => throw NotConnected();
		public void RemoveRole(string cubeName, string roleName) => throw NotConnected();
		public List<RoleInfo> GetRolesInformation(string cubeName, bool stripMachineName) => throw NotConnected();
		public string GetRolePermission(string cubeName, string roleName, string permissionKey) => throw NotConnected();
		public void SetRolePermission(string cubeName, string roleName, string permissionKey, string permissionValue) => throw NotConnected();
		public void UpdateRole(string roleName) => throw NotConnected();
		public void UpdateCube(string cubeName) => throw NotConnected();
		public string CreateDimPermissionString(string cubeName, string roleName) => throw NotConnected();
		public void CreateRole(string cubeName, RoleInfo role) => throw NotConnected();
		public void RestoreDimPermission(string cubeName, string roleName, string dimensionName, System.Xml.XmlNode xmlDim) => throw NotConnected();
		public List<CalculationInfo> GetCalculationInfo(string cubeName) => throw NotConnected();
		public void RemoveCommands(string cubeName) => throw NotConnected();
		public void CreateCommand(string cubeName, CalculationInfo calculationInfo, System.Collections.Hashtable largeCalculations) => throw NotConnected();
		public void CreateRole(string roleName, List<string> userList, bool ignoreResolveErrors) => throw NotConnected();
		public void CreatePartition(string cubeName, string partitionName, string factTableName, List<MeasureInfo> measureInfoList, OlapStorageMode partitionStorageMode, OlapPartitionType partitionType, List<DimensionInfo> dimensionInfoList) => throw NotConnected();
		public void DeleteDatabase() => throw NotConnected();
		public void DeleteCube(string cubeName) => throw NotConnected();
		public void DeleteDimension(string dimensionName, CubeDimInfo cubeDimInfo) => throw NotConnected();
		public void DeletePartition(string cubeName, string partitionName) => throw NotConnected();
		public void DeleteDatasourceView(string datasourceViewName) => throw NotConnected();
		public void AddRole(string cubeName, string roleName, RolePermissionKey permissionKey, RolePermissionLevel permissionLevel) => throw NotConnected();
		public void AddDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo) => throw NotConnected();
		public void AddCalc(string cubeName, string calcName, CalculationInfo calcInfo) => throw NotConnected();
		public void ProcessDatabase(OlapProcessOption processOptions) => throw NotConnected();
		public void ProcessCube(string cubeName, OlapProcessOption processOptions) => throw NotConnected();
		public void ProcessDimension(string dimensionName, CubeDimInfo dimensionInfo, OlapProcessOption processOptions) => throw NotConnected();
		public void ProcessPartitionIncremental(string cubeName, string partitionName, string filter) => throw NotConnected();
		public void LockDatabase(LockType lockType) => throw NotConnected();
		public void UnlockDatabase() => throw NotConnected();
		public void LockCube(string cubeName, LockType lockType) => throw NotConnected();
		public void UnlockCube(string cubeName) => throw NotConnected();
		public void LockPartition(string cubeName, string partitionName, LockType lockType) => throw NotConnected();
		public void UnlockPartition(string cubeName, string partitionName) => throw NotConnected();
		public void LockDimension(string dimensionName, CubeDimInfo dimensionInfo, LockType lockType) => throw NotConnected();
		public void UnlockDimension(string dimensionName, CubeDimInfo dimensionInfo) => throw NotConnected();
		public void EnableWriteback(string cubeName, string partitionName) => throw NotConnected();
		public void DisableWriteback(string cubeName, string partitionName) => throw NotConnected();
		public bool GetWritebackState(string cubeName) => throw NotConnected();
		public bool GetWritebackState(string cubeName, string partitionName) => throw NotConnected();
		public string GetDatasourceName(string cubeName) => throw NotConnected();
		public string GetSqlConnectString(string datasourceName) => throw NotConnected();
		public List<DatabaseInfo> GetDatabases() => throw NotConnected();
		public List<CubeInfo> GetCubes() => throw NotConnected();
		public List<DimensionInfo> GetDatabaseDimensions() => throw NotConnected();
		public List<string> GetCubesUsingDimension(string dimensionName, CubeDimInfo dimensionInfo) => throw NotConnected();
		public bool CanProcessDatabase(System.Security.Principal.IPrincipal user) => throw NotConnected();
		public List<PartitionInfo> GetPartitions(string cubeName) => throw NotConnected();
		public void SetPartitions(string cubeName, List<PartitionInfo> partitionInfoList) => throw NotConnected();
		public void RecreateCube(string cubeName) => throw NotConnected();
		public List<DimensionInfo> GetDimensions(string cubeName) => throw NotConnected();
		public void RemoveDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo, bool doUpdate) => throw NotConnected();
		public bool IsCubeProcessed(string cubeName) => throw NotConnected();
		public DateTime GetCubeLastProcessTime(string cubeName) => throw NotConnected();
		public string GetOlapObjectTypeName(object olapObject) => throw NotConnected();
		public string GetOlapObjectName(object olapObject) => throw NotConnected();
		public string GetOlapObjectStatusMessage(object olapObject) => throw NotConnected();
	}
}
