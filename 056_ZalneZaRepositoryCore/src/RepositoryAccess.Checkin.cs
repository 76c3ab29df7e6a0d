using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Application.Resources;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Objects;
using ZalneZa.Repository.Core.Sso;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Service.Common;
using ICSharpCode.SharpZipLib.Core;
using PostSharp.Aspects;

namespace ZalneZa.Repository.Core
{
    // ReSharper disable FunctionComplexityOverflow

    /// <summary>
    ///     Provides functionality to access case repositories.
    /// </summary>
    partial class RepositoryAccess
    {
        /// <summary>
        ///     Save the all checked out local objects into the repository and checkin afterwards.
        /// </summary>
        /// <param name="objects">The objects to checkin.</param>
        /// <returns>
        ///     The operation results.
        /// </returns>
        private List<OperationResult> CheckinInternal(List<CheckedOutObjectInfo> objects)
        {
            // Each of these operations opens its own transaction scope over the involved types, so
            // it must not be called while a transaction is already open.
            EnsureNotInTransaction();

            var types = objects.Select(d => d.ObjectTypePacket).ToArray();

            using (var scope = new TransactionScope(this, types))
            {
                var results = new List<OperationResult>();

                var context = new List<ObjectId>();

                foreach (var checkedOutObject in objects)
                {
                    // A recursive checkin also checks in related objects, and their ids are
                    // recorded here. This keeps later list entries that were already handled from
                    // being checked in a second time.
                    if (context.Contains(checkedOutObject.Id))
                    {
                        continue;
                    }

                    try
                    {
                        var checkins = Checkin(checkedOutObject.ObjectTypePacket, checkedOutObject.Id, true, "Forced Checkin");
                        results.AddRange(checkins);
                        // Both the requested id and every id returned by the recursive checkin are
                        // recorded, so duplicates in the input are skipped too.
                        context.Add(checkedOutObject.Id);
                        context.AddRange(checkins.Select(o => o.Id));
                    }
                    catch (Exception e)
                    {
                        Log.Error(
                            3004, 
                            e, 
                            "Failed to checkin checked out object. Checked out object id {0}", 
                            checkedOutObject.Id);
                        // Rethrowing leaves the scope uncompleted, so all checkins already done in
                        // this batch are part of the same transaction and are not committed.
                        throw;
                    }

                    ProtocolAction(
                        ProtocolGroup.RepositoryStructure, 
                        "Recursive checkin forced for object '{0}' <{1}> of type {2}. Object was checked out by user '{3}'.", 
                        checkedOutObject.Name, 
                        checkedOutObject.Id, 
                        checkedOutObject.ObjectTypePacket.Unwrap(), 
                        checkedOutObject.UserName);
                }

                scope.Complete();
                return results;
            }
        }

        /// <summary>
        ///     Undo all local changes of the checked out objects.
        /// </summary>
        /// <param name="objects">The objects to undo the checkout.</param>
        /// <returns>
        ///     The operation result.
        /// </returns>
        private List<OperationResult> UndoCheckoutInternal(List<CheckedOutObjectInfo> objects)
        {
            EnsureNotInTransaction();

            var types = objects.Select(d => d.ObjectTypePacket).ToArray();

            using (var scope = new TransactionScope(this, types))
            {
                var results = new List<OperationResult>();
                var context = new List<ObjectId>();

                foreach (var checkedOutObject in objects)
                {
                    // The same skip rule as in the checkin applies: objects restored by an earlier
                    // recursive undo are not processed again.
                    if (context.Contains(checkedOutObject.Id))
                    {
                        continue;
                    }

                    try
                    {
                        var restored = UndoCheckout(checkedOutObject.ObjectTypePacket, checkedOutObject.Id, true);
                        results.AddRange(restored);

                        context.AddRange(restored.Select(o => o.Id));

                        context.Add(checkedOutObject.Id);
                    }
                    catch (Exception e)
                    {
                        Log.Error(
                            3003, 
                            e, 
                            "Failed to undo checkout checked out object. Checked out object id {0}", 
                            checkedOutObject.Id);
                        throw;
                    }

                    ProtocolAction(
                        ProtocolGroup.RepositoryStructure, 
                        "Recursive undo checkout forced for object '{0}' <{1}> of type {2}. Object was checked out by user '{3}'.", 
                        checkedOutObject.Name, 
                        checkedOutObject.Id, 
                        checkedOutObject.ObjectTypePacket.Unwrap(), 
                        checkedOutObject.UserName);
                }

                scope.Complete();
                return results;
            }
        }

