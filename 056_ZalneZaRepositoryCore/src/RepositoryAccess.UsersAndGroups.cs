/*
 * Reads and maintains repository users, groups and authorization objects, and deletes stored
 * history for an object type. Every query is built as SQL text and run through Connector.RunSql,
 * and each result row is mapped into a DTO. Methods that change data first validate the calling
 * user, check repository state and demand the AdministerCOS permission. DeleteObsoleteUserOrGroup
 * is the one method that requires no open transaction; it opens its own around a checkout, delete
 * and checkin sequence.
 */
namespace ZalneZa.Repository.Core
{
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Administration;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.SsoApi;
    using System;
    using System.Collections.Generic;
    using System.Data;

    internal partial class RepositoryAccess
    {
        /// <summary>
        /// Drop the history for an object type.
        /// </summary>
        public void DropHistory(ObjectDescriptorPacket objectTypePacket, DateTime beforeDate)
        {
            // The calling user must be known before the permission check below can use it, so
            // validation comes first.
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypePacket", objectTypePacket);

            ObjectDescriptor ot = objectTypePacket.Unwrap();
            AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Users and Groups");
            CheckState();

            // Maps the object type name to the physical table name through the type-to-table link.
            // Quotes are doubled so a name such as O'Brien becomes O''Brien inside the literal.
            // The "" + prefix turns a null MetadataType into an empty string instead of throwing.
            String sql = @"select t.NameH from sObjType o, sObjTypeTable ot, sTable t where o.Name = '" + ("" + ot.MetadataType).Replace("'", "''") + @"' and ot.IDObjType = o.IDObjType and t.IDTable = ot.IDTable";
            DataTable dt = this.Connector.RunSql(sql);
            // Only an unambiguous match acts. Zero or several matching tables make the method
            // return with nothing dropped and nothing logged.
            if (dt.Rows.Count == 1)
            {
                String bareTableName = DataConversion.ToString(dt.Rows[0][0]);

                // Rows older than beforeDate are removed from that table, and the acting user's id
                // is passed along with the request.
                this.Connector.DropHistory(bareTableName, beforeDate, RepositoryUserContext.UserDescriptor.Id);
                this.ProtocolAction(ProtocolGroup.Management, "Delete history data for object type '{0}' before date '{1}'.", ot.MetadataType, beforeDate.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Get the list of all custom users and groups for which
        /// a corresponding custom authentication provider no longer exists.
        /// </summary>
        public List<ObsoleteUserOrGroupInfo> GetObsoleteUsersAndGroups()
        {
            try
            {
                // Unions three kinds of orphans: groups (auth type 2) and users (auth type 1)
                // whose SSOType has no row in oCustomSSO, and authorization objects whose type
                // belongs to no custom SSO, minus the two Basic provider types. {2} puts the same
                // token after every table reference. The literal ObjectTypeName column tells the
                // loop which descriptor to attach, and UNION drops rows that repeat exactly.
                string sql = String.Format(@"select IDNTGroup as ObjectID, g.Name as Name, g.Description, g.SID as Identifier, t.Name as SSOTypeName, t.IDAuthObjType as SSOTypeId, 'SsoCustomGroup' as ObjectTypeName
                    from oNTGroup g {2}, cAuthObjType t {2}
                        where g.SSOType not in (select distinct SSOType from oCustomSSO)
                        and g.SSOType=t.SSOType
                        and t.Type=2
                    union
                    select IDNTUser as ObjectID, u.Name as Name, u.Description, u.SID as Identifier, t.Name as SSOTypeName, t.IDAuthObjType as SSOTypeId, 'SsoCustomUser' as ObjectTypeName
                    from oNTUser u {2}, cAuthObjType t {2}
                        where u.SSOType not in (select distinct SSOType from oCustomSSO)
                        and u.SSOType=t.SSOType
                        and t.Type=1
                        --and u.SID not in (select Identifier from cAuthObj)
                    union
                    select IDAuthObj as ObjectID, ao.Name as Name, ao.Description, ao.Identifier, t.Name as SSOTypeName, t.IDAuthObjType as SSOTypeId, 'AuthorizationObject' as ObjectTypeName
                    from cAuthObj ao {2}, cAuthObjType t {2}
                        where ao.IDAuthObjType not in (
                            select IDAuthObjType from cAuthObjType {2}
                                where SSOType in (select distinct SSOType from oCustomSSO {2})
                        )
                        and ao.IDAuthObjType <> '{0}' -- ManualUser
                        and ao.IDAuthObjType <> '{1}' -- ManualGroup
                        and t.IDAuthObjType=ao.IDAuthObjType
                    order by Name", SsoProviderDefinitions.Basic.UserTypeId, SsoProviderDefinitions.Basic.GroupTypeId, "#NOLOCKHINT#");

                var result = new List<ObsoleteUserOrGroupInfo>();
                DataTable dt = Connector.RunSql(sql);
                foreach (DataRow row in dt.Rows)
                {
                    // This literal name is the key into ObjectTypes, so each literal in the query
                    // must match a registered type name.
                    string objectTypeName = DataConversion.ToString(row["ObjectTypeName"]);
                    var item = new ObsoleteUserOrGroupInfo()
                    {
                        Id = (ObjectId)DataConversion.ToObjectId(row["ObjectID"]),
                        Identifier = DataConversion.ToString(row["Identifier"]),
                        Name = DataConversion.ToString(row["Name"]),
                        Description = DataConversion.ToString(row["Description"]),
                        ObjectTypePacket = (ObjectDescriptorPacket)ObjectTypes[objectTypeName].Descriptor,
                        SsoType = DataConversion.ToString(row["SSOTypeName"]),
                    };
                    result.Add(item);
                }

                return result;
            }
            catch (ZalneZa.Common.Exceptions.CommonException)
            {
                // Repository exceptions pass through unchanged; only foreign exceptions are
                // wrapped below, so callers see one exception family.
                throw;
            }
            catch (Exception ex)
            {
                throw new RepositoryException(GetType(), ex, "Error retrieving obsolete users/groups.");
            }
        }

        /// <summary>
        /// Delete the authorization object and all of its relationships.
        /// </summary>
        /// <param name="userOrGroup"></param>
        public List<ObjectNotification> DeleteObsoleteUserOrGroup(ObsoleteUserOrGroupInfo userOrGroup)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("userOrGroup", userOrGroup);
            // The state check and the ban on an already open transaction come before the
            // permission check. The method relies on owning the transaction it opens below.
            CheckState();
            EnsureNotInTransaction();
            AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Repository");

            // Stays null until BeginTransaction succeeds, so the catch blocks roll back only a
            // transaction that actually exists.
            ObjectId transactionId = null;
            List<ObjectNotification> nList = new List<ObjectNotification>();
            try
            {
                ObjectDescriptor ot = userOrGroup.ObjectTypePacket.Unwrap();
                // The transaction covers only this object's type, taken from the packet.
                transactionId = this.Transactions.BeginTransaction(RepositoryUserContext.UserDescriptor, new ObjectDescriptor[] { ot });
                // The object is checked out, deleted and checked in within one transaction. Each
                // step adds its state-change notification, so the returned list holds checkout,
                // delete and checkin notifications in that order.
                List<OperationResult> rList = Checkout(userOrGroup.ObjectTypePacket, userOrGroup.Id, true, false);
                nList.Add(CreateStateChangeNotification(rList, StatusChangeOperation.Checkout, true));
                rList = Delete(userOrGroup.ObjectTypePacket, userOrGroup.Id, true);
                nList.Add(CreateStateChangeNotification(rList, StatusChangeOperation.Delete, true));
                rList = Checkin(userOrGroup.ObjectTypePacket, userOrGroup.Id, true, "Deletion of obsolete users and groups");
                nList.Add(CreateStateChangeNotification(rList, StatusChangeOperation.Checkin, true));
                this.Transactions.CommitTransaction(transactionId);
                // The action is logged only after the commit has succeeded.
                ProtocolAction(ProtocolGroup.Security, "Delete obsolete user/group '{0}' <{1}> of type {2}.", userOrGroup.Name, userOrGroup.Id, userOrGroup.ObjectTypePacket);

                return nList;

            }
            catch (ZalneZa.Common.Exceptions.CommonException)
            {
                if (transactionId != null)
                {
                    Transactions.RollbackTransaction(transactionId);
                }

                throw;
            }
            catch (Exception ex)
            {
                if (transactionId != null)
                {
                    Transactions.RollbackTransaction(transactionId);
                }

                // Any other failure is wrapped with the object's name and id, after the same
                // rollback.
                throw new RepositoryException(GetType(), ex, "Error deleting obsolete user/group {0} ({1})", userOrGroup.Name, userOrGroup.Id);
            }
        }

        public List<AuthorizationObjectInfo> GetUserAndGroupAuthorizationObjects()
        {
            // The left join keeps authorization objects that have no type row; their SSOType,
            // SsoName and ObjectType come back as DBNull. DirectRegistration is '1' when the
            // identifier matches a SID in the user or group table, or the type equals one of two
            // fixed ids. The System and AleaInternal objects are always excluded.
            string sql = String.Format(@"select ao.IDAuthObj as ObjectID, ao.Name as Name, ao.Description, ao.Identifier, t.Type as ObjectType, t.SSOType, t.Name as SsoName,
                           case
                               when ao.Identifier in (select SID from oNTUser {0}) or ao.IDAuthObjType = 'CBDF3849-24F6-4162-A1CF-40820E174BFA'
                                   then '1'
                               when ao.Identifier in (select SID from oNTGroup {0}) or ao.IDAuthObjType = '57E2F1AA-9E96-46B4-9E11-C437711F1A98'
                                   then '1'
                               else '0'
                           end as DirectRegistration
                           from cAuthObj ao {0} left join cAuthObjType t {0} on t.IDAuthObjType=ao.IDAuthObjType
                           where ao.IDAuthObj != '{1}' and ao.IDAuthObj != '{2}'
                           order by Name", "#NOLOCKHINT#", DefaultAuthorizationObjectID.System, DefaultAuthorizationObjectID.AleaInternal);
            var result = new List<AuthorizationObjectInfo>();
            foreach (DataRow row in Connector.RunSql(sql).Rows)
            {
                var item = new AuthorizationObjectInfo();
                item.ObjectId = (ObjectId)DataConversion.ToObjectId(row["ObjectID"]);
                item.Name = row["Name"].ToString();
                item.Description = row["Description"].ToString();
                item.Identifier = row["Identifier"].ToString();
                item.SsoTypeId = DataConversion.ToObjectId(row["SSOType"]);
                // With no type row, SsoTypeName, IsUser and DirectRegistration keep their default
                // values.
                if (item.SsoTypeId != null)
                {
                    item.SsoTypeName = row["SsoName"].ToString();
                    // Auth type 1 marks a user, as in the obsolete query, and any other value
                    // marks a group.
                    item.IsUser = System.Convert.ToInt32(row["ObjectType"]) == 1 ? true : false;
                    item.DirectRegistration = DataConversion.ToBoolean(row["DirectRegistration"]);
                }

                // When a provider definition is registered for this type, its display name
                // replaces the name from the database.
                SsoProviderDefinition ssoDef = SsoProviderDefinitions.Get(item.SsoTypeId);
                if (ssoDef != null)
                {
                    item.SsoTypeName = ssoDef.Type.DisplayName;
                }

                result.Add(item);
            }

            return result;
        }

        public AuthorizationObjectInfo GetUserOrGroupAuthorizationObject(string userOrGroupName)
        {
            // Same columns and DirectRegistration rule as the list query, but with an inner join,
            // so an object without a type row is never found. The name must match exactly. A null
            // name is searched as an empty string, and quotes are doubled before insertion.
            string sql = String.Format(@"select ao.IDAuthObj as ObjectID, ao.Name as Name, ao.Description, ao.Identifier, t.Type as ObjectType, t.SSOType, t.Name as SsoName,
                           case
                               when ao.Identifier in (select SID from oNTUser {0}) or ao.IDAuthObjType = 'CBDF3849-24F6-4162-A1CF-40820E174BFA'
                                   then '1'
                               when ao.Identifier in (select SID from oNTGroup {0}) or ao.IDAuthObjType = '57E2F1AA-9E96-46B4-9E11-C437711F1A98'
                                   then '1'
                               else '0'
                           end as DirectRegistration
                           from cAuthObj ao {0}, cAuthObjType t {0}
                           where t.IDAuthObjType=ao.IDAuthObjType and ao.IDAuthObj != '{1}' and ao.IDAuthObj != '{2}' and ao.Name = '{3}'", "#NOLOCKHINT#", DefaultAuthorizationObjectID.System, DefaultAuthorizationObjectID.AleaInternal, (userOrGroupName ?? String.Empty).Replace("'", "''"));

            AuthorizationObjectInfo result;
            using (DataTable dt = Connector.RunSql(sql))
            {
                // A missing name, or a name shared by several objects, yields null rather than an
                // exception.
                if (dt.Rows.Count == 1)
                {
                    DataRow row = dt.Rows[0];
                    result = new AuthorizationObjectInfo
                    {
                        ObjectId = (ObjectId)DataConversion.ToObjectId(row["ObjectID"]),
                        SsoTypeId = DataConversion.ToObjectId(row["SSOType"]),
                        SsoTypeName = row["SsoName"].ToString(),
                        IsUser = System.Convert.ToInt32(row["ObjectType"]) == 1,
                        Name = row["Name"].ToString(),
                        Description = row["Description"].ToString(),
                        Identifier = row["Identifier"].ToString(),
                        DirectRegistration = DataConversion.ToBoolean(row["DirectRegistration"]),
                    };

                    // A null SSO type falls back to the Basic provider's id, so such objects still
                    // get its display name.
                    SsoProviderDefinition ssoDef = SsoProviderDefinitions.Get(result.SsoTypeId ?? SsoProviderDefinitions.Basic.Type.Id);
                    if (ssoDef != null)
                    {
                        result.SsoTypeName = ssoDef.Type.DisplayName;
                    }
                }
                else
                {
                    result = null;
                }

                return result;
            }
        }

    }
}
