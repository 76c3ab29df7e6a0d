using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

using NpgsqlTypes;

using Npgsql;

using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Common;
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

namespace ZalneZa.Repository.PostgreSql
{
    internal sealed class PostgreSqlConnector : DatabaseConnectorBase, IDatabaseConnector, IDatabaseProtocol
    {
        private const int PermissionsIdIndex = 1;
        private const int RolePermissionMappingIndex = 0;
        private const int RoleAssigningIdIndex = 0;
        private const int RoleAssigningStampTimeIndex = 1;
        private const int RoleAssigningTypeIndex = 2;

        private readonly HashSet<string> _booleans = new HashSet<string>();
        private readonly HashSet<string> _xmls = new HashSet<string>();

        /// <summary>
        /// Inizializza una nuova istanza della classe
        /// </summary>
        public PostgreSqlConnector(string connectionString, bool keepSingleConnection, ITransactionProvider transactionProvider)
            : base(connectionString, ProviderType.PostgreSql, keepSingleConnection, transactionProvider)
        {
        }

        /// <summary>
        /// A connector without a transaction provider, as the schema administration uses it.
        /// </summary>
        public PostgreSqlConnector(string connectionString, bool keepSingleConnection)
            : this(connectionString, keepSingleConnection, null)
        {
        }

        /// <summary>
        /// Ottiene il valore della versione del sistema di gestione del database
        /// </summary>
        public string ProviderInformation
        {
            get { return RunSqlScalar(null, "select version()") as string; }
        }

        /// <summary>
        /// Ottiene la stringa da utilizzare sulla tabelle per non bloccare i dati in lettura
        /// </summary>
        public override string NoLocking
        {
            // PostgreSQL readers do not block writers, so no table hint is needed.
            get { return string.Empty; }
        }

        /// <summary>
        /// Ottiene la data del database
        /// </summary>
        public override DateTime DbDate
        {
            // Falls back to the local UTC clock when the query yields no value.
            get { return (DateTime)RunSqlScalar(null, "select get_utc_date()", DateTime.UtcNow); }
        }

        /// <summary>
        /// Ottiene il nome database
        /// </summary>
        public override string DbName
        {
            get { return ((String)RunSqlScalar(null, "select current_database()", String.Empty)).Trim(); }
        }

        /// <summary>
        /// Ottiene il nome del server su cui risiede il database
        /// </summary>
        public override string ServerName
        {
            // The database name is also reported as the server name.
            get { return DbName; }
        }

        /// <summary>
        /// Legge la tabella di protocollo dal server PostgreSQL
        /// </summary>
        /// <param name="modules">I moduli di cui selezionare le operazioni</param>
        /// <returns>I dati del protocollo</returns>
        public DataTable SelectProtocols(string[] modules)
        {
            string whereClause = string.Empty;
            if (modules != null && modules.Length > 0)
            {
                // Module names are quote-escaped and wrapped in single quotes to form an IN list;
                // a null or empty array selects every module.
                whereClause = string.Format("where module in ({0})", modules.Select(module => EscapeSqlLiteral(module)).ToCommaSeparatedList("'", "'"));
            }
            // The #NOLOCKHINT# marker is replaced by NoLocking in FormatQuery, which is empty for
            // PostgreSQL.
            string sql = string.Format("select action, module, \"user\", time, status from sprotocol {0} {1} order by time, module", "#NOLOCKHINT#", whereClause);
            return RunSql(sql);
        }

        /// <summary>
        /// Inizializza questo oggetto
        /// </summary>
        public override void Init()
        {
            // Npgsql errors, whether raised directly or wrapped by the base class, are mapped to
            // specific repository exceptions; anything else becomes a generic RepositoryException.
            try
            {
                base.Init();
            }
            catch (NpgsqlException psqlEx)
            {
                throw HandleInitException(psqlEx);
            }
            catch (ZalneZa.Common.Database.Exceptions.DatabaseException ex)
            {
                // Se la causa è di tipo a NpgsqlException allora la ritorno separatamente 
                if (ex.InnerException is NpgsqlException)
                    throw HandleInitException(ex.InnerException as NpgsqlException);
                // Se effettivamente non riesco a collegarmi lancio una RepositoryException generica
                else
                    throw new RepositoryException(GetType(), ex);
            }
            catch (Exception ex)
            {
                // Se effettivamente non riesco a collegarmi lancio una RepositoryException generica
                throw new RepositoryException(GetType(), ex);
            }
        }

        #region RootService, TransactionService and DatabaseService

        /// <summary>
        /// Inizializza o resetta i membri statici utilizzati per le funzionalità relative
        /// al connettore.
        /// </summary>
        public void InitConnectorObjects(string objectVersion)
        {
            // Fills the sets read by CreateSqlCommand; keys are upper-cased "shortname:property".
            // The sets are only added to, never cleared, so calling this again keeps entries that
            // have since been removed from the database.
            string sql = "select sobjtype.shortname, sobjprop.name from sobjtype, sobjprop where (sobjtype.idobjtype=sobjprop.idobjtype) and (sobjprop.islargetext)";
            using (DataTable dt = RunSql(null, sql))
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string onechoice = dt.Rows[i][0] + ":" + dt.Rows[i][1];
                    onechoice = onechoice.ToUpper();
                    _xmls.Add(onechoice);
                }
            }