        /// <summary>
        ///     The is deleted.
        /// </summary>
        /// <param name="data">the check out infos</param>
        /// <returns>
        ///     <c>true</c>, if a local object was deleted
        /// </returns>
        private bool IsDeleted(CheckedOutObjectInfo data)
        {
            // Status 1 marks a locally deleted object. Status 0 is treated as a stale entry in
            // GetCheckedOutObjectsInternal.
            return data.Status == 1;
        }

        /// <summary>
        ///     The force delete after checkin.
        /// </summary>
        /// <param name="data">
        ///     the checked out object
        /// </param>
        private void ForceDeleteAfterCheckin(CheckedOutObjectInfo data)
        {
            EnsureNotInTransaction();

            try
            {
                var type = data.ObjectTypePacket.Unwrap();

                using (var scope = new TransactionScope(this, type))
                {
                    // The sequence is undo, re-checkout, delete, then checkin. It discards the
                    // other user's local state, takes the lock again, records the delete and
                    // commits it, all inside one scope so that a failure rolls back every step.
                    UndoCheckout(data.ObjectTypePacket, data.Id, true);
                    Checkout(data.ObjectTypePacket, data.Id, true, true);

                    Delete(data.ObjectTypePacket, data.Id, true);

                    Checkin(data.ObjectTypePacket, data.Id, true, "Forced Checkin");

                    ProtocolAction(
                        ProtocolGroup.RepositoryStructure, 
                        "Delete forced for object '{0}' <{1}> of type {2}. Object was checked out by user {3}", 
                        data.Name, 
                        data.Id, 
                        type, 
                        data.UserName);

                    scope.Complete();
                }
            }
            catch (Exception e)
            {
                Log.Error(
                    3005, 
                    e, 
                    "Failed to force delete after checkin of checked out object. Checked out object id {0}", 
                    data.Id);
                throw;
            }
        }

