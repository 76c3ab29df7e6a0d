using System;
using System.Collections.Generic;


namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Interface for creating and removing Analysis Services objects.
  /// These typically correspond to certain sections of the MPR file.
  /// </summary>
  public interface IOlapAdminTools : IDisposable
  {
	/// <summary>
	/// Raised prior to issuing a series of commands against the OLAP server.
	/// </summary>
	event StatusStepsEventHandler StatusSteps;
	
	/// <summary>
	/// Occurs periodically to report the status of certain operations.
	/// For example, 
	/// after adding dimensions this will be called to return the number of
	/// dimensions complete and the total number of dimensions to process. 
	/// </summary>
	event StatusEventHandler Status;
	
	/// <summary>
	/// Occurs when an error occurs in the IOlapAdminTools object.
	/// No exceptions are thrown.
	/// Errors are indicated via this event and via the return values of methods.
	/// </summary>
	event ProcessErrorEventHandler ProcessError;
	
	/// <summary>
	/// Occurs before a step in an OLAP process occurs. 
	/// For example, before a dimension is updated.  For server side processes, the OLAP server fires the event.
	/// </summary>
	event ProcessBeforeEventHandler ProcessBefore;
	
	/// <summary>
	/// Occurs after a step in the OLAP process occurs. 
	/// For example,  after a dimension is updated
	/// For server side processes, the OLAP server fires the event.
	/// </summary>
	event ProcessAfterEventHandler ProcessAfter;
	
	/// <summary>
	/// Occurs while the OLAP server is processing an Analysis Services object.
	/// For server side processes, the OLAP server fires the event. 
	/// </summary>
	event ProcessProgressEventHandler ProcessProgress;
	
	/// <summary>
	/// Determines the database that operations are performed against.
	/// (Not all operations require a database context to be set.)
	/// </summary>
	/// <value>The name of the OLAP database.</value>
	string DatabaseName { get; set;}
	
	/// <summary>
	/// Indicates whether or not this instance is currently connected to an OLAP database server.
	/// Set by calling Connect.
	/// </summary>
	bool IsConnected { get; }

	/// <summary>
	/// Connects to an OLAP database server.
	/// </summary>
	/// <param name="connectString">The connection string used to connect to the OLAP database server.</param>
	void Connect(string connectString);
	
	/// <summary>
	/// Disconnects from the OLAP database server.
	/// </summary>
	void Disconnect();
	
	/// <summary>
	/// Creates a new OLAP database.
	/// </summary>
	/// <param name="databaseName">Name of the database.</param>
	/// <param name="databaseDescription">The database description.</param>
	void CreateDatabase(string databaseName, string databaseDescription);

	/// <summary>
	/// Creates a new OLAP data source.
	/// </summary>
	/// <param name="datasourceName">Name of the data source.</param>
	/// <param name="connectionString">The connection string used to connect to the data source.</param>
	void CreateDatasource(string datasourceName, string connectionString);

	/// <summary>
	/// Creates a new OLAP data source view.
	/// </summary>
	/// <param name="datasourceName">Name of the data source.</param>
	/// <param name="datasourceViewName">Name of the data source view.</param>
	/// <param name="datasourceViewSchema">The data source view schema.</param>
	void CreateDatasourceView(string datasourceName, string datasourceViewName, System.Data.DataSet datasourceViewSchema);
	
	/// <summary>
	/// Updates an OLAP data source view.
	/// </summary>
	/// <param name="datasourceName">Name of the data source.</param>
	/// <param name="datasourceViewName">Name of the data source view.</param>
	/// <param name="datasourceViewSchema">The data source view schema.</param>
	void UpdateDatasourceView(string datasourceName, string datasourceViewName, System.Data.DataSet datasourceViewSchema);


	/// <summary>
	/// Creates a new OLAP dimension. 
	/// </summary>
	/// <param name="dimensionName">Name of the dimension.</param>
	/// <param name="dimensionInfo">The dimension information.</param>
	void CreateDimension(string dimensionName, DimensionInfo dimensionInfo);
	
	/// <summary>
	/// Sets the default member of a dimension within the named cube, taking the member from the
	/// supplied dimension information.
	/// </summary>
	void SetDefaultMember(string cubeName, string dimensionName, DimensionInfo dimensionInfo);
	
	/// <summary>
	/// Creates an OLAP cube.
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	/// <param name="cubeInfo">The cube information.</param>
	void CreateCube(string cubeName, CubeInfo cubeInfo);
	
	/// <summary>
	/// Creates an OLAP cube role and optionally adds users to that role.
	/// </summary>
	/// <param name="roleName">Name of the cube role.</param>
	/// <param name="userList">User list to be added to the new or updated role.
	/// Pass <see langword="null"/> if no users are to be added.</param>
	void CreateRole(string roleName, List<string> userList);
	
	/// <summary>
	/// Removes the role from the Administrator roles for the cube.
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	/// <param name="roleName">Name of the cube role.</param>
	void RemoveRole(string cubeName, string roleName);
	
	/// <summary>
	/// Gets the cube role users (used in the updatecube command of the CubeBuilder.dll).
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	/// <param name="stripMachineName">Indicates whether or not to remove the machine name from the user\group name.
	/// For example, BUILD\username would be stripped to username, or BUILD\GROUP_USERS would be stripped to GROUP_USERS.</param>
	/// <returns>A List{RoleInfo} of the Administrator cube roles.</returns>
	List<RoleInfo> GetRolesInformation(string cubeName, bool stripMachineName);
	
	/// <summary>
	/// Gets the permission for the specified user role. 
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	/// <param name="roleName">Name of the user role.</param>
	/// <param name="permissionKey">Type of the permission key. Access</param>
	string GetRolePermission(string cubeName, string roleName, string permissionKey);
	
	/// <summary>
	/// Sets the permission for the specified user role.
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	/// <param name="roleName">Name of the user role.</param>
	/// <param name="permissionKey">Type of the permission key. Access</param>
	/// <param name="permissionValue">Value of the permission option.</param>
	void SetRolePermission(string cubeName, string roleName, string permissionKey, string permissionValue);
	
	/// <summary>
	/// Updates the user role.
	/// This is used for modifying dimension access permissions currently.
	/// </summary>
	/// <param name="roleName">Name of the cube role.</param>
	void UpdateRole(string roleName);
	
	/// <summary>
	/// Updates an OLAP cube from a cube definition
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	void UpdateCube(string cubeName);

	
	
	/// <summary>
	/// Build the dimension permission definition string
	/// for the first connected database.
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	/// <param name="roleName">Name of the user role.</param>
	string CreateDimPermissionString(string cubeName, string roleName);

	/// <summary>
	/// Overload that creates a role for a named cube from a RoleInfo, whose UserList holds
	/// comma-separated names.
	/// </summary>
	void CreateRole(string cubeName, RoleInfo role);
	
	/// <summary>
	/// Reapplies a dimension permission for a role on a cube from an XML node, such as one built
	/// from CreateDimPermissionString.
	/// </summary>
	void RestoreDimPermission(string cubeName, string roleName, string dimensionName, System.Xml.XmlNode xmlDim);
	
	
	
	/// <summary>
	/// Gets information about the calculations defined in the cube.
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	/// <returns>A list of <see cref="CalculationInfo">CalculationInfo</see> objects.
	/// </returns>
	List<CalculationInfo> GetCalculationInfo(string cubeName);
	
	/// <summary>
	/// Removes all the commands from the specified cube, including all
	/// named sets, cell calculations and member calculations.
	/// </summary>
	/// <param name="cubeName">Name of a cube in the database.</param>
	void RemoveCommands(string cubeName);
	
	/// <summary>
	/// Adds a named set, cell calculation, or member calculation to the OLAP database.
	/// </summary>
	/// <param name="cubeName">Name of a cube in the database.</param>
	/// <param name="calculationInfo">An CalculationInfo object containing the properties for the new command.
	/// </param>
	/// <param name="largeCalculations">A hashtable containing command script, 
	/// which exceeds 4K in size, for all items to be added.
	/// This data needs to be separated out as the AS methods to Add and Update
	/// Commands have a 4K length limit. Keys are the command names as they exist
	/// on the AnalysisServer, with any required dimension prefix and surrounding [ ].
	/// Values are the final scripts which can be passed to AS from the client.</param>
	void CreateCommand(string cubeName,
	CalculationInfo calculationInfo,
	System.Collections.Hashtable largeCalculations);

	/// <summary>
	/// Overload of CreateRole whose extra flag says whether errors in resolving user names are
	/// ignored rather than reported.
	/// </summary>
	void CreateRole(string roleName,
	List<string> userList,
	bool ignoreResolveErrors);

	/// <summary>
	/// Creates a partition over a fact table; the partition type says whether it holds data or
	/// writeback rows.
	/// </summary>
	void CreatePartition(string cubeName,
	string partitionName,
	string factTableName,
	List<MeasureInfo> measureInfoList,
	OlapStorageMode partitionStorageMode,
	OlapPartitionType partitionType,
	List<DimensionInfo> dimensionInfoList);

	/// <summary>
	/// Takes no name, so it acts on the database selected by DatabaseName.
	/// </summary>
	void DeleteDatabase();

	void DeleteCube(
	string cubeName);

	/// <summary>
	/// Dimensions are addressed by name plus CubeDimInfo here and in the process, lock and lookup
	/// methods below.
	/// </summary>
	void DeleteDimension(
	string dimensionName, CubeDimInfo cubeDimInfo);

	void DeletePartition(
	string cubeName,
	string partitionName);

	void DeleteDatasourceView(
	string datasourceViewName);

	/// <summary>
	/// Grants a cube role an access level; Access is the only permission key defined.
	/// </summary>
	void AddRole(
	string cubeName,
	string roleName,
	RolePermissionKey permissionKey,
	RolePermissionLevel permissionLevel);

	void AddDimension(
	string cubeName,
	string dimensionName,
	DimensionInfo dimensionInfo);

	void AddCalc(
	string cubeName,
	string calcName,
	CalculationInfo calcInfo);

	/// <summary>
	/// OlapProcessOption values are bit flags (RefreshData is 1, Full is 2), so they can be
	/// combined with a bitwise OR.
	/// </summary>
	void ProcessDatabase(
	OlapProcessOption processOptions);

	void ProcessCube(
	string cubeName,
	OlapProcessOption processOptions);

	void ProcessDimension(
	string dimensionName, CubeDimInfo dimensionInfo,
	OlapProcessOption processOptions);

	/// <summary>
	/// Processes only the rows selected by the filter into an existing partition.
	/// </summary>
	void ProcessPartitionIncremental(
	string cubeName,
	string partitionName,
	string filter);

	/// <summary>
	/// Each Lock call is meant to be paired with the matching Unlock call for the same object.
	/// </summary>
	void LockDatabase(
	LockType lockType);

	void UnlockDatabase();

	void LockCube(
	string cubeName,
	LockType lockType);

	void UnlockCube(
	string cubeName);

	void LockPartition(
	string cubeName,
	string partitionName,
	LockType lockType);

	void UnlockPartition(
	string cubeName,
	string partitionName);

	void LockDimension(
	string dimensionName, CubeDimInfo dimensionInfo,
	LockType lockType);

	void UnlockDimension(
	string dimensionName, CubeDimInfo dimensionInfo);

	void EnableWriteback(
	string cubeName, string partitionName);

	void DisableWriteback(
	string cubeName, string partitionName);

	/// <summary>
	/// One overload reports writeback for the whole cube, the other for a single partition.
	/// </summary>
	bool GetWritebackState(
	string cubeName);

	bool GetWritebackState(
	string cubeName, string partitionName);

	/// <summary>
	/// Get the name of the data source that a cube is actually using.
	/// </summary>
	/// <param name="cubeName">Name of the cube.</param>
	string GetDatasourceName(string cubeName);

	/// <summary>
	/// Get the non-Analysis Services connect string for a specific data source.
	/// </summary>
	/// <param name="datasourceName">Name of the data source.</param>
	string GetSqlConnectString(string datasourceName);

	/// <summary>
	/// Returns a list of database names on the selected server.
	/// </summary>
	/// <returns>A List{DatabaseInfo} of database information.</returns>
	List<DatabaseInfo> GetDatabases();

	/// <summary>
	/// Lists the cubes of the database selected by DatabaseName.
	/// </summary>
	List<CubeInfo> GetCubes();

	List<DimensionInfo> GetDatabaseDimensions();

	/// <summary>
	/// Returns the names of the cubes that use the dimension, which is useful before deleting or
	/// reprocessing it.
	/// </summary>
	List<string> GetCubesUsingDimension(string dimensionName, CubeDimInfo dimensionInfo);

	/// <summary>
	/// Checks the given principal, not the connection's identity.
	/// </summary>
	bool CanProcessDatabase(System.Security.Principal.IPrincipal user);

	List<PartitionInfo> GetPartitions(
	string cubeName);

	/// <summary>
	/// Replaces the cube's partitions with the supplied list, which is typically taken from
	/// GetPartitions.
	/// </summary>
	void SetPartitions(
	string cubeName, List<PartitionInfo> partitionInfoList);

	void RecreateCube(
	string cubeName);

	List<DimensionInfo> GetDimensions(
	string cubeName);

	/// <summary>
	/// The doUpdate flag says whether the cube is updated on the server immediately after the
	/// dimension is removed.
	/// </summary>
	void RemoveDimension(string cubeName, string dimensionName, DimensionInfo dimensionInfo, bool doUpdate);

	bool IsCubeProcessed(
	string cubeName);

	/// <summary>
	/// Pair this with IsCubeProcessed, since an unprocessed cube has no meaningful last process
	/// time.
	/// </summary>
	DateTime GetCubeLastProcessTime(
	string cubeName);

	/// <summary>
	/// Return the name of the type of the supplied olap object.
	/// </summary>
	/// <param name="olapObject">An object from Microsoft.AnalysisServices namespace</param>
	/// <returns>The name of the type of the olapObject</returns>
	string GetOlapObjectTypeName(object olapObject);

	/// <summary>
	/// Return the name of the supplied olap object.
	/// </summary>
	/// <param name="olapObject">An object from Microsoft.AnalysisServices namespace</param>
	/// <returns>The name of the olapObject</returns>
	string GetOlapObjectName(object olapObject);

	/// <summary>
	/// Return all possible status messages for a olap object.
	/// </summary>
	/// <param name="olapObject">An object from Microsoft.AnalysisServices namespace</param>
	/// <returns>The status messages for an olapObject</returns>
	string GetOlapObjectStatusMessage(object olapObject);
  }

  /// <summary>
  /// Initializes a new ProcessProgressEventArgs object.
  /// </summary>
  /// <param name="olapObject">The Analysis Services object that the OLAP Server is currently processing.</param>
  /// <param name="action">A value describing the action taking place.</param>
  /// <param name="counter">Used for keeping track of rows as the OLAP Server processes an Analysis Services object.</param>
  /// <param name="message">Message associated with the process, e.g. table name</param>
  /// <param name="cancel">Indicates whether or not a progress operation should be cancelled.</param>
  public class ProcessProgressEventArgs : System.EventArgs
  {

	/// <summary>
	/// All fields are set only by the constructor, except _cancel, which a handler can change.
	/// </summary>
	private object _olapObject;
	private OlapAction _action;
	private int _counter;
	private string _message;
	private bool _cancel;

	
	
	/// <summary>
	/// Cancel starts at the value passed in; a handler sets it to true to ask that the operation
	/// stop.
	/// </summary>
	public ProcessProgressEventArgs(object olapObject, OlapAction action, int counter, string message, bool cancel)
	{
	  this._olapObject = olapObject;
	  this._action = action;
	  this._counter = counter;
	  this._message = message;
	  this._cancel = cancel;
	}

	/// <summary>
	/// The Analysis Services object that the OLAP Server is currently processing.
	/// </summary>
	/// <value>The olap object possible values: Analysis Services objects</value>
	public object OlapObject 
	{
	  get 
	  {
		return (this._olapObject);
	  }
	}

	/// <summary>
	/// Action describing what the OLAP Server is currently doing to the Analysis Services object.
	/// </summary>
	/// <value>The action.</value>
	public OlapAction Action 
	{
	  get 
	  {
		return (this._action);
	  }
	}

	/// <summary>
	/// Used for keeping track of rows as the OLAP Server processes an Analysis Services object.
	/// </summary>
	/// <value>The counter.</value>
	public int Counter 
	{
	  get 
	  {
		return (this._counter);
	  }
	}

	/// <summary>
	/// Message associated with the process, e.g. table name
	/// </summary>
	/// <value>The message.</value>
	public string Message 
	{
	  get 
	  {
		return (this._message);
	  }
	}

	/// <summary>
	/// Indicates whether or not an ongoing process should be cancelled.
	/// </summary>
	/// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
	public bool Cancel 
	{
	  get 
	  {
		return (this._cancel);
	  }
	  set 
	  {
		this._cancel = value;
	  }
	}
  }

  /// <summary>
  /// Initializes a new ProcessBeforeEventArgs object.
  /// </summary>
  /// <param name="olapObject">The Analysis Services object that the OLAP Server is about to work with.</param>
  /// <param name="action">A value describing the action that the OLAP Server is about to take.</param>
  /// <param name="cancel">A value that indicates whether or not the action should be cancelled.</param>
  /// <param name="skip">A value that indicates whether or not the action should be skipped but not cancelled.</param>
  public class ProcessBeforeEventArgs : System.EventArgs 
  {
	/// <summary>
	/// Unlike the progress arguments, Cancel and Skip are read-only here, so handlers cannot change
	/// them.
	/// </summary>
	private object _olapObject;
	private OlapAction _action;
	private bool _cancel;
	private bool _skip;

	public ProcessBeforeEventArgs(object olapObject, OlapAction action, bool cancel, bool skip)
	{
	  this._olapObject = olapObject;
	  this._action = action;
	  this._cancel = cancel;
	  this._skip = skip;
	}

	/// <summary>
	/// The Analysis Services object that the OLAP Server is about to work with.
	/// </summary>
	/// <value>The olap object.</value>
	public object OlapObject 
	{
	  get 
	  {
		return (this._olapObject);
	  }
	}

	/// <summary>
	/// The action that the OLAP Server is about to take.
	/// </summary>
	public OlapAction Action 
	{
	  get 
	  {
		return (this._action);
	  }
	}

	/// <summary>
	/// Indicates whether or not an operation should be cancelled.
	/// </summary>
	public bool Cancel 
	{
	  get 
	  {
		return (this._cancel);
	  }
	}

	/// <summary>
	/// Indicates whether or not an operation should be skipped but not cancelled.
	/// </summary>
	public bool Skip 
	{
	  get 
	  {
		return (this._skip);
	  }
	}
  }
}
