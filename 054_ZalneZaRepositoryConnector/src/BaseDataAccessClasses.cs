namespace ZalneZa.Repository.Connector
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Data;
  using System.Diagnostics.CodeAnalysis;

  using ZalneZa.Common;
  using ZalneZa.Common.Database;
  using ZalneZa.Repository.Common;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Common.Metadata.Administration;
  using ZalneZa.Repository.Contracts.DataContracts;
  using CompatibilityErrorType = ZalneZa.Repository.Common.Metadata.Administration.CompatibilityErrorType;
  using ObjectDescriptor = ZalneZa.Repository.Common.Metadata.ObjectDescriptor;

  /// <summary>
  /// Contract for one repository connection, covering transactions, permission reads,
  /// stored-procedure calls, history, audit, booking numbers, settings, replication and bulk
  /// loading; disposing it ends the connection.
  /// </summary>
  public interface IDatabaseConnector : IDatabaseProtocol, IDisposable
  {
    #region Connection

    /// <summary>
    /// Transactions begun here are the ones an implementation can expose as the current transaction
    /// to other components.
    /// </summary>
    ITransactionProvider TransactionProvider { get; set; }

    /// <summary>
    /// The returned transaction must be ended by exactly one of CommitTransaction or
    /// RollbackTransaction.
    /// </summary>
    IDbTransaction BeginTransaction();

    /// <summary>
    /// The object names let an implementation scope the transaction to the given tables or objects;
    /// an empty array gives no such scope.
    /// </summary>
    IDbTransaction BeginTransaction(string[] objectNames);    

    #region general information

    /// <summary>
    /// Must run before any other call that reads or writes repository data.
    /// </summary>
    void Init();

    ProviderType ProviderType { get; }

    /// <summary>
    /// Checks the compliance of the loaded repository version with the required one.
    /// </summary>
    void VerifyRepository();

    /// <summary>
    /// Queries database provider information (vendor name and version).
    /// </summary>
    string ProviderInformation { get; }

    /// <summary>
    /// Name of the database instance
    /// </summary>
    string DbName { get; }

    /// <summary>
    /// Name of the server the database is running on
    /// </summary>
    string ServerName { get; }
    #endregion

    #region connection handling

    /// <summary>
    /// Closes the repository connection if it is open.
    /// </summary>
    void Close();

    /// <value>Returns if the <see cref="Connection" /> to the database is open or not.</value>
    bool IsConnected { get; }

    /// <value>Connection string for the underlying database</value>
    string ConnectionString { get; set; }

    /// <value>SQL string for suppressing row and table locks</value>
    string NoLocking { get; }

    /// <value>Current database date and time</value>
    DateTime DbDate { get; }

    /// <summary>
    /// Trys to connect to the current server.
    /// </summary>
    /// <returns>true if it was possible to get a reconnect</returns>
    bool ReConnect();
    #endregion
    #endregion

    #region admin

    /// <summary>
    /// Registers a new internal application user in the repository - without checking whether the user is already registered.
    /// </summary>
    /// <param name="internalUserId">Its identifier must match with the identifier in the AuthInternalUser table</param>
    /// <param name="applicationIDs">List of application authorization objects ids to which this user shall have SELECT_FUNCTION permission</param>
    void RegisterApplicationInternalUser(ObjectId internalUserId, IEnumerable<ObjectId> applicationIDs);

    /// <summary>
    /// The authobjs argument is a delimited list of authorization object ids, in the same form as
    /// the other register methods, and the returned id refers to the new user.
    /// </summary>
    ObjectId RegisterInternalUser(string userName, string authobjs, ObjectId newObjectId, ObjectId authProviderType);

    /// <summary>
    /// Registers a user together with its authorization object and single sign-on type; the given
    /// newObjectId becomes the user's identifier.
    /// </summary>
    ObjectId RegisterOfficialUser(string identifier, string userName, ObjectId newObjectId, ObjectId authObjType, string authObjName, ObjectId ssoType, ObjectId userId);

    /// <summary>
    /// Registers the java part of the authorization provider into the repository - without checking whether the language specific instance is already there.
    /// </summary>
    /// <param name="id">The java part of the object can be identified by the same identifier as the ABAP/.NET part</param>
    /// <param name="authObjs">The semi-colon delimited list of authorization objects IDs to be registered (without any AO checks whether in AO table)</param>
    /// <param name="authProviderType">The corresponding language type (ABAP/.NET/Java)</param>
    /// <returns>Returns the reference to the new created object with details of its object type ID and its object type prefix</returns>
    ObjectId RegisterInternalAuthorizationObject(ObjectId id, string authObjs, ObjectId authProviderType);

    /// <summary>
    /// Registers a new internal SSO user in the repository - without checking whether the user is already registered.
    /// </summary>
    /// <param name="userName">Its name must match with the "SSO - System Accesses" user based on its authorization object list (user.AsExpanded == user)</param>
    /// <param name="authobjIDs">Semi-colon delimited list of ids of internal authorization objects - user.AuthObjsName</param>
    /// <param name="newObjectId">Internal preset SSO-user has fixed ObjectId</param>
    ObjectId RegisterInternalSsoUser(string userName, string authobjIDs, ObjectId newObjectId);

    /// <summary>
    /// The objectVersion given here selects which version of the connector objects is set up, so it
    /// has to match the repository schema.
    /// </summary>
    void InitConnectorObjects(string objectVersion);
    #endregion

    #region reading

    /// <summary>
    /// Allows to run a SQL SELECT statement that should only return one row.
    /// Outputs a SQL-parse when the ASConfiguration-table has the value SQLPARSE 1
    /// Outputs a SQLERROR when an exception occurs
    /// </summary>
    /// <param name="sql">SQL statement</param>
    /// <returns>One row DataTable with the result</returns>
    DataTable RunSql(string sql);

    /// <summary>
    /// Allows to run a SQL SELECT statement that returns a scalar value - for example to retrieve a single property having a basic value type
    /// </summary>
    /// <param name="sql">SQL statement</param>
    /// <returns>Result</returns>
    object RunSqlScalar([SuppressMessage("Microsoft.Naming", "CA1720:AvoidTypeNamesInParameters", MessageId = "0#", Justification = "sql only type name as some string")] string sql);

    /// <summary>
    /// Allows to run a SQL SELECT statement.
    /// Outputs a SQL-parse when the ASConfiguration-table has the value SQLPARSE 1
    /// Outputs a SQLERROR when an exception occurs
    /// No value is returned.
    /// </summary>
    /// <param name="sql">SQL statement</param>
    void RunSqlVoid(string sql);

    /// <summary>
    /// Allows to run a SQL SELECT statement.
    /// Outputs a SQL-parse when the ApplicationSetting-table has the value SQLPARSE 1 and when the parameter protocolQuery is true
    /// Outputs a SQLERROR when an exception occurs
    /// No value is returned.
    /// </summary>
    /// <param name="sql">SQL statement</param>
    void RunSqlVoid(string sql, bool protocolQuery, bool formatSql);

    /// <summary>
    /// As RunSqlScalar; {0}, {1}, ... in sql stand for the values, which are bound as parameters.
    /// </summary>
    object RunSqlScalar(string sql, params object[] values);

    /// <summary>
    /// As RunSqlVoid; {0}, {1}, ... in sql stand for the values, which are bound as parameters.
    /// </summary>
    void RunSqlVoid(string sql, params object[] values);

    /// <summary>
    /// Returns the permission ids of the given type that the user holds; an empty list means the
    /// user has none of them.
    /// </summary>
    List<ObjectId> Permissions(ObjectId permissionTypeId, ObjectId userId);

    /// <summary>
    /// True only if the user holds this single permission, which makes it cheaper than scanning the
    /// result of Permissions.
    /// </summary>
    bool HasPermission(ObjectId permissionId, ObjectId userId);

    /// <summary>
    /// Returns the single sign-on permissions, which are kept separate from the ordinary permission
    /// set.
    /// </summary>
    List<ObjectId> SsoPermissions(ObjectId userId);

    /// <summary>
    /// Checks one single sign-on permission against the same separate set that SsoPermissions
    /// reads.
    /// </summary>
    bool HasSsoPermission(ObjectId permissionId, ObjectId userId);

    /// <summary>
    /// Permission test on object level:
    /// returns a ArrayList of model roles for which the object has the given permission and the given user has the ASSIGN_ROLE or TAKE_ROLE permission
    ///   or
    /// returns a ArrayList of permissions that the given user owns on a particular object model
    /// </summary>
    List<ObjectId> ModelPermissions(ObjectId modelId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId);

    /// <summary>
    /// When whatIf is true the permissions are computed as if the role applied, without the role
    /// needing to be assigned.
    /// </summary>
    List<ObjectId> ModelRolePermissions(ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf);

    /// <summary>
    /// returns a ArrayList of permissions that the given user owns on an authorization object
    /// </summary>
    /// <param name="modelId">Model Object concerned</param>
    /// <param name="permissionTypeId">Mask: MODEL_AOPERMISSIONS or MODEL_GPERMISSIONS</param>
    /// <param name="userId">Identifier of current repository user</param>
    /// <returns>ArrayList of arrayListOfModelObjects (SubjectID, Permission, GrantType, RoleID)</returns>
    List<ArrayList> ModelRoles(ObjectId modelId, ObjectId userId);

    /// <summary>
    /// Checks one permission on one model; the permission lists returned by ModelPermissions can be
    /// used for several checks at once.
    /// </summary>
    bool HasModelPermission(ObjectId modelId, ObjectId permissionId, ObjectId userId);

    /// <summary>
    /// Report variant of ModelPermissions, where actorId is the subject whose rights are being
    /// evaluated.
    /// </summary>
    List<ObjectId> ReportPermissions(ObjectId reportId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId);

    /// <summary>
    /// Report variant of ModelRolePermissions, with the same meaning for whatIf.
    /// </summary>
    List<ObjectId> ReportRolePermissions(ObjectId reportId, ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf);

    /// <summary>
    /// Dashboard variant of the role permission query, with the same meaning for whatIf.
    /// </summary>
    List<ObjectId> DashboardRolePermissions(ObjectId dashboardId, ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf);

    /// <summary>
    /// Dashboard variant of the object permission query, with the same meaning for actorId.
    /// </summary>
    List<ObjectId> DashboardPermissions(ObjectId dashboardId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId);

    /// <summary>
    /// Method to check if a user is a member of a specified role.
    /// </summary>
    /// <param name="mode">
    /// Mode 0: Get all role-user-mappings for all users and all roles
    /// Mode 1: Get all role-user-mappings for all users for a specific role
    /// Mode 2: Get all role-user-mappings for all roles for a specific user
    /// Mode 3: Get all role-user-mappings for a specific user for a specific role
    /// </param>
    /// <param name="permissionType">Role ID</param>
    /// <param name="userId">User AO</param>
    /// <returns>AO of roles the user has the role itself</returns>
    List<ObjectId> GetRolePermissionMappings(int mode, ObjectId permissionType, ObjectId userId);

    /// <summary>
    /// Gets the string value for the identifier in the given culture.
    /// </summary>
    /// <param name="sharedStringId">The Identifier of the string.</param>
    /// <param name="cultureInfo">The culture of the string.</param>
    /// <returns>Returns <see langword="null"/> if the identifier is not present in the database, otherwise the string value, which is returned.</returns>
    string GetStringValue(ObjectId sharedStringId, string cultureInfo, ObjectId userId);

    #region generic function calls
    /// <summary>
    /// Calls an existing stored select procedure.
    /// The call will return data instead of Ok/NoOk-values - needed for example for Object.Get...
    ///   'id\nrepositoryid' blanco data for the given original object
    ///   'sequence\nid' id properties for versionable objects
    ///   '0/1\nid' permissions for the current user (in that result 0 means permission is not checked, 1 means permission is checked)
    ///   'id\nid ...' other extended properties for the given original object
    /// </summary>
    /// <param name="storProcName">Native stored procedure name</param>
    /// <param name="userId">Identifier of the current repository user</param>
    /// <param name="parameter">Stored procedure parameters</param>
    /// <param name="decrypter">Funtion handling the decryption of specific columns in the returned datatable. To be set to null, if not required</param>
    /// <returns>string array list, each line in the following format: 'column1data' + '\n' + 'column2data' + ..., the first result is always the id</returns>
    ArrayList CallSpToScalars(string storProcName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> decrypter = null);

    /// <summary>
    /// Calls an existing stored select procedure.
    /// The call will return data instead of Ok/NoOk-values - needed for example for Object.Select...* (all)
    ///   'id\nrepositoryid' blanco data for all original objects of the given kinds and the given name
    ///   'sequence\nname\nid' Version data
    ///   'id\n0/1' permissions for the current user (in that result 0 means permission is not checked, 1 means permission is checked)
    ///   'id\nid ...' other extended properties for all original objects of the given kind and name
    /// Needed for DAC-Object.SelectAll-functions
    /// </summary>
    /// <param name="storProcName">Native stored procedure name</param>
    /// <param name="userId">Identifier of the current repository user</param>
    /// <param name="parameter">Stored procedure parameter</param>
    /// <param name="decrypter">Function handling the decryption of specific columns in the returned datatable. To be set to null, if not required</param>
    /// <param name="rowConverter">Function handling the transformation of doamin specific columns. To be set to null, if not required</param>
    /// <returns>string array list, each line in the following format: 'column1data' + '\n' + 'column2data' + ..., the first result is always the id</returns>
    List<ArrayList> CallSpToRows(string storProcName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> decrypter = null, Func<DataRow, ArrayList> rowConverter = null);

    /// <summary>
    /// Calls an existing stored select procedure.
    /// The call will return data instead of Ok/NoOk-values - needed for example for Object.Select...* (all)
    ///   1. Select result resultsets
    ///     sequence
    ///     id
    ///     repositoryid
    ///     <extended/versionable/system/bookingobject properties>
    ///   2. Permission result result
    ///     0/1   0 if not checked, 1 if checked
    ///   3. Historyid result
    ///     historyid
    /// </summary>
    /// <param name="storProcName">Native stored procedure name</param>
    /// <param name="userId">Identifier of the current repository user</param>
    /// <param name="parameter">Stored procedure parameter</param>
    /// <param name="decrypter">Function handling the decryption of specific columns in the returned datatable. To be set to null, if not required</param>
    /// <param name="rowConverter">Function handling the transformation of doamin specific columns. To be set to null, if not required</param>
    /// <returns>string array list, each line in the following format: 'column1data' + '\n' + 'column2data' + ..., the first result is always the id</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Disposed by class external")]
    List<ArrayList> SelectObjectsPage(string storProcName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> decrypter = null, Func<DataRow, ArrayList> rowConverter = null);

    /// <summary>
    /// Lets callers check that an extended property exists for the object type before they select
    /// or update it by name.
    /// </summary>
    bool IsExtendedPropertyDefined(ObjectId objectTypeId, string propertyName);

    /// <summary>
    /// Calls an existing stored select procedure.
    /// The call will return data instead of Ok/NoOk-values - needed for example for Object.Select...*
    ///   0 or 1 properties for all original objects of the given kind, name, id and propertyName-values
    /// Needed for DAC-Object.SelectProperties.*-functions
    /// </summary>
    /// <param name="storProcName">Native stored procedure name</param>
    /// <param name="userId">Identifier of the current repository user</param>
    /// <param name="parameter">Stored procedure parameter</param>
    /// <returns>string array list, 0 or 1 line in the following format: 'id' + '\n' + 'property1Value' + '\n' + 'property2Value' ...</returns>
    List<Dictionary<string,string>> SelectExtendedProperties(string storProcName, ObjectId userId, ref SpParameter parameter);

    /// <summary>
    /// Returns the empty blanco table layout that the given stored procedure produces, which
    /// callers can use to build data tables for insert and update.
    /// </summary>
    DataTable RetrieveBlancoTable(string storProcName, ObjectId userId);
    #endregion
    #endregion

    #region writing
    #region generic update calls

    /// <summary>
    /// For complete insertion the following execution sequence is done:
    /// StoredProc32
    ///   SelectWhere - check for existing objects with same kind and name
    ///   Insert/Update Blanco (for versionable objects via Insert Version/Update Version) - insert the blanco data - note: the Conflict-Column is inserted via Insert but not updated via Update
    /// StoredProc31 - the new blanco data has been inserted prior to this execution:
    ///   Iteration over all extended/versionable properties
    ///     Insert/Update property via Insert 'object'/'Update 'object' - insert/update each property
    ///   Permission checks
    /// StoredProc9
    ///   SelectId via ObjectVersion14 - last modified date always as property and conflict column are inserted in the blanco data and therefore ObjectVersion14 has 
    ///                                  to be called to retrieve the objects last modified date and updates conflict
    /// </summary>
    /// <param name="storProcName">Native stored procedure name</param>
    /// <param name="dataObject">Data</param>
    /// <param name="createUniqueName">true if object name shall be made unique by adding a number suffix, e.g. for cube import</param>
    /// <param name="userId">Identifier of the current repository user</param>
    /// <param name="immediateCheckin">true: Insert with immediate check in, false: Insert with checkout</param>
    /// <param name="rowConverter">Function handling the transformation of doamin specific columns. To be set to null, if not required</param>
    /// <returns>string array list, each line in the following format: 'id'/'historyid'</returns>
    ArrayList CallInsertSp(string storProcName, ref DataTable dataObject, bool createUniqueName, ObjectId userId, bool immediateCheckin, Func<DataRow, ArrayList> rowConverter);

    /// <summary>
    /// For complete update the following execution sequence is done:
    /// StoredProc32
    ///   UndoCheckout StoredProc
    ///   SelectWhere - check for existing objects with same kind and name
    ///   Update Blanco (for versionable objects with historyid param = null). Update Version (for versionable objects with history param (>0)) - update the blanco data - note: the Conflict-Column is inserted via Insert but not updated via Update
    /// StoredProc31 - the new blanco data has been inserted prior to this execution:
    ///   Iteration over all extended/versionable properties
    ///     Update history property via StoredProc26 ObjectHistorizeProperty
    ///     Update property via Update 'object' - update each property
    ///   Permission checks
    /// StoredProc9
    ///   SelectId via ObjectVersion14 - last modified date always as property and conflict column are updated in the blanco data and therefore ObjectVersion14 has 
    ///                                  to be called to retrieve the objects last modified date and updates conflict
    /// </summary>
    /// <param name="storProcName">Native stored procedure name</param>
    /// <param name="dataObject">Data</param>
    /// <param name="createUniqueName">true if object name shall be made unique by adding a number suffix, e.g. for cube export</param>
    /// <param name="updateLazyProperties">if not set: updates only properties, which are turned (python) on ONLY (for bulk updating datasources)</param>
    /// <param name="userId">Identifier of the current repository user</param>
    /// <param name="rowConverter">Function handling the transformation of doamin specific columns. To be set to null, if not required</param>
    /// <returns>string array list, each line in the following format: 'id'/'historyid'</returns>
    ArrayList CallUpdateSp(string storProcName, ref DataTable dataObject, bool createUniqueName, bool updateLazyProperties, ObjectId userId, Func<DataRow, ArrayList> rowConverter);
    #endregion

    #region admin functions
    /// <summary>
    /// Counts the history rows in the table that are older than the given date, so the amount can
    /// be checked before DropHistory is called with the same arguments.
    /// </summary>
    int SelectHistory(string tableName, DateTime date);

    /// <summary>
    /// Deletes the same history rows that SelectHistory counts, so it should be called with the
    /// same table and date.
    /// </summary>
    void DropHistory(string tableName, DateTime date, ObjectId userId);

    /// <summary>
    /// Removes all scheduled activities that belong to the given reporting object.
    /// </summary>
    void DropScheduleActivities(ObjectId reportingId, ObjectId userId);

    /// <summary>
    /// Reorganizes the childs hierarchy if the sized type restriction is enabled
    /// </summary>
    void ChildNumberRangeReorganisation(ObjectId userId);

    /// <summary>
    /// Sets the timeout for the commands this connector runs from then on; the value is a number of
    /// seconds, following ADO.NET.
    /// </summary>
    void SetCommandTimeout(int commandTimeout);

    /// <summary>
    /// Returns the value last set through SetCommandTimeout, or the default if it was never set.
    /// </summary>
    int GetCommandTimeout();

    /// <summary>
    /// Switches audit recording on or off; while it is off, InsertAuditEntry calls may not be
    /// stored.
    /// </summary>
    void SetAuditActive(bool active);

    /// <summary>
    /// Returns the number of audit rows currently stored, for example to check whether
    /// DropAuditEntries should run.
    /// </summary>
    int GetAuditEntryCount();

    /// <summary>
    /// Reports the state last set through SetAuditActive.
    /// </summary>
    bool GetAuditActive();

    /// <summary>
    /// Lock or unlock the database for a specific application version
    /// </summary>
    /// <param name="version">version of the specified ZalneZa version</param>
    /// <param name="enable">true/false to enable/disable interface</param>
    void DatabaseInterfaceAction(string version, bool enable);
    #endregion
    #endregion

    #region book back object
    /// <summary>
    /// A booking number is counted separately for each combination of store, year, type, periods
    /// and scenario, so all five values must match those given to SetNextBookingNumber.
    /// </summary>
    int GetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario);

    /// <summary>
    /// Overwrites the counter for the same five-part key that GetNextBookingNumber reads from.
    /// </summary>
    void SetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario, int value);
    #endregion

    #region audit entries
    /// <summary>
    /// Short form of an audit entry that uses numeric type and application codes.
    /// </summary>
    void InsertAuditEntry(int type, int application, string process, string user, string message);

    /// <summary>
    /// Full form of an audit entry whose values map to the DatabaseAuditColumn fields;
    /// additionalData fills the custom columns in order.
    /// </summary>
    void InsertAuditEntry(string machine, string addressIp, string repoUser, string winUser, DateTime time, ObjectId application, string process, int auditId, ObjectId projectId, List<string> additionalData);

    /// <summary>
    /// Deletes the audit entries that are older than the current time minus the given lifetime.
    /// </summary>
    void DropAuditEntries(TimeSpan lifetime);
    #endregion

    #region protocol
    /// <summary>
    /// Returns the protocol rows written by the listed modules only.
    /// </summary>
    DataTable SelectProtocols(string[] modules);
    #endregion

    /// <summary>
    /// Copy'n' paste connector version check from CalculationWorker -> useful for everything that has to check the compatibility of an connector and the used repository version.
    /// Gets the connector version which is required for the repository, which is used at the time.
    /// The method calls <see cref="GetStringValue">GetStringValue</see>.
    /// </summary>
    DatabaseVersion DatabaseSchemaVersion { get; }

    /// <summary>
    /// Identifies this repository, for example when replicated data has to tell source and target
    /// apart.
    /// </summary>
    ObjectId RepositoryId { get; }

    /// <summary>
    /// Marks the object as belonging to the repository's initial content; objectTypeId has to be
    /// the type of objectId.
    /// </summary>
    void SetObjectAsInitial(ObjectId objectId, ObjectId objectTypeId);

    /// <summary>
    /// Marks the object as static; objectTypeId has to be the type of objectId, as for
    /// SetObjectAsInitial.
    /// </summary>
    void SetObjectAsStatic(ObjectId objectId, ObjectId objectTypeId);

    /// <summary>
    /// Gets all user assignongs of with assigned supreme administrator role and drops them. The user is not allowed to
    /// drop the assignong of his own user. The <see cref="ArrayList"/> consists of:
    /// ResultOk
    /// showNotification - boolean if the FE may show a notification about the fact that there was a user assignoing that could not be dropped
    /// user ids of those, whose assignongs are dropped
    /// </summary>
    /// <param name="userId">object id of current user</param>
    /// <returns></returns>
    List<ArrayList> DropUserAssigningsOfSupremeAdministratorRole(ObjectId userId);

    #region process trace methods
    /// <summary>
    /// A process is identified by the combination of project, name, version and key.
    /// </summary>
    ObjectId GetProcess(ObjectId projectId, string processName, int processVersion, ObjectId processKey);

    /// <summary>
    /// Retrieves the object id of the latest process (i.e. with maximum version number) of the given name in the given project
    /// </summary>
    /// <param name="projectId">the object id of the project where to search the process</param>
    /// <param name="processName">the process name</param>
    /// <returns>the object id of the process</returns>
    ObjectId GetLatestProcess(ObjectId projectId, string processName);
    #endregion

    #region variables
    /// <summary>
    /// If userValues is true the values are read per user, otherwise per project;
    /// projectOrVariableId can point either to a whole project or to a single variable.
    /// </summary>
    List<ArrayList> GetProjectVariableValues(bool userValues, ObjectId projectOrVariableId, ObjectId idAuthObj, ObjectId reportingId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null);

    /// <summary>
    /// Report variant of GetProjectVariableValues; reportOrVariableId can point to a whole report
    /// or to a single variable.
    /// </summary>
    List<ArrayList> GetReportVariableValues(ObjectId reportOrVariableId, ObjectId idAuthObj, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null);
    #endregion

    #region setting
    /// <summary>
    /// If roleSettings is true the settings are read per role instead of per user.
    /// </summary>
    List<ArrayList> GetModelSettings(bool roleSettings, ObjectId modelId, ObjectId idAuthObj, ObjectId settingId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null);
    #endregion

    #region Datasource/Storage configuration & settings
    /// <summary>
    /// Returns data source objects and related object settings for a certain project (or all data sources) and data object - based on the given data object settings settings data source object id
    /// </summary>
    /// <param name="projectOrDataSourceId"></param>
    /// <param name="idAuthObj">AO of user</param>
    /// <param name="modelId"></param>
    /// <param name="rowConverter">Function handling the transformation of doamin specific columns. To be set to null, if not required</param>
    /// <param name="decrypter">Function handling the decryption of specific columns in the returned datatable. To be set to null, if not required</param>
    /// <returns>List of result lists, after the usual result lists with the complete data source meta data (as demanded by the mask) it contains (in case only data source for mode 2/3)
    /// blanco data of object data fits to AS_GetSetting_x with x = 2 or x = 3
    /// id properties for versionable objects
    /// permissions for the current user
    /// and year, period, system property values</returns>
    List<ArrayList> GetDataSourceSettings(ObjectId projectOrDataSourceId, ObjectId idAuthObj, ObjectId modelId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null);

    /// <summary>
    /// Returns storage connection objects and related object settings for a certain project (or all storage connections) and storage connection - based on the given storage connection settings storage connection object id
    /// </summary>
    /// <param name="projectOrConnectionId"></param>
    /// <param name="idAuthObj">AO of user</param>
    /// <param name="modelId"></param>
    /// <param name="rowConverter">Function handling the transformation of doamin specific columns. To be set to null, if not required</param>
    /// <param name="decrypter">Function handling the decryption of specific columns in the returned datatable. To be set to null, if not required</param>
    /// <returns>List of result lists, after the usual result lists with the complete storage connection meta data (as demanded by the mask) it contains (in case only datasource for mode 2/3)
    /// blanco data of object setting data fits to AS_GetSetting_x with x = 2 or x = 3
    /// id properties of object setting object, parent
    /// permissions for the current user
    /// and year, period, system property values</returns>
    List<ArrayList> GetContentConnectionSettings(ObjectId projectOrConnectionId, ObjectId idAuthObj, ObjectId modelId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null);

    /// <summary>
    /// Returns storage alias objects and related object settings for a certain project (or all storage aliases) and storage alias - based on the given storage alias object id
    /// </summary>
    /// <param name="projectOrStorageAliasId"></param>
    /// <param name="idAuthObj">AO of user</param>
    /// <param name="projectId"></param>
    /// <param name="rowConverter">Function handling the transformation of doamin specific columns. To be set to null, if not required</param>
    /// <param name="decrypter">Function handling the decryption of specific columns in the returned datatable. To be set to null, if not required</param>
    /// <returns>List of result lists, after the usual result lists with the complete storage alias meta data(as demanded by the mask) it contains (in case only stoage alias for mode 2 and 3)
    /// blanco data of object data fits to AS_GetSetting_x with x = 2 or x = 3
    /// id properties of object setting object
    /// permissions for the current user
    /// and system property values</returns>
    List<ArrayList> GetStorageAliasSettings(ObjectId projectOrStorageAliasId, ObjectId idAuthObj, ObjectId projectId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null);
    #endregion

    #region Replication
    /// <summary>
    /// Opens a separate connection with its own transaction handling, which the caller has to
    /// dispose.
    /// </summary>
    IReplicationConnect CreateReplicationConnection();
    #endregion

    #region bulk load
    /// <summary>
    /// The returned bulk id has to be passed to LoadDataInBulk for the data to be loaded.
    /// </summary>
    ObjectId PrepareBulkLoad(ObjectId userId, string interfaceVersion, string whereClause, BulkLoadSettings bulkLoadSettings);

    /// <summary>
    /// For each object type getConvertFunc supplies the row converter, and storeDataAction receives
    /// the type, an int and the converted row.
    /// </summary>
    void LoadDataInBulk(
      ObjectId bulkId,
      List<ObjectDescriptor> objectTypesInBulk,
      Func<ObjectDescriptor, Func<DataRow, ArrayList>> getConvertFunc,
      Action<ObjectDescriptor, int, ArrayList> storeDataAction);
    #endregion bulk load

    #region soa checking
    /// <summary>
    /// Reports the first compatibility problem that the project has with the interface.
    /// </summary>
    CompatibilityErrorType CheckProjectSoaCompliance(ObjectId projectId);

    /// <summary>
    /// Lists the objects that are still checked out in the project for the given interface version.
    /// </summary>
    List<ObjectId> GetProjectCheckedOutObjects(ObjectId projectId, string interfaceVersion);

    #endregion

    /// <summary>
    /// Cancels the booking as of cancelDate and records user as the person who cancelled it.
    /// </summary>
    void CancelBookingData(ObjectId applicationBookingDataId, string user, DateTime cancelDate);

    #region Transactions

    /// <summary>
    /// Raised after a commit, carrying the transaction that was committed.
    /// </summary>
    event EventHandler<TransactionEventArgs> TransactionCommited;

    /// <summary>
    /// Raised after a rollback, carrying the transaction that was rolled back.
    /// </summary>
    event EventHandler<TransactionEventArgs> TransactionRollbacked;

    /// <summary>
    /// Needed e.g. for repositories stored in file-based database vendors that shall not be used with transactions
    /// </summary>
    event EventHandler<TransactionFailedEventArgs> TransactionFailed;
    #endregion transactions
  }
}

namespace ZalneZa.Repository
{
/// <summary>
/// Names of the audit table columns; the S72, S200, S500 and S2000 suffixes appear to give the
/// string width of each custom column.
/// </summary>
enum DatabaseAuditColumn
{
  Machine,
  IPAddress,
  WinUser,
  RepUser,
  StampTime,
  Application,
  Process,
  Code,
  ProjectID,
  Cust1S72,
  Cust2S72,
  Cust3S72,
  Cust1S200,
  Cust2S200,
  Cust3S200,
  Cust1S500,
  Cust2S500,
  Cust3S500,
  Cust1S2000,
  Cust2S2000,
  Cust3S2000,
  CustText1,
  CustText2
}
}