        /// <summary>
        /// Update the given data with name, description, ... of the resource store
        /// </summary>
        /// <param name="user"> The user.</param>
        /// <param name="objects">The objects.</param>
        /// <returns> The updated local data</returns>
        private List<CheckedOutObjectInfo> UpdateInternalData(UserDescriptor user, List<CheckedOutObjectInfo> objects)
        {
            var results = new List<CheckedOutObjectInfo>();

            // ToDictionary throws on duplicate ids, so the input must not list an object twice.
            var dictionary = objects.ToDictionary(o => o.Id);

            var specialOne = ObjectDescriptors.ProjectSharedStringValue;
            // The content column is resolved once, and it is null when the shared string type is
            // not registered.
            var contentProperty = ObjectTypes[specialOne] != null ? ObjectTypes[specialOne]["Content"] : null;

            foreach (var typeObjects in objects.ToLookup(obj => obj.ObjectTypePacket.Unwrap()))
            {
                var type = typeObjects.ToList();

                if (!type.Any())
                    continue;

                var objType = typeObjects.Key;
                var result =ObjectTypes[objType];

                var localizable = result.LocalizableNameProperty;
                var localizableDesc = result.LocalizableDescriptionProperty;
                var normal = result.NameProperty;
                var normalDesc = result.DescriptionProperty;
                var statusProperty = result.StampStatusProperty;

                //first part: get all column values by selecting all checked out objects
                var ids = type.Select(o => o.Id).ToList();

                List<ArrayList> dbLocalizedData;
                List<ArrayList> dbLanguageIndependantData;

                try
                {
                    var loadingType = DataLoadingType.Checkout;

                    // The shared string type is read as its newest state, not its checkout state,
                    // and its name is taken from its content column.
                    if (objType == specialOne)
                    {
                        loadingType = DataLoadingType.Newest;
                    }

                    dbLocalizedData = SelectObjects(objType, new SelectionSettings(ids), loadingType, DataReturnType.Language);

                    dbLanguageIndependantData = SelectObjects(objType, new SelectionSettings(ids), loadingType, DataReturnType.Core);
                }
                catch (Exception)
                {
                    // If selecting a type fails, every object of that type is silently missing
                    // from the result instead of aborting the whole listing.
                    continue;
                }

                foreach (var obj in type)
                {
                    //we go through every element by using the data from objects and the result from the repository
                    //and update/fill up the missing informations; we do not check for same lengths because we
                    //think that the repository does this for us. However: the result could possibly be less than
                    //objects (when it comes to the permissions).
                    var objectDescriptor = obj.ObjectTypePacket.Unwrap();
                    // Localized values take precedence and the language-independent row is the
                    // fallback. Each row holds the object id in column 0. When neither set has the
                    // id, for example because permissions filtered it out, the object is dropped
                    // from the input list and left out of the result.
                    var objectValues = dbLocalizedData.FirstOrDefault(v => (ObjectId)v[0] == obj.Id) ?? dbLanguageIndependantData.FirstOrDefault(v => (ObjectId)v[0] == obj.Id);

                    if (objectValues == null)
                    {
                        // Removing from the input list does not disturb this loop, because the
                        // loop runs over the list copied from the lookup group.
                        objects.Remove(obj);
                        continue;
                    }

                    string MapNameToValue(object stringId, ObjectDescriptor descriptor, ArrayList values)
                    {
                        try
                        {
                            var stringObjectId = stringId as ObjectId;

                            if (!ObjectId.IsNullOrEmpty(stringObjectId))
                            {
                                // Shared string entries hold their text directly in the content
                                // column, so no string lookup through the connector is needed for
                                // them.
                                if (descriptor == specialOne && contentProperty != null) // handle default language support values
                                {
                                    //in this case we use the content of the shared string entry
                                    return values[contentProperty.Index] as string;
                                }
                                // Localized names are resolved by string id for the current
                                // culture and the calling user. Any failure gives an empty name
                                // instead of an error.
                                return Connector.GetStringValue(stringObjectId, GetCurrentCulture(), RepositoryUserContext.UserDescriptor.Id);
                            }

                            return string.Empty;
                        }
                        catch (Exception)
                        {
                            return string.Empty;
                        }
                    }

                    //fill up name property
                    obj.UserObject = false; //since the name property is language sensitive, it is always a user object
                    if (localizable != null)
                    {
                        obj.Name = MapNameToValue(objectValues[localizable.Index], objectDescriptor, objectValues);
                        obj.UserObject = true;
                    }
                    else if (normal != null)
                    {
                        obj.Name = objectValues[normal.Index] as string ?? string.Empty;
                        obj.UserObject = true;
                    }

                    //fill up description property
                    if (localizableDesc != null)
                    {
                        obj.Description = MapNameToValue(objectValues[localizableDesc.Index], objectDescriptor, objectValues);
                    }
                    else if (normalDesc != null)
                    {
                        obj.Description = objectValues[normalDesc.Index] as string;
                    }

                    //handle default language support values
                    if (objType == specialOne)
                    {
                        // The flag is reset after the name and description steps may have set it,
                        // so shared string entries always end with UserObject false.
                        obj.UserObject = false; //since it might be that the 'default' language support value is changed the "UserObject" flag will be erroneous, so we need to correct it
                        // This line dereferences contentProperty without a null check, although it
                        // is null whenever the shared string type is not registered.
                        obj.Name = objectValues[contentProperty.Index] as string ?? string.Empty; //contrary to all other objects with LocalizableNameProperty (like folders...) the name is not expressed via a token...
                    }

                    //find parent object
                    var parent = SearchForParentObject(obj, objectValues, dictionary); //find parent object
                    if (parent != null)
                    {
                        obj.Parent = parent.Id;
                    }

                    //update object status property
                    if (statusProperty != null)
                    {
                        // The status value is cast directly to int, so the column must be stored
                        // as an int.
                        obj.Status = (int)objectValues[statusProperty.Index];
                    }

                    results.Add(obj);
                }
            }

            return results;
        }

        /// <summary>
        /// Gets the current culture (or its settings) as an ietf language tag based string.
        /// </summary>
        /// <returns></returns>
        private string GetCurrentCulture()
        {
            // A culture configured in the user context takes priority. Without one, the thread
            // culture is used.
            if (UserContext.Culture != null) return UserContext.Culture.IetfLanguageTag;
            //Fallback: we take the current culture if we don't want to use the configured values
            return System.Threading.Thread.CurrentThread.CurrentCulture.IetfLanguageTag;
        }