            sql = "select sobjtype.shortname, sobjprop.name from sobjtype, sobjprop where (sobjtype.idobjtype=sobjprop.idobjtype) and (sobjprop.isboolean)";
            using (DataTable dt = RunSql(null, sql))
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string onechoice = dt.Rows[i][0] + ":" + dt.Rows[i][1];
                    onechoice = onechoice.ToUpper();
                    _booleans.Add(onechoice);
                }
            }
        }

        /// <summary>
        /// Register an application internal user.
        /// </summary>
        public void RegisterApplicationInternalUser(ObjectId internalUserId, IEnumerable<ObjectId> applicationIDs)
        {
            var sp = CreateStoredProcedureCommand("rlf_set_reg_app_user");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar) { Value = internalUserId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_regapps", NpgsqlDbType.Varchar) { Value = applicationIDs.ToCommaSeparatedList() });

            RetrieveNoValue(CurrentTransaction, sp, true, true);
        }

        /// <summary>
        /// Register user
        /// </summary>
        /// <param name="userName">User name or identifier</param>
        /// <param name="authobjs">JSON v1: array of (type, key, uniquekey); other versions: (ObjectId(String), Current Time, AuthorityType Id)</param>
        /// <param name="newObjectId">New object identifier</param>
        /// <param name="authProviderType">New object Authority Provider (nil for security by default (windows))</param>
        /// <returns>The identifier of the new user</returns>
        public ObjectId RegisterInternalUser(string userName, string authobjs, ObjectId newObjectId, ObjectId authProviderType)
        {
            var sp = CreateStoredProcedureCommand("rlf_register_user");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar) { Value = userName });
            sp.AddParameter(new NpgsqlParameter("p_auths", NpgsqlDbType.Varchar) { Value = authobjs });
            sp.AddParameter(new NpgsqlParameter("p_newid", NpgsqlDbType.Varchar, 36) { Value = newObjectId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_ssotype", NpgsqlDbType.Varchar, 36) { Value = authProviderType.ToString() });

            object result = RetrieveScalar(CurrentTransaction, sp, true, true);
            // A null result from the procedure makes ToString throw here.
            return new ObjectId(result.ToString());
        }

        /// <summary>
        /// Register official user
        /// </summary>
        /// <param name="identifier">Authorization object identifier</param>
        /// <param name="userName">User name or identifier.</param>
        /// <param name="newObjectId">New object identifier.</param>
        /// <param name="authObjType">The authorization object type (AuthorizationObjectType.Windows for security by default (windows)).</param>
        /// <param name="authObjName">The authorization object name (only used when authObjType is AuthorizationObjectType.Windows)</param>
        /// <param name="ssoType">New object Authority Provider (nil for non-SSO object)</param>
        /// <param name="userId">New object identifier.</param>
        /// <returns>The identifier of the new user</returns>
        public ObjectId RegisterOfficialUser(string identifier, string userName, ObjectId newObjectId, ObjectId authObjType, string authObjName, ObjectId ssoType, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("rlf_register_official_user");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar) { Value = identifier });
            sp.AddParameter(new NpgsqlParameter("p_name", NpgsqlDbType.Varchar) { Value = userName });
            sp.AddParameter(new NpgsqlParameter("p_authtype", NpgsqlDbType.Varchar, 36) { Value = authObjType.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_internaluser", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_newid", NpgsqlDbType.Varchar, 36) { Value = newObjectId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_ssotype", NpgsqlDbType.Varchar, 36) { Value = ssoType.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_authtype_name", NpgsqlDbType.Varchar) { Value = authObjName });

            object result = RetrieveScalar(CurrentTransaction, sp, true, true);
            return new ObjectId(result.ToString());
        }


        /// <summary>
        /// Register an internal authorization object
        /// </summary>
        /// <param name="id">The user identifier.</param>
        /// <param name="authObjs">JSON v2: [{"typeIdReference": ..., "key": ..., "globalUniqueId": ..., "authported": {"key" : ..., "name" : ..., "typeIdReference": ...}}], where globalUniqueId, authorityProvider and key are optional; any other parameter is mandatory</param>
        /// <param name="authProviderType">New object Authority Provider (nil for non-SSO object)</param>
        /// <returns>The identifier of the new user</returns>
        public ObjectId RegisterInternalAuthorizationObject(ObjectId id, string authObjs, ObjectId authProviderType)
        {
            // The object id is used both as the user name and as the new id.
            string identity = id.ToString();
            return RegisterInternalUser(identity, authObjs, id, authProviderType);
        }

        /// <summary>
        /// Register single sign on user
        /// </summary>
        /// <param name="userName">User name or identifier.</param>
        /// <param name="authobjIDs">JSON v1: array of (type, key, uniquekey); other versions: (ObjectId(String), Current Time, AuthorityType Id)</param>
        /// <param name="newObjectId">New object identifier.</param>
        public ObjectId RegisterInternalSsoUser(string userName, string authobjIDs, ObjectId newObjectId)
        {
            var sp = CreateStoredProcedureCommand("rlf_register_sso_user");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar) { Value = userName });
            sp.AddParameter(new NpgsqlParameter("p_auths", NpgsqlDbType.Varchar) { Value = authobjIDs });
            sp.AddParameter(new NpgsqlParameter("p_newid", NpgsqlDbType.Varchar, 36) { Value = newObjectId.ToString() });

            object result = RetrieveScalar(CurrentTransaction, sp, true, true);
            return new ObjectId(result.ToString());
        }

        /// <summary>
        /// Determines the permission of the calling user.
        /// </summary>
        /// <param name="permissionId">The permission unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        public bool HasPermission(ObjectId permissionId, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("pf_has_cos_permission");   
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission", NpgsqlDbType.Varchar, 36) { Value = permissionId.ToString() });

            // These checks run outside the current transaction, since null is passed.
            return Convert.ToBoolean(RetrieveScalar(null, sp, true, true));
        }

        /// <summary>
        /// Check permission.
        /// </summary>
        /// <param name="permissionId">The permission unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        public bool HasSsoPermission(ObjectId permissionId, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("pf_has_sso_permission");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission", NpgsqlDbType.Varchar, 36) { Value = permissionId.ToString() });

            return Convert.ToBoolean(RetrieveScalar(null, sp, true, true));
        }

        /// <summary>
        /// Check for model permission.
        /// </summary>
        /// <param name="modelId">The model unique identifier.</param>
        /// <param name="permissionId">The permission unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        public bool HasModelPermission(ObjectId modelId, ObjectId permissionId, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("pf_has_model_permission");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_model", NpgsqlDbType.Varchar, 36) { Value = modelId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission", NpgsqlDbType.Varchar, 36) { Value = permissionId.ToString() });

            return Convert.ToBoolean(RetrieveScalar(null, sp, true, true));
        }

        /// <summary>
        /// Retrieves user cosystem permission identities.
        /// </summary>
        /// <param name="permissionTypeId">The permission type unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        public List<ObjectId> Permissions(ObjectId permissionTypeId, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("pf_list_cos_permissions");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission_type", NpgsqlDbType.Varchar, 36) { Value = permissionTypeId.ToString() });

            // The identifier is read from the second result column, at index 1.
            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[1]); }, true, true);
        }

        /// <summary>
        /// Retrieves user cosystem SSO permission identities.
        /// </summary>
        /// <param name="userId">The user unique identifier.</param>
        public List<ObjectId> SsoPermissions(ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("pf_list_sso_permissions");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });

            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[1]); }, true, true);
        }

        /// <summary>
        /// Retrieves user permission identities for a model.
        /// </summary>
        /// <param name="modelId">The model unique identifier.</param>
        /// <param name="permissionTypeId">The permission type unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        /// <param name="actorId">The actor unique identifier.</param>
        public List<ObjectId> ModelPermissions(ObjectId modelId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            var sp = CreateStoredProcedureCommand("pf_list_model_permissions");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_actor", NpgsqlDbType.Varchar, 36) { Value = actorId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_model", NpgsqlDbType.Varchar, 36) { Value = modelId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission_type", NpgsqlDbType.Varchar, 36) { Value = permissionTypeId.ToString() });

            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[1]); }, true, true);
        }

        /// <summary>
        /// Retrieves role permission identities for a model.
        /// </summary>
        /// <param name="roleId">The role unique identifier.</param>
        /// <param name="permissionTypeId">The permission type unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        /// <param name="whatIf">True if permissions should be returned independent of the assignment state of the role.</param>
        public List<ObjectId> ModelRolePermissions(ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            var sp = CreateStoredProcedureCommand("pf_list_model_role_permissions");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_role", NpgsqlDbType.Varchar, 36) { Value = roleId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission_type", NpgsqlDbType.Varchar, 36) { Value = permissionTypeId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_what_if", NpgsqlDbType.Boolean) { Value = whatIf });

            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[1]); }, true, true);
        }

        /// <summary>
        /// Retrieves the identity of roles that are assigned to a model.
        /// </summary>
        /// <param name="modelId">The model unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        public List<ArrayList> ModelRoles(ObjectId modelId, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("rf_list_model_roles");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_model", NpgsqlDbType.Varchar, 36) { Value = modelId.ToString() });

            return Retrieve(null, sp, DataTableConvertor.DefaultConvertor, true, true);
        }

        /// <summary>
        /// Retrieves user permission identities for a generic report.
        /// </summary>
        /// <param name="reportId">The generic report unique identifier.</param>
        /// <param name="permissionTypeId">The permission type unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        /// <param name="actorId">The actor unique identifier.</param>
        public List<ObjectId> ReportPermissions(ObjectId reportId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            var sp = CreateStoredProcedureCommand("pf_list_report_permissions");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_actor", NpgsqlDbType.Varchar, 36) { Value = actorId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_report", NpgsqlDbType.Varchar, 36) { Value = reportId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission_type", NpgsqlDbType.Varchar, 36) { Value = permissionTypeId.ToString() });

            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[1]); }, true, true);
        }

        /// <summary>
        /// Retrieves role permission identities for a generic report.
        /// </summary>
        /// <param name="reportId">The generic report unique identifier.</param>
        /// <param name="roleId">The role unique identifier.</param>
        /// <param name="permissionTypeId">The permission type unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        /// <param name="whatIf">True if permissions should be returned independent of the assignment state of the role.</param>
        public List<ObjectId> ReportRolePermissions(ObjectId reportId, ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            var sp = CreateStoredProcedureCommand("pf_list_report_role_permissions");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_role", NpgsqlDbType.Varchar, 36) { Value = roleId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_report", NpgsqlDbType.Varchar, 36) { Value = reportId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission_type", NpgsqlDbType.Varchar, 36) { Value = permissionTypeId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_what_if", NpgsqlDbType.Boolean) { Value = whatIf });

            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[1]); }, true, true);
        }

        /// <summary>
        /// Retrieves user permission identities for a dashboard.
        /// </summary>
        /// <param name="dashboardId">The dashboard unique identifier.</param>
        /// <param name="permissionTypeId">The permission type unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        /// <param name="actorId">The actor unique identifier.</param>
        public List<ObjectId> DashboardPermissions(ObjectId dashboardId, ObjectId permissionTypeId, ObjectId userId, ObjectId actorId)
        {
            var sp = CreateStoredProcedureCommand("pf_list_dashboard_permissions");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_actor", NpgsqlDbType.Varchar, 36) { Value = actorId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_dashboard", NpgsqlDbType.Varchar, 36) { Value = dashboardId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission_type", NpgsqlDbType.Varchar, 36) { Value = permissionTypeId.ToString() });

            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[1]); }, true, true);
        }

        /// <summary>
        /// Retrieves role permission identities for a dashboard.
        /// </summary>
        /// <param name="dashboardId">The dashboard unique identifier.</param>
        /// <param name="roleId">The role unique identifier.</param>
        /// <param name="permissionTypeId">The permission type unique identifier.</param>
        /// <param name="userId">The user unique identifier.</param>
        /// <param name="whatIf">True if permissions should be returned independent of the assignment state of the role.</param>
        public List<ObjectId> DashboardRolePermissions(ObjectId dashboardId, ObjectId roleId, ObjectId permissionTypeId, ObjectId userId, bool whatIf)
        {
            var sp = CreateStoredProcedureCommand("pf_list_dashboard_role_permissions");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_role", NpgsqlDbType.Varchar, 36) { Value = roleId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_dashboard", NpgsqlDbType.Varchar, 36) { Value = dashboardId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_permission_type", NpgsqlDbType.Varchar, 36) { Value = permissionTypeId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_what_if", NpgsqlDbType.Boolean) { Value = whatIf });

            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[1]); }, true, true);
        }

        /// <summary>
        /// Retrieve role permission mappings
        /// </summary>
        /// <param name="mode">The mapping mode</param>
        /// <param name="permissionType">The permission type used if mode is 0</param>
        /// <param name="userId">The user identifier.</param>
        public List<ObjectId> GetRolePermissionMappings(int mode, ObjectId permissionType, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("rf_get_role_perm_mappings");
            sp.AddParameter(new NpgsqlParameter("p_mode", NpgsqlDbType.Integer) { Value = mode });
            sp.AddParameter(new NpgsqlParameter("p_permission_type", NpgsqlDbType.Varchar, 36) { Value = permissionType.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });

            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[RolePermissionMappingIndex]); }, true, true);
        }

        /// <summary>
        /// Selects from the specified table object that needs history but do not have the passed date as hitory timestamp; 
        /// copies these objects from current to history and sets its history timestamp to the passed date.
        /// </summary>
        /// <param name="tableName">The table name</param>
        /// <param name="date">The history date</param>
        public int SelectHistory(string tableName, DateTime date)
        {
            var sp = CreateStoredProcedureCommand("rf_select_history");
            sp.AddParameter(new NpgsqlParameter("p_table", NpgsqlDbType.Varchar) { Value = tableName });
            sp.AddParameter(new NpgsqlParameter("p_timestamp", NpgsqlDbType.TimestampTZ) { Value = date });

            return Convert.ToInt32(RetrieveScalar(null, sp, true, true));
        }

        /// <summary>
        /// Drops history objects from the specified history table that has the passed date as history timestamp.
        /// </summary>
        /// <param name="tableName">The table name</param>
        /// <param name="date">The history date</param>
        /// <param name="userId">The user identifier.</param>
        public void DropHistory(string tableName, DateTime date, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("rdf_drop_history");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_table", NpgsqlDbType.Varchar) { Value = tableName });
            sp.AddParameter(new NpgsqlParameter("p_timestamp", NpgsqlDbType.TimestampTZ) { Value = date });

            RetrieveNoValue(CurrentTransaction, sp,true,true);
        }

        /// <summary>
        /// Delete the scheduled tasks that are referring to the given reporting.
        /// </summary>
        /// <param name="reportingId">The reporting unique identifier.</param>
        /// <param name="userId">The user identifier.</param>
        public void DropScheduleActivities(ObjectId reportingId, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("rdf_drop_schedule_activity");
            sp.AddParameter(new NpgsqlParameter("p_model", NpgsqlDbType.Varchar, 36) { Value = reportingId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });

            RetrieveNoValue(CurrentTransaction, sp, true, true);
        }

        /// <summary>
        /// Gets the string value from the specified shared text object for the passed culture;
        /// throws an exception if there is no string object for the passed culture or if the shared string value does not exist during specified date or if the object is deleted;
        /// updates NAME and DISPLAYNAME properties of the corresponding object.
        /// </summary>
        /// <param name="sharedStringId">The shared string unique identifier.</param>
        /// <param name="cultureInfo">The string culture identifier.</param>
        /// <param name="userId">The user identifier.</param>
        public string GetStringValue(ObjectId sharedStringId, string cultureInfo, ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("rf_get_string_value_ex");
            sp.AddParameter(new NpgsqlParameter("p_idstring", NpgsqlDbType.Varchar, 36) { Value = sharedStringId.ToString() });
            // The culture is upper-cased before lookup, so the stored cultures are expected in
            // upper case.
            sp.AddParameter(new NpgsqlParameter("p_culture", NpgsqlDbType.Varchar) { Value = cultureInfo.ToUpper() });
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });

            return RetrieveScalar(null, sp, true, true).ToString();
        }

        /// <summary>
        /// Call a Stored Procedure for the insert of a database object and return the row that describe the new object (the same result of RetrieveMetadata)
        /// </summary>
        public ArrayList CallInsertSp(string storProcName, ref DataTable dataObject, bool createUniqueName, ObjectId userId, bool immediateCheckin, Func<DataRow, ArrayList> rowConverter)
        {
            return CallInsertOrUpdateSp(storProcName, ref dataObject, createUniqueName, null, userId, immediateCheckin, rowConverter);
        }

        /// <summary>
        /// Call a Stored Procedure for the update of a database object and return the row that describe the new object (the same result of RetrieveMetadata)
        /// </summary>
        public ArrayList CallUpdateSp(string storProcName, ref DataTable dataObject, bool createUniqueName, bool updateLazyProperties, ObjectId userId, Func<DataRow, ArrayList> rowConverter)
        {
            return CallInsertOrUpdateSp(storProcName, ref dataObject, createUniqueName, updateLazyProperties, userId, null, rowConverter);
        }

        /// <summary>
        /// Reorganizes child order numbers.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        public void ChildNumberRangeReorganisation(ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("rdf_reorganize_child_order");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });

            RetrieveNoValue(CurrentTransaction, sp, true, true);
        }

        /// <summary>
        /// Enables or disables the specified database interface version.
        /// </summary>
        /// <param name="version">The database interface version</param>
        /// <param name="enable">true to enable the version, 
        /// false to disable the version</param>
        public void DatabaseInterfaceAction(string version, bool enable)
        {
            var sp = CreateStoredProcedureCommand(enable ? "sf_create_sp_version" : "sf_delete_sp_version");
            sp.AddParameter(new NpgsqlParameter("p_version", NpgsqlDbType.Varchar) { Value = version });

            RetrieveNoValue(CurrentTransaction, sp, true, true);
        }

        #endregion

        #region BookingService

        /// <summary>
        /// Gets the next booking number.
        /// </summary>
        /// <param name="applicationBookingStoreId">The application store unique identifier.</param>
        /// <param name="year">The booking year</param>
        /// <param name="bookingType">The booking type unique identifier.</param>
        /// <param name="periods">The booking periods Null if not used.</param>
        /// <param name="scenario">The booking scenario.</param>
        public int GetNextBookingNumber(ObjectId applicationBookingStoreId, Int32 year, ObjectId bookingType, string periods, string scenario)
        {
            var sp = CreateStoredProcedureCommand("rdf_get_booking_number");
            sp.AddParameter(new NpgsqlParameter("p_idapplicationbookingstore", NpgsqlDbType.Varchar, 36) { Value = applicationBookingStoreId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_year", NpgsqlDbType.Numeric) { Value = year });
            sp.AddParameter(new NpgsqlParameter("p_idapplicationbookingtype", NpgsqlDbType.Varchar, 36) { Value = bookingType.ToString() });
            // A null period or scenario is sent as SQL NULL rather than as a missing parameter.
            sp.AddParameter(new NpgsqlParameter("p_periods", NpgsqlDbType.Varchar) { Value = periods ?? (Object)DBNull.Value });
            sp.AddParameter(new NpgsqlParameter("p_scenario", NpgsqlDbType.Varchar) { Value = scenario ?? (Object)DBNull.Value });
            return Convert.ToInt32(RetrieveScalar(null, sp, true, true));
        }

        /// <summary>
        /// Sets the booking number.
        /// </summary>
        /// <param name="applicationBookingStoreId">The application store unique identifier.</param>
        /// <param name="year">The booking year</param>
        /// <param name="bookingType">The booking type unique identifier.</param>
        /// <param name="periods">The booking periods Null if not used.</param>
        /// <param name="scenario">The booking scenario.</param>
        /// <param name="value">The number.</param>
        public void SetNextBookingNumber(ObjectId applicationBookingStoreId, Int32 year, ObjectId bookingType, string periods, string scenario, Int32 value)
        {
            var sp = CreateStoredProcedureCommand("rdf_set_booking_number");
            sp.AddParameter(new NpgsqlParameter("p_idapplicationbookingstore", NpgsqlDbType.Varchar, 36) { Value = applicationBookingStoreId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_year", NpgsqlDbType.Numeric) { Value = year });
            sp.AddParameter(new NpgsqlParameter("p_idapplicationbookingtype", NpgsqlDbType.Varchar, 36) { Value = bookingType.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_periods", NpgsqlDbType.Varchar) { Value = periods ?? (Object)DBNull.Value });
            sp.AddParameter(new NpgsqlParameter("p_scenario", NpgsqlDbType.Varchar) { Value = scenario ?? (Object)DBNull.Value });
            sp.AddParameter(new NpgsqlParameter("p_value", NpgsqlDbType.Numeric) { Value = value });

            RetrieveNoValue(CurrentTransaction, sp, true, true);
        }

        #endregion

        #region AuditService

        /// <summary>
        /// Inserts an audit entry to the SAudit database table
        /// </summary>
        /// <param name="type">The audit type</param>
        /// <param name="application">The application identifier</param>
        /// <param name="process">The optional process that generated the audit entry</param>
        /// <param name="user">The DB user that generated the audit entry</param>
        /// <param name="message">The optional message that describes the audit</param>
        /// <remarks>
        /// Does nothing on exceptions
        /// </remarks>
        public void InsertAuditEntry(int type, int application, string process, string user, string message)
        {
            try
            {
                // Values are inlined as SQL literals, so every text argument is quote-doubled; the
                // timestamp is formatted as "yyyy-MM-dd HH:mm:ss" to match the to_timestamp
                // pattern.
                StringBuilder sql = new StringBuilder();
                sql.AppendFormat(
                    "INSERT INTO sAudit VALUES('{0}',{1},{2},'{3}',{4},to_timestamp('{5}','yyyy-mm-dd hh24:mi:ss'),{6})",
                    ObjectId.NewId(),
                    type,
                    application,
                    EscapeSqlLiteral(user),
                    string.IsNullOrEmpty(process) ? "NULL" : "'" + process.Replace("'", "''") + "'",
                    DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"),
                    string.IsNullOrEmpty(message) ? "NULL" : "'" + message.Replace("'", "''") + "'");

                // Audit failures are swallowed, so a failed insert never interrupts the calling
                // operation.
                RetrieveNoValue(CurrentTransaction, sql.ToString(), false, true);
            }
            catch (NpgsqlException)
            {
                // On Error do nothing
            }
            catch (RepositoryDatabaseException)
            {
                // On Error do nothing
            }
            catch (Exception)
            {
                // On Error do nothing
            }
        }

        /// <summary>
        /// Inserts an audit entry to the SAuditEx database table
        /// </summary>
        /// <param name="machine">Indicates the machine on which the audit was generated</param>
        /// <param name="addressIp">Indicates the IP address of the machine on which the audit was generated</param>
        /// <param name="repoUser">Indicates the repository user that generated the audit</param>
        /// <param name="winUser">Indicates the system user that generated the audit</param>
        /// <param name="time">Indicates the time on which the audit was generated</param>
        /// <param name="application">Indicates the application identifier</param>
        /// <param name="process">Indicates the process which generated the audit</param>
        /// <param name="auditId">Indicates the audit type</param>
        /// <param name="projectId">Indicates the project identifier (null if none)</param>
        /// <param name="additionalData">Indicates additional data to include in the audit</param>
        /// <remarks>
        /// Throws an exception on error
        /// </remarks>
        public void InsertAuditEntry(
            string machine,
            string addressIp,
            string repoUser,
            string winUser,
            DateTime time,
            ObjectId application,
            string process,
            Int32 auditId,
            ObjectId projectId,
            List<String> additionalData)
        {
            StringBuilder sql = new StringBuilder();

            // Placeholder {9} is the column list and {0} the table name; the values are placed in
            // the order of ConnectorConstants.AuditColumnsList, followed by the project and then
            // additionalData.
            sql.AppendFormat(
                "INSERT INTO {0} ({9}) VALUES(" +
                    "'{1}'," +
                    "'{2}'," +
                    "'{3}'," +
                    "'{4}'," +
                    "to_timestamp('{5}','yyyy-mm-dd hh24:mi:ss')," +
                    "'{6}'," +
                    "'{7}'," +
                    "{8}",
                "sAuditEx",
                EscapeSqlLiteral(machine),
                EscapeSqlLiteral(addressIp),
                EscapeSqlLiteral(winUser),
                EscapeSqlLiteral(repoUser),
                time.ToString("yyyy-MM-dd HH:mm:ss"),
                application,
                process.Replace("'", "''"),
                auditId,
                ConnectorConstants.AuditColumnsList);

            if (ObjectId.IsNullOrEmpty(projectId))
            {
                sql.Append(",NULL");
            }
            else
            {
                sql.AppendFormat(",'{0}'", projectId);
            }

            // Each extra item becomes one more column value, so additionalData must match the
            // columns left over in AuditColumnsList; empty strings are stored as NULL. A null list
            // throws here.
            foreach (String one in additionalData)
            {
                sql.Append(",");
                if (String.IsNullOrEmpty(one))
                {
                    sql.Append("NULL");
                }
                else
                {
                    sql.AppendFormat("'{0}'", one.Replace("'", "''"));
                }
            }

            sql.Append(")");
            try
            {
                RetrieveNoValue(CurrentTransaction, sql.ToString(), true, true);
            }
            catch (NpgsqlException ex)
            {
                // Only Npgsql errors are wrapped as AuditException; other exceptions pass through
                // unchanged.
                throw new AuditException(GetType(), "Failed to insert audit entry to the database. Reason: {0}", ex.Message);
            }
        }

        public void DropAuditEntries(TimeSpan lifetime)
        {
            // The cutoff is computed in UTC, for example a lifetime of 30 days deletes entries
            // older than now minus 30 days.
            DateTime limit = DateTime.UtcNow - lifetime;
            string sql = String.Format("delete from sAudit where Time < '{0}'", limit.ToString("yyyy-MM-dd HH:mm:ss"));
            RetrieveNoValue(CurrentTransaction, sql, true, true);
        }
        #endregion

        /// <summary>
        /// Start a transaction. The list of object names gives the type 
        /// of object on which the transaction is performed, to protect them
        /// from changes. For PostgreSQL all table provide protection
        /// on a row-wise basis, therefore the list of object names
        /// can be empty.
        /// </summary>
        public IDbTransaction BeginTransaction(string[] objectNames)
        {
            // The tables are locked inside this new transaction, so the locks last until it is
            // committed or rolled back.
            IDbTransaction transaction = BeginTransaction();

            // PostgreSQL uses table isolation to avoid repeatable reads
            string commaSeparatedObjectNames = objectNames.Distinct().ToList().ToCommaSeparatedList();
            if (commaSeparatedObjectNames.Length > 0)
            {
                var sp = CreateStoredProcedureCommand("rdf_lock_tables");
                sp.AddParameter(new NpgsqlParameter("p_object_types", NpgsqlDbType.Varchar) { Value = commaSeparatedObjectNames });
                RetrieveNoValue(transaction, sp, true, true);
            }

            return transaction;
        }

        /// <summary>
        /// Sets an object as an initial object (historical or released) or denotes
        /// that it has been modified at least once.
        /// </summary>
        /// <param name="objectId">The object unique identifier.</param>
        /// <param name="objectTypeId">The object type unique identifier.</param>
        public void SetObjectAsInitial(ObjectId objectId, ObjectId objectTypeId)
        {
            var sp = CreateStoredProcedureCommand("rdf_change_initial_flag");
            sp.AddParameter(new NpgsqlParameter("p_idobject", NpgsqlDbType.Varchar, 36) { Value = objectId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idobjtype", NpgsqlDbType.Varchar, 36) { Value = objectTypeId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_unset", NpgsqlDbType.Boolean) { Value = false });

            RetrieveNoValue(CurrentTransaction, sp, true, true);
        }

        /// <summary>
        /// Sets an object as a static object.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        /// <param name="objectTypeId">The object type identifier.</param>
        public void SetObjectAsStatic(ObjectId objectId, ObjectId objectTypeId)
        {
            var sp = CreateStoredProcedureCommand("rdf_change_static_flag");
            sp.AddParameter(new NpgsqlParameter("p_idobject", NpgsqlDbType.Varchar, 36) { Value = objectId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idobjtype", NpgsqlDbType.Varchar, 36) { Value = objectTypeId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_unset", NpgsqlDbType.Boolean) { Value = false });

            RetrieveNoValue(CurrentTransaction, sp, true, true);
        }

        /// <summary>
        /// Deletes user assignings (SystemRights) of supreme administrator role for the given user
        /// and returns the infos (idauthobj, finaltime, idrole) of the deleted user assignings.
        /// </summary>
        public List<ArrayList> DropUserAssigningsOfSupremeAdministratorRole(ObjectId userId)
        {
            var sp = CreateStoredProcedureCommand("rdf_drop_supadm_asgns");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });

            // The returned list holds idauthobj, idrole and finaltime, in that order, which
            // differs from the column order; rows without an authorization object are dropped.
            return Retrieve(CurrentTransaction, sp, delegate(DataRow row) { return new ArrayList() { DataConversion.ToObjectId(row[0]), DataConversion.ToObjectId(row[2]), Convert.ToDateTime(row[1]) }; }, true, true).Where(list => list[0] != null).ToList();
        }

        /// <summary>
        /// Returns a registered Blancoprocess
        /// </summary>
        /// <param name="projectId">The project identifier</param>
        /// <param name="processName">The process name or null if no process name given</param>
        /// <param name="processVersion">The version or -1 if no version known</param>
        /// <param name="processKey">The process key or null if no process key given (will never be used in a Versionmanagement scenario)</param>
        public ObjectId GetProcess(ObjectId projectId, String processName, Int32 processVersion, ObjectId processKey)
        {
            var sp = CreateStoredProcedureCommand("rdf_get_process");
            sp.AddParameter(new NpgsqlParameter("p_idproject", NpgsqlDbType.Varchar, 36) { Value = projectId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_process_name", NpgsqlDbType.Varchar) { Value = String.IsNullOrEmpty(processName) ? DBNull.Value : processName });
            // -1 means no version was given and is sent as NULL; an empty process name is also
            // sent as NULL.
            sp.AddParameter(new NpgsqlParameter("p_process_version", NpgsqlDbType.Integer) { Value = processVersion == -1 ? DBNull.Value : processVersion });
            sp.AddParameter(new NpgsqlParameter("p_process_key", NpgsqlDbType.Varchar, 36) { Value = processKey == null ? DBNull.Value : processKey.ToString() });

            return DataConversion.ToObjectId(RetrieveScalar(CurrentTransaction, sp, true, true));
        }

        /// <summary>
        /// Returns the latest registered Blancoprocess according to the given name.
        /// </summary>
        /// <param name="projectId">The project identifier</param>
        /// <param name="processName">The process name</param>
        public ObjectId GetLatestProcess(ObjectId projectId, String processName)
        {
            var sp = CreateStoredProcedureCommand("rdf_get_latest_process");
            sp.AddParameter(new NpgsqlParameter("p_idproject", NpgsqlDbType.Varchar, 36) { Value = projectId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_process_name", NpgsqlDbType.Varchar) { Value = processName });

            return DataConversion.ToObjectId(RetrieveScalar(CurrentTransaction, sp,true,true));
        }

        /// <summary>
        /// Loads in the specified bulk container the data of the object types
        /// in the bulk container identified by the specified unique identifier.
        /// </summary>
        /// <param name="bulkId">The bulk container unique identifier</param>  
        /// <param name="objectTypesInBulk">A list of object types</param>  
        /// <param name="getConvertFunc">A delegate to provide the data load convert function</param>
        /// <param name="storeDataAction">A delegate to store the converted data</param>
        public void LoadDataInBulk(ObjectId bulkId, List<ObjectDescriptor> objectTypesInBulk, Func<ObjectDescriptor, Func<DataRow, ArrayList>> getConvertFunc, Action<ObjectDescriptor, int, ArrayList> storeDataAction)
        {
            // The rank starts at 1 and follows the order of objectTypesInBulk, so that list must
            // match the order in which the join definitions were added; storeDataAction receives
            // the zero-based position.
            Int32 index = 1;
            IDbTransaction transaction = BeginTransaction();
            try
            {
                foreach (ObjectDescriptor one in objectTypesInBulk)
                {
                    var sp = CreateStoredProcedureCommand("bulk_load_perform");
                    sp.AddParameter(new NpgsqlParameter("p_idbulkload", NpgsqlDbType.Varchar, 36) { Value = bulkId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_rank", NpgsqlDbType.Integer) { Value = index });

                    // The query runs on CurrentTransaction, which the caller expects to be the
                    // transaction begun above.
                    DataTable dataTable = RetrieveDataTable(CurrentTransaction, sp, true, true);
                    Func<DataRow, ArrayList> convert = getConvertFunc(one);

                    foreach (DataRow row in dataTable.Rows)
                    {
                        storeDataAction(one, (index - 1), convert(row));
                    }

                    ++index;
                }
                transaction.CommitTransaction();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                transaction.RollbackTransaction();
                throw;
            }
            finally
            {
                // We always destroy the bulk container in any case:
                // Even if it does not fail, the destroy method exists
                // to reorganize the tables an analyze the statistics.
                var sp = CreateStoredProcedureCommand("bulk_load_destroy");
                sp.AddParameter(new NpgsqlParameter("p_idbulkload", NpgsqlDbType.Varchar, 36) { Value = bulkId.ToString() });
                RetrieveNoValue(CurrentTransaction, sp, true, true);
            }
        }

        /// <summary>
        /// Check if a CARBON project is SOA compliant.
        /// </summary>
        /// <param name="projectId">The project id</param>
        public CompatibilityErrorType CheckProjectSoaCompliance(ObjectId projectId)
        {
            var sp = CreateStoredProcedureCommand("soa_check_project_compatibility");
            sp.AddParameter(new NpgsqlParameter("p_idapp", NpgsqlDbType.Varchar, 36) { Value = projectId.ToString() });

            object result = RetrieveScalar(CurrentTransaction, sp, true, true);
            // The scalar result is cast straight to the enum, so unknown codes yield values with
            // no name.
            return (CompatibilityErrorType)Enum.ToObject(typeof(CompatibilityErrorType), Convert.ToInt32(result));
        }

        /// <summary>
        /// Get all checked out objects
        /// </summary>
        /// <param name="projectId">The project id</param>
        /// <param name="interfaceVersion">The required interface version</param>
        public List<ObjectId> GetProjectCheckedOutObjects(ObjectId projectId, String interfaceVersion)
        {
            var sp = CreateStoredProcedureCommand("sf_detect_app_objects");
            sp.AddParameter(new NpgsqlParameter("p_projectid", NpgsqlDbType.Varchar, 36) { Value = projectId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_version", NpgsqlDbType.Varchar, 20) { Value = interfaceVersion });
            return Retrieve(null, sp, delegate(DataRow row) { return DataConversion.ToObjectId(row[0]); }, true, true);
        }

        #region Cancel Booking Data
        /// <summary>
        /// Cancel booking data with given id.
        /// </summary>
        /// <param name="applicationBookingDataId">The application booking data id</param>
        /// <param name="user">The user requesting the cancellation</param>
        /// <param name="cancelDate">The date of this event</param>
        public void CancelBookingData(ObjectId applicationBookingDataId, String user, DateTime cancelDate)
        {
            // The cancel date is written as both canceldate and stamptime, formatted to match the
            // to_timestamp pattern.
            String cmd = string.Format("update abookingdata set cancelled = '1', " +
                                               "canceldate = to_timestamp('{0}','yyyy-mm-dd hh24:mi:ss'), " +
                                               "canceluser = '{1}', " +
                                               "stamptime = to_timestamp('{0}','yyyy-mm-dd hh24:mi:ss') " +
                                        "where idbookingdata = '{2}'",
                                        cancelDate.ToString("yyyy-MM-dd HH:mm:ss"),
                                        EscapeSqlLiteral(user),
                                        applicationBookingDataId);

            RetrieveNoValue(CurrentTransaction, cmd, true, true);
        }
        #endregion

        #region Protocol
        /// <summary>
        /// Logs an administrative action in the server protocol. 
        /// </summary>
        /// <param name="userId">The user identifier</param>
        /// <param name="actionGroup">The action group name (for example 'cmd_createobject')</param>
        /// <param name="module">The module name (for example 'app_mngr')</param>
        /// <param name="actionDescription">A short free action description</param>
        public void ProtocolAdministrationAction(ObjectId userId, String actionGroup, String module, String actionDescription)
        {
            try
            {
                // The values are truncated to 200, 50 and 2000 characters so that they fit the
                // protocol columns; any failure is only logged.
                actionGroup = actionGroup.Cut(200);
                module = module.Cut(50);
                actionDescription = actionDescription.Cut(2000);

                var sp = CreateStoredProcedureCommand("sf_protocol_action");
                sp.AddParameter(new NpgsqlParameter("p_idprotocol", NpgsqlDbType.Varchar, 36) { Value = ObjectId.NewId().ToString() });
                sp.AddParameter(new NpgsqlParameter("p_group", NpgsqlDbType.Varchar) { Value = actionGroup });
                sp.AddParameter(new NpgsqlParameter("p_module", NpgsqlDbType.Varchar) { Value = module });
                sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
                sp.AddParameter(new NpgsqlParameter("p_description", NpgsqlDbType.Varchar) { Value = actionDescription });

                RetrieveNoValue(CurrentTransaction, sp, true, true);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot protocol administration action.");
            }
        }
        #endregion


        #region IDatabaseConnection Methods

        /// <summary>
        /// Formats the SQL-Statement wit Database-specific methods
        /// </summary>
        /// <param name="sql">The sql string</param>
        protected override string FormatQuery(string sql)
        {
            return sql
                .Replace("#NOLOCKHINT#", NoLocking);
        }

        /// <summary>
        /// Handles a database exception
        /// </summary>
        /// <param name="exception">Database exception.</param>
        protected override Exception HandleDbException(DbException exception)
        {
            return PostgreSqlDatabaseExceptionFactory.Throw(GetType(), (NpgsqlException)exception);
        }

        /// <summary>
        /// Handles a command timeout exception.
        /// </summary>
        /// <param name="commandTimeout">Current command Timeout.</param>
        /// <param name="exception">Database exception.</param>
        /// <param name="totThrow">Exception to throw.</param>
        protected override int? HandleCommandTimeoutException(int commandTimeout, DbException exception, out Exception totThrow)
        {
            totThrow = null;

            // A missing table (42P01) returns the same timeout so the caller may retry with it;
            // every other code produces an exception through totThrow and a null result.
            switch ((exception as PostgresException)?.SqlState)
            {
                // 42P01: UNDEFINED_TABLE, wir erkennen auch Fehler die bereits zur Reference-Zeit auftreten (v.a. im Falle von Selects)
                case "42P01":
                    return commandTimeout;
            }

            totThrow = PostgreSqlDatabaseExceptionFactory.Throw(GetType(), (NpgsqlException)exception);

            return null;
        }

        /// <summary>
        /// Returns the command of the more complex stored procedure's (retrieving data) for the database.
        /// </summary>
        /// <param name="storedProcedureName">The stored procedure name</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns>StoreProcdureCommand of the more complex Stored Procedure's (retrieving data)</returns>
        protected override StoredProcedureCommand GetComplexProcedureCommand(string storedProcedureName, ObjectId userId, SpParameter parameter)
        {
            var sp = CreateStoredProcedureCommand(storedProcedureName);
            switch (parameter.Type)
            {
                case StoredProcedureType.SelectObjectsPageResultType:
                    sp.AddParameter(new NpgsqlParameter("p_querydef", NpgsqlDbType.Varchar) { Value = FormatQuery(parameter.WhereClause) });
                    sp.AddParameter(new NpgsqlParameter("p_with_lazy_fields", NpgsqlDbType.Integer) { Value = (int)parameter.LoadingType });
                    sp.AddParameter(new NpgsqlParameter("p_return_type", NpgsqlDbType.Integer) { Value = (int)parameter.ReturnType });
                    break;
                case StoredProcedureType.SelectObjectsReference:
                    sp.AddParameter(new NpgsqlParameter("p_querydef", NpgsqlDbType.Varchar) { Value = FormatQuery(parameter.WhereClause) });
                    sp.AddParameter(new NpgsqlParameter("p_return_type", NpgsqlDbType.Integer) { Value = (int)parameter.ReturnType });
                    break;
                case StoredProcedureType.SelectExtendedProperties:
                    sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_querydef", NpgsqlDbType.Varchar) { Value = FormatQuery(parameter.WhereClause) });
                    sp.AddParameter(new NpgsqlParameter("p_all_permissions", NpgsqlDbType.Boolean) { Value = parameter.AllPermissions });
                    break;
                case StoredProcedureType.SelectObjectsPageResultTypeFast:
                    sp.AddParameter(new NpgsqlParameter("p_querydef", NpgsqlDbType.Varchar) { Value = FormatQuery(parameter.WhereClause) });
                    sp.AddParameter(new NpgsqlParameter("p_orderdef", NpgsqlDbType.Varchar) { Value = parameter.OrderDefinition });
                    sp.AddParameter(new NpgsqlParameter("p_with_lazy_fields", NpgsqlDbType.Integer) { Value = (int)parameter.LoadingType });
                    sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = parameter.UserId.ToString() });
                    // When only the total page count is wanted, the procedure is asked for a
                    // single row from row 1; otherwise the zero-based StartRow becomes the
                    // one-based start, for example StartRow 20 gives 21.
                    sp.AddParameter(new NpgsqlParameter("p_start_row", NpgsqlDbType.Integer) { Value = parameter.IsToCheckTotalPageCount ? 1 : parameter.StartRow + 1 });
                    sp.AddParameter(new NpgsqlParameter("p_page_size", NpgsqlDbType.Integer) { Value = parameter.IsToCheckTotalPageCount ? 1 : parameter.PageSize });
                    // The procedure reports the total count in this output name, which the caller
                    // reads back from the parameter.
                    parameter.ObjectCountParameterName = "o_row_count";
                    break;
                case StoredProcedureType.GetExtendedProperties:
                case StoredProcedureType.SelectHistory:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_version", NpgsqlDbType.Integer) { Value = parameter.HistoryId }
                    );
                    break;
                case StoredProcedureType.ExistExtendedProperty:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    break;
                case StoredProcedureType.Delete:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_recursive", NpgsqlDbType.Boolean) { Value = parameter.Recursive });
                    sp.AddParameter(new NpgsqlParameter("p_silent", NpgsqlDbType.Boolean) { Value = parameter.Silent });
                    sp.AddParameter(new NpgsqlParameter("p_parent_operation", NpgsqlDbType.Varchar) { Value = String.Empty });
                    break;
                case StoredProcedureType.HardDelete:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_recursive", NpgsqlDbType.Boolean) { Value = parameter.Recursive });
                    sp.AddParameter(new NpgsqlParameter("p_parent_operation", NpgsqlDbType.Varchar) { Value = String.Empty });
                    break;
                case StoredProcedureType.DropObject:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_recursive", NpgsqlDbType.Boolean) { Value = parameter.Recursive });
                    sp.AddParameter(new NpgsqlParameter("p_parent_operation", NpgsqlDbType.Varchar) { Value = String.Empty });
                    sp.AddParameter(new NpgsqlParameter("p_pass", NpgsqlDbType.Numeric) { Value = 0 });
                    sp.AddParameter(new NpgsqlParameter("p_comment", NpgsqlDbType.Varchar) { Value = parameter.Comment });
                    break;
                // The engine's check-out, check-in and undo kinds, and the history stamps of one object.
                case StoredProcedureType.Checkout:
                case StoredProcedureType.CheckoutAll:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_recursive", NpgsqlDbType.Boolean) { Value = parameter.Recursive });
                    sp.AddParameter(new NpgsqlParameter("p_silent", NpgsqlDbType.Boolean) { Value = parameter.Silent });
                    break;
                case StoredProcedureType.Checkin:
                case StoredProcedureType.CheckinAll:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_recursive", NpgsqlDbType.Boolean) { Value = parameter.Recursive });
                    sp.AddParameter(new NpgsqlParameter("p_comment", NpgsqlDbType.Varchar) { Value = parameter.Comment });
                    break;
                case StoredProcedureType.UndoCheckout:
                case StoredProcedureType.UndoCheckoutAll:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_recursive", NpgsqlDbType.Boolean) { Value = parameter.Recursive });
                    break;
                case StoredProcedureType.SelectHistoryIDs:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    break;
                case StoredProcedureType.UnDelete:
                case StoredProcedureType.SoftDelete:
                case StoredProcedureType.SoftDeleteAndUndelete:
                    sp.AddParameter(new NpgsqlParameter("p_id", NpgsqlDbType.Varchar, 36) { Value = parameter.ObjectId.ToString() });
                    sp.AddParameter(new NpgsqlParameter("p_recursive", NpgsqlDbType.Boolean) { Value = parameter.Recursive });
                    sp.AddParameter(new NpgsqlParameter("p_parent_operation", NpgsqlDbType.Varchar) { Value = String.Empty });
                    // The soft delete kinds and the undelete share one procedure signature; only the p_undelete
                    // flag tells them apart.
                    sp.AddParameter(new NpgsqlParameter("p_undelete", NpgsqlDbType.Boolean) { Value = parameter.Type == StoredProcedureType.SoftDeleteAndUndelete || parameter.Type == StoredProcedureType.UnDelete });
                    break;
                case StoredProcedureType.DoNothing:
                default:
                    break;
            }

            // This p_user is appended after the type-specific parameters, so it must not also be
            // added in the switch for the same call; SelectExtendedProperties and
            // SelectObjectsPageResultTypeFast already add one.
            if (parameter.CanAddArgumentUser)
            {
                sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            }

            return sp;
        }

        /// <summary>
        /// Returns a command to retrieve the value of a project variable.
        /// </summary>
        protected override StoredProcedureCommand RetrieveProjectVariableValuesCommand(bool userValues, ObjectId projectOrVariableId, ObjectId idAuthObj, ObjectId reportingId)
        {
            // User values and role values use different procedures, and only the role one takes a
            // reporting id.
            string storedProcedureName = userValues ? "batch_load_proj_varvalues" : "batch_load_proj_varrolevalues";
            var sp = CreateStoredProcedureCommand(storedProcedureName);

            sp.AddParameter(new NpgsqlParameter("p_idproject_or_variable", NpgsqlDbType.Varchar, 36) { Value = projectOrVariableId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idauthobj", NpgsqlDbType.Varchar, 36) { Value = idAuthObj.ToString() });
            if (!userValues)
            {
                sp.AddParameter(new NpgsqlParameter("p_idreporting", NpgsqlDbType.Varchar, 36) { Value = reportingId.ToString() });
            }

            return sp;
        }

        /// <summary>
        /// Returns a command to retrieve the value of a report variable.
        /// </summary>
        protected override StoredProcedureCommand RetrieveReportVariableValuesCommand(ObjectId reportOrVariableId, ObjectId idAuthObj)
        {
            var sp = CreateStoredProcedureCommand("batch_load_report_varvalues");
            sp.AddParameter(new NpgsqlParameter("p_idreport_or_variable", NpgsqlDbType.Varchar, 36) { Value = reportOrVariableId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idauthobj", NpgsqlDbType.Varchar, 36) { Value = idAuthObj.ToString() });

            return sp;
        }

        /// <summary>
        /// Returns a command to retrieve the setting values of a model and authorization object
        /// </summary>
        protected override StoredProcedureCommand RetrieveModelSettingsCommand(bool roleSettings, ObjectId modelId, ObjectId idAuthObj, ObjectId settingId)
        {
            string storedProcedureName = roleSettings ? "batch_load_role_settings" : "batch_load_user_or_global_settings";
            var sp = CreateStoredProcedureCommand(storedProcedureName);

            sp.AddParameter(new NpgsqlParameter("p_idcombmodel", NpgsqlDbType.Varchar, 36) { Value = modelId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idauthobj", NpgsqlDbType.Varchar, 36) { Value = idAuthObj.ToString() });
            // A null setting id is sent as NULL, which loads all settings of the model.
            sp.AddParameter(new NpgsqlParameter("p_idsetting", NpgsqlDbType.Varchar, 36) { Value = settingId == null ? DBNull.Value : settingId.ToString() });
            return sp;
        }

        /// <summary>
        /// Returns a command to retrieve the setting values of a datasource (or a project) and an authorization object
        /// </summary>
        protected override StoredProcedureCommand RetrieveDataSourceSettingsCommand(ObjectId projectOrDataSourceId, ObjectId idAuthObj, ObjectId modelId)
        {
            var sp = CreateStoredProcedureCommand("batch_load_datasource_settings");
            sp.AddParameter(new NpgsqlParameter("p_idproject_or_datasource", NpgsqlDbType.Varchar, 36) { Value = projectOrDataSourceId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idauthobj", NpgsqlDbType.Varchar, 36) { Value = idAuthObj.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idcombmodel", NpgsqlDbType.Varchar, 36) { Value = modelId.ToString() });

            return sp;
        }

        /// <summary>
        /// Returns a command to retrieve the setting values of a content connection (or a project) and an authorization object
        /// </summary>
        protected override StoredProcedureCommand RetrieveContentConnectionSettingsCommand(ObjectId projectOrConnectionId, ObjectId idAuthObj, ObjectId modelId)
        {
            var sp = CreateStoredProcedureCommand("batch_load_content_connection_settings");
            sp.AddParameter(new NpgsqlParameter("p_idproject_or_connection", NpgsqlDbType.Varchar, 36) { Value = projectOrConnectionId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idauthobj", NpgsqlDbType.Varchar, 36) { Value = idAuthObj.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idcombmodel", NpgsqlDbType.Varchar, 36) { Value = modelId.ToString() });

            return sp;
        }

        /// <summary>
        /// Returns a command to retrieve the setting values of a storage alias (or a project) and an authorization object
        /// </summary>
        protected override StoredProcedureCommand RetrieveStorageAliasSettingsCommand(ObjectId projectOrStorageAliasId, ObjectId idAuthObj, ObjectId projectId)
        {
            var sp = CreateStoredProcedureCommand("batch_load_storage_alias_settings");
            sp.AddParameter(new NpgsqlParameter("p_idproject_or_storage_alias", NpgsqlDbType.Varchar, 36) { Value = projectOrStorageAliasId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idauthobj", NpgsqlDbType.Varchar, 36) { Value = idAuthObj.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idproject", NpgsqlDbType.Varchar, 36) { Value = projectId.ToString() });

            return sp;
        }

        /// <summary>
        /// Creates a database dependent replization connect object. 
        /// </summary>
        protected override IReplicationConnect CreateReplicationConnection(ZalneZa.Common.Database.Connection.DatabaseConnector databaseConnector, IDisposable connectionLock)
        {
            return new PostgreSqlReplicationConnect(databaseConnector, connectionLock);
        }

        /// <summary>
        /// Creates a container object that the controlles the bulk data load.
        /// </summary>
        /// <param name="userId">The user identifier</param>
        /// <param name="interfaceVersion">The version of the database interface</param>
        /// <param name="whereClause">The optional where clause or empty string</param>
        /// <remarks>
        /// The returned identifier is an important parameter to all API in the PrepareBulkLoad...() interface.
        /// </remarks>
        /// <remarks>
        /// The where clause is appended to the default filter. If specified, it must resolve to a filter on the current
        /// entity only - no subqueries on other tables, or joins can be applied.
        /// </remarks>
        protected override ObjectId CreateBulk(ObjectId userId, string interfaceVersion, string whereClause)
        {
            var sp = CreateStoredProcedureCommand("bulk_load_create");
            sp.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36) { Value = userId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_db_version", NpgsqlDbType.Varchar) { Value = interfaceVersion });
            sp.AddParameter(new NpgsqlParameter("p_where_clause", NpgsqlDbType.Varchar) { Value = whereClause });

            return DataConversion.ToObjectId(RetrieveScalar(CurrentTransaction, sp, true, true));
        }

        /// <summary>
        /// Adds a join descriptor to the container object that controls the bulk load.
        /// </summary>
        /// <param name="bulkId">The bulk container unique identifier</param>
        /// <param name="objectTypeId">The object type unique identifier</param>
        /// <param name="objectName">The table/view name to load</param>
        /// <param name="loadingType">Type of the loading</param>
        /// <param name="returnType">Type of the return</param>
        /// <param name="joinType">The join type</param>
        /// <param name="joinDefinition">A free string to describe the join type, but it must be at most 256 chars wide</param>
        /// <remarks>
        /// This method must be called once before any call to PrepareBulkLoadData().
        /// </remarks>
        /// <remarks>
        /// The join definition must be consistent along all objects to be loaded and its semantic
        /// is defined as follows:
        ///     - Every number which is preceded by 'T' is replaced by the table name
        ///       corresponding to the n-th call to AddJoinDefinition()
        /// </remarks>
        /// <example>
        /// AddJoinDefinition(container, T1.CUPJOINT = T0.CUPJOINT and T1.CMCSJOINT = T0.CMCSJOINT)
        /// </example>
        /// <remarks>
        /// Some restrictions are applied:
        /// The first call to this method is an implicit definition of the fact table. If specified the FACT table is
        /// automatically joined with its LEFT OUTER descendants with all its mapped dimension tables.
        /// </remarks>
        protected override void AddJoinDefinition(ObjectId bulkId, ObjectId objectTypeId, string objectName, DataLoadingType loadingType, DataReturnType returnType, BulkLoadJoinType joinType, string joinDefinition)
        {
            var sp = CreateStoredProcedureCommand("bulk_load_add_join");
            sp.AddParameter(new NpgsqlParameter("p_idbulkload", NpgsqlDbType.Varchar, 36) { Value = bulkId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_idobjtype", NpgsqlDbType.Varchar, 36) { Value = objectTypeId.ToString() });
            sp.AddParameter(new NpgsqlParameter("p_object_alias", NpgsqlDbType.Varchar) { Value = objectName });
            sp.AddParameter(new NpgsqlParameter("p_loading_type", NpgsqlDbType.Integer) { Value = (int)loadingType });
            sp.AddParameter(new NpgsqlParameter("p_return_type", NpgsqlDbType.Integer) { Value = (int)returnType });
            sp.AddParameter(new NpgsqlParameter("p_join_type", NpgsqlDbType.Integer) { Value = (int)joinType });
            sp.AddParameter(new NpgsqlParameter("p_join_condition", NpgsqlDbType.Varchar, 8000) { Value = joinDefinition ?? (Object)DBNull.Value });

            RetrieveNoValue(CurrentTransaction, sp, true, true);
        }

        /// <summary>
        /// Handles a init exception
        /// </summary>
        /// <param name="ex">Npgsql exception.</param>
        /// <returns></returns>
        private Exception HandleInitException(NpgsqlException ex)
        {
            switch ((ex as PostgresException)?.SqlState ?? "")
            {
                // Im Zuge einer Initialisierung aber noch nicht connected: Warten
                case "":
                    return new ServerStoppedException(GetType());
                // Authentifizierungsfehler
                case "28P01":
                case "28000":
                    return new DatabaseAuthenticationException(GetType(), Strings_Exceptions.Exp_Postgres_AuthenticationFailedException);
                // Einen Anderen Server erwischt
                case "3D000":
                    return new DatabaseNotExistException(GetType(), Strings_Exceptions.Exp_Postgres_InvalidDatabaseException);
                default:
                    // Unknown codes are thrown from here instead of being returned, so callers
                    // that "throw" the result only reach that throw for the three handled cases.
                    throw PostgreSqlDatabaseExceptionFactory.Throw(GetType(), ex);
            }
        }

        #endregion

        #region Create Method Parameters

        /// <summary>
        /// Create a new SQL command from a stored procedure name and a DataRow
        /// </summary>
        /// <param name="procedure">Procedure name</param>
        private StoredProcedureCommand CreateStoredProcedureCommand(string procedure)
        {
            // Fórzamos a pasar el nombre de la procedura en lower case
            // El script de pgsql carga los objetos de postgre
            // en lower case: entonces podría venir y mirar en los diccionario de datos
            // y llamar la función con _ en lugar de _ que si la procedure
            // está en mayúsculas, no encontraría la función y explotaria.
            return base.CreateStoredProcedureCommand(procedure.ToLower());
        }

        /// <summary>
        /// Escapes single quotes of a value that is placed inside a SQL string literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // A null value stays null, so the formatted SQL shows an empty literal for it.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the first converted result row, or null when the procedure returns no rows.
        /// </summary>
        private ArrayList CallInsertOrUpdateSp(string storProcName, ref DataTable dataObject, bool createUniqueName, bool? updateLazyProperties, ObjectId userId, bool? immediateCheckin, Func<DataRow, ArrayList> rowConverter)
        {
            var sp = CreateSqlCommand(storProcName, dataObject, createUniqueName, updateLazyProperties, userId, immediateCheckin);

            List<ArrayList> rows = Retrieve(CurrentTransaction, sp, rowConverter, true, true);

            // A null or empty result is reported as null rather than as an exception, so callers
            // must check for it.
            if (rows == null || rows.Count <= 0)
            {
                return null;
            }

            return rows[0];
        }

        private StoredProcedureCommand CreateSqlCommand(string storedProcedureName, DataTable dataObject, bool createUniqueName, bool? updateLazyProperties, ObjectId userId, bool? immediateCheckin)
        {
            // Get current object short name
            string shortObjName = storedProcedureName.Substring(2, storedProcedureName.Length - 4);

            var paramCmd = CreateStoredProcedureCommand(storedProcedureName);
            // Only the first row of the table is sent; further rows are ignored, and an empty
            // table makes this indexer throw.
            DataRow datarow = dataObject.Rows[0];

            // Itera sobre las columnas del datarow
            NpgsqlParameter param = null;
            foreach (DataColumn column in dataObject.Columns)
            {
                param = null;

                // Ignore stamp settings fields that are sent by SP general rule but which need not be sent to the procedures that initialize them
                string currentColumnName = column.ColumnName.ToUpperInvariant();
                // Stamp columns are skipped on purpose because the stored procedures set them
                // themselves; sending them would add parameters the procedure signatures do not
                // declare.
                if (currentColumnName == "STAMPSTATUS" ||
                    currentColumnName == "STAMPTIME" ||
                    currentColumnName == "STAMPACTOR")
                {
                    continue;
                }

                // Columns without a concrete data type are not sent
                if (column.DataType == typeof(DBNull))
                {
                    continue;
                }

                if (column.DataType == typeof(Guid) ||
                    column.DataType == typeof(ObjectId))
                {
                    param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Varchar, 36)
                    {
                        Direction = ParameterDirection.Input
                    };

                    if (datarow[column.ColumnName] is DBNull)
                    {
                        param.Value = DBNull.Value;
                    }
                    else
                    {
                        // Identifiers are sent upper-cased, so the procedures must compare them in
                        // upper case as well.
                        param.Value = datarow[column.ColumnName].ToString().ToUpper();
                    }
                }
                else if (column.DataType == typeof(String))
                {
                    // Identifies XML and Boolean Strings
                    string choice = shortObjName + ":" + column.ColumnName;
                    choice = choice.ToUpper();
                    if (_xmls.Contains(choice)) // It is a large text
                    {
                        param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Text)
                        {
                            Direction = ParameterDirection.Input
                        };
                        string xmlStr = datarow[column.ColumnName].ToString();
                        // An empty large text is sent as NULL rather than as an empty string; a
                        // DBNull value also reads as "" here and so becomes NULL.
                        param.Value = xmlStr.Length > 0 ? datarow[column.ColumnName] : DBNull.Value;
                    }
                    else if (_booleans.Contains(choice)) // It is a boolean string
                    {
                        param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Boolean)
                        {
                            Direction = ParameterDirection.Input
                        };

                        object val = datarow[column.ColumnName];
                        if (val.GetType() != typeof(DBNull))
                            param.Value = (val.ToString().ToUpper() == "TRUE" || val.ToString() == "1");
                        else
                            param.Value = datarow[column.ColumnName];
                    }
                    else
                    {
                        param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Varchar)
                        {
                            Value = datarow[column.ColumnName]
                        };
                    }
                    param.Direction = ParameterDirection.Input;
                }
                else if (column.DataType == typeof(Boolean))
                {
                    param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Boolean)
                    {
                        Direction = ParameterDirection.Input
                    };

                    // A null boolean column is sent as false, never as NULL, unlike the boolean
                    // strings above which keep DBNull.
                    bool val = false;
                    if (!(datarow[column.ColumnName] is DBNull))
                    {
                        val = Convert.ToBoolean(datarow[column.ColumnName]);
                    }
                    param.Value = val;
                }
                else if (column.DataType == typeof(Int32))
                {
                    param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Integer)
                    {
                        Direction = ParameterDirection.Input,
                        Value = datarow[column.ColumnName]
                    };
                }
                else if (column.DataType == typeof(Int64))
                {
                    param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Bigint)
                    {
                        Direction = ParameterDirection.Input,
                        Value = datarow[column.ColumnName]
                    };
                }
                else if (column.DataType == typeof(Decimal))
                {
                    param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Numeric)
                    {
                        Direction = ParameterDirection.Input,
                        Value = datarow[column.ColumnName]
                    };
                }
                else if (column.DataType == typeof(Double))
                {
                    // Double values go out as Numeric, so the procedure receives an exact decimal
                    // rather than a floating-point value.
                    param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Numeric)
                    {
                        Direction = ParameterDirection.Input,
                        Value = datarow[column.ColumnName]
                    };
                }
                else if (column.DataType == typeof(DateTime))
                {
                    param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.TimestampTZ)
                    {
                        Direction = ParameterDirection.Input,
                        Value = datarow[column.ColumnName]
                    };
                }
                else if (column.DataType == typeof(Byte[]))
                {
                    param = new NpgsqlParameter("p_" + column.ColumnName, NpgsqlDbType.Bytea)
                    {
                        Direction = ParameterDirection.Input,
                        Value = datarow[column.ColumnName]
                    };
                }

                if (param != null)
                {
                    // Named arguments are matched as written, and the procedures' parameter names are lower case.
                    param.ParameterName = param.ParameterName.ToLowerInvariant();
                    paramCmd.AddParameter(param);
                }
            }

            // These trailing parameters are appended after all column parameters, so their names
            // must not clash with a column prefixed by "p_", for example a column named "user".
            paramCmd.AddParameter(new NpgsqlParameter("p_create_uniquename", NpgsqlDbType.Boolean)
            {
                Direction = ParameterDirection.Input,
                Value = createUniqueName
            });

            // Only updates pass a value here and only inserts pass immediateCheckin, so each call
            // adds exactly one of the two optional flags.
            if (updateLazyProperties.HasValue)
            {
                paramCmd.AddParameter(new NpgsqlParameter("p_update_lazy_properties", NpgsqlDbType.Boolean)
                {
                    Direction = ParameterDirection.Input,
                    Value = updateLazyProperties.Value
                });
            }

            paramCmd.AddParameter(new NpgsqlParameter("p_user", NpgsqlDbType.Varchar, 36)
            {
                Direction = ParameterDirection.Input,
                Value = userId.ToString()
            });

            if (immediateCheckin.HasValue)
            {
                paramCmd.AddParameter(new NpgsqlParameter("p_immediate_checkin", NpgsqlDbType.Boolean)
                {
                    Direction = ParameterDirection.Input,
                    Value = immediateCheckin.Value
                });
            }

            return paramCmd;
        }
        #endregion
    }
}
