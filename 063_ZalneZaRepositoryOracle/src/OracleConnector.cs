/*
 * Implements the repository's database connector for Oracle on top of DatabaseConnectorBase. Most
 * members follow one pattern: build a StoredProcedureCommand from a package and a procedure name,
 * add OracleParameters with fixed names and types, run it through the base's RetrieveNoValue,
 * Retrieve or RetrieveDataTable, then read an output, a return value or a ref-cursor result. A few
 * members instead build literal SQL and double single quotes inside the text values. Many calls
 * that change data pass CurrentTransaction, while many permission and lookup reads pass null.
 * InitConnectorObjects fills two property-key sets that CreateSqlCommand later uses to type string
 * columns for insert and update procedures, so it has to run before those calls. Oracle errors are
 * mapped through OracleRepositoryDatabaseExceptionFactory, or through HandleInitException while
 * initialising.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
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
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using ZalneZa.Repository.Resources;
using IDbTransaction = ZalneZa.Repository.Connector.IDbTransaction;
using CompatibilityErrorType = ZalneZa.Repository.Common.Metadata.Administration.CompatibilityErrorType;
using ObjectDescriptor = ZalneZa.Repository.Common.Metadata.ObjectDescriptor;

namespace ZalneZa.Repository.Oracle
{
    /// <summary>
    /// Sealed Oracle connector that takes its connection, transaction and retrieval plumbing from
    /// DatabaseConnectorBase with ProviderType.Oracle. It implements IDatabaseConnector partly
    /// through public members and partly through the explicit forwarding members at the end.
    /// </summary>
    internal sealed class OracleConnector : DatabaseConnectorBase, IDatabaseConnector
    {
        #region Constants
        #region Indexes
        // ReSharper disable InconsistentNaming
        private const int PermissionsIdIndex = 1;
        /// <summary>
        /// Column 0 is read instead for the role variants (modelrolepermissions,
        /// reportrolepermissions, dashboardrolepermissions) and for getrolepermmappings.
        /// </summary>
        private const int RolePermissionMappingIndex = 0;
        /// <summary>
        /// Positions 0, 1 and 2 of each DropSupAdmAsgn cursor row are read, in that order, into a
        /// user id, an assign type id and a stamp time by
        /// DropUserAssigningsOfSupremeAdministratorRole.
        /// </summary>
        private const int RoleAssigningIdIndex = 0;
        private const int RoleAssigningTypeIndex = 1;
        private const int RoleAssigningStampTimeIndex = 2;
        #endregion
        #endregion

        #region Fields

        /// <summary>
        /// Holds keys of the form SHORTNAME:PROPNAME, upper-cased, for object properties flagged
        /// IsBoolean='1'. InitConnectorObjects fills it and CreateSqlCommand checks it, so matching
        /// string columns are sent as a one-character '1' or '0'. Nothing here clears the set, and
        /// the HashSet absorbs repeated keys.
        /// </summary>
        private readonly HashSet<string> _booleans = new HashSet<string>();
        /// <summary>
        /// Uses the same key form for properties flagged IsLargeText='1'; CreateSqlCommand sends
        /// matching string columns as CLOB parameters. This set is checked before _booleans, so a
        /// key present in both is treated as large text.
        /// </summary>
        private readonly HashSet<string> _xmls = new HashSet<string>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Passes the connection string and flags straight to the base with ProviderType.Oracle.
        /// Both property sets stay empty until InitConnectorObjects runs.
        /// </summary>
        public OracleConnector(string connection, bool keepSingleConnection, ITransactionProvider transactionProvider)
            : base(connection, ProviderType.Oracle, keepSingleConnection, transactionProvider)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Joins the banner column of every row from sys.v_$version with ';' between entries, so
        /// rows A and B give "A;B". A null table, or one with no columns, gives null; a table that
        /// has columns but no rows gives an empty string. The query runs with no transaction.
        /// </summary>
        public string ProviderInformation
        {
            get
            {
                using (DataTable tab = RunSql(null, "select banner from sys.v_$version"))
                {
                    if (tab != null && tab.Columns.Count > 0)
                    {
                        var builer = new StringBuilder();
                        foreach (DataRow row in tab.Rows)
                        {
                            if (builer.Length > 0)
                            {
                                builer.Append(";");
                            }
                            // row[0] goes through StringBuilder.Append(object), so a DBNull cell
                            // adds its empty text instead of failing.
                            builer.Append(row[0]);
                        }
                        return builer.ToString();
                    }
                }

                return null;
            }
        }

        #region Implementation of IDatabaseConnector

        /// <summary>
        /// Oracle gets no locking hint. GetComplexProcedureCommand puts this empty string in place
        /// of the #NOLOCKHINT# marker in where clauses, so the marker simply disappears.
        /// </summary>
        public override string NoLocking
        {
            get { return string.Empty; }
        }

        public override DateTime DbDate
        {
            get
            {
                // SYS_EXTRACT_UTC converts the server's current timestamp to UTC, whatever the
                // server's own time zone.
                using (DataTable tab = RunSql(CurrentTransaction, "select CAST(SYS_EXTRACT_UTC(SYSTIMESTAMP) AS DATE) from dual"))
                {
                    // The query runs inside CurrentTransaction, and the CAST to DATE drops
                    // fractional seconds. If no row comes back, the client's own DateTime.UtcNow
                    // is returned instead, so the value can come from either machine's clock.
                    if (tab.Rows.Count > 0)
                    {
                        // The direct cast to DateTime needs the provider to hand the DATE column
                        // back as a .NET DateTime.
                        return (DateTime)tab.Rows[0][0];
                    }
                }

                return DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Returns the session's current schema name. The direct cast throws when the scalar is not
        /// a string, whereas ServerName's 'as' cast gives null in that case.
        /// </summary>
        public override string DbName
        {
            get { return (string)RunSqlScalar(null, "SELECT SYS_CONTEXT('USERENV', 'CURRENT_SCHEMA') as SCHEMANAME FROM DUAL"); }
        }

        /// <summary>
        /// Returns the DB_NAME value of the USERENV context, or null when the scalar is not a
        /// string.
        /// </summary>
        public override string ServerName
        {
            get { return RunSqlScalar(null, "SELECT SYS_CONTEXT ('USERENV', 'DB_NAME') FROM DUAL") as string; }
        }

        #endregion


        #endregion

        #region Public methods

        /// <summary>
        /// Reads protocol rows from sProtocol, ordered by Time and then Module. With null or empty
        /// modules no where clause is built and every row comes back. Otherwise each module name
        /// has its single quotes doubled (a'b becomes a''b) before ToCommaSeparatedList is given
        /// the quote character as prefix and suffix to build the IN list.
        /// </summary>
        public DataTable SelectProtocols(string[] modules)
        {
            var whereClause = string.Empty;
            if (modules != null && modules.Length > 0)
            {
                whereClause = string.Format("where Module in ({0})", modules.Select(module => module == null ? null : module.Replace("'", "''")).ToCommaSeparatedList("'", "'"));
            }

            // USER is quoted because it is an Oracle reserved word. The #NOLOCKHINT# marker stays
            // in the text; this connector's FormatQuery replaces that marker with nothing, as
            // NoLocking does for where clauses.
            string sql = string.Format("select Action, Module, \"USER\", Time, Status from sProtocol {0} {1} order by Time, Module", "#NOLOCKHINT#", whereClause);
            return RunSql(sql);
        }

        /// <summary>
        /// Runs the base initialisation and turns every failure into a repository exception. A raw
        /// OracleException, or one carried as the inner exception of a DatabaseException, goes
        /// through HandleInitException, which maps known connection and logon error numbers to
        /// specific exception types. Anything else is wrapped in a RepositoryException that carries
        /// this type.
        /// </summary>
        public override void Init()
        {
            try
            {
                base.Init();
            }
            catch (OracleException ex)
            {
                // HandleInitException throws on its own for unlisted error numbers, so in that
                // case its exception leaves here instead of a returned one.
                throw HandleInitException(ex);
            }
            catch (DatabaseException ex)
            {
                if (ex.InnerException is OracleException)
                {
                    throw HandleInitException(ex.InnerException as OracleException);
                }

                // A DatabaseException without an Oracle inner exception is wrapped whole rather
                // than unwrapped.
                throw new RepositoryException(GetType(), ex);
            }
            catch (Exception ex)
            {
                throw new RepositoryException(GetType(), ex);
            }
        }

        /// <summary>
        /// Calls dwretrieval.setregappuser inside CurrentTransaction. The user id goes in as text
        /// and all application ids are folded into one comma-separated Varchar2 value, so the
        /// procedure receives the whole list in a single call.
        /// </summary>
        public void RegisterApplicationInternalUser(ObjectId internalUserId, IEnumerable<ObjectId> applicationIDs)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwretrieval", "setregappuser");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = internalUserId.ToString() });            
            command.AddParameter(new OracleParameter("pRegApps", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = applicationIDs.ToCommaSeparatedList() });
            RetrieveNoValue(CurrentTransaction, command, true, true);
        }

        /// <summary>
        /// First tries getinternaluserid3, which takes an extra pSSOType argument. If that call
        /// fails with Oracle error 6550, the PL/SQL compilation error raised for example when a
        /// call does not match the procedure's signature, it retries with getinternaluserid2
        /// without that argument. RegisterInternalUserHelper rethrows 6550 as a raw
        /// OracleException, which is what this catch matches, and maps other errors itself.
        /// </summary>
        public ObjectId RegisterInternalUser(string userName, string authobjs, ObjectId newObjectId, ObjectId authProviderType)
        {
            try
            {
                return RegisterInternalUserHelper(CurrentTransaction, userName, authobjs, newObjectId, authProviderType, false);
            }
            catch (OracleException e)
            {
                if (e.Number == 6550) // PLS-6550 SSO
                {
                    // A 6550 raised by this fallback call is not caught again and leaves this
                    // method as a raw OracleException.
                    return RegisterInternalUserHelper(CurrentTransaction, userName, authobjs, newObjectId, authProviderType, true);
                }

                // Any other OracleException that reaches this point is mapped by HandleDbException
                // and thrown.
                throw HandleDbException(e);
            }
        }

        /// <summary>
        /// Calls dwretrieval.getofficialuserid2 inside CurrentTransaction. Ids go in as
        /// 36-character CHAR text; the identifier, display name and authorization object name go in
        /// as Varchar2. The resulting user id comes back through the 100-character pResult output
        /// and is parsed into an ObjectId.
        /// </summary>
        public ObjectId RegisterOfficialUser(string identifier, string userName, ObjectId newObjectId, ObjectId authObjType, string authObjName,
                                             ObjectId ssoType, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwretrieval", "getofficialuserid2");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = identifier });
            command.AddParameter(new OracleParameter("pName", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = userName });
            command.AddParameter(new OracleParameter("pAuthType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = authObjType.ToString() });
            command.AddParameter(new OracleParameter("pInternalUserID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pNewID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = newObjectId.ToString() });
            command.AddParameter(new OracleParameter("pSSOType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = ssoType.ToString() });
            command.AddParameter(new OracleParameter("pAuthTypeName", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = authObjName });
            // An output Varchar2 parameter needs a size; 100 characters leaves room for a
            // 36-character id.
            var parameterResult = new OracleParameter("pResult", OracleDbType.Varchar2, 100) { Direction = ParameterDirection.Output };
            command.AddParameter(parameterResult);
            RetrieveNoValue(CurrentTransaction, command, true, true);
            return new ObjectId(parameterResult.Value.ToString());
        }

        /// <summary>
        /// Calls the same getinternaluserid3 procedure as the first attempt in
        /// RegisterInternalUserHelper, but sends the given id as both pUser and pNewID and has no
        /// fallback for error 6550. The returned pResult text becomes the ObjectId.
        /// </summary>
        public ObjectId RegisterInternalAuthorizationObject(ObjectId id, string authObjs, ObjectId authProviderType)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwretrieval", "getinternaluserid3");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = id.ToString() });
            command.AddParameter(new OracleParameter("pAuthObjs", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = authObjs });
            command.AddParameter(new OracleParameter("pNewID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = id.ToString() });
            command.AddParameter(new OracleParameter("pSSOType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = authProviderType.ToString() });
            var parameterResult = new OracleParameter("pResult", OracleDbType.Varchar2, 100) { Direction = ParameterDirection.Output };
            command.AddParameter(parameterResult);
            RetrieveNoValue(CurrentTransaction, command, true, true);
            return new ObjectId(parameterResult.Value.ToString());
        }

        /// <summary>
        /// Calls setinternalssouserid2 inside CurrentTransaction with the user name, the
        /// authorization object ids and the proposed new id, then parses pResult into an ObjectId.
        /// </summary>
        public ObjectId RegisterInternalSsoUser(string userName, string authobjIDs, ObjectId newObjectId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwretrieval", "setinternalssouserid2");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = userName });
            command.AddParameter(new OracleParameter("pAuthObjs", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = authobjIDs });
            command.AddParameter(new OracleParameter("pNewID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = newObjectId.ToString() });
            var parameterResult = new OracleParameter("pResult", OracleDbType.Varchar2, 100) { Direction = ParameterDirection.Output };
            command.AddParameter(parameterResult);
            RetrieveNoValue(CurrentTransaction, command, true, true);
            return new ObjectId(parameterResult.Value.ToString());
        }

        /// <summary>
        /// Loads two lookup sets from the metadata tables sObjType and sObjProp: one entry per
        /// property flagged as large text and one per property flagged as boolean. Each entry is
        /// 'ShortName:Name' upper-cased, so type short name Rep with property Body gives REP:BODY.
        /// CreateSqlCommand builds the same key from a procedure name and a column name, so this
        /// has to run before inserts and updates if those columns are to go out as CLOB or flag
        /// parameters. Both queries run without a transaction.
        /// </summary>
        public void InitConnectorObjects(string objectVersion)
        {
            string sql = "select sObjType.ShortName, sObjProp.Name from sObjType, sObjProp where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsLargeText ='1')";
            using (DataTable tab = RunSql(null, sql))
            {
                // The two cells are concatenated through string plus object, so a DBNull cell
                // contributes an empty part and can give a key such as 'REP:'.
                for (int i = 0; i < tab.Rows.Count; i++)
                {
                    string s = tab.Rows[i][0] + ":" + tab.Rows[i][1];
                    s = s.ToUpper();
                    _xmls.Add(s);
                }
            }
            // The boolean query mirrors the large-text one; a property flagged both ways lands in
            // both sets.
            sql = "select sObjType.ShortName, sObjProp.Name from sObjType, sObjProp where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsBoolean='1')";
            using (DataTable tab = RunSql(null, sql))
            {
                for (int i = 0; i < tab.Rows.Count; i++)
                {
                    string s = tab.Rows[i][0] + ":" + tab.Rows[i][1];
                    s = s.ToUpper();
                    _booleans.Add(s);
                }
            }
        }

        /// <summary>
        /// Runs dwRetrieval.permissions for the user and permission type outside any transaction,
        /// and reads column 1 (PermissionsIdIndex) of each ref-cursor row as an ObjectId.
        /// </summary>
        public List<ObjectId> Permissions(ObjectId permissionTypeId, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "permissions");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pPermissionType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionTypeId.ToString() });
            // The RefCursor output carries the result rows, and each row is handed to the
            // converter lambda below.
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Calls the haspermission function. Its Int32 return-value parameter is added first, ahead
        /// of the inputs. Any value above zero counts as granted, so 1 or 2 give true and 0 or a
        /// negative number give false.
        /// </summary>
        public bool HasPermission(ObjectId permissionId, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "haspermission");
            var paramResult = new OracleParameter("pResult", OracleDbType.Int32) { Direction = ParameterDirection.ReturnValue };
            command.AddParameter(paramResult);
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pPermission", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionId.ToString() });
            RetrieveNoValue(null, command, true, true);

            // The value is converted through its text form, which turns the provider's numeric
            // type held in the parameter into a plain int.
            return Convert.ToInt32(paramResult.Value.ToString()) > 0;
        }

        /// <summary>
        /// Works like Permissions, but calls ssopermissions, which takes only the user; the id is
        /// again read from column 1.
        /// </summary>
        public List<ObjectId> SsoPermissions(ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "ssopermissions");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Same shape as HasPermission, against hasssopermission: a positive return value means the
        /// user holds the permission.
        /// </summary>
        public bool HasSsoPermission(ObjectId permissionId, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "hasssopermission");
            var paramResult = new OracleParameter("pResult", OracleDbType.Int32) { Direction = ParameterDirection.ReturnValue };
            command.AddParameter(paramResult);
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pPermission", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionId.ToString() });
            RetrieveNoValue(null, command, true, true);

            return Convert.ToInt32(paramResult.Value.ToString()) > 0;
        }

        /// <summary>
        /// Lists permissions of one permission type on a model for userId, with actorId sent as a
        /// separate pActor argument. The ids come from column 1 of the cursor rows.
        /// </summary>
        public List<ObjectId> ModelPermissions(ObjectId modelId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "modelpermissions");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pActor", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = actorId.ToString() });
            command.AddParameter(new OracleParameter("pModel", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = modelId.ToString() });
            command.AddParameter(new OracleParameter("pPermissionType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionTypeId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Role-side counterpart for models. whatIf travels as the character '1' or '0' in a
        /// one-character CHAR, and the id is read from column 0 instead of column 1.
        /// </summary>
        public List<ObjectId> ModelRolePermissions(ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "modelrolepermissions");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pRole", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = roleId.ToString() });
            command.AddParameter(new OracleParameter("pPermissionType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionTypeId.ToString() });
            command.AddParameter(new OracleParameter("pWhatIf", OracleDbType.Char, 1) { Direction = ParameterDirection.Input, Value = whatIf ? '1' : '0' });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[RolePermissionMappingIndex]));
        }

        /// <summary>
        /// Returns whole cursor rows, converted by DataTableConvertor.DefaultConvertor, instead of
        /// picking one id column.
        /// </summary>
        public List<ArrayList> ModelRoles(ObjectId modelId, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "modelroles");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pModel", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = modelId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, DataTableConvertor.DefaultConvertor);
        }

        /// <summary>
        /// Scoped like HasPermission but with the model id added; it is true only when the function
        /// returns a positive number.
        /// </summary>
        public bool HasModelPermission(ObjectId modelId, ObjectId permissionId, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "hasmodelpermission");
            var paramResult = new OracleParameter("pResult", OracleDbType.Int32) { Direction = ParameterDirection.ReturnValue };
            command.AddParameter(paramResult);
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pModel", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = modelId.ToString() });
            command.AddParameter(new OracleParameter("pPermission", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionId.ToString() });
            RetrieveNoValue(null, command, true, true);

            return Convert.ToInt32(paramResult.Value.ToString()) > 0;
        }

        /// <summary>
        /// Same argument pattern as ModelPermissions, with the report id in pReport; ids are read
        /// from column 1.
        /// </summary>
        public List<ObjectId> ReportPermissions(ObjectId reportId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "reportpermissions");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pActor", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = actorId.ToString() });
            command.AddParameter(new OracleParameter("pReport", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = reportId.ToString() });
            command.AddParameter(new OracleParameter("pPermissionType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionTypeId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// Same pattern as ModelRolePermissions for reports: whatIf goes as '1' or '0' and ids come
        /// from column 0.
        /// </summary>
        public List<ObjectId> ReportRolePermissions(ObjectId reportId, ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "reportrolepermissions");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pRole", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = roleId.ToString() });
            command.AddParameter(new OracleParameter("pReport", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = reportId.ToString() });
            command.AddParameter(new OracleParameter("pPermissionType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionTypeId.ToString() });
            command.AddParameter(new OracleParameter("pWhatIf", OracleDbType.Char, 1) { Direction = ParameterDirection.Input, Value = whatIf ? '1' : '0' });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[RolePermissionMappingIndex]));
        }

        /// <summary>
        /// Same pattern as ModelRolePermissions for dashboards, with the dashboard id in pDashboard
        /// and ids read from column 0.
        /// </summary>
        public List<ObjectId> DashboardRolePermissions(ObjectId dashboardId, ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "dashboardrolepermissions");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pRole", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = roleId.ToString() });
            command.AddParameter(new OracleParameter("pDashboard", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = dashboardId.ToString() });
            command.AddParameter(new OracleParameter("pPermissionType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionTypeId.ToString() });
            command.AddParameter(new OracleParameter("pWhatIf", OracleDbType.Char, 1) { Direction = ParameterDirection.Input, Value = whatIf ? '1' : '0' });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[RolePermissionMappingIndex]));
        }

        /// <summary>
        /// Same pattern as ModelPermissions for dashboards, with actorId in pActor and ids read
        /// from column 1.
        /// </summary>
        public List<ObjectId> DashboardPermissions(ObjectId dashboardId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "dashboardpermissions");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pActor", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = actorId.ToString() });
            command.AddParameter(new OracleParameter("pDashboard", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = dashboardId.ToString() });
            command.AddParameter(new OracleParameter("pPermissionType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionTypeId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[PermissionsIdIndex]));
        }

        /// <summary>
        /// mode is passed through unchanged as an Int32, and getrolepermmappings decides what it
        /// selects. Ids come from column 0 of each cursor row.
        /// </summary>
        public List<ObjectId> GetRolePermissionMappings(int mode, ObjectId permissionType, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "getrolepermmappings");
            command.AddParameter(new OracleParameter("pMode", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = mode });
            command.AddParameter(new OracleParameter("pPermissionType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = permissionType.ToString() });
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[RolePermissionMappingIndex]));
        }

        /// <summary>
        /// Calls selecthistory for tableName at the given date and returns its Int32 output. The
        /// date goes in as an OracleDate, which keeps whole seconds only, and the call runs without
        /// a transaction.
        /// </summary>
        public int SelectHistory(string tableName, DateTime date)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "selecthistory");
            command.AddParameter(new OracleParameter("pTableName", OracleDbType.Char, 100) { Direction = ParameterDirection.Input, Value = tableName });
            command.AddParameter(new OracleParameter("pDate", OracleDbType.Date) { Direction = ParameterDirection.Input, Value = new OracleDate(date) });
            var paramResult = new OracleParameter("pResult", OracleDbType.Int32) { Direction = ParameterDirection.Output };
            command.AddParameter(paramResult);
            RetrieveNoValue(null, command, true, true);
            return Convert.ToInt32(paramResult.Value.ToString());
        }

        /// <summary>
        /// Runs drophistory inside CurrentTransaction, so the removal commits or rolls back
        /// together with the caller's transaction. The date is again sent as an OracleDate.
        /// </summary>
        public void DropHistory(string tableName, DateTime date, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "drophistory");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pTableName", OracleDbType.Char, 100) { Direction = ParameterDirection.Input, Value = tableName });
            command.AddParameter(new OracleParameter("pDate", OracleDbType.Date) { Direction = ParameterDirection.Input, Value = new OracleDate(date) });
            RetrieveNoValue(CurrentTransaction, command, true, true);
        }

        /// <summary>
        /// reportingId is bound to the procedure's pModel argument, and the call joins
        /// CurrentTransaction.
        /// </summary>
        public void DropScheduleActivities(ObjectId reportingId, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "dropschdactivity");
            command.AddParameter(new OracleParameter("pModel", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = reportingId.ToString() });
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            RetrieveNoValue(CurrentTransaction, command, true, true);
        }

        /// <summary>
        /// Looks up the text of a shared string for a culture through getstringvalueex. The culture
        /// name is upper-cased first, so 'de-de' becomes 'DE-DE' and a null cultureInfo throws
        /// before any call. The result is read from a Varchar2 output sized at 2000 characters.
        /// </summary>
        public string GetStringValue(ObjectId sharedStringId, string cultureInfo, ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwretrieval", "getstringvalueex");
            command.AddParameter(new OracleParameter("pSharedStringID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = sharedStringId.ToString() });
            command.AddParameter(new OracleParameter("pCulture", OracleDbType.Varchar2, 10) { Direction = ParameterDirection.Input, Value = cultureInfo.ToUpper() });
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            var result = new OracleParameter("pResult", OracleDbType.Varchar2, 2000) { Direction = ParameterDirection.Output };
            command.AddParameter(result);
            RetrieveNoValue(null, command, true, true);
            return result.Value.ToString();
        }

        /// <summary>
        /// Thin wrapper over CallInsertOrUpdateSp that passes immediateCheckin and leaves
        /// updateLazyProperties null, so the command gets pImmediateCheckin and no
        /// pUpdateLazyProperties. dataObject is passed by ref, but only its first row is read
        /// further down.
        /// </summary>
        public ArrayList CallInsertSp(string storProcName, ref DataTable dataObject, bool createUniqueName, ObjectId userId, bool immediateCheckin,
                                      Func<DataRow, ArrayList> rowConverter)
        {
            var values = CallInsertOrUpdateSp(storProcName, ref dataObject, createUniqueName, null, userId, immediateCheckin, rowConverter);
            return values;
        }

        /// <summary>
        /// Mirror of CallInsertSp: it passes updateLazyProperties and leaves immediateCheckin null,
        /// so the command gets pUpdateLazyProperties and no pImmediateCheckin.
        /// </summary>
        public ArrayList CallUpdateSp(string storProcName, ref DataTable dataObject, bool createUniqueName, bool updateLazyProperties, ObjectId userId,
                                      Func<DataRow, ArrayList> rowConverter)
        {
            ArrayList result = CallInsertOrUpdateSp(storProcName, ref dataObject, createUniqueName, updateLazyProperties, userId, null, rowConverter);

            return result;
        }

        /// <summary>
        /// Calls the standalone sfReorgChildOrder procedure, which has no package, for the given
        /// user inside CurrentTransaction.
        /// </summary>
        public void ChildNumberRangeReorganisation(ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("sfReorgChildOrder");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            RetrieveNoValue(CurrentTransaction, command, true, true);
        }

        /// <summary>
        /// Builds an anonymous PL/SQL block that calls sfCreateSPVersion when enable is true and
        /// sfDeleteSPVersion otherwise; version X1 gives "begin sfCreateSPVersion('X1'); end;".
        /// Quotes inside version are doubled, and a null version formats as the empty literal ''.
        /// </summary>
        public void DatabaseInterfaceAction(string version, bool enable)
        {
            string sql = string.Format(enable ? "begin sfCreateSPVersion('{0}'); end;" : "begin sfDeleteSPVersion('{0}'); end;", version == null ? null : version.Replace("'", "''"));
            RunSqlVoid(sql);
        }

        /// <summary>
        /// Reads the next booking number for a booking store, year, booking type and the optional
        /// periods and scenario from sfGetBookingNumber2. A null periods or scenario is sent as
        /// DBNull, so the procedure sees SQL NULL. Unlike SetNextBookingNumber, this runs with no
        /// transaction.
        /// </summary>
        public int GetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("sfGetBookingNumber2");
            command.AddParameter(new OracleParameter("pIDApplicationBookingStore", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = applicationBookingStoreId.ToString() });
            command.AddParameter(new OracleParameter("in_Year", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = year });
            command.AddParameter(new OracleParameter("pIDApplicationBookingType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = bookingType.ToString() });
            command.AddParameter(new OracleParameter("pPeriods", OracleDbType.Varchar2, 72) { Direction = ParameterDirection.Input, Value = periods ?? (object)DBNull.Value });
            command.AddParameter(new OracleParameter("pScenario", OracleDbType.Varchar2, 72) { Direction = ParameterDirection.Input, Value = scenario ?? (object)DBNull.Value });
            var paramResult = new OracleParameter("pResult", OracleDbType.Int32) { Direction = ParameterDirection.Output };
            command.AddParameter(paramResult);
            RetrieveNoValue(null, command, true, true);
            var retValue = Convert.ToInt32(paramResult.Value.ToString());
            return retValue;
        }

        /// <summary>
        /// Stores value through sfSetBookingNumber2 inside CurrentTransaction. The value is bound
        /// as an input under the name pResult, not read back as an output.
        /// </summary>
        public void SetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario, int value)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("sfSetBookingNumber2");
            command.AddParameter(new OracleParameter("pIDApplicationBookingStore", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = applicationBookingStoreId.ToString() });
            command.AddParameter(new OracleParameter("in_Year", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = year });
            command.AddParameter(new OracleParameter("pIDApplicationBookingType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = bookingType.ToString() });
            command.AddParameter(new OracleParameter("pPeriods", OracleDbType.Varchar2, 72) { Direction = ParameterDirection.Input, Value = periods ?? (object)DBNull.Value });
            command.AddParameter(new OracleParameter("pScenario", OracleDbType.Varchar2, 72) { Direction = ParameterDirection.Input, Value = scenario ?? (object)DBNull.Value });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = value });
            RetrieveNoValue(CurrentTransaction, command, true, true);
        }

        /// <summary>
        /// Writes one sAudit row from literal SQL: a fresh ObjectId, type, application, user,
        /// process, the current UTC time and message. No column list is given, so the values follow
        /// the table's column order. An empty process or message becomes the NULL keyword, a null
        /// user formats as '' inside its quotes, and single quotes in the text values are doubled.
        /// </summary>
        public void InsertAuditEntry(int type, int application, string process, string user, string message)
        {
            var sql = new StringBuilder();
            // The .NET pattern yyyy-MM-dd HH:mm:ss and the Oracle mask yyyy-mm-dd hh24:mi:ss
            // describe the same layout field for field, both on a 24-hour clock, so to_date reads
            // the text back as the same instant.
            sql.AppendFormat("INSERT INTO sAudit VALUES('{0}',{1},{2},'{3}',{4},to_date('{5}','yyyy-mm-dd hh24:mi:ss'),{6})",
                             ObjectId.NewId(), type, application, user == null ? null : user.Replace("'", "''"), string.IsNullOrEmpty(process) ? "NULL" : "'" + process.Replace("'", "''") + "'",
                             DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"), string.IsNullOrEmpty(message) ? "NULL" : "'" + message.Replace("'", "''") + "'");
            var sqlString = sql.ToString();

            // Every exception from the insert is swallowed, so a failed audit write never reaches
            // the caller; all three catch blocks do the same nothing.
            try
            {
                RetrieveNoValue(CurrentTransaction, sqlString, false, true);
            }
            catch (OracleException)
            {
            }
            catch (DatabaseException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes sAudit rows older than the current UTC time minus lifetime. With a 30-day
        /// lifetime the bound lies 30 days before the call, and a row stamped exactly at the bound
        /// survives because the comparison is strict. A negative lifetime puts the bound after now.
        /// </summary>
        public void DropAuditEntries(TimeSpan lifetime)
        {
            var dropBoundTime = DateTime.UtcNow - lifetime;
            string sql = string.Format("delete from sAudit where Time < to_date('{0}','yyyy-mm-dd hh24:mi:ss')", dropBoundTime.ToString("yyyy-MM-dd HH:mm:ss"));
            RetrieveNoValue(CurrentTransaction, sql);
        }

        /// <summary>
        /// Writes one sAuditEx row from literal SQL. The column list comes from
        /// ConnectorConstants.AuditColumnsList (format slot 9), followed by machine, IP address,
        /// winUser, repoUser, time, application, process and audit id, then the project id or NULL,
        /// then one value per additionalData entry. The VALUES put winUser before repoUser, unlike
        /// the parameter order, and the column list has to name the columns in that same order with
        /// one slot per additional value.
        /// </summary>
        public void InsertAuditEntry(string machine, string addressIp, string repoUser, string winUser, DateTime time, ObjectId application, string process,
                                     int auditId, ObjectId projectId, List<string> additionalData)
        {
            var sql = new StringBuilder();
            // The parenthesis opened after VALUES is closed only after the project id and the
            // additional values are appended below. Text values get their quotes doubled; process
            // is not null-checked, so a null process throws NullReferenceException here.
            sql.AppendFormat("INSERT INTO {0} ({9}) VALUES('{1}','{2}','{3}','{4}',to_date('{5}','yyyy-mm-dd hh24:mi:ss'),'{6}','{7}',{8}",
                "sAuditEx", machine == null ? null : machine.Replace("'", "''"), addressIp == null ? null : addressIp.Replace("'", "''"),
                winUser == null ? null : winUser.Replace("'", "''"), repoUser == null ? null : repoUser.Replace("'", "''"),
                time.ToString("yyyy-MM-dd HH:mm:ss"), application, process.Replace("'", "''"),
                auditId, ConnectorConstants.AuditColumnsList);

            // A null or empty project id is written as the NULL keyword; otherwise it is written
            // as quoted text.
            if (ObjectId.IsNullOrEmpty(projectId))
            {
                sql.Append(",NULL");
            }
            else
            {
                sql.AppendFormat(",'{0}'", projectId);
            }

            // Each extra value adds one column: null or empty entries become NULL and the others
            // are quoted with their quotes doubled, so ["a", "", "b'c"] appends ,'a',NULL,'b''c'.
            // A null list throws from the foreach.
            foreach (string s in additionalData)
            {
                sql.Append(",");
                if (string.IsNullOrEmpty(s))
                {
                    sql.Append("NULL");
                }
                else
                {
                    sql.AppendFormat("'{0}'", s.Replace("'", "''"));
                }
            }

            sql.Append(")");

            // Only an OracleException is turned into an AuditException with the driver's message;
            // any other exception type passes through unchanged.
            try
            {
                RetrieveNoValue(CurrentTransaction, sql.ToString());
            }
            catch (OracleException e)
            {
                throw new AuditException(GetType(), "Failed to insert audit entry to the database. Reason: {0}", e.Message);
            }
        }

        /// <summary>
        /// Starts a transaction through the base. It then calls dwretrieval.locktables inside that
        /// new transaction, with the distinct names as one comma list, so ["A","B","A"] sends only
        /// A and B. When the joined list is empty the locking call is skipped and the bare
        /// transaction is returned. A null array throws from Distinct.
        /// </summary>
        public IDbTransaction BeginTransaction(string[] objectNames)
        {
            var transaction = BeginTransaction();
            var lockTables = objectNames.Distinct().ToCommaSeparatedList();

            if (lockTables.Length > 0)
            {
                StoredProcedureCommand command = CreateStoredProcedureCommand("dwretrieval", "locktables");
                command.AddParameter(new OracleParameter("pObjectTypes", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = lockTables });
                RetrieveNoValue(transaction, command, true, true);
            }

            return transaction;
        }

        /// <summary>
        /// Calls ChangeInitialFlag with pUnset '0', which sets the flag; nothing in this class
        /// sends '1'.
        /// </summary>
        public void SetObjectAsInitial(ObjectId objectId, ObjectId objectTypeId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "ChangeInitialFlag");
            command.AddParameter(new OracleParameter("pIdObject", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = objectId.ToString() });
            command.AddParameter(new OracleParameter("pIdObjectType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = objectTypeId.ToString() });
            command.AddParameter(new OracleParameter("pUnset", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = '0' }); //false --> Set Initial
            RetrieveNoValue(CurrentTransaction, command, true, true);
        }

        /// <summary>
        /// Same call shape as SetObjectAsInitial against ChangeStaticFlag, again with pUnset '0'.
        /// </summary>
        public void SetObjectAsStatic(ObjectId objectId, ObjectId objectTypeId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "ChangeStaticFlag");
            command.AddParameter(new OracleParameter("pIdObject", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = objectId.ToString() });
            command.AddParameter(new OracleParameter("pIdObjectType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = objectTypeId.ToString() });
            command.AddParameter(new OracleParameter("pUnset", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = '0' }); //false --> Set Static
            RetrieveNoValue(CurrentTransaction, command, true, true);
        }

        /// <summary>
        /// Runs DropSupAdmAsgn inside CurrentTransaction and turns each returned row into [user id,
        /// assign type id, stamp time]. Rows whose first entry comes back null are filtered out of
        /// the result.
        /// </summary>
        public List<ArrayList> DropUserAssigningsOfSupremeAdministratorRole(ObjectId userId)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwRetrieval", "DropSupAdmAsgn");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });

            return Retrieve(CurrentTransaction, command, row => new ArrayList
                                                                    {
                                                                        // USERASSIGN.IDUSER
                                                                        DataConversion.ToObjectId(row[RoleAssigningIdIndex]),
                                                                        // USERASSIGN.IDUSERASSIGNTYPE
                                                                        DataConversion.ToObjectId(row[RoleAssigningTypeIndex]),
                                                                        // USERASSIGN.STAMPTIME
                                                                        Convert.ToDateTime(row[RoleAssigningStampTimeIndex])
                                                                    }).Where(list => list[0] != null).ToList();
        }

        /// <summary>
        /// Calls the function sfGetProcess, whose CHAR(36) return value is added first. An empty
        /// processName, a processVersion of -1 and a null processKey are each sent as DBNull, so -1
        /// reaches the function as SQL NULL. The returned text is read through GetStringValue, and
        /// an empty result is turned into null before DataConversion.ToObjectId.
        /// </summary>
        public ObjectId GetProcess(ObjectId projectId, string processName, int processVersion, ObjectId processKey)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("sfGetProcess");
            var result = new OracleParameter("pResult", OracleDbType.Char, 36) { Direction = ParameterDirection.ReturnValue };
            command.AddParameter(result);
            command.AddParameter(new OracleParameter("pProjectID", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = projectId.ToString() });
            command.AddParameter(new OracleParameter("pProcessName", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.IsNullOrEmpty(processName) ? DBNull.Value : (object)processName });
            command.AddParameter(new OracleParameter("pProcessVersion", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = (processVersion != -1) ? (object)processVersion : DBNull.Value });
            command.AddParameter(new OracleParameter("pProcessKey", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = (processKey == null) ? DBNull.Value : (object)processKey.ToString() });
            RetrieveNoValue(CurrentTransaction, command, true, true);
            string s = GetStringValue(result);
            return DataConversion.ToObjectId(!string.IsNullOrEmpty(s) ? s : null);
        }

        /// <summary>
        /// Works like GetProcess with only the project and the name. processName is passed as
        /// given, without the empty-to-DBNull step.
        /// </summary>
        public ObjectId GetLatestProcess(ObjectId projectId, string processName)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("sfGetLatestProcess");
            var result = new OracleParameter("pResult", OracleDbType.Char, 36) { Direction = ParameterDirection.ReturnValue };
            command.AddParameter(result);
            command.AddParameter(new OracleParameter("pProjectID", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = projectId.ToString() });
            command.AddParameter(new OracleParameter("pProcessName", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = processName });
            RetrieveNoValue(CurrentTransaction, command, true, true);
            string s = GetStringValue(result);
            return DataConversion.ToObjectId(!string.IsNullOrEmpty(s) ? s : null);
        }

        #region Implementation of IDatabaseConnector

        /// <summary>
        /// Reads back the rows prepared for a bulk load. For each descriptor, in list order,
        /// dwBulkLoad.Load returns a cursor for rank 1, 2, 3 and so on. Each row is converted with
        /// the descriptor's converter and handed to storeDataAction with the zero-based index
        /// rank-1, so three descriptors give ranks 1, 2, 3 and indexes 0, 1, 2. CreateBulk and
        /// AddJoinDefinition below use CreateBulkLoad and AddJoin in the same package.
        /// </summary>
        public void LoadDataInBulk(ObjectId bulkId, List<ObjectDescriptor> objectTypesInBulk, Func<ObjectDescriptor, Func<DataRow, ArrayList>> getConvertFunc, Action<ObjectDescriptor, int, ArrayList> storeDataAction)
        {
            int rank = 1;

            foreach (ObjectDescriptor objectDescriptor in objectTypesInBulk)
            {
                StoredProcedureCommand command = CreateStoredProcedureCommand("dwBulkLoad", "Load");
                command.AddParameter(new OracleParameter("pIDBulkLoad", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = bulkId.ToString() });
                command.AddParameter(new OracleParameter("pRank", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = rank });
                command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                // Each rank is fetched into a full DataTable before any row is converted, all
                // inside CurrentTransaction.
                var returnValueTable = RetrieveDataTable(CurrentTransaction, command, true, true);
                var convertFunction = getConvertFunc(objectDescriptor);

                foreach (DataRow row in returnValueTable.Rows)
                {
                    storeDataAction(objectDescriptor, rank - 1, convertFunction(row));
                }

                rank++;
            }

            // DestroyBulkLoad runs once after the loop, even when the descriptor list is empty.
            StoredProcedureCommand command2 = CreateStoredProcedureCommand("dwBulkLoad", "DestroyBulkLoad");
            command2.AddParameter(new OracleParameter("pIDBulkLoad", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = bulkId.ToString() });
            RetrieveNoValue(CurrentTransaction, command2, true, true);
        }

        /// <summary>
        /// Calls dwSoaCheck.CheckProjectCompatibility and casts its integer result with
        /// Enum.ToObject. Enum.ToObject accepts numbers that have no named member, so an unknown
        /// code surfaces as an unnamed CompatibilityErrorType value rather than an error.
        /// </summary>
        public CompatibilityErrorType CheckProjectSoaCompliance(ObjectId projectId)
        {
            var command = CreateStoredProcedureCommand("dwSoaCheck", "CheckProjectCompatibility");
            var returnValue = new OracleParameter("pResult", OracleDbType.Int32) { Direction = ParameterDirection.ReturnValue };
            command.AddParameter(returnValue);
            command.AddParameter(new OracleParameter("pIDApp", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = projectId.ToString() });
            RetrieveNoValue(CurrentTransaction, command, true, true);
            return (CompatibilityErrorType)Enum.ToObject(typeof(CompatibilityErrorType), Convert.ToInt32(returnValue.Value.ToString()));
        }

        /// <summary>
        /// Runs sfDetectAppObjects for the project and interface version (CHAR 32) without a
        /// transaction, and returns column 0 of each row as an ObjectId.
        /// </summary>
        public List<ObjectId> GetProjectCheckedOutObjects(ObjectId projectId, string interfaceVersion)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("sfDetectAppObjects");
            command.AddParameter(new OracleParameter("pIDProject", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = projectId.ToString() });
            command.AddParameter(new OracleParameter("pVersion", OracleDbType.Char, 32) { Direction = ParameterDirection.Input, Value = interfaceVersion });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return Retrieve(null, command, row => DataConversion.ToObjectId(row[0]));
        }

        /// <summary>
        /// Marks one aBookingData row as cancelled with literal SQL. cancelDate fills both
        /// CancelDate and StampTime through the same {0} slot, the user text has its quotes
        /// doubled, and the id is written through ObjectId.ToString. The update runs inside
        /// CurrentTransaction.
        /// </summary>
        public void CancelBookingData(ObjectId applicationBookingDataId, string user, DateTime cancelDate)
        {
            var query = string.Format("UPDATE aBookingData SET Cancelled = '1', CancelDate = to_date('{0}','yyyy-mm-dd hh24:mi:ss'), CancelUser = '{1}', StampTime = to_date('{0}','yyyy-mm-dd hh24:mi:ss') where IDBookingData = '{2}'", cancelDate.ToString("yyyy-MM-dd HH:mm:ss"), user == null ? null : user.Replace("'", "''"), applicationBookingDataId);
            RetrieveNoValue(CurrentTransaction, query);
        }

        /// <summary>
        /// Writes an administration protocol entry with a fresh id through sfProtocolAction. Group,
        /// module and description first pass through Cut with the limits 200, 50 and 2000. Any
        /// exception, including one from those Cut calls, is logged and not rethrown, so a protocol
        /// failure never stops the caller.
        /// </summary>
        public void ProtocolAdministrationAction(ObjectId userId, string actionGroup, string module, string actionDescription)
        {
            try
            {
                actionGroup = actionGroup.Cut(200);
                module = module.Cut(50);
                actionDescription = actionDescription.Cut(2000);
                StoredProcedureCommand command = CreateStoredProcedureCommand("sfProtocolAction");
                command.AddParameter(new OracleParameter("pIDProtocol", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = ObjectId.NewId().ToString() });
                command.AddParameter(new OracleParameter("pGroup", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = actionGroup });
                command.AddParameter(new OracleParameter("pModule", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = module });
                command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
                command.AddParameter(new OracleParameter("pDescription", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = actionDescription });
                RetrieveNoValue(CurrentTransaction, command, true, true);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot protocol administration action.");
            }
        }

        #endregion



        #endregion

        #region Non-public methods

        /// <summary>
        /// Builds a command for the procedure through the base's single-argument overload and then
        /// sets Package, so callers name both parts, as in dwRetrieval and permissions.
        /// </summary>
        private StoredProcedureCommand CreateStoredProcedureCommand(string package, string procedure)
        {
            var command = CreateStoredProcedureCommand(procedure);
            command.Package = package;
            return command;
        }

        #region Overrides

        /// <summary>
        /// Both branches cast the DbException to OracleException, so any other DbException type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        protected override int? HandleCommandTimeoutException(int commandTimeout, DbException exception, out Exception totThrow)
        {
            totThrow = null;
            // Error 942 (the settings table is not there yet) gives the timeout handed in, and no exception is set.
            // Every other error is mapped and handed back in totThrow, with null returned.
            if (((OracleException)exception).Number == 942)
            {
                return commandTimeout;
            }

            totThrow = OracleRepositoryDatabaseExceptionFactory.Throw(GetType(), (OracleException)exception);
            return null;
        }

        /// <summary>
        /// Builds the Oracle command for the generic object procedures. Package and procedure both
        /// take storedProcedureName, so a name sfItem calls sfItem.sfItem. Each StoredProcedureType
        /// gets its own fixed parameter list, and types with no case get none. Afterwards pUser and
        /// a pResult cursor are appended when the SpParameter flags ask for them.
        /// </summary>
        protected override StoredProcedureCommand GetComplexProcedureCommand(string storedProcedureName, ObjectId userId, SpParameter parameter)
        {
            var command = CreateStoredProcedureCommand(storedProcedureName, storedProcedureName);

            switch (parameter.Type)
            {
                // pParentOperation is always sent as an empty string, which Oracle treats as NULL,
                // and pPass as 0. In this case pResult sits between the inputs.
                case StoredProcedureType.BaseCategoryQuery:
                    command.AddParameter(new OracleParameter("pID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString() });
                    command.AddParameter(new OracleParameter("pRecursive", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Recursive ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pParentOperation", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.Empty });
                    command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                    command.AddParameter(new OracleParameter("pPass", OracleDbType.Int16) { Direction = ParameterDirection.Input, Value = 0 });
                    command.AddParameter(new OracleParameter("pComment", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = parameter.Comment });
                    break;

                // The Ex variants take a where clause in pQuerydef in place of a single id in pID;
                // their other arguments match the plain variant.
                case StoredProcedureType.BaseCategoryQueryEx:
                    command.AddParameter(new OracleParameter("pQuerydef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = parameter.WhereClause });
                    command.AddParameter(new OracleParameter("pRecursive", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Recursive ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pParentOperation", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.Empty });
                    command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                    command.AddParameter(new OracleParameter("pPass", OracleDbType.Int16) { Direction = ParameterDirection.Input, Value = 0 });
                    command.AddParameter(new OracleParameter("pComment", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = parameter.Comment });
                    break;

                // Delete adds pSilent as '1' or '0' from parameter.Silent.
                case StoredProcedureType.DeleteCommand:
                    command.AddParameter(new OracleParameter("pID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString() });
                    command.AddParameter(new OracleParameter("pRecursive", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Recursive ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pSilent", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Silent ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pParentOperation", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.Empty });
                    command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                    break;

                case StoredProcedureType.DeleteCommandEx:
                    command.AddParameter(new OracleParameter("pQuerydef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = parameter.WhereClause });
                    command.AddParameter(new OracleParameter("pRecursive", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Recursive ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pSilent", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Silent ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pParentOperation", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.Empty });
                    command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                    break;

                case StoredProcedureType.PurgeCommand:
                    command.AddParameter(new OracleParameter("pID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString() });
                    command.AddParameter(new OracleParameter("pRecursive", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Recursive ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pParentOperation", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.Empty });
                    command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                    break;

                case StoredProcedureType.PurgeCommandEx:
                    command.AddParameter(new OracleParameter("pQuerydef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = parameter.WhereClause });
                    command.AddParameter(new OracleParameter("pRecursive", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Recursive ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pParentOperation", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.Empty });
                    command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                    break;

                // One procedure serves deletion and undeletion: pUndelete is '0' for SetDeleted
                // and '1' for SetUndeleted.
                case StoredProcedureType.SetDeleted:
                case StoredProcedureType.SetUndeleted:
                    command.AddParameter(new OracleParameter("pID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString() });
                    command.AddParameter(new OracleParameter("pRecursive", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Recursive ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pParentOperation", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.Empty });
                    command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                    command.AddParameter(new OracleParameter("pUndelete", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Type == StoredProcedureType.SetDeleted ? '0' : '1' });
                    break;

                // Same deleted/undeleted split as above, with a where clause in pQuerydef instead
                // of an id.
                case StoredProcedureType.SetDeletedEx:
                case StoredProcedureType.SetUndeletedEx:
                    command.AddParameter(new OracleParameter("pQuerydef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = parameter.WhereClause });
                    command.AddParameter(new OracleParameter("pRecursive", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Recursive ? '1' : '0' });
                    command.AddParameter(new OracleParameter("pParentOperation", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = string.Empty });
                    command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
                    command.AddParameter(new OracleParameter("pUndelete", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.Type == StoredProcedureType.SetDeletedEx ? '0' : '1' });
                    break;

                case StoredProcedureType.Select:
                    command.AddParameter(new OracleParameter("pID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString() });
                    // Here pWithLazyFields is only '1' or '0' from LazyLoad, unlike the
                    // three-valued mapping used by the select commands below.
                    command.AddParameter(new OracleParameter("pWithLazyFields", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.LazyLoad ? '1' : '0' });
                    break;

                case StoredProcedureType.SelectEditionDate:
                case StoredProcedureType.SelectNextEditionDate:
                    command.AddParameter(new OracleParameter("pID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString() });
                    break;

                case StoredProcedureType.SelectLazyProperties:
                case StoredProcedureType.SelectChildrenObjectIds:
                    command.AddParameter(new OracleParameter("pID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = parameter.ObjectId.ToString() });
                    // HistoryId is sent in pVersion as an Int32.
                    command.AddParameter(new OracleParameter("pVersion", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = parameter.HistoryId });
                    break;

                case StoredProcedureType.SelectCommand:
                case StoredProcedureType.SelectCommandJoin:
                {
                    // #NOLOCKHINT# is replaced with NoLocking, which is empty on Oracle, so the
                    // marker is removed. A null WhereClause throws here.
                    var whereClause = parameter.WhereClause.Replace("#NOLOCKHINT#", NoLocking);
                    command.AddParameter(new OracleParameter("pQuerydef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = whereClause });
                    var parameterWithLazyFields = new OracleParameter("pWithLazyFields", OracleDbType.Char) { Direction = ParameterDirection.Input };
                    // The loading type maps to a character: IdOnly '0', EagerLoading '1',
                    // LazyLoading '2'. Any other value throws ArgumentOutOfRangeException before
                    // the command is used.
                    switch (parameter.LoadingType)
                    {
                        case DataLoadingType.IdOnly:
                            parameterWithLazyFields.Value = '0';
                            break;
                        case DataLoadingType.EagerLoading:
                            parameterWithLazyFields.Value = '1';
                            break;
                        case DataLoadingType.LazyLoading:
                            parameterWithLazyFields.Value = '2';
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    command.AddParameter(parameterWithLazyFields);
                    var parameterReturnType = new OracleParameter("pReturnType", OracleDbType.Char) { Direction = ParameterDirection.Input };
                    // The return type maps to CombId '1', ObjectAndCombId '2' and Object '3'; any
                    // other value again throws.
                    switch (parameter.ReturnType)
                    {
                        case DataReturnType.CombId:
                            parameterReturnType.Value = '1';
                            break;
                        case DataReturnType.ObjectAndCombId:
                            parameterReturnType.Value = '2';
                            break;
                        case DataReturnType.Object:
                            parameterReturnType.Value = '3';
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    command.AddParameter(parameterReturnType);
                    break;
                }
                case StoredProcedureType.SelectCommandPaged:
                {
                    // The paged select uses the same where-clause handling and loading-type
                    // mapping as SelectCommand, plus an order definition, the user and paging
                    // arguments.
                    var whereClause = parameter.WhereClause.Replace("#NOLOCKHINT#", NoLocking);
                    command.AddParameter(new OracleParameter("pQuerydef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = whereClause });
                    command.AddParameter(new OracleParameter("pOrderdef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = parameter.OrderDefinition });
                    var parameterWithLazyFields = new OracleParameter("pWithLazyFields", OracleDbType.Char) { Direction = ParameterDirection.Input };
                    switch (parameter.LoadingType)
                    {
                        case DataLoadingType.IdOnly:
                            parameterWithLazyFields.Value = '0';
                            break;
                        case DataLoadingType.EagerLoading:
                            parameterWithLazyFields.Value = '1';
                            break;
                        case DataLoadingType.LazyLoading:
                            parameterWithLazyFields.Value = '2';
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    command.AddParameter(parameterWithLazyFields);
                    command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = parameter.UserId.ToString() });
                    // StartRow is zero-based on this side and sent one-based: StartRow 0 goes out
                    // as 1, StartRow 50 as 51.
                    command.AddParameter(new OracleParameter("pStartRow", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = parameter.StartRow + 1 });
                    command.AddParameter(new OracleParameter("pPageSize", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = parameter.PageSize });
                    // pRowCount is an output. Its name is stored in ObjectCountParameterName so
                    // the code that runs the command knows which output to read.
                    command.AddParameter(new OracleParameter("pRowCount", OracleDbType.Int32) { Direction = ParameterDirection.Output });
                    parameter.ObjectCountParameterName = "pRowCount";
                }
                    break;

                case StoredProcedureType.SelectIdCommandEx:
                    // SelectIdCommandEx takes the user from the userId argument rather than from
                    // parameter.UserId, and sends AllPermissions as '1' or '0'.
                    command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
                    var whereClause2 = parameter.WhereClause.Replace("#NOLOCKHINT#", NoLocking);
                    command.AddParameter(new OracleParameter("pQuerydef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = whereClause2 });
                    command.AddParameter(new OracleParameter("pAllPermissions", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = parameter.AllPermissions ? '1' : '0' });
                    break;

                case StoredProcedureType.SelectCommandId:
                {
                    // Same where-clause handling and return-type mapping as SelectCommand, without
                    // pWithLazyFields.
                    var whereClause = parameter.WhereClause.Replace("#NOLOCKHINT#", NoLocking);
                    command.AddParameter(new OracleParameter("pQuerydef", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = whereClause });
                    var parameterReturnType = new OracleParameter("pReturnType", OracleDbType.Char) { Direction = ParameterDirection.Input };
                    switch (parameter.ReturnType)
                    {
                        case DataReturnType.CombId:
                            parameterReturnType.Value = '1';
                            break;
                        case DataReturnType.ObjectAndCombId:
                            parameterReturnType.Value = '2';
                            break;
                        case DataReturnType.Object:
                            parameterReturnType.Value = '3';
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    command.AddParameter(parameterReturnType);
                    break;
                }
                default:
                    break;
            }

            // Both flags come from the SpParameter, and this pUser uses the userId argument.
            if (parameter.CanAddArgumentUser)
            {
                command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            }

            // When requested, the cursor output is appended last, after whatever the switch added.
            if (parameter.CanAddOracleOutputArgument)
            {
                command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            }
            return command;
        }

        protected override IReplicationConnect CreateReplicationConnection(DatabaseConnector databaseConnector, IDisposable connectionLock)
        {
            return new OracleReplicationConnect(databaseConnector, connectionLock);
        }

        /// <summary>
        /// Maps a provider exception and returns it for the caller to throw, as
        /// RegisterInternalUser does. Like HandleCommandTimeoutException, it casts to
        /// OracleException without a check.
        /// </summary>
        protected override Exception HandleDbException(DbException exception)
        {
            return OracleRepositoryDatabaseExceptionFactory.Throw(GetType(), (OracleException)exception);
        }

        /// <summary>
        /// Removes the #NOLOCKHINT# marker from raw SQL text; this is the literal-SQL counterpart
        /// of the empty NoLocking used in where clauses.
        /// </summary>
        protected override string FormatQuery(string sql)
        {
            return sql.Replace("#NOLOCKHINT#", string.Empty);
        }

        /// <summary>
        /// Picks GetProjVarValues for user values or GetProjVarRoleValues otherwise, both in
        /// dwBatchLoad. Only the role variant takes the reporting model id, so reportingId is
        /// ignored when userValues is true.
        /// </summary>
        protected override StoredProcedureCommand RetrieveProjectVariableValuesCommand(bool userValues, ObjectId projectOrVariableId, ObjectId idAuthObj, ObjectId reportingId)
        {
            var method = userValues ? "GetProjVarValues" : "GetProjVarRoleValues";
            var command = CreateStoredProcedureCommand("dwBatchLoad", method);
            command.AddParameter(new OracleParameter("pIdProjectOrVariable", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = projectOrVariableId.ToString() });
            command.AddParameter(new OracleParameter("pIdAuthObj", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = idAuthObj.ToString() });

            if (!userValues)
            {
                command.AddParameter(new OracleParameter("pIdReportingModel", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = reportingId.ToString() });
            }

            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return command;
        }

        protected override StoredProcedureCommand RetrieveReportVariableValuesCommand(ObjectId reportOrVariableId, ObjectId idAuthObj)
        {
            // Builds dwBatchLoad.GetReportVarValues for a report or variable id and an
            // authorization object, with a cursor output for the rows.
            var command = CreateStoredProcedureCommand("dwBatchLoad", "GetReportVarValues");
            command.AddParameter(new OracleParameter("pIdReportOrVariable", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = reportOrVariableId.ToString() });
            command.AddParameter(new OracleParameter("pIdAuthObj", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = idAuthObj.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return command;
        }

        /// <summary>
        /// Picks GetRoleSettings or GetUserOrGlobalSettings. A null settingId is sent as DBNull,
        /// while modelId and idAuthObj always go in as text.
        /// </summary>
        protected override StoredProcedureCommand RetrieveModelSettingsCommand(bool roleSettings, ObjectId modelId, ObjectId idAuthObj, ObjectId settingId)
        {
            var method = roleSettings ? "GetRoleSettings" : "GetUserOrGlobalSettings";
            var command = CreateStoredProcedureCommand("dwBatchLoad", method);
            command.AddParameter(new OracleParameter("pIdCombModel", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = modelId.ToString() });
            command.AddParameter(new OracleParameter("pIdAuthObj", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = idAuthObj.ToString() });
            command.AddParameter(new OracleParameter("pIdSetting", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = (settingId == null) ? DBNull.Value : (object)settingId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return command;
        }

        protected override StoredProcedureCommand RetrieveDataSourceSettingsCommand(ObjectId projectOrDataSourceId, ObjectId idAuthObj, ObjectId modelId)
        {
            // Builds dwBatchLoad.GetDataSourceSettings; the model id goes into pIdCombModel next
            // to the project or data source id and the authorization object.
            var command = CreateStoredProcedureCommand("dwBatchLoad", "GetDataSourceSettings");
            command.AddParameter(new OracleParameter("pIdProjectOrDataSource", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = projectOrDataSourceId.ToString() });
            command.AddParameter(new OracleParameter("pIdAuthObj", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = idAuthObj.ToString() });
            command.AddParameter(new OracleParameter("pIdCombModel", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = modelId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return command;
        }

        protected override StoredProcedureCommand RetrieveContentConnectionSettingsCommand(ObjectId projectOrConnectionId, ObjectId idAuthObj, ObjectId modelId)
        {
            // Same shape as the data source settings command, against
            // GetContentConnectionSettings.
            var command = CreateStoredProcedureCommand("dwBatchLoad", "GetContentConnectionSettings");
            command.AddParameter(new OracleParameter("pIdProjectOrConnection", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = projectOrConnectionId.ToString() });
            command.AddParameter(new OracleParameter("pIdAuthObj", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = idAuthObj.ToString() });
            command.AddParameter(new OracleParameter("pIdCombModel", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = modelId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return command;
        }

        protected override StoredProcedureCommand RetrieveStorageAliasSettingsCommand(ObjectId projectOrStorageAliasId, ObjectId idAuthObj, ObjectId projectId)
        {
            // Same shape again for GetStorageAliasSettings, but the third id is a project id bound
            // to pIdProject.
            var command = CreateStoredProcedureCommand("dwBatchLoad", "GetStorageAliasSettings");
            command.AddParameter(new OracleParameter("pIdProjectOrStorageAlias", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = projectOrStorageAliasId.ToString() });
            command.AddParameter(new OracleParameter("pIdAuthObj", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = idAuthObj.ToString() });
            command.AddParameter(new OracleParameter("pIdProject", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = projectId.ToString() });
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return command;
        }

        /// <summary>
        /// Opens a bulk load with dwBulkLoad.CreateBulkLoad inside CurrentTransaction and returns
        /// its id from the CHAR(36) output pIDBulkLoad. The where clause parameter is sized at 8000
        /// characters. An empty result from GetStringValue becomes a null ObjectId.
        /// </summary>
        protected override ObjectId CreateBulk(ObjectId userId, string interfaceVersion, string whereClause)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwBulkLoad", "CreateBulkLoad");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            command.AddParameter(new OracleParameter("pDbVersion", OracleDbType.Varchar2, 30) { Direction = ParameterDirection.Input, Value = interfaceVersion });
            command.AddParameter(new OracleParameter("pWhereClause", OracleDbType.Varchar2, 8000) { Direction = ParameterDirection.Input, Value = whereClause });
            var parameterResult = new OracleParameter("pIDBulkLoad", OracleDbType.Char, 36) { Direction = ParameterDirection.Output };
            command.AddParameter(parameterResult);
            RetrieveNoValue(CurrentTransaction, command, true, true);
            var returnValue = GetStringValue(parameterResult);
            return DataConversion.ToObjectId(!string.IsNullOrEmpty(returnValue) ? returnValue : null);
        }

        /// <summary>
        /// Registers one joined object type for a bulk load through dwBulkLoad.AddJoin. The
        /// loading, return and join types are sent as their underlying integer values, so the enum
        /// numbering has to match what the procedure expects. A null join definition is sent as
        /// DBNull.
        /// </summary>
        protected override void AddJoinDefinition(ObjectId bulkId, ObjectId objectTypeId, string objectName, DataLoadingType loadingType, DataReturnType returnType, BulkLoadJoinType joinType, string joinDefinition)
        {
            StoredProcedureCommand command = CreateStoredProcedureCommand("dwBulkLoad", "AddJoin");
            command.AddParameter(new OracleParameter("pIDBulkLoad", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = bulkId.ToString() });
            command.AddParameter(new OracleParameter("pIDObjType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = objectTypeId.ToString() });
            command.AddParameter(new OracleParameter("pObjectAlias", OracleDbType.Varchar2, 50) { Direction = ParameterDirection.Input, Value = objectName });
            command.AddParameter(new OracleParameter("pLoadingType", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = (int)loadingType });
            command.AddParameter(new OracleParameter("pReturnType", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = (int)returnType });
            command.AddParameter(new OracleParameter("pJoinType", OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = (int)joinType });
            command.AddParameter(new OracleParameter("pJoinCondition", OracleDbType.Varchar2, 8000) { Direction = ParameterDirection.Input, Value = (joinDefinition == null) ? DBNull.Value : (object)joinDefinition });
            RetrieveNoValue(CurrentTransaction, command, true, true);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Maps well-known Oracle connection and logon errors to repository exceptions and returns
        /// them for Init to throw: 12500 gives ServerStoppedException, 1017 and 28000 give
        /// DatabaseAuthenticationException, and 12541 and 12154 give DatabaseNotExistException. Any
        /// other number is not returned; the factory's exception is thrown directly from here.
        /// </summary>
        private Exception HandleInitException(OracleException ex)
        {
            switch (ex.Number)
            {
                case 12500:
                    // ORA-12500: TNS:listener failed to start a dedicated server process
                    return new ServerStoppedException(GetType());
                case 1017:
                    // ORA-01017: invalid username/password; logon denied
                    return new DatabaseAuthenticationException(GetType(), Strings_Exceptions.Exp_OracleWrongUsernamePassword);
                case 28000:
                    // ORA-28000: the account is locked
                    return new DatabaseAuthenticationException(GetType(), Strings_Exceptions.Exp_OracleAccountLocked);
                case 12541:
                    // ORA-12541: TNS:no listener
                    return new DatabaseNotExistException(GetType(), Strings_Exceptions.Exp_OracleListenerNotSet);
                case 12154:
                    // ORA-12154: TNS:could not resolve service name
                    return new DatabaseNotExistException(GetType(), Strings_Exceptions.Exp_OracleServicenameNotSet);
            }
            throw OracleRepositoryDatabaseExceptionFactory.Throw(GetType(), ex);
        }

        /// <summary>
        /// Registers or looks up an internal user. With fallback false it calls getinternaluserid3
        /// including pSSOType; with fallback true it calls getinternaluserid2 without that
        /// argument. The id is read from pResult. Oracle error 6550 leaves as a raw OracleException
        /// whether it arrived directly or inside a DatabaseException, other Oracle errors are
        /// mapped by the exception factory, and anything else is wrapped in a RepositoryException.
        /// </summary>
        private ObjectId RegisterInternalUserHelper(IDbTransaction transaction, string userName, string authObjects, ObjectId newObjectId, ObjectId authProviderType, bool fallback)
        {
            var command = CreateStoredProcedureCommand("dwretrieval", fallback ? "getinternaluserid2" : "getinternaluserid3");
            command.AddParameter(new OracleParameter("pUser", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = userName });
            command.AddParameter(new OracleParameter("pAuths", OracleDbType.Varchar2) { Direction = ParameterDirection.Input, Value = authObjects });
            command.AddParameter(new OracleParameter("pNewID", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = newObjectId.ToString() });

            if (!fallback)
            {
                command.AddParameter(new OracleParameter("pSSOType", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = authProviderType.ToString() });
            }

            var result = new OracleParameter("pResult", OracleDbType.Varchar2, 100) { Direction = ParameterDirection.Output };
            command.AddParameter(result);

            try
            {
                // Runs in the transaction handed in, which RegisterInternalUser passes as
                // CurrentTransaction.
                RetrieveNoValue(transaction, command, false, true);
                return new ObjectId(result.Value.ToString());
            }
            catch (DatabaseException e)
            {
                if (e.InnerException is OracleException)
                {
                    var ex = e.InnerException as OracleException;

                    if (ex.Number == 6550)
                    {
                        // The inner OracleException itself is thrown, not the wrapping
                        // DatabaseException, so the catch on OracleException in
                        // RegisterInternalUser matches it.
                        throw ex;
                    }
                    throw OracleRepositoryDatabaseExceptionFactory.Throw(GetType(), ex);
                }

                throw new RepositoryException(GetType(), e);
            }
            catch (OracleException e)
            {
                if (e.Number == 6550)
                {
                    throw;
                }

                throw OracleRepositoryDatabaseExceptionFactory.Throw(GetType(), e);
            }
            catch (Exception e)
            {
                // Exceptions thrown from the two catches above are not caught here, because
                // sibling catch blocks of one try do not see each other's throws. Only other
                // failures, such as parsing pResult into an ObjectId, end up wrapped.
                throw new RepositoryException(GetType(), e);
            }
        }

        /// <summary>
        /// Builds the command from the first row of dataObject, runs it inside CurrentTransaction,
        /// converts each cursor row with rowConverter, and returns only the first converted row, or
        /// null when the procedure returns no rows.
        /// </summary>
        private ArrayList CallInsertOrUpdateSp(string storProcName, ref DataTable dataObject, bool createUniqueName, bool? updateLazyProperties, ObjectId userId, bool? immediateCheckin,
            Func<DataRow, ArrayList> rowConverter)
        {
            var sqlCommand = CreateSqlCommand(storProcName, dataObject, createUniqueName, updateLazyProperties, userId, immediateCheckin);
            var list = Retrieve(CurrentTransaction, sqlCommand, rowConverter, true, true);

            if (list != null && list.Any())
            {
                return list.First();
            }

            return null;
        }

        /// <summary>
        /// Turns the first row of dataObject into the arguments of an insert or update procedure,
        /// called as package and procedure of the same name. Each column becomes a parameter named
        /// 'p' plus the column name, typed from the column's .NET type. Stamp columns and columns
        /// typed DBNull are skipped, and columns of other types produce no parameter. Fixed
        /// trailing arguments follow in this order: pCreateUniqueName, an optional
        /// pUpdateLazyProperties, pUser, an optional pImmediateCheckin, and the pResult cursor.
        /// </summary>
        private StoredProcedureCommand CreateSqlCommand(string storedProcedureName, DataTable dataObject, bool createUniqueName, bool? updateLazyProperties, ObjectId userId, bool? immediateCheckin)
        {
            //trim 'sf' and 'Ex'
            var packageName = storedProcedureName.Substring(2, storedProcedureName.Length - 4);
            var command = CreateStoredProcedureCommand(storedProcedureName, storedProcedureName);

            // Only row 0 is read; a table with no rows throws IndexOutOfRangeException here.
            DataRow row = dataObject.Rows[0];
            OracleParameter param = null;
            foreach (DataColumn col in dataObject.Columns)
            {
                param = null;
                var columnName = col.ColumnName.ToUpperInvariant();
                // Stamp columns are never passed. The comparison uses the upper-cased name, so
                // every casing of those names is matched.
                if (columnName == "STAMPSTATUS" || columnName == "STAMPTIME" || columnName == "STAMPACTOR")
                {
                    continue;
                }
                if (col.DataType == typeof(DBNull))
                {
                    continue;
                }
                // Ids go in as upper-cased 36-character text, so a Guid written in lower case is
                // sent in capitals; DBNull stays DBNull.
                if (col.DataType == typeof(Guid) || col.DataType == typeof(ObjectId))
                {
                    param = new OracleParameter("p" + col.ColumnName, OracleDbType.Char, 36) { Direction = ParameterDirection.Input };
                    if (row[col.ColumnName] is DBNull)
                    {
                        param.Value = DBNull.Value;
                    }
                    else
                    {
                        param.Value = row[col.ColumnName].ToString().ToUpper();
                    }
                }
                else if (col.DataType == typeof(string))
                {
                    // packageName is the procedure name without its first two and last two
                    // characters, so sfProjectEx (11 characters) gives Substring(2, 7) = Project
                    // and the key PROJECT:<column>. That matches the ShortName:Name keys built by
                    // InitConnectorObjects. A procedure name shorter than four characters makes
                    // that Substring throw.
                    var s = packageName + ":" + col.ColumnName;
                    s = s.ToUpper();
                    if (_xmls.Contains(s))
                    {
                        param = new OracleParameter("p" + col.ColumnName, OracleDbType.Clob);
                        var value = row[col.ColumnName].ToString();
                        // An empty value is sent as DBNull, and so is a DBNull cell, whose text is
                        // empty; otherwise the original cell value goes into the CLOB.
                        param.Value = value.Length > 0 ? row[col.ColumnName] : DBNull.Value;
                    }
                    else
                        if (_booleans.Contains(s))
                        {
                            param = new OracleParameter("p" + col.ColumnName, OracleDbType.Char);

                            object value = row[col.ColumnName];
                            if (value.GetType() != typeof(DBNull))
                            {
                                // The text 'true' in any casing, or '1', becomes '1'; any other
                                // text, such as 'yes', becomes '0'. DBNull is passed through
                                // unchanged.
                                if (value.ToString().ToUpper() == "TRUE" || value.ToString() == "1")
                                {
                                    param.Value = '1';
                                }
                                else
                                {
                                    param.Value = '0';
                                }
                            }
                            else
                            {
                                param.Value = row[col.ColumnName];
                            }
                        }
                        else
                        {
                            // Strings that are neither large text nor boolean go out as Varchar2
                            // with the raw cell value, DBNull included.
                            param = new OracleParameter("p" + col.ColumnName, OracleDbType.Varchar2)
                            {
                                Value = row[col.ColumnName]
                            };
                        }

                    // Direction is set once here for all three string branches, because the CLOB,
                    // boolean and plain Varchar2 parameters were created without it.
                    param.Direction = ParameterDirection.Input;
                }
                else if (col.DataType == typeof(Boolean))
                {
                    param = new OracleParameter("p" + col.ColumnName, OracleDbType.Char) { Direction = ParameterDirection.Input };
                    bool val = false;
                    if (!(row[col.ColumnName] is DBNull))
                    {
                        val = Convert.ToBoolean(row[col.ColumnName]);
                    }
                    // Unlike the boolean string branch, Boolean columns send the integer 1 or 0
                    // into the CHAR parameter, and a DBNull cell counts as false.
                    param.Value = val ? 1 : 0;
                }
                else if (col.DataType == typeof(int))
                {
                    // Numeric, date and binary columns pass the cell value through untouched,
                    // DBNull included. DateTime goes out as TimeStamp, so fractional seconds are
                    // kept.
                    param = new OracleParameter("p" + col.ColumnName, OracleDbType.Int32) { Direction = ParameterDirection.Input, Value = row[col.ColumnName] };
                }
                else if (col.DataType == typeof(long))
                {
                    param = new OracleParameter("p" + col.ColumnName, OracleDbType.Int64) { Direction = ParameterDirection.Input, Value = row[col.ColumnName] };
                }
                else if (col.DataType == typeof(decimal))
                {
                    param = new OracleParameter("p" + col.ColumnName, OracleDbType.Decimal) { Direction = ParameterDirection.Input, Value = row[col.ColumnName] };
                }
                else if (col.DataType == typeof(Double))
                {
                    param = new OracleParameter("p" + col.ColumnName, OracleDbType.Double) { Direction = ParameterDirection.Input, Value = row[col.ColumnName] };
                }
                else if (col.DataType == typeof(DateTime))
                {
                    param = new OracleParameter("p" + col.ColumnName, OracleDbType.TimeStamp) { Direction = ParameterDirection.Input, Value = row[col.ColumnName] };
                }
                else if (col.DataType == typeof(byte[]))
                {
                    param = new OracleParameter("p" + col.ColumnName, OracleDbType.Blob) { Direction = ParameterDirection.Input, Value = row[col.ColumnName] };
                }

                // A column whose type matched none of the branches, such as a float or short
                // column, leaves param null and adds nothing.
                if (param != null)
                {
                    command.AddParameter(param);
                }
            }
            // Flags are sent as the characters '1' or '0'. Each of the two nullable flags adds a
            // parameter only when it has a value, which is how CallInsertSp and CallUpdateSp end
            // up with different argument lists.
            command.AddParameter(new OracleParameter("pCreateUniqueName", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = createUniqueName ? '1' : '0' });
            if (updateLazyProperties.HasValue)
            {
                command.AddParameter(new OracleParameter("pUpdateLazyProperties", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = updateLazyProperties.Value ? '1' : '0' });
            }

            command.AddParameter(new OracleParameter("pUser", OracleDbType.Char, 36) { Direction = ParameterDirection.Input, Value = userId.ToString() });
            if (immediateCheckin.HasValue)
            {
                command.AddParameter(new OracleParameter("pImmediateCheckin", OracleDbType.Char) { Direction = ParameterDirection.Input, Value = immediateCheckin.Value ? '1' : '0' });
            }
            command.AddParameter(new OracleParameter("pResult", OracleDbType.RefCursor) { Direction = ParameterDirection.Output });
            return command;
        }

        /// <summary>
        /// Reads a text output or return value. A null parameter gives null; an OracleString value
        /// that differs from a null OracleString gives its text; anything else gives an empty
        /// string. GetProcess, GetLatestProcess and CreateBulk turn that empty string into a null
        /// id.
        /// </summary>
        private string GetStringValue(OracleParameter parameter)
        {
            if (parameter == null)
            {
                return null;
            }

            // A value of any other type is replaced by an OracleString converted from a null
            // string before the comparison.
            OracleString value = parameter.Value is OracleString ? (OracleString)parameter.Value : (OracleString)(string)null;
            if (value != (OracleString)(string)null)
            {
                return value.Value;
            }
            return string.Empty;
        }

        #region Implementation of IDatabaseConnector

        #region Implementation of IDatabaseConnector

        /// <summary>
        /// From here to the end, IDatabaseConnector's members are implemented explicitly by
        /// forwarding to the base-class members of the same names, with no logic of their own. This
        /// call resolves to the parameterless base BeginTransaction, not to the locking overload
        /// above, which needs a name array.
        /// </summary>
        IDbTransaction IDatabaseConnector.BeginTransaction()
        {
            return BeginTransaction();
        }

        void IDatabaseConnector.VerifyRepository()
        {
            VerifyRepository();
        }

        bool IDatabaseConnector.ReConnect()
        {
            return ReConnect();
        }

        DataTable IDatabaseConnector.RunSql(string sql)
        {
            return RunSql(sql);
        }

        object IDatabaseConnector.RunSqlScalar(string sql)
        {
            return RunSqlScalar(sql);
        }

        void IDatabaseConnector.RunSqlVoid(string sql)
        {
            RunSqlVoid(sql);
        }

        void IDatabaseConnector.RunSqlVoid(string sql, bool errorPossible, bool transacted)
        {
            RunSqlVoid(sql, errorPossible, transacted);
        }

        /// <summary>
        /// The SpParameter is passed on by ref, so a replacement or change that the base makes
        /// reaches the caller's variable.
        /// </summary>
        ArrayList IDatabaseConnector.CallSpToScalars(string procedureName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> preConvert)
        {
            return CallSpToScalars(procedureName, userId, ref parameter, preConvert);
        }

        List<ArrayList> IDatabaseConnector.CallSpToRows(string procedureName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> preConvert, Func<DataRow, ArrayList> rowConverter)
        {
            return CallSpToRows(procedureName, userId, ref parameter, preConvert, rowConverter);
        }

        List<ArrayList> IDatabaseConnector.SelectObjectsPage(string procedureName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> preConvert, Func<DataRow, ArrayList> rowConverter)
        {
            return SelectObjectsPage(procedureName, userId, ref parameter, preConvert, rowConverter);
        }

        bool IDatabaseConnector.IsExtendedPropertyDefined(ObjectId objectId, string name)
        {
            return IsExtendedPropertyDefined(objectId, name);
        }

        List<Dictionary<string, string>> IDatabaseConnector.SelectExtendedProperties(string propertyNameFilter, ObjectId propertyOwnerTypeId, ref SpParameter parameter)
        {
            return SelectExtendedProperties(propertyNameFilter, propertyOwnerTypeId, ref parameter);
        }

        DataTable IDatabaseConnector.RetrieveBlancoTable(string tableorView, ObjectId userId)
        {
            return RetrieveBlancoTable(tableorView, userId);
        }

        void IDatabaseConnector.SetCommandTimeout(int seconds)
        {
            SetCommandTimeout(seconds);
        }

        int IDatabaseConnector.GetCommandTimeout()
        {
            return GetCommandTimeout();
        }

        void IDatabaseConnector.SetAuditActive(bool active)
        {
            SetAuditActive(active);
        }

        int IDatabaseConnector.GetAuditEntryCount()
        {
            return GetAuditEntryCount();
        }

        bool IDatabaseConnector.GetAuditActive()
        {
            return GetAuditActive();
        }

        List<ArrayList> IDatabaseConnector.GetProjectVariableValues(bool userValues, ObjectId projectOrVariableId, ObjectId idAuthObj, ObjectId reportingId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> preConvert)
        {
            return GetProjectVariableValues(userValues, projectOrVariableId, idAuthObj, reportingId, rowConverter, preConvert);
        }

        List<ArrayList> IDatabaseConnector.GetReportVariableValues(ObjectId reportOrVariableId, ObjectId idAuthObj, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> preConvert)
        {
            return GetReportVariableValues(reportOrVariableId, idAuthObj, rowConverter, preConvert);
        }

        List<ArrayList> IDatabaseConnector.GetModelSettings(bool roleSettings, ObjectId modelId, ObjectId idAuthObj, ObjectId settingId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> preConvert)
        {
            return GetModelSettings(roleSettings, modelId, idAuthObj, settingId, rowConverter, preConvert);
        }

        List<ArrayList> IDatabaseConnector.GetDataSourceSettings(ObjectId projectOrDataSourceId, ObjectId idAuthObj, ObjectId modelId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> preConvert)
        {
            return GetDataSourceSettings(projectOrDataSourceId, idAuthObj, modelId, rowConverter, preConvert);
        }

        List<ArrayList> IDatabaseConnector.GetContentConnectionSettings(ObjectId projectOrConnectionId, ObjectId idAuthObj, ObjectId modelId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> preConvert)
        {
            return GetContentConnectionSettings(projectOrConnectionId, idAuthObj, modelId, rowConverter, preConvert);
        }

        List<ArrayList> IDatabaseConnector.GetStorageAliasSettings(ObjectId projectOrStorageAliasId, ObjectId idAuthObj, ObjectId projectId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> preConvert)
        {
            return GetStorageAliasSettings(projectOrStorageAliasId, idAuthObj, projectId, rowConverter, preConvert);

        }

        IReplicationConnect IDatabaseConnector.CreateReplicationConnection()
        {
            return CreateReplicationConnection();
        }

        ObjectId IDatabaseConnector.PrepareBulkLoad(ObjectId userId, string interfaceVersion, string whereClause, BulkLoadSettings bulkLoadSettings)
        {
            return PrepareBulkLoad(userId, interfaceVersion, whereClause, bulkLoadSettings);
        }

        ITransactionProvider IDatabaseConnector.TransactionProvider
        {
            get
            {
                return TransactionProvider;
            }
            set
            {
                TransactionProvider = value;
            }
        }

        ProviderType IDatabaseConnector.ProviderType
        {
            get
            {
                return ProviderType;
            }
        }

        bool IDatabaseConnector.IsConnected
        {
            get
            {
                return IsConnected;
            }
        }

        string IDatabaseConnector.ConnectionString
        {
            get
            {
                return ConnectionString;
            }
            set
            {
                ConnectionString = value;
            }
        }

        DatabaseVersion IDatabaseConnector.DatabaseSchemaVersion
        {
            get
            {
                return DatabaseSchemaVersion;
            }
        }

        ObjectId IDatabaseConnector.RepositoryId
        {
            get
            {
                return RepositoryId;
            }
        }

        /// <summary>
        /// The three events add and remove handlers directly on the base events, so handlers
        /// attached through the interface land there.
        /// </summary>
        event EventHandler<TransactionEventArgs> IDatabaseConnector.TransactionCommited
        {
            add
            {
                TransactionCommited += value;
            }
            remove
            {
                TransactionCommited -= value;
            }
        }

        event EventHandler<TransactionEventArgs> IDatabaseConnector.TransactionRollbacked
        {
            add
            {
                TransactionRollbacked += value;
            }
            remove
            {
                TransactionRollbacked -= value;
            }
        }

        event EventHandler<TransactionFailedEventArgs> IDatabaseConnector.TransactionFailed
        {
            add
            {
                TransactionFailed += value;
            }
            remove
            {
                TransactionFailed -= value;
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