        /// <summary>
        /// Searches for parent object in a set of other checked out objects
        /// </summary>
        /// <param name="obj">       The object to be checked. </param>
        /// <param name="data">       The data. </param>
        /// <param name="infos">      The infos. </param>
        /// <returns> The found parent object, or <c>null</c></returns>
        private ObjectInfo SearchForParentObject(CheckedOutObjectInfo obj, ArrayList data, IDictionary<ObjectId, CheckedOutObjectInfo> infos)
        {
            // The parent is the first non-empty ObjectId in the row, other than the object itself,
            // that is also in the checked-out set. Parents that are not checked out are never
            // reported.
            return (from id in data.OfType<ObjectId>().Cast<ObjectId>() where id != ObjectId.Empty && id != obj.Id && infos.ContainsKey(id) select infos[id]).FirstOrDefault();
        }

        /// <summary>
        ///     Checks if the given provider id matches a known provider in Repository
        /// </summary>
        /// <param name="providerId">Provider id (e.g. Sso://LDAP)</param>
        /// <returns>The definition</returns>
        /// <exception cref="SsoProviderNotKnownException">In case the provider does not exist.</exception>
        private SsoProviderDefinition EnsureKnownProvider(ObjectId providerId)
        {
            var definition = SsoProviderDefinitions.Get(providerId);
            if (definition == null)
                throw new SsoProviderNotKnownException(GetType(), providerId);

            return definition;
        }

        /// <summary>
        /// Ensures the provider.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <returns>The provider.</returns>
        /// <exception cref="SsoProviderNotRegisteredException">In case the provider is not registered.</exception>
        private SsoProvider EnsureProvider(ObjectId providerId)
        {
            var definition = EnsureKnownProvider(providerId);

            // The definition check comes first, so an unknown id raises
            // SsoProviderNotKnownException rather than SsoProviderNotRegisteredException.
            var provider = SsoProviders[providerId];
            if (provider == null)
            {
                throw new SsoProviderNotRegisteredException(GetType(), definition.Type);
            }

            return provider;
        }

        /// <summary>
        /// Convert from Api to Contract
        /// </summary>
        /// <param name="member"> SsoMember </param>
        /// <returns> SsoMemberInfo</returns>
        private SsoMemberInfo Convert(SsoMember member)
        {
            return new SsoMemberInfo(
                member.Provider.Type.Id,
                member.Identifier,
                member.Name,
                member.Description,
                member.MemberType == SsoMemberType.User);
        }

        /// <summary>
        /// Convert from Contract to Api
        /// </summary>
        /// <param name="member"> SsoMemberInfo </param>
        /// <returns> SsoMember</returns>
        private SsoMember Convert(SsoMemberInfo member)
        {
            // The member's IsUser flag selects the subtype. The provider definition is looked up
            // by type and is not checked for null here.
            return member.IsUser ?
                (SsoMember)new SsoUser(SsoProviderDefinitions.Get(member.ProviderType), member.Name, member.Description, member.Identifier) :
                new SsoGroup(SsoProviderDefinitions.Get(member.ProviderType), member.Name, member.Description, member.Identifier);
        }

        /// <summary>
        /// Gets the checked out objects
        /// </summary>
        /// <param name="sortByUser"> Parameter defines the sorting of the result set </param>
        /// <param name="userRecordsOnly">     Parameter defines to return only the user objects</param>
        /// <param name="filter">An optional filter used to test the object id (usefull for prefetching from database).</param>
        /// <returns> Result contract for checked out objects</returns>
        private List<CheckedOutObjectInfo> GetCheckedOutObjectsInternal(bool sortByUser, bool userRecordsOnly, Func<ObjectId, bool> filter = null)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);

            var sql = new StringBuilder();
            
            sql.AppendLine("select sCheckout.IDObject Id, sCheckout.IDUser as UserId, cAuthObj.Name UserName, sCheckout.IDObjType as TypeId");
            // The #NOLOCKHINT# placeholder is put after every table. The connector is expected to
            // substitute it per database.
            sql.AppendFormat("from sCheckout {0}, cAuthObjUser {0}, cAuthObj {0}, sObjType {0}, cUser {0} ", "#NOLOCKHINT#");
            sql.AppendLine("where (sCheckout.IDUser=cAuthObjUser.IDUser) and  " + " (cAuthObjUser.IDAuthObj=cAuthObj.IDAuthObj) and (cAuthObjUser.IDUser=cUser.IDUser) and (Upper(cUser.Name)=Upper(cAuthObj.Identifier) or cUser.IDUser=cAuthObj.IDAuthObj) ");
            
