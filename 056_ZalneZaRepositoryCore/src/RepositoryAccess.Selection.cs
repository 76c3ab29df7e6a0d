/*
 * Read paths of the repository access class: selection settings are turned into one or more where
 * clauses by QueryBuilder, sent to generated stored procedures through a connector, and the
 * returned rows are shaped into lists for the caller. The visible and refresh selections run one
 * procedure call per clause and join the results in clause order. The bulk load accepts a single
 * clause and collects typed data through callbacks. The authorization and role queries first
 * register an authorization object through UserRegisterer and then query by its id. Most paths
 * call CheckState before touching the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Connection;
using ZalneZa.Service.Common;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    ///     Access to repository.
    /// </summary>
    internal partial class RepositoryAccess : RepositoryBase, IRepositoryAccess, ICachedTicketAuthenticationHandler,
        IRepositoryAdmin, IApplicationStateFullContract, IApplicationContract
    {
        /// <summary>
        /// Loads the objects of one type that the current user can see, filtered by the selection
        /// settings. Each where clause from QueryBuilder is queried and the results are appended,
        /// as in SelectObjectsForRefresh.
        /// </summary>
        public ArrayList SelectVisibleObjects(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings,
            bool allPermissions)
        {
            // The current user descriptor is required because both the user id resolved below and
            // the UserId procedure parameter are taken from it.
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNull("settings", settings);

            var objectType = objectTypePacket.Unwrap();

            // The settings can expand into several clauses. Each clause becomes its own procedure
            // call in the loop below.
            List<string> whereClauseList = QueryBuilder.BuildWhereClause(settings);

            CheckState();

            // The procedure name is derived from the SelectVisible code and the object type, so
            // each object type gets its own procedure.
            string spName = ObjectTypes.GenerateSpName(SelectSpCode.SelectVisible, objectType);

            // The user id is resolved per object type and is passed to the call separately from
            // the descriptor id set on the parameter.
            ObjectId userId = GetUserId(objectType, RepositoryUserContext.UserDescriptor);
            // Property values are decrypted through CodedCache before the rows are turned into
            // scalars. When every clause gives a null result, null is passed back to the caller.
            ArrayList arrList = null;
            foreach (string whereClause in whereClauseList)
            {
                // A new parameter is built for every clause because it is passed by ref and the
                // call may change it.
                var parameter = new SpParameter(StoredProcedureType.SelectVisibleWP, false, whereClause)
                {
                    UserId = RepositoryUserContext.UserDescriptor.Id,
                    AllPermissions = allPermissions
                };
                // The connector is chosen per object type, and rows are decrypted before being
                // reduced to scalars.
                ArrayList clauseResult = GetConnector(objectType).CallSpToScalars(spName, userId, ref parameter,
                    dt => CodedCache.DecryptProperties(objectType, dt));
                // The first non-null result list is kept and later lists are appended to it, so
                // that list object is extended in place. Example: results null, [a,b], [c] give
                // [a,b,c].
                if (arrList == null)
                    arrList = clauseResult;
                else if (clauseResult != null)
                    arrList.AddRange(clauseResult);
            }
            if (arrList != null)
            {
                // Nothing is logged when every clause returned null. The whole clause list is
                // passed as the third format argument.
                Log.Debug(2801, "{0} records loaded for object type {1} from DB using '{2}'", arrList.Count, objectType, whereClauseList);
            }
            return arrList;
        }

        /// <summary>
        ///     Selects the objects for refreshing from the database.
        /// </summary>
        /// <param name="objectTypePacket"></param>
        /// <param name="settings">The settings.</param>
        /// <param name="returnType">The return type.</param>
        /// <returns></returns>
        public List<RefreshResult> SelectObjectsForRefresh(ObjectDescriptorPacket objectTypePacket,
            SelectionSettings settings, DataReturnType returnType)
        {
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNull("settings", settings);

            var objectType = objectTypePacket.Unwrap();

            List<string> clauseList = QueryBuilder.BuildWhereClause(settings);
            // Assumes BuildWhereClause returns at least one clause. The first clause seeds the
            // list and any further clauses are appended in order.
            List<RefreshResult> refreshResult = SelectObjectsForRefresh(objectType, clauseList[0], returnType);
            if (clauseList.Count > 1)
            {
                for (int n = 1; n < clauseList.Count; n++)
                {
                    refreshResult.AddRange(SelectObjectsForRefresh(objectType, clauseList[n], returnType));
                }
            }
            return refreshResult;
        }

        /// <summary>
        ///     Selects the objects for refreshing from the database.
        /// </summary>
        /// <param name="objectTypePacket"></param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="returnType">The return type.</param>
        /// <returns></returns>
        internal List<RefreshResult> SelectObjectsForRefresh(ObjectDescriptorPacket objectTypePacket, string whereClause,
            DataReturnType returnType)
        {
            // Single-clause worker for the overload above. No user id is passed, so the query is
            // not limited to one user.
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);

            List<ArrayList> spResults = null;

            CheckState();

            ObjectDescriptor objectType = objectTypePacket.Unwrap();
            string spName = ObjectTypes.GenerateSpName(SelectSpCode.SelectForRefresh, objectType);

            // Deleted is set to false on the parameter, and the return type chosen by the caller
            // is passed through.
            var parameter = new SpParameter(StoredProcedureType.SelectManyManyWOP, false, whereClause)
            {
                ReturnType = returnType,
                Deleted = false
            };

            // Each row is decrypted and then converted by ConvertRefreshSpCallResult, whose output
            // positions are read by the mapping below.
            spResults = GetConnector(objectType).CallSpToRows(spName,
                    null,
                    ref parameter,
                    dt => CodedCache.DecryptProperties(objectType, dt),
                    row => ObjectTypes.ConvertRefreshSpCallResult(objectType.DatabaseId, row));

            Log.Debug(2801, "{0} records loaded for object type {1} from DB using '{2}'", spResults != null ? spResults.Count : 0, objectType, whereClause);

            // A null result becomes an empty list, unlike SelectVisibleObjects, which can return
            // null. Row positions are 0 id, 1 timestamp, 2 stamp status and 3 the object type id
            // as text, which is parsed.
            return spResults == null
                ? new List<RefreshResult>()
                : spResults.Select(data => new RefreshResult
                {
                    Id = (ObjectId)data[0],
                    ObjectTypePacket = ObjectDescriptorId.Parse(data[3].ToString()),
                    DatabaseTimeStamp = (DateTime)data[1],
                    StampStatus = (int)data[2]
                }).ToList();
        }

        /// <summary>
        /// Loads the root object type together with every joined type in one bulk request,
        /// collecting each delivered block with its type and loading type.
        /// </summary>
        public List<BulkLoadTypedObjectData> SelectObjectsInBulk(
            BulkLoadSettings bulkLoadSettings)
        {
            ArgumentValidator.IsNotNull("bulkLoadSettings", bulkLoadSettings);

            var whereClauseList = QueryBuilder.BuildWhereClause(bulkLoadSettings.SelectionSettings);
            // A bulk load can carry only one where clause, so settings that expand into several
            // clauses are rejected.
            if (whereClauseList.Count > 1)
            {
                throw new SelectionClauseTooLongException(GetType());
            }

            var result = new List<BulkLoadTypedObjectData>();

            // Object type descriptors of this load
            var objectTypes = new List<ObjectDescriptor> { bulkLoadSettings.ObjectTypePacket.Unwrap() };
            // The root type comes first and then the joins in their defined order. The index
            // passed to the callback below relies on this order.
            objectTypes.AddRange(bulkLoadSettings.JoinDefinitions.Select(joinDef => joinDef.ObjectTypePacket.Unwrap()));

            // Loading types of the involved object types
            var loadingTypes = new List<DataLoadingType> { bulkLoadSettings.LoadingType };
            // This list is kept parallel to objectTypes, so the same index yields the loading
            // type. Example: root plus two joins give indexes 0, 1 and 2 in both lists.
            loadingTypes.AddRange(
                bulkLoadSettings.JoinDefinitions.Select(
                    joinDef => joinDef.LoadingType));

            // Executes the sqp & saves parameter definition
            ObjectId bulkRequestKey = Connector.PrepareBulkLoad(RepositoryUserContext.UserDescriptor.Id, RepositoryDefinition.DatabaseVersion.DbVersion, whereClauseList[0], bulkLoadSettings);

            // Rows are converted with the converter registered for each type id, and every block
            // handed back is appended to the result as it arrives.
            Connector.LoadDataInBulk(
                bulkRequestKey,
                objectTypes,
                id => ObjectTypes[id].Convert,
                (objectType, index, data) => result.Add(new BulkLoadTypedObjectData
                {
                    Data = data,
                    ObjectTypePacket = objectType,
                    LoadingType = loadingTypes[index]
                }));

            return result;
        }

        /// <summary>
        ///  Gets all authorization objects for versions greater than the current user's authorization version. Used
        ///  by clients to refresh authorization within details log.
        /// </summary>
        /// <param name="userAuth">User authentication object.</param>
        /// <param name="authorizationObjectId">Authorization subject of the request.</param>
        /// <returns></returns>
        public List<ArrayList> GetAuthorizationObjects(UserAuthentication userAuth, ObjectId authorizationObjectId)
        {
            // Returns the rows of active authorization objects linked to the registered user,
            // excluding the requested subject itself.
            ArgumentValidator.IsNotNull("userAuth", userAuth);
            ArgumentValidator.IsNotNullOrEmpty("authorizationObjectId", authorizationObjectId);

            CheckState();

            // obtaining client authentication object id
            ObjectId authObjectId = new UserRegisterer(this).RegisterAuthorizationObject(userAuth, authorizationObjectId);

            List<ArrayList> authorizationObjects = null;

            // Selects the ids of authorization objects linked to the registered user's
            // authorization object and leaves out the requested subject.
            var userAuthorizationObjectsClause = string.Format("select IDAuthObj from cAuthObjUser {0} where (IDUser='{1}') and (IDAuthObj!='{2}')",
                                                               "#NOLOCKHINT#",
                                                               authObjectId,
                                                               authorizationObjectId);

            using (var dataTable = Connector.RunSql(userAuthorizationObjectsClause))
            {

                // When RunSql gives no table, the method returns null without calling the
                // procedure.
                if (dataTable != null)
                {
                    // Builds an OR list of ids in parentheses. The builder starts at length 1
                    // ("("), so the first id gets no leading " or ". Example: ids a and b give
                    // (IDAuthObj='A' or IDAuthObj='B') and Active='1'.
                    var sb = new StringBuilder("(");

                    foreach (DataRow row in dataTable.Rows)
                    {
                        if (sb.Length > 1)
                            sb.Append(" or ");

                        sb.Append("IDAuthObj='");
                        sb.Append(row[0].ToString().ToUpper());
                        sb.Append("'");
                    }

                    // With no linked objects, the clause becomes (0=1) and Active='1', which
                    // matches no row, but the procedure is still called.
                    if (dataTable.Rows.Count == 0)
                    {
                        sb.Append("0=1");
                    }
                    sb.Append(") and Active='1'");

                    string spName = ObjectTypes.GenerateSpName(SelectSpCode.SelectVersion, ObjectDescriptors.AuthorizationObject);

                    var parameter = new SpParameter(StoredProcedureType.SelectSpecialManyWP)
                    {
                        WhereClause = sb.ToString(),
                        OrderDefinition = string.Empty,
                        LazyLoad = true,
                        Deleted = false
                    };
                    // Rows are not decrypted here and are converted with the authorization object
                    // type's converter.
                    authorizationObjects = Connector.CallSpToRows(spName,
                                                                  userAuth.User.Id,
                                                                  ref parameter,
                                                                  null,
                                                                  ObjectTypes[ObjectDescriptors.AuthorizationObject].Convert);
                }
            }

            return authorizationObjects;
        }

        /// <summary>
        /// Registers the authorization object for the user or group, then returns column 1 of each
        /// model role row as an ObjectId. A null result from the connector is returned as null.
        /// </summary>
        public List<ObjectId> GetModelRoles(UserAuthentication userAuth, ObjectId modelId, ObjectId userOrGroupId)
        {
            ArgumentValidator.IsNotNull("userAuth", userAuth);
            ArgumentValidator.IsNotNullOrEmpty("modelId", modelId);
            ArgumentValidator.IsNotNullOrEmpty("userOrGroupId", userOrGroupId);

            CheckState();

            ObjectId authObjectId = new UserRegisterer(this).RegisterAuthorizationObject(userAuth, userOrGroupId);

            var rolesresults = Connector.ModelRoles(modelId, authObjectId);

            return rolesresults == null ? null : rolesresults.Select(r => r[1].ToObjectId()).ToList();
        }

        /// <summary>
        /// The permission source comes from the object type, and the source decides which connector
        /// call supplies the role permissions.
        /// </summary>
        public List<ObjectId> GetRolePermissions(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ObjectId permissionTypeId, ObjectId entityId, bool whatIf)
        {
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectId", objectId);
            ArgumentValidator.IsNotNullOrEmpty("permissionTypeId", permissionTypeId);
            ArgumentValidator.IsNotNullOrEmpty("entityId", entityId);

            var objectType = objectTypePacket.Unwrap();
            PermissionSource permissionSource = GetPermissionSource(objectType);

            // A Repository source is accepted only with an empty object id. Any other id turns it
            // into Unknown, which is rejected just below.
            if (permissionSource == PermissionSource.Repository &&
                objectId != ObjectId.Empty)
            {
                permissionSource = PermissionSource.Unknown;
            }

            if (permissionSource == PermissionSource.Unknown)
                throw new RepositoryException(GetType(), "Unexpected permission source object type '{0}'.",
                                              objectType);

            CheckState();

            List<ObjectId> spResults = null;
            switch (permissionSource)
            {
                // The model call uses entityId and does not pass objectId.
                case PermissionSource.Model:
                    // make stored procedure call for model roles
                    spResults = Connector.ModelRolePermissions(entityId, permissionTypeId, RepositoryUserContext.UserDescriptor.Id, whatIf);
                    break;
                case PermissionSource.ReportingObject:
                    spResults = Connector.ReportRolePermissions(objectId, entityId, permissionTypeId, RepositoryUserContext.UserDescriptor.Id, whatIf);
                    break;

                case PermissionSource.DashboardObject:
                    spResults = Connector.DashboardRolePermissions(objectId, entityId, permissionTypeId, RepositoryUserContext.UserDescriptor.Id, whatIf);
                    break;

                // A Repository source leaves spResults null, and it is handed to
                // FilterNoRightPermission unchanged.
                case PermissionSource.Repository:
                    break;
            }

            // Whatever the chosen call returned goes through FilterNoRightPermission before it is
            // copied into the returned list.
            return FilterNoRightPermission(spResults).ToList();
        }
    }
}
