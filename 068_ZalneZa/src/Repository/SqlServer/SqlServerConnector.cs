/*
 * Implements the repository's database connector for SQL Server on top of DatabaseConnectorBase.
 * Each operation builds either a stored procedure command with typed SqlParameters or literal
 * T-SQL text, then runs it through the inherited RunSql, Retrieve, RetrieveNoValue, RetrieveScalar
 * or RetrieveDataSet helpers. Each call passes either CurrentTransaction or null. SqlExceptions
 * can arrive either directly or wrapped in a DatabaseException, so most handlers test for both and
 * map them to repository exceptions. Several user-registration calls fall back to a lower-numbered
 * procedure when the server reports error 2812. The unique-name retry for inserts and updates only
 * applies to object types that InitConnectorObjects has loaded into a shared hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Resources;
using IDbTransaction = ZalneZa.Repository.Connector.IDbTransaction;
using CompatibilityErrorType = ZalneZa.Repository.Common.Metadata.Administration.CompatibilityErrorType;
using ObjectDescriptor = ZalneZa.Repository.Common.Metadata.ObjectDescriptor;

namespace ZalneZa.Repository.SqlServer
{
    /// <summary>
    /// Passes ProviderType.SqlServer to the base class. The per-instance state is a hashtable and
    /// two counters that the insert/update and timeout paths read and change, so one instance
    /// carries those values from call to call.
    /// </summary>
    internal sealed class SqlServerConnector : DatabaseConnectorBase, IDatabaseConnector, IDatabaseProtocol
    {
        #region Constants

        /// <summary>
        /// Column position of the id in the rows returned by sfGetRolePermMappings.
        /// </summary>
        private const int RolePermissionMappingIndex = 0;
        /// <summary>
        /// Column positions in the rows returned by sfDropSupAdmAsgn. Each row becomes a
        /// three-element ArrayList in this same order: id, type, stamp time.
        /// </summary>
        private const int RoleAssigningIdIndex = 0;
        private const int RoleAssigningTypeIndex = 1;
        private const int RoleAssigningStampTimeIndex = 2;

        /// <summary>
        /// Every permission-listing procedure (sfGetPermissions, the model, report, dashboard and
        /// SSO variants) is read from its second column, index 1, not the first.
        /// </summary>
        private const int PermissionsIdIndex = 1;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Keys are sObjType.ShortName values whose CreateUniqueName column is '1'; the values are
        /// unused empty strings. HandleInsertOrUpdateException looks up a key derived from the
        /// stored procedure name to decide whether a failed insert or update may be retried with a
        /// generated unique name. The 30 is only an initial capacity.
        /// </summary>
        private readonly Hashtable _listUniques = new Hashtable(30);
        /// <summary>
        /// HandleCommandTimeoutException offers a new timeout only while this is zero, and raises
        /// it to one when it does. The shown code does not set it back to zero.
        /// </summary>
        private int _getCommandTimeoutRecursionCheck;
        /// <summary>
        /// Counts unique-name retries inside CallInsertOrUpdateSp. HandleInsertOrUpdateException
        /// allows a retry only below 100, and the finally block in CallInsertOrUpdateSp sets it to
        /// zero again when each call level exits.
        /// </summary>
        private int _countRecursionsCallVoidSp;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The transaction provider is handed straight to the base class. The two-argument
        /// constructor passes null for it.
        /// </summary>
        public SqlServerConnector(string connection, bool keepSingleConnection, ITransactionProvider transactionProvider)
            : base(connection, ProviderType.SqlServer, keepSingleConnection, transactionProvider)
        {
        }

        /// <summary>
        /// A connector without a transaction provider, as the schema administration uses it.
        /// </summary>
        public SqlServerConnector(string connection, bool keepSingleConnection)
            : this(connection, keepSingleConnection, null)
        {
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Returns information about the SQL Server on which the repository is currently mounted.
        /// </summary>
        public string ProviderInformation
        {
            // Runs without a transaction. The as-cast gives null instead of throwing if the scalar
            // is not a string, for example DBNull.
            get { return RunSqlScalar(null, "select @@version") as string; }
        }

        /// <summary>
        /// Returns the sql table hint to perform a 'dirty read'.
        /// </summary>
        public override string NoLocking
        {
            // The spaces on both sides let the hint replace the #NOLOCKHINT# placeholder between a
            // table name and the next clause without gluing words together. For example, "from
            // sProtocol #NOLOCKHINT# where" becomes "from sProtocol  with(NOLOCK)  where".
            get { return " with(NOLOCK) "; }
        }

        /// <summary>
        /// Returns the database server date.
        /// </summary>
        public override DateTime DbDate
        {
            // GETUTCDATE yields server time in UTC, so it can be compared with the DateTime.UtcNow
            // values this class writes into audit rows and uses in DropAuditEntries.
            get { return (DateTime) RunSqlScalar(null, "select GETUTCDATE()", DateTime.UtcNow); }
        }

        /// <summary>
        /// Returns the database name for this connector.
        /// </summary>
        public override string DbName
        {
            // The direct string cast throws if the scalar comes back as something other than a
            // string. Trim strips any padding around the name.
            get { return ((string) RunSqlScalar(null, "select db_name()", string.Empty)).Trim(); }
        }

        /// <summary>
        /// Returns the sql server name for this connector.
        /// </summary>
        public override string ServerName
        {
            // serverproperty returns sql_variant; converting it to varchar on the server makes the
            // scalar arrive as a string, so the cast to string succeeds.
            get { return ((string) RunSqlScalar(null, "select CONVERT(varchar(200), serverproperty('ServerName'))", string.Empty)).Trim(); }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Lists protocol rows, optionally limited to a set of modules. A null or empty array
        /// leaves the filter empty, so all modules are returned, sorted by time and then module.
        /// </summary>
        public DataTable SelectProtocols(string[] modules)
        {
            string selectPart;

            // Stays empty when no modules are given. It then fills the second template slot with
            // nothing, leaving "from sProtocol  with(NOLOCK)   order by".
            var moduleList = string.Empty;
            if (modules != null && modules.Length > 0)
            {
                // Each module name has its quotes doubled by AdjustSqlString and is wrapped in
                // single quotes before joining. For example, modules A and B'C become where Module
                // in ('A','B''C').
                moduleList = string.Format("where Module in ({0})", modules.Select(module => AdjustSqlString(module)).ToCommaSeparatedList("'", "'"));
            }

            // User is quoted because USER is a reserved word in T-SQL. The {0} slot takes the lock
            // hint placeholder and the {1} slot takes the optional where clause.
            var selectPartTemplate = "select Action, Module, \"User\", Time, Status from sProtocol {0} {1} order by Time, Module";
            // The literal #NOLOCKHINT# is inserted here. FormatQuery is the code in this class
            // that turns it into the NoLocking hint.
            selectPart = string.Format(selectPartTemplate, "#NOLOCKHINT#", moduleList);
            // Runs outside any transaction. Module values are embedded as literals, not passed as
            // parameters.
            return RunSql(selectPart);
        }

        /// <summary>
        /// Connects to and initializes the repository.
        /// </summary>
        public override void Init()
        {
            // Lets base.Init connect. The catch blocks then turn every failure into a
            // repository-level exception.
            try
            {
                base.Init();
            }
            catch (SqlException ex)
            {
                // A direct SqlException is translated by its error number into one of the specific
                // connection exceptions.
                throw HandleInitException(ex);
            }
            catch (DatabaseException ex)
            {
                // The base class may wrap the SqlException. Unwrapping it lets the same
                // number-based mapping apply.
                if (ex.InnerException is SqlException)
                {
                    throw HandleInitException(ex.InnerException as SqlException);
                }
                // A DatabaseException without an inner SqlException has no number to map, so it is
                // wrapped as it is.
                throw new RepositoryException(GetType(), ex);
            }
            catch (Exception ex)
            {
                // Anything else, including exceptions that are neither SqlException nor
                // DatabaseException, is wrapped in a RepositoryException carrying this type.
                throw new RepositoryException(GetType(), ex);
            }
        }

        /// <summary>
        /// Sends the procedure call as one text command. The application ids are joined into a
        /// single N'...' literal, so the procedure receives them as one comma-separated string. It
        /// runs in the current transaction.
        /// </summary>
        public void RegisterApplicationInternalUser(ObjectId internalUserId, IEnumerable<ObjectId> applicationIDs)
        {
            string sql = string.Concat("sfSetRegAppUser N'", internalUserId, "',N'", applicationIDs.ToCommaSeparatedList(), "'");
            RetrieveNoValue(CurrentTransaction, sql, true, true);
        }

        /// <summary>
        /// Resolves an internal user id. Authorization text over 4000 characters goes through the
        /// parameterized sfGetInternalUserID4, which declares it as NText. Shorter text is embedded
        /// as N-literals in an sfGetInternalUserID3 call. If either attempt fails with error 2812,
        /// the method calls sfGetInternalUserID2 instead, which takes no auth provider type.
        /// </summary>
        public ObjectId RegisterInternalUser(string userName, string authobjs, ObjectId newObjectId, ObjectId authProviderType)
        {
            try
            {
                // 4000 is the largest length an nvarchar(n) value can have, so longer text is
                // passed as a typed NText parameter instead of a literal.
                if (authobjs.Length > 4000)
                {
                    return RegisterInternalUserHelper(CurrentTransaction, userName, authobjs, newObjectId, authProviderType);
                }

                // User name and authorization text are escaped with AdjustSqlString. The ObjectId
                // values are inserted through their ToString text.
                var sql = string.Concat("sfGetInternalUserID3 N'", AdjustSqlString(userName), "',N'", AdjustSqlString(authobjs), "',N'", newObjectId, "',N'",
                                        authProviderType, "'");
                return RegisterInternalUserHelper(CurrentTransaction, sql);
            }
            catch (DatabaseException ex)
            {
                // RegisterInternalUserHelper returns error 2812 unchanged, so it can reach here
                // wrapped or, as handled further down, bare. Any other wrapped error is rethrown
                // as is.
                if (ex.InnerException is SqlException)
                {
                    var sqlException = ex.InnerException as SqlException;
                    if (sqlException.Number == 2812)
                    {
                        // The fallback runs outside this try block. If it fails, the failure is
                        // mapped by RegisterInternalUserHelper and propagates, with no further
                        // fallback.
                        var sql = string.Concat("sfGetInternalUserID2 N'", AdjustSqlString(userName), "',N'", AdjustSqlString(authobjs), "',N'", newObjectId, "'");
                        return RegisterInternalUserHelper(CurrentTransaction, sql);
                    }
                    throw;
                }
                throw;
            }
            catch (SqlException ex)
            {
                // A bare SqlException with number 2812 takes the same sfGetInternalUserID2
                // fallback as the wrapped case above; any other number is rethrown.
                if (ex.Number == 2812)
                {
                    var sql = string.Concat("sfGetInternalUserID2 N'", AdjustSqlString(userName), "',N'", AdjustSqlString(authobjs), "',N'", newObjectId, "'");
                    return RegisterInternalUserHelper(CurrentTransaction, sql);
                }
                throw;
            }
        }

        /// <summary>
        /// The format slots are not in parameter order. The procedure receives identifier,
        /// userName, authObjType, userId, newObjectId, ssoType, authObjName, so the positional
        /// order must match the procedure when either side changes. Only the three strings are
        /// escaped.
        /// </summary>
        public ObjectId RegisterOfficialUser(string identifier, string userName, ObjectId newObjectId, ObjectId authObjType, string authObjName, ObjectId ssoType, ObjectId userId)
        {
            var sql = string.Format("sfGetOfficialUserIDWithType N'{0}',N'{1}',N'{2}',N'{3}',N'{4}',N'{5}',N'{6}'",
                                    AdjustSqlString(identifier), AdjustSqlString(userName), authObjType, userId, newObjectId, ssoType, AdjustSqlString(authObjName));

            // The scalar result is turned into an ObjectId by DataConversion and runs in the
            // current transaction.
            return DataConversion.ToObjectId(RetrieveScalar(CurrentTransaction, sql));
        }


        public ObjectId RegisterInternalAuthorizationObject(ObjectId id, string authObjs, ObjectId authProviderType)
        {
            // Registers an authorization object through the internal-user path, using the id's
            // text as the user name and the same id as the new object id. It therefore gets the
            // same length split and error 2812 fallback.
            return RegisterInternalUser(id.ToString(), authObjs, id, authProviderType);
        }

        /// <summary>
        /// Resolves an internal SSO user. For authorization text over 4000 characters it first
        /// tries the parameterized sfSetInternalSsoUserID3. Shorter text, or an error 2812 from
        /// that attempt, leads to the literal sfSetInternalSsoUserID2 call.
        /// </summary>
        public ObjectId RegisterInternalSsoUser(string userName, string authobjIDs, ObjectId newObjectId)
        {
            // Only returned when the parameterized call succeeded, so ObjectId.Empty never escapes
            // as a result.
            var internalID = ObjectId.Empty;
            // Stays false when the text is short or the first attempt failed with 2812; either way
            // the literal call below runs.
            var wasRegistered = false;

            if (authobjIDs.Length > 4000)
            {
                try
                {
                    internalID = RegisterInternalSsoUserHelper(CurrentTransaction, userName, authobjIDs, newObjectId);
                    wasRegistered = true;
                }
                catch (DatabaseException ex)
                {
                    if (ex.InnerException is SqlException)
                    {
                        // A wrapped SqlException with any other number is rethrown; number 2812 is
                        // swallowed so the fallback below runs.
                        if ((ex.InnerException as SqlException).Number != 2812)
                        {
                            throw;
                        }
                    }
                    else
                    {
                        // A DatabaseException that does not wrap a SqlException cannot be 2812 and
                        // is rethrown.
                        throw;
                    }
                }
                catch (SqlException ex)
                {
                    // The helper rethrows a bare 2812 SqlException, which is caught here. It is
                    // swallowed so the fallback runs; other numbers propagate.
                    if (ex.Number != 2812)
                    {
                        throw;
                    }
                }
            }

            if (!wasRegistered)
            {
                // The literal form is limited by the same escaping as the other literal calls. It
                // runs in the current transaction.
                string sql = string.Concat("sfSetInternalSsoUserID2 N'", AdjustSqlString(userName), "',N'", AdjustSqlString(authobjIDs), "',N'", newObjectId, "'");
                return DataConversion.ToObjectId(RetrieveScalar(CurrentTransaction, sql));
            }

            return internalID;
        }

        /// <summary>
        /// Loads the short names of object types that want generated unique names into
        /// _listUniques. The objectVersion argument is not read. If the query throws, the exception
        /// is discarded and the table keeps what it held, so the unique-name retry does not apply
        /// to missing types.
        /// </summary>
        public void InitConnectorObjects(string objectVersion)
        {
            try
            {
                // This query writes with(NOLOCK) directly instead of using the placeholder. The
                // using block disposes the DataTable once it has been read.
                using (var runSql = RunSql(null, "select sObjType.ShortName from sObjType with(NOLOCK) where (sObjType.CreateUniqueName='1')"))
                {
                    for (var i = 0; i < runSql.Rows.Count; i++)
                    {
                        string sName = runSql.Rows[i][0].ToString();
                        // Hashtable.Add throws on a duplicate key, so this check makes repeated
                        // calls add only names that are new.
                        if (!_listUniques.ContainsKey(sName))
                        {
                            _listUniques.Add(sName, string.Empty);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lists permission ids of one type for a user. The ObjectIds travel as 36-character text
        /// in Char parameters. The command runs without a transaction and maps each row's second
        /// column.
        /// </summary>
        public List<ObjectId> Permissions(ObjectId permissionTypeId, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetPermissions");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermissionType", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionTypeId.ToString()
                                                    });

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Asks the procedure whether the user holds one permission. The procedure's integer return
        /// value is read after execution; Convert.ToBoolean maps 0 to false and any other number to
        /// true.
        /// </summary>
        public bool HasPermission(ObjectId permissionId, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfHasPermission");

            // Registered as the return-value parameter so that, once the command has run, its
            // Value holds the procedure's RETURN code.
            var returnValParameter = new SqlParameter("RetVal", SqlDbType.Int) {Direction = ParameterDirection.ReturnValue};
            storedProcedureCommand.AddParameter(returnValParameter);

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermission", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionId.ToString()
                                                    });


            // RetrieveNoValue executes the command. Only after it runs does the return-value
            // parameter hold a result.
            RetrieveNoValue(null, storedProcedureCommand);

            return Convert.ToBoolean(returnValParameter.Value);
        }

        /// <summary>
        /// Same shape as Permissions but calls the SSO procedure, which takes no permission type.
        /// </summary>
        public List<ObjectId> SsoPermissions(ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetSsoPermissions");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = userId.ToString()
                                                    });

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Same return-value pattern as HasPermission, against the SSO permission procedure.
        /// </summary>
        public bool HasSsoPermission(ObjectId permissionId, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfHasSsoPermission");

            var returnValParameter = new SqlParameter("RetVal", SqlDbType.Int) {Direction = ParameterDirection.ReturnValue};
            storedProcedureCommand.AddParameter(returnValParameter);

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermission", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionId.ToString()
                                                    });


            RetrieveNoValue(null, storedProcedureCommand);

            return Convert.ToBoolean(returnValParameter.Value);
        }


        /// <summary>
        /// Lists model-scoped permission ids of one type. The actor id is sent separately from the
        /// user id, and the second column of each row is mapped.
        /// </summary>
        public List<ObjectId> ModelPermissions(ObjectId modelId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetModelPermissions");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sActor", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = actorId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sModel", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = modelId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermissionType", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionTypeId.ToString()
                                                    });

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Role-scoped model permissions. whatIf is passed through as a bit, and no actor is sent.
        /// </summary>
        public List<ObjectId> ModelRolePermissions(ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetModelRolePerms");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sRole", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = roleId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermissionType", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionTypeId.ToString()
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@sWhatIf", SqlDbType.Bit)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = whatIf
                                                    });

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Returns each row of the model-role procedure as an ArrayList through
        /// DataTableConvertor.DefaultConvertor, without picking out columns.
        /// </summary>
        public List<ArrayList> ModelRoles(ObjectId modelId, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetModelRoles");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sModel", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = modelId.ToString()});

            return Retrieve(null, storedProcedureCommand, DataTableConvertor.DefaultConvertor);
        }

        /// <summary>
        /// Same return-value pattern as HasPermission, with the model id added as a third input.
        /// </summary>
        public bool HasModelPermission(ObjectId modelId, ObjectId permissionId, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfHasModelPermission");

            var returnValParameter = new SqlParameter("RetVal", SqlDbType.Int) {Direction = ParameterDirection.ReturnValue};
            storedProcedureCommand.AddParameter(returnValParameter);

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sModel", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = modelId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermission", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionId.ToString()
                                                    });


            RetrieveNoValue(null, storedProcedureCommand);

            return Convert.ToBoolean(returnValParameter.Value);
        }

        public List<ObjectId> ReportPermissions(ObjectId reportId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetReportPermissions");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sActor", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = actorId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sReport", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = reportId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermissionType", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionTypeId.ToString()
                                                    });

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Report counterpart of ModelRolePermissions, adding the report id to the role, permission
        /// type and whatIf inputs.
        /// </summary>
        public List<ObjectId> ReportRolePermissions(ObjectId reportId, ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetReportRolePerms");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sRole", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = roleId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sReport", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = reportId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermissionType", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionTypeId.ToString()
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@sWhatIf", SqlDbType.Bit)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = whatIf
                                                    });

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Dashboard counterpart of the role permission queries. The procedure name uses the
        /// abbreviation sfGetDashbRolePerms.
        /// </summary>
        public List<ObjectId> DashboardRolePermissions(ObjectId dashboardId, ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetDashbRolePerms");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sRole", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = roleId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sDashboard", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = dashboardId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermissionType", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionTypeId.ToString()
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@sWhatIf", SqlDbType.Bit)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = whatIf
                                                    });

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Dashboard counterpart of ModelPermissions, with user, actor, dashboard and permission
        /// type as inputs.
        /// </summary>
        public List<ObjectId> DashboardPermissions(ObjectId dashboardId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetDashbPermissions");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sActor", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = actorId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sDashboard", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = dashboardId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermissionType", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionTypeId.ToString()
                                                    });

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// mode is passed to the procedure unchanged as an integer. Unlike the permission lists,
        /// this result is read from the first column.
        /// </summary>
        public List<ObjectId> GetRolePermissionMappings(int mode, ObjectId permissionType, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetRolePermMappings");

            storedProcedureCommand.AddParameter(new SqlParameter("@Mode", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = mode});

            storedProcedureCommand.AddParameter(new SqlParameter("@sPermissionType", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = permissionType.ToString()
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            return Retrieve(null, storedProcedureCommand, row => DataConversion.ToObjectId(row[RolePermissionMappingIndex]));
        }

        /// <summary>
        /// Fetches a shared string for a culture. The text comes back in an NVarChar(max) return
        /// parameter, since the size is -1. If it is DBNull, ToString yields an empty string.
        /// </summary>
        public string GetStringValue(ObjectId sharedStringId, string cultureInfo, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetStringValueEx");

            var returnValParameter = new SqlParameter("RetVal", SqlDbType.NVarChar, -1) {Direction = ParameterDirection.ReturnValue};
            storedProcedureCommand.AddParameter(returnValParameter);

            storedProcedureCommand.AddParameter(new SqlParameter("@sSharedStringID", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = sharedStringId.ToString()
                                                    });

            // The culture name is capped at 10 characters by the parameter size.
            storedProcedureCommand.AddParameter(new SqlParameter("@sCulture", SqlDbType.VarChar, 10) {Direction = ParameterDirection.Input, Value = cultureInfo});

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});


            RetrieveNoValue(null, storedProcedureCommand);

            return returnValParameter.Value.ToString();
        }

        /// <summary>
        /// Runs without a transaction. The unboxing cast to int requires the scalar to be exactly
        /// an Int32; any other numeric type throws InvalidCastException.
        /// </summary>
        public int SelectHistory(string tableName, DateTime date)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfSelectHistory");

            storedProcedureCommand.AddParameter(new SqlParameter("@TableName", SqlDbType.VarChar, 50) {Direction = ParameterDirection.Input, Value = tableName});

            storedProcedureCommand.AddParameter(new SqlParameter("@Date", SqlDbType.DateTime) {Direction = ParameterDirection.Input, Value = date});

            return (int) RetrieveScalar(null, storedProcedureCommand);
        }

        /// <summary>
        /// Unlike SelectHistory, this runs inside the current transaction, so its deletions follow
        /// that transaction's commit or rollback.
        /// </summary>
        public void DropHistory(string tableName, DateTime date, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfDropHistory");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@TableName", SqlDbType.VarChar, 50) {Direction = ParameterDirection.Input, Value = tableName});

            storedProcedureCommand.AddParameter(new SqlParameter("@Date", SqlDbType.DateTime) {Direction = ParameterDirection.Input, Value = date});


            RetrieveNoValue(CurrentTransaction, storedProcedureCommand);
        }

        public void DropScheduleActivities(ObjectId reportingId, ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfDropSchdActivity");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@sModel", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = reportingId.ToString()});


            RetrieveNoValue(CurrentTransaction, storedProcedureCommand);
        }

        public ArrayList CallInsertSp(string storProcName, ref DataTable dataObject, bool createUniqueName, ObjectId userId, bool immediateCheckin, Func<DataRow, ArrayList> rowConverter)
        {
            return
                CallInsertOrUpdateSp(CurrentTransaction, storProcName, ref dataObject, createUniqueName, null, userId,
                                     immediateCheckin, rowConverter);
        }

        public ArrayList CallUpdateSp(string storProcName, ref DataTable dataObject, bool createUniqueName, bool updateLazyProperties, ObjectId userId, Func<DataRow, ArrayList> rowConverter)
        {
            return CallInsertOrUpdateSp(CurrentTransaction, storProcName, ref dataObject, createUniqueName, updateLazyProperties, userId, null, rowConverter);
        }

        /// <summary>
        /// Calls sfReorgChildOrder for the given user inside the current transaction.
        /// </summary>
        public void ChildNumberRangeReorganisation(ObjectId userId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfReorgChildOrder");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});


            RetrieveNoValue(CurrentTransaction, storedProcedureCommand);
        }


        public void DatabaseInterfaceAction(string version, bool enable)
        {
            // Picks the create or delete procedure by the flag and passes the version as a quoted
            // literal. For example, enable true with version "abc" sends sfCreateSpVersion 'abc'.
            RunSqlVoid(CurrentTransaction, string.Format("{0} '{1}'", enable ? "sfCreateSpVersion" : "sfDeleteSpVersion", version));
        }

        public int GetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetBookingNumber2");

            storedProcedureCommand
                .AddParameter(new SqlParameter("@IDApplicationBookingStore", SqlDbType.Char, 36)
                                  {Direction = ParameterDirection.Input, Value = applicationBookingStoreId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@iYear", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = year});

            storedProcedureCommand
                .AddParameter(new SqlParameter("@IDApplicationBookingType", SqlDbType.Char, 36)
                                  {Direction = ParameterDirection.Input, Value = bookingType.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@Periods", SqlDbType.NVarChar, 72) {Direction = ParameterDirection.Input, Value = periods == null ? DBNull.Value : periods});

            storedProcedureCommand.AddParameter(new SqlParameter("@Scenario", SqlDbType.NVarChar, 72) {Direction = ParameterDirection.Input, Value = scenario == null ? DBNull.Value : scenario});

            var resultParameter = new SqlParameter("@Result", SqlDbType.Int) {Direction = ParameterDirection.Output};
            storedProcedureCommand.AddParameter(resultParameter);


            RetrieveNoValue(null, storedProcedureCommand);

            return (int) resultParameter.Value;
        }

        /// <summary>
        /// Same key parameters as GetNextBookingNumber plus the value to store. This call runs in
        /// the current transaction.
        /// </summary>
        public void SetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario, int value)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfSetBookingNumber2");

            storedProcedureCommand
                .AddParameter(new SqlParameter("@IDApplicationBookingStore", SqlDbType.Char, 36)
                                  {Direction = ParameterDirection.Input, Value = applicationBookingStoreId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@iYear", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = year});

            storedProcedureCommand.AddParameter(new SqlParameter("@IDApplicationBookingType", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = bookingType.ToString()});

            storedProcedureCommand
                .AddParameter(new SqlParameter("@Periods", SqlDbType.NVarChar, 72)
                                  {Direction = ParameterDirection.Input, Value = periods == null ? DBNull.Value : periods});

            storedProcedureCommand
                .AddParameter(new SqlParameter("@Scenario", SqlDbType.NVarChar, 72)
                                  {Direction = ParameterDirection.Input, Value = scenario == null ? DBNull.Value : scenario});

            // This parameter name has no @ prefix, unlike the others in this command.
            storedProcedureCommand.AddParameter(new SqlParameter("Value", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = value});

            RetrieveNoValue(CurrentTransaction, storedProcedureCommand);
        }

        public void InsertAuditEntry(int type, int application, string process, string user, string message)
        {
            var sql = new StringBuilder();
            // An empty or null process or message becomes the SQL keyword NULL; otherwise it is
            // quoted with its single quotes doubled. The user goes through AdjustSqlString
            // instead.
            sql.AppendFormat("INSERT INTO sAudit VALUES(N'{0}',{1},{2},N'{3}',{4},@date,{5})", ObjectId.NewId(), type, application, AdjustSqlString(user),
                             string.IsNullOrEmpty(process) ? "NULL" : "'" + process.Replace("'", "''") + "'", string.IsNullOrEmpty(message) ? "NULL" : "'" + message.Replace("'", "''") + "'");

            try
            {
                var sp = CreateParametrizedCommand(sql.ToString(), true);
                // The timestamp is the client's UTC time, bound as a parameter instead of
                // formatted into the text.
                sp.AddParameter(new SqlParameter("@date", SqlDbType.DateTime) {Direction = ParameterDirection.Input, Value = DateTime.UtcNow});

                RetrieveNoValue(CurrentTransaction, sp, false, true);
            }
            catch (SqlException)
            {
            }
            catch (DatabaseException)
            {
            }
            catch (Exception)
            {
            }
        }

        public void DropAuditEntries(TimeSpan lifetime)
        {
            // Cutoff is now minus the lifetime. For example, a lifetime of 30 days at noon UTC
            // deletes rows stamped before noon 30 days earlier. A zero lifetime deletes every row
            // older than now.
            var time = DateTime.UtcNow - lifetime;

            var cmd = CreateParametrizedCommand("delete from sAudit where Time < @time", true);
            cmd.AddParameter(new SqlParameter("@time", SqlDbType.DateTime) {Direction = ParameterDirection.Input, Value = time});

            RetrieveNoValue(CurrentTransaction, cmd);
        }


        /// <summary>
        /// Writes one row to sAuditEx using the column list from
        /// ConnectorConstants.AuditColumnsList. The values must line up with that list. process
        /// must not be null because Replace is called on it, and additionalData must not be null
        /// because it is enumerated.
        /// </summary>
        public void InsertAuditEntry(string machine, string addressIp, string repoUser, string winUser, DateTime time, ObjectId application, string process, int auditId, ObjectId projectId, List<string> additionalData)
        {
            var sql = new StringBuilder();
            // The slots put winUser before repoUser, the reverse of the parameter order.
            // application is written as an N-literal, and auditId as a bare number.
            sql.AppendFormat("INSERT INTO {0} ({8}) VALUES(N'{1}',N'{2}',N'{3}',N'{4}'," + "@date," + "N'{5}'" + ",N'{6}'" + ",{7}", "sAuditEx",
                             AdjustSqlString(machine), AdjustSqlString(addressIp), AdjustSqlString(winUser), AdjustSqlString(repoUser), application, process.Replace("'", "''"), auditId, ConnectorConstants.AuditColumnsList);

            // A null or empty project id becomes NULL; otherwise the id goes into a quoted
            // literal.
            if (ObjectId.IsNullOrEmpty(projectId))
            {
                sql.Append(",NULL");
            }
            else
            {
                sql.AppendFormat(",'{0}'", projectId);
            }

            // Each extra value adds one column, either NULL for null or empty text, or an
            // N-literal with doubled quotes. For example, ["x", ""] appends ,N'x',NULL before the
            // closing parenthesis.
            foreach (var data in additionalData)
            {
                sql.Append(",");

                if (string.IsNullOrEmpty(data))
                {
                    sql.Append("NULL");
                }
                else
                {
                    sql.AppendFormat("N'{0}'", data.Replace("'", "''"));
                }
            }
            sql.Append(")");

            try
            {
                var sp = CreateParametrizedCommand(sql.ToString(), true);
                sp.AddParameter(new SqlParameter("@date", SqlDbType.DateTime) {Direction = ParameterDirection.Input, Value = DateTime.UtcNow});

                RetrieveNoValue(CurrentTransaction, sp);
            }
            catch (Exception ex)
            {
                // Unlike the first overload, a failure here is reported: any exception becomes an
                // AuditException carrying the original message.
                throw new AuditException(GetType(), "Failed to insert audit entry to the database. Reason: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Starts a transaction and, inside it, asks sfLockTables to lock the named objects.
        /// Duplicate names are removed first; for example A, B, A becomes a list of A and B. An
        /// empty list skips the lock call. A null array throws from Distinct.
        /// </summary>
        public IDbTransaction BeginTransaction(string[] objectNames)
        {
            var transaction = BeginTransaction();

            var objectList = objectNames.Distinct().ToCommaSeparatedList();
            if (objectList.Length > 0)
            {
                var sp = CreateStoredProcedureCommand("sfLockTables");
                sp.AddParameter(new SqlParameter("@sObjects", SqlDbType.VarChar) {Direction = ParameterDirection.Input, Value = objectList});
                // The lock runs in the new transaction, not CurrentTransaction, so the locks
                // belong to the transaction returned to the caller.
                RetrieveNoValue(transaction, sp);
            }

            return transaction;
        }

        public void SetObjectAsInitial(ObjectId objectId, ObjectId objectTypeId)
        {
            // @unset is always false here, so this call only sets the flag.
            var sp = CreateStoredProcedureCommand("sfChangeInitialFlag");
            sp.AddParameter(new SqlParameter("@idObject", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = objectId.ToString()});
            sp.AddParameter(new SqlParameter("@idObjectType", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = objectTypeId.ToString()});
            sp.AddParameter(new SqlParameter("@unset", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = false});

            RetrieveNoValue(CurrentTransaction, sp);
        }

        public void SetObjectAsStatic(ObjectId objectId, ObjectId objectTypeId)
        {
            // Same shape as SetObjectAsInitial, with the static-flag procedure and @unset false.
            var sp = CreateStoredProcedureCommand("sfChangeStaticFlag");
            sp.AddParameter(new SqlParameter("@idObject", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = objectId.ToString()});
            sp.AddParameter(new SqlParameter("@idObjectType", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = objectTypeId.ToString()});
            sp.AddParameter(new SqlParameter("@unset", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = false});

            RetrieveNoValue(CurrentTransaction, sp);
        }

        /// <summary>
        /// Runs the procedure that drops the user's supreme-administrator role assignments and
        /// returns what it reports, one [id, type, stamp time] list per row. Rows whose converted
        /// id is null are removed from the result.
        /// </summary>
        public List<ArrayList> DropUserAssigningsOfSupremeAdministratorRole(ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("sfDropSupAdmAsgn");
            sp.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            return Retrieve(CurrentTransaction, sp, row => new ArrayList
                                                {
                                                    DataConversion.ToObjectId(row[RoleAssigningIdIndex]),
                                                    DataConversion.ToObjectId(row[RoleAssigningTypeIndex]),
                                                    Convert.ToDateTime(row[RoleAssigningStampTimeIndex]),
                                                })
                .Where(list => list[0] != null)
                .ToList();
        }

        /// <summary>
        /// Looks up a process id. The id comes back through a return-value parameter declared as
        /// Char(36).
        /// </summary>
        public ObjectId GetProcess(ObjectId projectId, string processName, int processVersion, ObjectId processKey)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetProcess");

            var returnValParameter = new SqlParameter("RetVal", SqlDbType.Char, 36) {Direction = ParameterDirection.ReturnValue};
            storedProcedureCommand.AddParameter(returnValParameter);

            storedProcedureCommand.AddParameter(new SqlParameter("@ProjectID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = projectId.ToString()});

            // An empty or null name is sent as DBNull, so the procedure sees NULL instead of an
            // empty string.
            storedProcedureCommand
                .AddParameter(new SqlParameter("@ProcessName", SqlDbType.NVarChar)
                                  {Direction = ParameterDirection.Input, Value = string.IsNullOrEmpty(processName) ? DBNull.Value : processName});

            // A version of -1 is sent as NULL; any other value is passed through.
            storedProcedureCommand.AddParameter(new SqlParameter("@ProcessVersion", SqlDbType.Int)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = processVersion == -1 ? DBNull.Value : processVersion
                                                    });

            // A null process key is sent as NULL.
            storedProcedureCommand
                .AddParameter(new SqlParameter("@ProcessKey", SqlDbType.Char, 36)
                                  {Direction = ParameterDirection.Input, Value = processKey == null ? DBNull.Value : processKey.ToString()});


            RetrieveNoValue(CurrentTransaction, storedProcedureCommand);

            return DataConversion.ToObjectId(returnValParameter.Value);
        }

        /// <summary>
        /// Same return-value pattern as GetProcess, with only a project id and a name. The name is
        /// passed as it is, without mapping null or empty to DBNull.
        /// </summary>
        public ObjectId GetLatestProcess(ObjectId projectId, string processName)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetLatestProcess");

            var returnValParameter = new SqlParameter("RetVal", SqlDbType.Char, 36) {Direction = ParameterDirection.ReturnValue};
            storedProcedureCommand.AddParameter(returnValParameter);

            storedProcedureCommand.AddParameter(new SqlParameter("@ProjectID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = projectId.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@ProcessName", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = processName});


            RetrieveNoValue(CurrentTransaction, storedProcedureCommand);

            return DataConversion.ToObjectId(returnValParameter.Value);
        }

        /// <summary>
        /// Reads a bulk load prepared under bulkId by CreateBulk and AddJoinDefinition. sfBulkLoad
        /// returns one result table per object type, and table i is paired with
        /// objectTypesInBulk[i]. Every row is converted by that type's function and passed to
        /// storeDataAction along with the table index. Afterwards the server-side bulk data is
        /// dropped with sfBulkLoadDestroy.
        /// </summary>
        public void LoadDataInBulk(ObjectId bulkId, List<ObjectDescriptor> objectTypesInBulk, Func<ObjectDescriptor, Func<DataRow, ArrayList>> getConvertFunc, Action<ObjectDescriptor, int, ArrayList> storeDataAction)
        {
            var sp = CreateStoredProcedureCommand("sfBulkLoad");
            sp.AddParameter(new SqlParameter("@IDBulkLoad", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = bulkId.ToString()});
            // The whole DataSet is materialized before any row is handed on. If it has fewer
            // tables than objectTypesInBulk has entries, Tables[index] throws.
            var runSql = RetrieveDataSet(CurrentTransaction, sp);

            var index = 0;
            foreach (var objectType in objectTypesInBulk)
            {
                // The converter is fetched once per object type, not once per row.
                var convertFunc = getConvertFunc(objectType);
                foreach (DataRow row in runSql.Tables[index].Rows)
                {
                    var result = convertFunc(row);
                    storeDataAction(objectType, index, result);
                }
                index++;
            }

            // destroy temp tables
            sp = CreateStoredProcedureCommand("sfBulkLoadDestroy");
            // Uses the same bulk id as the load call so that the matching server-side data is
            // removed. It runs only if every row was processed without an exception.
            sp.AddParameter(new SqlParameter("@IDBulkLoad", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = bulkId.ToString()});
            RetrieveNoValue(CurrentTransaction, sp);
        }

        /// <summary>
        /// Turns the procedure's integer return code into CompatibilityErrorType. Enum.ToObject
        /// accepts any integer, so a code the enum does not define still comes back as that number.
        /// </summary>
        public CompatibilityErrorType CheckProjectSoaCompliance(ObjectId projectId)
        {
            var sp = CreateStoredProcedureCommand("sfCheckProjectSoaCompatibility");
            var returnValParameter = new SqlParameter("RetVal", SqlDbType.Int) {Direction = ParameterDirection.ReturnValue};
            sp.AddParameter(returnValParameter);
            sp.AddParameter(new SqlParameter("@IDApp", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = projectId.ToString()});

            RetrieveNoValue(CurrentTransaction, sp);

            return (CompatibilityErrorType) Enum.ToObject(typeof (CompatibilityErrorType), Convert.ToInt32(returnValParameter.Value));
        }

        /// <summary>
        /// Lists object ids for the project and interface version. The call runs without a
        /// transaction and maps the first column.
        /// </summary>
        public List<ObjectId> GetProjectCheckedOutObjects(ObjectId projectId, string interfaceVersion)
        {
            var sp = CreateStoredProcedureCommand("sfDetectAppObjects");
            sp.AddParameter(new SqlParameter("@IDProject", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = projectId.ToString()});
            sp.AddParameter(new SqlParameter("@Version", SqlDbType.NVarChar, 10) {Direction = ParameterDirection.Input, Value = interfaceVersion});

            return Retrieve(null, sp, row => DataConversion.ToObjectId(row[0]));
        }

        public void CancelBookingData(ObjectId applicationBookingDataId, string user, DateTime cancelDate)
        {
            // Marks a booking as cancelled. The user is escaped into a literal and the id is
            // formatted into a quoted literal. CancelDate and StampTime share the one @date
            // parameter, so both get cancelDate.
            var sql = string.Format("UPDATE aBookingData SET Cancelled = 1, CancelDate = @date, CancelUser = '{0}', StampTime = @date where IDBookingData = '{1}'", AdjustSqlString(user), applicationBookingDataId);

            var sp = CreateParametrizedCommand(sql, true);
            sp.AddParameter(new SqlParameter("@date", SqlDbType.DateTime) {Direction = ParameterDirection.Input, Value = cancelDate});

            RetrieveNoValue(CurrentTransaction, sp);
        }

        /// <summary>
        /// Records an administration action through sfProtocolAction. The text is cut to 200, 50
        /// and 2000 characters first. Each record gets a fresh id. Any failure is logged and not
        /// rethrown, so the caller's operation carries on.
        /// </summary>
        public void ProtocolAdministrationAction(ObjectId userId, string actionGroup, string module, string actionDescription)
        {
            try
            {
                actionGroup = actionGroup.Cut(200);
                module = module.Cut(50);
                actionDescription = actionDescription.Cut(2000);

                var sp = CreateStoredProcedureCommand("sfProtocolAction");
                sp.AddParameter(new SqlParameter("sIDProtocol", SqlDbType.Char, 36) { Direction = ParameterDirection.Input, Value = ObjectId.NewId().ToString() });
                sp.AddParameter(new SqlParameter("sGroup", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, Value = actionGroup });
                sp.AddParameter(new SqlParameter("sModule", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, Value = module });
                sp.AddParameter(new SqlParameter("sUser", SqlDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
                sp.AddParameter(new SqlParameter("sDescription", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, Value = actionDescription });

                RetrieveNoValue(CurrentTransaction, sp);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot protocol administration action.");
            }
        }

        #endregion Public Methods

        #region Protected Method

        /// <summary>
        /// Gives the base class a SQL Server replication connection built from the connector and
        /// the lock it passes in.
        /// </summary>
        protected override IReplicationConnect CreateReplicationConnection(DatabaseConnector databaseConnector, IDisposable connectionLock)
        {
            return new SqlReplicationConnect(databaseConnector, connectionLock);
        }

        protected override Exception HandleDbException(DbException exception)
        {
            // The cast assumes every DbException reaching here is a SqlException; any other
            // DbException type causes an InvalidCastException. The factory's result is returned
            // for the caller to throw.
            return SqlRepositoryDatabaseExceptionFactory.Throw(GetType(), (SqlException) exception);
        }

        /// <summary>
        /// Rewrites T-SQL text before execution. Quoted literals after = become Unicode N-literals,
        /// and #NOLOCKHINT# becomes the NoLocking hint. For example, "Name='a'" becomes
        /// "Name=N'a'", "Name = 'a'" becomes "Name =N'a'", and "&gt;='a'" becomes "&gt;=N'a'". Text
        /// that already reads =N' has no match, so running it twice changes nothing more.
        /// </summary>
        protected override string FormatQuery(string sql)
        {
            sql = sql.Replace("='", "=N'");
            sql = sql.Replace("= '", "=N'");
            sql = sql.Replace("=  '", "=N'");
            sql = sql.Replace("#NOLOCKHINT#", NoLocking);
            return sql;
        }

        protected override int? HandleCommandTimeoutException(int commandTimeout, DbException exception, out Exception totThrow)
        {
            var exception2 = (SqlException) exception;
            totThrow = null;
            // Only errors 4 and 233 are considered, and only the first time this instance sees
            // one. Later occurrences return null and keep the original timeout.
            if ((exception2.Number == 4 || exception2.Number == 233) && _getCommandTimeoutRecursionCheck == 0)
            {
                _getCommandTimeoutRecursionCheck++;
                // Returns the timeout from GetCommandTimeout for another attempt. totThrow has
                // already been set to null on every path.
                return GetCommandTimeout();
            }
            return null;
        }

        #endregion Protected Method

        #region Private Methods

        protected override StoredProcedureCommand GetComplexProcedureCommand(string storedProcedureName, ObjectId userId, SpParameter parameter)
        {
            var sp = CreateStoredProcedureCommand(storedProcedureName);

            switch (parameter.Type)
            {
                case StoredProcedureType.Export:
                    // The object-id form of export. ExportWhereUsed below sends the same flags but
                    // selects objects by @Querydef.
                    sp.AddParameter(new SqlParameter("@ID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString()});

                    sp.AddParameter(new SqlParameter("@bRecursive", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Recursive});

                    sp.AddParameter(new SqlParameter("@sParentOperation", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = string.Empty});

                    sp.AddParameter(new SqlParameter("@iPass", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = 0});

                    sp.AddParameter(new SqlParameter("@Comment", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = parameter.Comment});
                    break;

                // The where-used variants send the raw WhereClause as @Querydef. Unlike the
                // definition queries below, it is not rewritten to N-literals.
                case StoredProcedureType.ExportWhereUsed:
                    sp.AddParameter(new SqlParameter("@Querydef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = parameter.WhereClause});

                    sp.AddParameter(new SqlParameter("@bRecursive", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Recursive});

                    sp.AddParameter(new SqlParameter("@sParentOperation", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = string.Empty});
                    
                    sp.AddParameter(new SqlParameter("@iPass", SqlDbType.Int) { Direction = ParameterDirection.Input, Value = 0 });
                    
                    sp.AddParameter(new SqlParameter("@Comment", SqlDbType.NVarChar) { Direction = ParameterDirection.Input, Value = parameter.Comment });
                    break;

                // Delete adds @bSilent and, unlike export, sends no @iPass or @Comment.
                case StoredProcedureType.Delete:
                    sp.AddParameter(new SqlParameter("@ID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString()});

                    sp.AddParameter(new SqlParameter("@bRecursive", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Recursive});

                    sp.AddParameter(new SqlParameter("@bSilent", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Silent});

                    sp.AddParameter(new SqlParameter("@sParentOperation", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = string.Empty});

                    break;

                case StoredProcedureType.DeleteWhereUsed:
                    sp.AddParameter(new SqlParameter("@Querydef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = parameter.WhereClause});

                    sp.AddParameter(new SqlParameter("@bRecursive", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Recursive});

                    sp.AddParameter(new SqlParameter("@bSilent", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Silent});

                    sp.AddParameter(new SqlParameter("@sParentOperation", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = string.Empty});

                    break;

                case StoredProcedureType.GetObjectUses:
                    sp.AddParameter(new SqlParameter("@ID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString()});

                    sp.AddParameter(new SqlParameter("@bRecursive", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Recursive});

                    sp.AddParameter(new SqlParameter("@sParentOperation", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = string.Empty});

                    break;

                case StoredProcedureType.GetObjectWhereUsed:
                    sp.AddParameter(new SqlParameter("@Querydef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = parameter.WhereClause});

                    sp.AddParameter(new SqlParameter("@bRecursive", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Recursive});

                    sp.AddParameter(new SqlParameter("@sParentOperation", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = string.Empty});

                    break;

                // Both labels share one procedure signature, so undelete and purge differ only in
                // the @bUndelete flag computed below.
                case StoredProcedureType.UnDelete:
                case StoredProcedureType.Purge:
                    sp.AddParameter(new SqlParameter("@ID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString()});

                    sp.AddParameter(new SqlParameter("@bRecursive", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Recursive});

                    sp.AddParameter(new SqlParameter("@sParentOperation", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = string.Empty});

                    // Purge -> bUndelete = 0 (unused parameter)
                    // Undelete -> bUndelete = 1 (undelete)
                    sp.AddParameter(new SqlParameter("@bUndelete", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Type == StoredProcedureType.UnDelete});

                    break;

                // Where-used counterpart of the case above. The flag is true only for
                // UndeleteWhereUsed.
                case StoredProcedureType.UndeleteWhereUsed:
                case StoredProcedureType.PurgeWhereUsed:
                    sp.AddParameter(new SqlParameter("@Querydef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = parameter.WhereClause});

                    sp.AddParameter(new SqlParameter("@bRecursive", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Recursive});

                    sp.AddParameter(new SqlParameter("@sParentOperation", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = string.Empty});

                    // Purge -> bUndelete = 0 (unused parameter)
                    // Undelete -> bUndelete = 1 (undelete)
                    sp.AddParameter(new SqlParameter("@bUndelete", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.Type == StoredProcedureType.UndeleteWhereUsed});

                    break;

                // Check sends the lazy-load choice as @bWithLazyFields, a bit, unlike the
                // definition queries, which send an integer @WithLazyFields.
                case StoredProcedureType.Check:
                    sp.AddParameter(new SqlParameter("@ID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString()});

                    sp.AddParameter(new SqlParameter("@bWithLazyFields", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.LazyLoad});

                    break;

                case StoredProcedureType.GetObject:
                case StoredProcedureType.GetObjectForRevert:
                    sp.AddParameter(new SqlParameter("@ID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString()});

                    break;

                // parameter.HistoryId is sent as the version number to read.
                case StoredProcedureType.GetObjectVersion:
                case StoredProcedureType.GetObjectVersionProperty:
                    sp.AddParameter(new SqlParameter("@ID", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString()});

                    sp.AddParameter(new SqlParameter("@iVersion", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = parameter.HistoryId});
                    break;

                // Besides the = rewrites done by FormatQuery, literals passed to Upper, UPPER,
                // Lower and LOWER become N-literals too. For example, "UPPER(Name)=UPPER('ab')"
                // becomes "UPPER(Name)=UPPER(N'ab')". The #NOLOCKHINT# placeholder is also
                // replaced.
                case StoredProcedureType.GetObjectDefinitionStatic:
                case StoredProcedureType.GetObjectDefinitionDynamic:
                    // CA-18601: Update WhereClause for SQL Server
#pragma warning disable 612,618
                    var actualWhereClause = parameter.WhereClause.Replace("='", "=N'");
                    actualWhereClause = actualWhereClause.Replace("= '", "=N'");
                    actualWhereClause = actualWhereClause.Replace("=  '", "=N'");
                    actualWhereClause = actualWhereClause.Replace("Upper('", "Upper(N'");
                    actualWhereClause = actualWhereClause.Replace("UPPER('", "UPPER(N'");
                    actualWhereClause = actualWhereClause.Replace("Lower('", "Lower(N'");
                    actualWhereClause = actualWhereClause.Replace("LOWER('", "LOWER(N'");
                    actualWhereClause = actualWhereClause.Replace("#NOLOCKHINT#", NoLocking);
#pragma warning restore 612,618
                    sp.AddParameter(new SqlParameter("@Querydef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = actualWhereClause});

                    // The enum values travel as their integer values, so their numbering must
                    // match what the procedures expect.
                    sp.AddParameter(new SqlParameter("@WithLazyFields", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = (int) parameter.LoadingType});

                    sp.AddParameter(new SqlParameter("@ReturnType", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = (int) parameter.ReturnType});

                    break;

                // Paged definition query. The order definition gets the same N-literal rewriting
                // as the where clause but no lock-hint replacement.
                case StoredProcedureType.GetObjectDefinitionDynamicPaging:
                    // CA-18601: Update WhereClause & OrderDefinition for SQL Server
#pragma warning disable 612,618
                    var actualWhereClauseD = parameter.WhereClause.Replace("='", "=N'");
                    actualWhereClauseD = actualWhereClauseD.Replace("= '", "=N'");
                    actualWhereClauseD = actualWhereClauseD.Replace("=  '", "=N'");
                    actualWhereClauseD = actualWhereClauseD.Replace("Upper('", "Upper(N'");
                    actualWhereClauseD = actualWhereClauseD.Replace("UPPER('", "UPPER(N'");
                    actualWhereClauseD = actualWhereClauseD.Replace("Lower('", "Lower(N'");
                    actualWhereClauseD = actualWhereClauseD.Replace("LOWER('", "LOWER(N'");
                    actualWhereClauseD = actualWhereClauseD.Replace("#NOLOCKHINT#", NoLocking);

                    var actualOrderDefinition = parameter.OrderDefinition.Replace("='", "=N'");
                    actualOrderDefinition = actualOrderDefinition.Replace("= '", "=N'");
                    actualOrderDefinition = actualOrderDefinition.Replace("=  '", "=N'");
                    actualOrderDefinition = actualOrderDefinition.Replace("Upper('", "Upper(N'");
                    actualOrderDefinition = actualOrderDefinition.Replace("UPPER('", "UPPER(N'");
                    actualOrderDefinition = actualOrderDefinition.Replace("Lower('", "Lower(N'");
                    actualOrderDefinition = actualOrderDefinition.Replace("LOWER('", "LOWER(N'");
#pragma warning restore 612,618

                    sp.AddParameter(new SqlParameter("@Querydef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = actualWhereClauseD});

                    sp.AddParameter(new SqlParameter("@Orderdef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = actualOrderDefinition});

                    sp.AddParameter(new SqlParameter("@WithLazyFields", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = (int) parameter.LoadingType});

                    sp.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = parameter.UserId.ToString()});

                    // Converts a zero-based start to the one-based row the procedure takes. For
                    // example, StartRow 0 sends 1, and with PageSize 50 the second page's StartRow
                    // 50 sends 51.
                    sp.AddParameter(new SqlParameter("@StartRow", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = parameter.StartRow + 1});

                    sp.AddParameter(new SqlParameter("@PageSize", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = parameter.PageSize});

                    // The total row count comes back in this output parameter. Recording its name
                    // below lets the caller find it after execution.
                    sp.AddParameter(new SqlParameter("@RowCount", SqlDbType.Int) {Direction = ParameterDirection.Output});

                    parameter.ObjectCountParameterName = "@RowCount";
                    break;

                case StoredProcedureType.GetObjectPermissions:
                    // CA-18601: Update WhereClause for SQL Server
#pragma warning disable 612,618
                    var actualWhereClausePer = parameter.WhereClause.Replace("='", "=N'");
                    actualWhereClausePer = actualWhereClausePer.Replace("= '", "=N'");
                    actualWhereClausePer = actualWhereClausePer.Replace("=  '", "=N'");
                    actualWhereClausePer = actualWhereClausePer.Replace("Upper('", "Upper(N'");
                    actualWhereClausePer = actualWhereClausePer.Replace("UPPER('", "UPPER(N'");
                    actualWhereClausePer = actualWhereClausePer.Replace("Lower('", "Lower(N'");
                    actualWhereClausePer = actualWhereClausePer.Replace("LOWER('", "LOWER(N'");
                    actualWhereClausePer = actualWhereClausePer.Replace("#NOLOCKHINT#", NoLocking);
#pragma warning restore 612,618

                    // Here the user id goes in as NVarChar, not the Char(36) used elsewhere, and
                    // it comes from parameter.UserId, not the userId argument.
                    sp.AddParameter(new SqlParameter("@sUser", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = parameter.UserId.ToString()});

                    sp.AddParameter(new SqlParameter("@Querydef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = actualWhereClausePer});

                    sp.AddParameter(new SqlParameter("@bAllPermissions", SqlDbType.Bit) {Direction = ParameterDirection.Input, Value = parameter.AllPermissions});

                    break;

                case StoredProcedureType.GetObjectType:
                    // CA-18601: Update WhereClause for SQL Server
#pragma warning disable 612,618
                    var actualWhereClauseT = parameter.WhereClause.Replace("='", "=N'");
                    actualWhereClauseT = actualWhereClauseT.Replace("= '", "=N'");
                    actualWhereClauseT = actualWhereClauseT.Replace("=  '", "=N'");
                    actualWhereClauseT = actualWhereClauseT.Replace("Upper('", "Upper(N'");
                    actualWhereClauseT = actualWhereClauseT.Replace("UPPER('", "UPPER(N'");
                    actualWhereClauseT = actualWhereClauseT.Replace("Lower('", "Lower(N'");
                    actualWhereClauseT = actualWhereClauseT.Replace("LOWER('", "LOWER(N'");
                    actualWhereClauseT = actualWhereClauseT.Replace("#NOLOCKHINT#", NoLocking);
#pragma warning restore 612,618
                    // Object-type queries send only the rewritten where clause and the return
                    // type.
                    sp.AddParameter(new SqlParameter("@Querydef", SqlDbType.NVarChar) {Direction = ParameterDirection.Input, Value = actualWhereClauseT});

                    sp.AddParameter(new SqlParameter("@ReturnType", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = (int) parameter.ReturnType});
                    break;

                // All others
                default:
                    break;
            }

            // The user parameter is added after all type-specific parameters, so it is the final
            // one in the command.
            if (parameter.CanAddArgumentUser)
            {
                sp.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});
            }

            return sp;
        }

        protected override StoredProcedureCommand RetrieveProjectVariableValuesCommand(bool userValues, ObjectId projectOrVariableId, ObjectId idAuthObj, ObjectId reportingId)
        {
            var sp = userValues ? "sfGetProjVarValues" : "sfGetProjVarRoleValues";
            var storedProcedureCommand = CreateStoredProcedureCommand(sp);
            storedProcedureCommand.AddParameter(new SqlParameter("@IdProjectOrVariable", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = projectOrVariableId.ToString()
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@IdAuthObj", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = idAuthObj.ToString()});

            if (!userValues)
            {
                storedProcedureCommand
                    .AddParameter(new SqlParameter("@IdReportingModel", SqlDbType.Char, 36)
                                      {Direction = ParameterDirection.Input, Value = reportingId.ToString()});
            }
            return storedProcedureCommand;
        }

        protected override StoredProcedureCommand RetrieveReportVariableValuesCommand(ObjectId reportOrVariableId, ObjectId idAuthObj)
        {
            // Report variables need only the report-or-variable id and the authorization object.
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetReportVarValues");
            storedProcedureCommand.AddParameter(new SqlParameter("@IdReportOrVariable", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = reportOrVariableId.ToString()});
            storedProcedureCommand.AddParameter(new SqlParameter("@IdAuthObj", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = idAuthObj.ToString()});
            return storedProcedureCommand;
        }

        protected override StoredProcedureCommand RetrieveModelSettingsCommand(bool roleSettings, ObjectId modelId, ObjectId idAuthObj, ObjectId settingId)
        {
            // Role settings come from sfGetRoleSettings; otherwise sfGetUserOrGlobalSettings is
            // used. A null settingId is sent as NULL.
            var sp = roleSettings ? "sfGetRoleSettings" : "sfGetUserOrGlobalSettings";
            var storedProcedureCommand = CreateStoredProcedureCommand(sp);
            storedProcedureCommand.AddParameter(new SqlParameter("@IdCombModel", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = modelId.ToString()});
            storedProcedureCommand.AddParameter(new SqlParameter("@IdAuthObj", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = idAuthObj.ToString()});
            storedProcedureCommand
                .AddParameter(new SqlParameter("@IdSetting", SqlDbType.Char, 36)
                                  {Direction = ParameterDirection.Input, Value = settingId == null ? DBNull.Value : settingId.ToString()});
            return storedProcedureCommand;
        }

        protected override StoredProcedureCommand RetrieveDataSourceSettingsCommand(ObjectId projectOrDataSourceId, ObjectId idAuthObj, ObjectId modelId)
        {
            // Builds the sfGetDataSourceSettings call from the project-or-data-source id, the
            // authorization object and the combined model id.
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetDataSourceSettings");
            storedProcedureCommand.AddParameter(new SqlParameter("@IdProjectOrDataSource", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = projectOrDataSourceId.ToString()
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@IdAuthObj", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = idAuthObj.ToString()});
            storedProcedureCommand.AddParameter(new SqlParameter("@IdCombModel", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = modelId.ToString()});

            return storedProcedureCommand;
        }

        protected override StoredProcedureCommand RetrieveContentConnectionSettingsCommand(ObjectId projectOrConnectionId, ObjectId idAuthObj, ObjectId modelId)
        {
            // Same shape as the data-source settings command, for content connections.
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetContentConnectionSettings");
            storedProcedureCommand.AddParameter(new SqlParameter("@IdProjectOrConnection", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = projectOrConnectionId.ToString()
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@IdAuthObj", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = idAuthObj.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@IdCombModel", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = modelId.ToString()});

            return storedProcedureCommand;
        }

        protected override StoredProcedureCommand RetrieveStorageAliasSettingsCommand(ObjectId projectOrStorageAliasId, ObjectId idAuthObj, ObjectId projectId)
        {
            // Same shape again, keyed by project instead of combined model.
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetStorageAliasSettings");
            storedProcedureCommand.AddParameter(new SqlParameter("@IdProjectOrStorageAlias", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = projectOrStorageAliasId.ToString()
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@IdAuthObj", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = idAuthObj.ToString()});

            storedProcedureCommand.AddParameter(new SqlParameter("@IdProject", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = projectId.ToString()});

            return storedProcedureCommand;
        }

        protected override ObjectId CreateBulk(ObjectId userId, string interfaceVersion, string whereClause)
        {
            // First step of a bulk load: registers it on the server and returns the new bulk id.
            // The where clause is passed as VarChar(8000), so it is sent as non-Unicode text.
            var sp = CreateStoredProcedureCommand("sfBulkLoadCreate");
            sp.AddParameter(new SqlParameter("@UserId", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});
            sp.AddParameter(new SqlParameter("@DbVersion", SqlDbType.VarChar, 30) {Direction = ParameterDirection.Input, Value = interfaceVersion});
            sp.AddParameter(new SqlParameter("@WhereClause", SqlDbType.VarChar, 8000) {Direction = ParameterDirection.Input, Value = whereClause});

            // Takes the first column of the first row. An empty result makes the [0] index throw.
            return Retrieve(CurrentTransaction, sp, row => DataConversion.ToObjectId(row[0]))[0];
        }

        /// <summary>
        /// Adds one object type to a bulk load created by CreateBulk, keyed by the same bulk id.
        /// The enums travel as integers.
        /// </summary>
        protected override void AddJoinDefinition(ObjectId bulkId, ObjectId objectTypeId, string objectName, DataLoadingType loadingType, DataReturnType returnType, BulkLoadJoinType joinType, string joinDefinition)
        {
            var sp = CreateStoredProcedureCommand("sfBulkLoadAddJoin");
            sp.AddParameter(new SqlParameter("@IDBulkLoad", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = bulkId.ToString()});
            sp.AddParameter(new SqlParameter("@IDObjType", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = objectTypeId.ToString()});
            sp.AddParameter(new SqlParameter("@ObjectAlias", SqlDbType.VarChar, 50) {Direction = ParameterDirection.Input, Value = objectName});
            sp.AddParameter(new SqlParameter("@LoadingType", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = (int) loadingType});
            sp.AddParameter(new SqlParameter("@ReturnType", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = (int) returnType});
            sp.AddParameter(new SqlParameter("@JoinType", SqlDbType.Int) {Direction = ParameterDirection.Input, Value = (int) joinType});
            // The object cast lets ?? combine a string with DBNull, so a null join definition is
            // sent as NULL.
            sp.AddParameter(new SqlParameter("@JoinCondition", SqlDbType.VarChar, 8000)
                                {
                                    Direction = ParameterDirection.Input,
                                    Value = (object) joinDefinition ?? DBNull.Value
                                });

            RetrieveNoValue(CurrentTransaction, sp);
        }

        /// <summary>
        /// Maps connection-time SQL errors to specific repository exceptions and returns them for
        /// the caller to throw. Numbers 2 and 17 both yield ServerStoppedException, and the two
        /// authentication numbers differ only in their message.
        /// </summary>
        private Exception HandleInitException(SqlException ex)
        {
            switch (ex.Number)
            {
                case 4060:
                    return new DatabaseNotExistException(GetType(), Strings_Exceptions.Exp_SQLServerDatabaseNotExisting);
                case 2:
                case 17:
                    return new ServerStoppedException(GetType());
                case 18452:
                    return new DatabaseAuthenticationException(GetType(), Strings_Exceptions.Exp_SQLServerAuthentication);
                case 18456:
                    return new DatabaseAuthenticationException(GetType(), Strings_Exceptions.Exp_SQLServerWrongUsernamePassword);
                case 17142:
                    return new ServerPausedException(GetType());
                default:
                    throw SqlRepositoryDatabaseExceptionFactory.Throw(GetType(), ex);
            }
        }

        private ObjectId RegisterInternalUserHelper(IDbTransaction transaction, string userName, string authobjs, ObjectId newObjectId, ObjectId authProviderType)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfGetInternalUserID4");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.NVarChar, 255)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = userName
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@sAuthObj", SqlDbType.NText)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = authobjs
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@sNewID", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = newObjectId.ToString()
                                                    });

            storedProcedureCommand
                .AddParameter(new SqlParameter("@sSSOType", SqlDbType.Char, 36)
                                  {Direction = ParameterDirection.Input, Value = authProviderType.ToString()});

            try
            {
                // The two flags are forwarded to RetrieveScalar, and the scalar is converted to an
                // ObjectId.
                return DataConversion.ToObjectId(RetrieveScalar(transaction, storedProcedureCommand, false, true));
            }
            catch (SqlException ex)
            {
                throw HandleRegisterInternalUserException(ex);
            }
            catch (DatabaseException ex)
            {
                // A DatabaseException carrying a SqlException gets the same mapping as a bare one;
                // without one it is wrapped.
                if (ex.InnerException is SqlException)
                {
                    throw HandleRegisterInternalUserException(ex.InnerException as SqlException);
                }
                throw new RepositoryException(GetType(), ex);
            }
            catch (Exception ex)
            {
                throw new RepositoryException(GetType(), ex);
            }
        }

        /// <summary>
        /// Runs a prebuilt text command for the literal registration forms, with the same exception
        /// mapping as the parameterized helper.
        /// </summary>
        private ObjectId RegisterInternalUserHelper(IDbTransaction transaction, string sql)
        {
            try
            {
                return DataConversion.ToObjectId(RetrieveScalar(transaction, sql, false, true));
            }
            catch (SqlException ex)
            {
                throw HandleRegisterInternalUserException(ex);
            }
            catch (DatabaseException ex)
            {
                if (ex.InnerException is SqlException)
                {
                    throw HandleRegisterInternalUserException(ex.InnerException as SqlException);
                }
                throw new RepositoryException(GetType(), ex);
            }
            catch (Exception ex)
            {
                throw new RepositoryException(GetType(), ex);
            }
        }

        /// <summary>
        /// Returns error 2812 untouched so callers can fall back to another procedure. Every other
        /// number goes through the shared factory.
        /// </summary>
        private Exception HandleRegisterInternalUserException(SqlException ex)
        {
            if (ex.Number == 2812)
            {
                return ex;
            }
            return SqlRepositoryDatabaseExceptionFactory.Throw(GetType(), ex);
        }

        /// <summary>
        /// Parameterized SSO registration for long authorization-id text. It has no auth provider
        /// parameter. A 2812, wrapped or bare, leaves as a bare SqlException so
        /// RegisterInternalSsoUser can swallow it and fall back.
        /// </summary>
        private ObjectId RegisterInternalSsoUserHelper(IDbTransaction transaction, string userName, string authObjIDs, ObjectId newObjectId)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand("sfSetInternalSsoUserID3");

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.NVarChar, 255)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = userName
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@sAuthObjID", SqlDbType.NText)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = authObjIDs
                                                    });

            storedProcedureCommand.AddParameter(new SqlParameter("@sNewID", SqlDbType.Char, 36)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = newObjectId.ToString()
                                                    });

            try
            {
                return DataConversion.ToObjectId(RetrieveScalar(transaction, storedProcedureCommand, false, true));
            }
            catch (DatabaseException ex)
            {
                if (ex.InnerException is SqlException)
                {
                    var sqlException = ex.InnerException as SqlException;
                    if (sqlException.Number == 2812)
                    {
                        // Throws the inner SqlException itself, not the wrapper, because
                        // RegisterInternalSsoUser only checks bare SqlExceptions for 2812 when
                        // they come from this helper.
                        throw sqlException;
                    }
                    throw SqlRepositoryDatabaseExceptionFactory.Throw(GetType(), sqlException);
                }
                throw new RepositoryException(GetType(), ex);
            }
            catch (SqlException ex)
            {
                if (ex.Number == 2812)
                {
                    throw;
                }
                throw SqlRepositoryDatabaseExceptionFactory.Throw(GetType(), ex);
            }
            catch (Exception ex)
            {
                throw new RepositoryException(GetType(), ex);
            }
        }

        /// <summary>
        /// Doubles every single quote, then turns each run of four quotes back into two. For
        /// example, O'Brien becomes O''Brien, and a''b becomes a''''b after the first step and a''b
        /// after the second. A null input comes back as null.
        /// </summary>
        private string AdjustSqlString(string sql)
        {
            string str = sql;
            if (str != null)
            {
                str = str.Replace("'", "''");
                str = str.Replace("''''", "''");
            }
            return str;
        }

        /// <summary>
        /// Runs an insert or update procedure for the first row of dataObject and returns the first
        /// converted result row, or null if there is none. Certain duplicate-key errors on types in
        /// _listUniques cause one more call with createUniqueName true. Because that call passes
        /// true, a second duplicate error is thrown instead of retried again.
        /// </summary>
        private ArrayList CallInsertOrUpdateSp(IDbTransaction transaction, string storProcName, ref DataTable dataObject, bool createUniqueName, bool? updateLazyProperties, ObjectId userId, bool? immediateCheckin, Func<DataRow, ArrayList> rowConverter)
        {
            ArrayList arrayList = null;
            try
            {
                try
                {
                    // Column parameters come from the table and control parameters from the
                    // arguments. The two flags passed to Retrieve are the same as those used in
                    // the registration helpers.
                    var commandParameter = CreateSqlCommand(storProcName, dataObject, createUniqueName, updateLazyProperties, userId, immediateCheckin);

                    var list = Retrieve(transaction, commandParameter, rowConverter, false, true);

                    return list != null && list.Count > 0 ? list[0] : null;
                }
                catch (SqlException ex)
                {
                    // Either throws or returns; returning means the error qualifies for the
                    // unique-name retry on the next line.
                    HandleInsertOrUpdateException(ex, storProcName, createUniqueName);

                    arrayList = CallInsertOrUpdateSp(transaction, storProcName, ref dataObject, true, updateLazyProperties, userId, immediateCheckin, rowConverter);
                }
                catch (DatabaseException ex)
                {
                    // A wrapped SqlException goes through the same deadlock and retry check as a
                    // bare one.
                    if (ex.InnerException is SqlException)
                    {
                        HandleInsertOrUpdateException(ex.InnerException as SqlException, storProcName, createUniqueName);

                        arrayList = CallInsertOrUpdateSp(transaction, storProcName, ref dataObject, true, updateLazyProperties, userId, immediateCheckin, rowConverter);
                    }
                    else
                    {
                        throw new RepositoryException(GetType(), ex);
                    }
                }
                catch (Exception ex)
                {
                    throw new RepositoryException(GetType(), ex);
                }
            }
            finally
            {
                // Each call level resets the counter on the way out, including the nested retry.
                // The cap of 100 therefore applies within a single call chain.
                _countRecursionsCallVoidSp = 0;
            }
            return arrayList;
        }

        /// <summary>
        /// Decides how a failed insert or update is handled. A deadlock anywhere in the error
        /// collection throws DatabaseDeadlockException. Error 2627 without createUniqueName, on a
        /// type listed in _listUniques and under 100 retries, returns so the caller can retry.
        /// Every other case throws through the shared factory.
        /// </summary>
        private void HandleInsertOrUpdateException(SqlException ex, string storProcName, bool createUniqueName)
        {
            if (ex.Errors.Cast<SqlError>().Any(err => err.Number == 1205))
            {
                // Transaction (Process ID %d) was deadlocked on %.*ls resources with
                // another process and has been chosen as the deadlock victim. Rerun
                // the transaction.
                throw new DatabaseDeadlockException(GetType(), ex);
            }

            // Strips the first two and last two characters of the procedure name to get the key
            // checked in _listUniques; for example, abThingcd gives Thing. A name shorter than
            // four characters makes Substring throw.
            var str = storProcName.Substring(2, storProcName.Length - 4);
            // The counter is checked and raised only on this path, so other errors do not use up
            // the retry allowance.
            if (!createUniqueName && ex.Number == 2627 && _listUniques.ContainsKey(str) && _countRecursionsCallVoidSp < 100)
            {
                _countRecursionsCallVoidSp++;
                return;
            }
            throw SqlRepositoryDatabaseExceptionFactory.Throw(GetType(), ex);
        }

        /// <summary>
        /// Builds one input parameter, named "@" plus the column name, from each column of the
        /// first row of dataObject. Other rows are ignored, and an empty table makes Rows[0] throw.
        /// Columns whose type matches none of the listed ones get no parameter. Fixed control
        /// parameters follow the column parameters.
        /// </summary>
        private StoredProcedureCommand CreateSqlCommand(string storProcName, DataTable dataObject, bool createUniqueName, bool? updateLazyProperties, ObjectId userId, bool? immediateCheckin)
        {
            var storedProcedureCommand = CreateStoredProcedureCommand(storProcName);
            var row = dataObject.Rows[0];
            SqlParameter sqlParameter1 = null;

            foreach (DataColumn column in dataObject.Columns)
            {
                sqlParameter1 = null;
                // Holds the upper-case column name despite its name, so the stamp column check
                // below ignores case.
                var lower = column.ColumnName.ToUpperInvariant();
                // The three stamp columns are not sent, whatever their case in the table.
                if (lower != "STAMPSTATUS" && lower != "STAMPACTOR" && lower != "STAMPTIME")
                {
                    if (column.DataType != typeof (DBNull))
                    {
                        if (column.DataType == typeof (Guid) || column.DataType == typeof (ObjectId))
                        {
                            sqlParameter1 = new SqlParameter("@" + column.ColumnName, SqlDbType.Char, 36)
                                                {
                                                    Direction = ParameterDirection.Input,
                                                };

                            // A null id is sent as DBNull; otherwise the id's text goes into the
                            // Char(36) parameter.
                            if (row[column.ColumnName] is DBNull)
                            {
                                sqlParameter1.Value = DBNull.Value;
                            }
                            else
                            {
                                sqlParameter1.Value = row[column.ColumnName].ToString();
                            }
                        }
                        else if (column.DataType == typeof (string))
                        {
                            // Text over 2000 characters is sent as NText, shorter text as
                            // NVarChar. A DBNull value prints as an empty string, so it takes the
                            // NVarChar branch and is sent as DBNull.
                            sqlParameter1 = row[column.ColumnName].ToString().Length > 2000 ? new SqlParameter("@" + column.ColumnName, SqlDbType.NText) : new SqlParameter("@" + column.ColumnName, SqlDbType.NVarChar);

                            sqlParameter1.Value = row[column.ColumnName];
                            sqlParameter1.Direction = ParameterDirection.Input;
                        }
                        else if (column.DataType == typeof (bool))
                        {
                            sqlParameter1 = new SqlParameter("@" + column.ColumnName, SqlDbType.Bit)
                                                {
                                                    Direction = ParameterDirection.Input,
                                                    Value = row[column.ColumnName]
                                                };
                        }
                        else if (column.DataType == typeof (decimal) || column.DataType == typeof (int))
                        {
                            // Decimal columns are sent with SqlDbType.Int as well as int columns.
                            sqlParameter1 = new SqlParameter("@" + column.ColumnName, SqlDbType.Int)
                                                {
                                                    Direction = ParameterDirection.Input,
                                                    Value = row[column.ColumnName]
                                                };
                        }
                        else if (column.DataType == typeof (long))
                        {
                            sqlParameter1 = new SqlParameter("@" + column.ColumnName, SqlDbType.BigInt)
                                                {
                                                    Direction = ParameterDirection.Input,
                                                    Value = row[column.ColumnName]
                                                };
                        }
                        else if (column.DataType == typeof(double))
                        {
                            // double maps to SQL float, and byte arrays further down map to the
                            // Image type.
                            sqlParameter1 = new SqlParameter("@" + column.ColumnName, SqlDbType.Float)
                                                {
                                                    Direction = ParameterDirection.Input,
                                                    Value = row[column.ColumnName]
                                                };
                        }
                        else if (column.DataType == typeof(DateTime))
                        {
                            sqlParameter1 = new SqlParameter("@" + column.ColumnName, SqlDbType.DateTime)
                                                {
                                                    Direction = ParameterDirection.Input,
                                                    Value = row[column.ColumnName]
                                                };
                        }
                        else if (column.DataType == typeof(byte[]))
                        {
                            sqlParameter1 = new SqlParameter("@" + column.ColumnName, SqlDbType.Image)
                                                {
                                                    Direction = ParameterDirection.Input,
                                                    Value = row[column.ColumnName]
                                                };
                        }
                    }
                    if (sqlParameter1 != null)
                    {
                        storedProcedureCommand.AddParameter(sqlParameter1);
                    }
                }
            }

            // After the columns come @bCreateUniqueName, then @bUpdateLazyProperties only when
            // given (the update path), then @sUser, then @bImmediateCheckin only when given (the
            // insert path).
            storedProcedureCommand.AddParameter(new SqlParameter("@bCreateUniqueName", SqlDbType.Bit)
                                                    {
                                                        Direction = ParameterDirection.Input,
                                                        Value = createUniqueName
                                                    });

            if (updateLazyProperties.HasValue)
            {
                storedProcedureCommand.AddParameter(new SqlParameter("@bUpdateLazyProperties", SqlDbType.Bit)
                                                        {
                                                            Direction = ParameterDirection.Input,
                                                            Value = updateLazyProperties.Value
                                                        });
            }

            storedProcedureCommand.AddParameter(new SqlParameter("@sUser", SqlDbType.Char, 36) {Direction = ParameterDirection.Input, Value = userId.ToString()});

            if (immediateCheckin.HasValue)
            {
                storedProcedureCommand.AddParameter(new SqlParameter("@bImmediateCheckin", SqlDbType.Bit)
                                                        {
                                                            Direction = ParameterDirection.Input,
                                                            Value = immediateCheckin.Value
                                                        });
            }

            return storedProcedureCommand;
        }

        #endregion Private Methods
    }
}