            if (userRecordsOnly)
            {
                // Single quotes are doubled so that the id can be embedded in the SQL literal.
                sql.AppendFormat("and (cAuthObj.IDAuthObj='{0}')", RepositoryUserContext.UserDescriptor.Id.ToString().Replace("'", "''"));
            }
            else
            {
                //do a UNION here, because we need to take all checkouts (also checkouts of "external" users - the occurred if someone check out something, but later the user was deleted from the logged reconciliation ptr for example)
                sql.AppendLine("union ");
                sql.AppendLine("select sCheckout.IDObject Id, sCheckout.IDUser UserId, cUser.Name UserName, sCheckout.IDObjType TypeId");
                sql.AppendFormat("from sCheckout {0}, sObjType {0}, cUser {0} ", "#NOLOCKHINT#");
                sql.AppendFormat("where (sCheckout.IDUser not in ( select distinct cAuthObjUser.IDUser from cAuthObjUser {0},cAuthObj {0},cUser {0} where (cAuthObjUser.IDAuthObj=cAuthObj.IDAuthObj) and  " + " (cAuthObjUser.IDUser=cUser.IDUser) and (Upper(cUser.Name)=Upper(cAuthObj.Identifier) or cUser.IDUser=cAuthObj.IDAuthObj) )) and (sCheckout.IDUser =cUser.IDUser) ", "#NOLOCKHINT#");
            }

            if (sortByUser)
            {
                // Both orderings end on the same two columns, so the only difference is which of
                // them groups first.
                sql.AppendLine(" order by UserId, TypeId");
            }
            else
            {
                sql.AppendLine(" order by TypeId, UserId");
            }

            List<CheckedOutObjectInfo> results;

            try
            {
                var objects = Connector.RunSql(sql.ToString());

                results = new List<CheckedOutObjectInfo>();

                foreach (DataRow row in objects.Rows)
                {
                    var id = DataConversion.ToObjectId(row["Id"]);

                    if (filter == null || filter(id))
                    {
                        var typeId = DataConversion.ToObjectId(row["TypeId"]);

                        // This throws if the type id is unknown to ObjectTypes. Such a failure is
                        // logged and rethrown.
                        var type = ObjectTypes[typeId].Descriptor;

                        var result = new CheckedOutObjectInfo
                        {
                            Id = id, 
                            UserId = DataConversion.ToObjectId(row["UserId"]), 
                            UserName = DataConversion.ToString(row["UserName"]), 
                            ObjectTypePacket = type, 
                            Name = type.MetadataType, 
                            UserObject = false
                        };

                        results.Add(result);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(3002, e, "Failed to retrieve checked out objects.");
                throw;
            }

            // Returning early skips the update and purge steps when there is nothing to process.
            if (results.Count == 0)
            {
                return results;
            }

            // Any failure while updating or purging is swallowed, so the caller still gets the
            // rows read from sCheckout. If the update itself fails, those rows keep the type name
            // as their name and carry no parent or status.
            try
            {
                //update the found objects
                results = UpdateInternalData(RepositoryUserContext.UserDescriptor, results);

                // Rows whose status is still 0 after the update are taken as stale lock entries
                // and removed from sCheckout. Objects that had no stamp status property keep the
                // default status, so they are left out of this check. A failed delete is only
                // logged, and that object stays in the result.
                foreach (var lostObj in results.Where(o => o.Status == 0 && ObjectTypes[o.ObjectTypePacket.Unwrap()].StampStatusProperty != null).ToList())
                {
                    try
                    {
                        Connector.RunSqlVoid(string.Format(@"delete from sCheckout where IDObject='{0}'", lostObj.Id.ToString().Replace("'", "''")));
                        results.Remove(lostObj);
                    }
                    catch (Exception e)
                    {
                        Log.Error(
                            3001,
                            e,
                            "Failed to delete invalid checked out object with id {0}.",
                            lostObj.Id);
                    }
                }
            }
            catch (Exception)
            {
                //If something goes wrong the objects remain untouched
            }

            return results;
        }
    }
}
