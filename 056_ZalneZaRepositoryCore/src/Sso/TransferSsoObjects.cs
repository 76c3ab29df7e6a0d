/*
 * Mirrors single sign-on users and groups into the repository's authorization object types and
 * authorization objects, and returns the repository notifications raised by every insert, update,
 * delete, checkout and checkin along the way. Each public entry point resets shared state and then
 * opens one TransactionScope on the connection. Inside the scope, the work first registers any
 * missing user and group types for every provider and loads all existing authorization objects
 * into lookup dictionaries. It then matches manual users and groups, custom users and groups, and
 * optionally members of registered groups against those dictionaries, adding or updating objects
 * and removing each match. In a full run, whatever remains unmatched is deactivated.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Core.Objects;
using ZalneZa.Repository.SsoApi;

#endregion

namespace ZalneZa.Repository.Core.Sso
{
    /// <summary>
    /// Copies SSO objects to database objects.
    /// </summary>
    /// <remarks>This implementation assumes that the transfer occurs in a transaction.</remarks>
    internal class TransferSsoObjects
    {
        #region Fields

        /// <summary>
        /// Connection used for every database read and write. Its SsoProviders list also supplies
        /// the provider definitions consulted during a run.
        /// </summary>
        private readonly RepositoryBase _connection;
        /// <summary>
        /// Providers keyed by provider Id, rebuilt on each run by EnsureAuthorizationObjectTypes.
        /// Every sync step depends on it, so it must be filled before any of them runs.
        /// </summary>
        private readonly SortedList<ObjectId, SProvider> _providers; 
        /// <summary>
        /// Maps each existing authorization object type Id to the text of its Type column. Only the
        /// keys are consulted, to decide whether a provider's user or group type still has to be
        /// inserted.
        /// </summary>
        private readonly SortedList<ObjectId, string> _authenticationTypes;
        /// <summary>
        /// Existing authorization objects keyed by the type Id text followed by the lowercased
        /// identity. Each sync step removes the entries it matches, so after a full run the
        /// remaining entries are exactly the objects that no source touched.
        /// </summary>
        private readonly SortedList<string, SAuthentication> _authenticationObjects; 
        /// <summary>
        /// The same objects keyed by the type Id text followed by the lowercased name. Custom users
        /// and groups are looked up here before the identity dictionary, so a renamed identity with
        /// an unchanged name still finds its object.
        /// </summary>
        private readonly SortedList<string, SAuthentication> _authenticationObjectsByName;
        /// <summary>
        /// Identity keys of the custom users and groups handled in this run. SyncCustomGroupsUsers
        /// checks this list so that it does not insert a second object for a member already
        /// registered as a custom user.
        /// </summary>
        private readonly List<string> _customObjects; 
        /// <summary>
        /// Source of the SSO rows and providers. Every entry point sets it to the same instance as
        /// _connection before any sync step reads it.
        /// </summary>
        private RepositoryBase _sso;
        /// <summary>
        /// When true, each custom user and group is refreshed from its provider before matching.
        /// Synchronize sets it; both Transfer overloads clear it.
        /// </summary>
        private bool _fullSync;
        private static readonly ILogger Log = Logger.GetLogger(typeof(TransferSsoObjects));
        #endregion

        #region Constructors
        
        #region [public] TransferSsoObjects(RepositoryBase data)
        /// <summary>
        /// The instance keeps its collections between calls, but each run clears and reloads them,
        /// so one instance can serve several runs in sequence.
        /// </summary>
        public TransferSsoObjects(RepositoryBase data)
        {
            // Construction fails unless a user context is present, because every notification
            // copies RepositoryUserContext.UserDescriptor.
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("data", data);
            

            _connection = data;
            _providers = new SortedList<ObjectId, SProvider>();
            _authenticationTypes = new SortedList<ObjectId, string>();
            _authenticationObjects = new SortedList<string, SAuthentication>();
            _authenticationObjectsByName = new SortedList<string, SAuthentication>();
            _customObjects = new List<string>();
        }
        #endregion

        #endregion

        #region Private Properties

        /// <summary>
        /// Collects the notifications of the current run. Only the Transfer and Synchronize methods
        /// assign it, so notification helpers called outside those runs would find it unset.
        /// </summary>
        private List<ObjectNotification> Notifications { get; set; }

        #endregion

        #region Public Transfer Methods

        #region [public] List<ObjectNotification> Transfer()
        /// <summary>
        /// Transfer all sso objects partially which were not synchronized yet.
        /// </summary>
        public List<ObjectNotification> Transfer()
        {
            // Partial run: the same steps as Synchronize, but with _fullSync false, so custom
            // users and groups keep the name and description stored in their SSO rows.
            _connection.EnsureNotInTransaction();
            _sso = _connection;
            _fullSync = false;
            Notifications = new List<ObjectNotification>();
            ExecuteFull();
            return Notifications;
        }
        #endregion

        #region [public] List<ObjectNotification> Transfer(string ssoMemberIdentifier, ObjectDescriptor objectType)
        /// <summary>
        /// Transfer all sso objects with specified identifier.
        /// </summary>
        /// <param name="ssoMemberIdentifier">Identifier of user or group.</param>
        /// <param name="objectType">Descriptor of object to transfer.</param>
        public List<ObjectNotification> Transfer(string ssoMemberIdentifier, ObjectDescriptor objectType)
        {
            // Syncs one member identified by name or identifier, depending on its object type,
            // through Execute. Unmatched objects are not deactivated by this path.
            _sso = _connection;
            _fullSync = false;
            Notifications = new List<ObjectNotification>();
            Execute(ssoMemberIdentifier, objectType);
            return Notifications;
        }
        #endregion
        #endregion

        #region Public Synchronize Methods

        #region [public] List<ObjectNotification> Synchronize()
        /// <summary>
        /// Synchronize all sso objects completely.
        /// </summary>
        public List<ObjectNotification> Synchronize()
        {
            _connection.EnsureNotInTransaction();
            _sso = _connection;
            // Full run: each custom user and group is refreshed from its provider before matching,
            // and unmatched objects are deactivated at the end.
            _fullSync = true;
            Notifications = new List<ObjectNotification>();
            ExecuteFull();
            return Notifications;
        }
        #endregion

        #endregion

        #region Register Authentication Object Types

        #region [public] RegisterAuthObjTypes(SsoProvider provider)
        /// <summary>
        /// Register authentication object types of specified sso provider.
        /// </summary>
        public void RegisterAuthObjTypes(SsoProvider provider)
        {
            // Registers only the user and group types of one provider. No authorization objects
            // are touched and no notifications are collected.
            _connection.EnsureNotInTransaction();
            ExecuteRegisterAuthObjTypes(provider);
        }
        #endregion

        #endregion

        #region Private Transfer Methods

        #region Execution

        #region [private] ExecuteFull()
        /// <summary>
        /// Execute partial or full transfer.
        /// </summary>
        /// <remarks>Partial = Added objects. Full = Sync new and old objects.</remarks>
        private void ExecuteFull()
        {
            try
            {
                // The scope names every object type read or written by the full run. Complete is
                // reached only after every step has returned.
                using (var scope = new TransactionScope(_connection,
                         ObjectDescriptors.SsoManualUser,
                         ObjectDescriptors.SsoCustomUser,
                         ObjectDescriptors.SsoCustomGroup,
                         ObjectDescriptors.SsoManualGroup,
                         ObjectDescriptors.AuthorizationObject,
                         ObjectDescriptors.AuthorizationObjectType))
                {
                    // Type registration must come first. It fills _providers, which every later
                    // step indexes, and loading the objects must precede the matching steps that
                    // remove entries from the dictionaries.
                    EnsureAuthorizationObjectTypes();
                    GetCurrentAuthorizationObjects();
                    // Manual users and groups are matched by identity only, so their duplicates by
                    // name were already resolved during the load.
                    SyncManualUsers();
                    SyncManualGroups();
                    SyncCustomUsers();
                    SyncCustomGroups();
                    // Must run after SyncCustomGroups, which fills each provider's
                    // RegisterredGroups, and after SyncCustomUsers, which fills _customObjects.
                    SyncCustomGroupsUsers();
                    // Runs last, so that only objects left in _authenticationObjects after every
                    // match step are switched inactive.
                    DeactivateUnknownAuthorizationObjects();
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Logged with the run mode and rethrown unchanged. Complete is skipped, and the
                // caller receives the exception instead of the notification list.
                Log.Error(3011,
                    ex,
                    "Transfer sso objects failed (fullSync = '{0}')",
                    _fullSync);
                throw;
            }
        }
        #endregion

        #region [private] Execute(string ssoMemberIdentifier, ObjectDescriptor objectType)
        /// <summary>
        /// Execute transfer of specified authorization object.
        /// </summary>
        private void Execute(string ssoMemberIdentifier, ObjectDescriptor objectType)
        {
            try
            {
                // The scope names only the authorization object types, although the single-member
                // path also reads SSO rows through _sso.
                using (var scope = new TransactionScope(_connection, ObjectDescriptors.AuthorizationObject, ObjectDescriptors.AuthorizationObjectType))
                {
                    EnsureAuthorizationObjectTypes();
                    GetCurrentAuthorizationObjects();

                    // Each object type selects a different lookup column. Manual users and groups
                    // are looked up by Name, and custom users and groups by Identifier.
                    if (objectType == ObjectDescriptors.SsoManualUser)
                    {
                        SyncManualUser(ssoMemberIdentifier);
                    }
                    else if (objectType == ObjectDescriptors.SsoManualGroup)
                    {
                        SyncManualGroup(ssoMemberIdentifier);
                    }
                    else if (objectType == ObjectDescriptors.SsoCustomUser)
                    {
                        SyncCustomUser(ssoMemberIdentifier);
                    }

                    else if (objectType == ObjectDescriptors.SsoCustomGroup)
                    {
                        SyncCustomGroup(ssoMemberIdentifier);
                    }
                    // Reached even when objectType matches none of the four branches; in that case
                    // only type registration and the duplicate cleanup done by the load take
                    // effect.
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error(3011,
                    ex,
                    "Transfer sso object '{0}' failed.",
                    ssoMemberIdentifier);
                throw;
            }
        }
        #endregion

        #region [private] ExecuteRegisterAuthObjTypes(SsoProvider provider)
        /// <summary>
        /// Execute register authentication object types.
        /// </summary>
        private void ExecuteRegisterAuthObjTypes(SsoProvider provider)
        {
            try
            {
                using (var scope = new TransactionScope(_connection, ObjectDescriptors.AuthorizationObjectType))
                {
                    // Loading the types first lets the ContainsKey checks below skip types that
                    // are already registered.
                    GetCurrentAuthorizationObjectTypes();
                    // The database is queried once here, so the group type receives the user
                    // type's value plus one. For example, with existing enums 0..3, the user type
                    // gets 4 and the group type 5.
                    int authObjEnum = GetNextAuthenticationTypeEnum();

                    if (!_authenticationTypes.ContainsKey(provider.Definition.UserTypeId))
                    {
                        AddAuthorizationObjectType(provider.Definition.UserTypeId, provider.Definition.Type.Name + "User",
                            provider.Definition.Type.Description, authObjEnum, provider.Id, 1);

                        // Incremented only after an insert, so when the user type already exists
                        // the group type takes the first free value.
                        authObjEnum++;
                    }
                    if (!_authenticationTypes.ContainsKey(provider.Definition.GroupTypeId))
                    {
                        AddAuthorizationObjectType(provider.Definition.GroupTypeId,
                            provider.Definition.Type.Name + "Group", provider.Definition.Type.Description, authObjEnum,
                            provider.Id, 2);
                    }
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error(3011,
                    ex,
                    "Registering authorization object types failed.");
                throw;
            }
        }
        #endregion
        #endregion

        #region Synchronizing

        #region Manual Users

        #region [private] SyncManualUser(string userName)
        /// <summary>
        /// Syncronize the specified manual user.
        /// </summary>
        private void SyncManualUser(string userName)
        {
            // Selects rows whose Name equals the given value and reuses the same per-row logic as
            // the full manual user pass.
            var ss = new SelectionSettings(ObjectDescriptors.SsoManualUser.Properties.Name, userName);
            List<ArrayList> manualUser = _sso.SelectObjects(ObjectDescriptors.SsoManualUser, ss, DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            SyncManualUsersFromRawData(manualUser);
        }
        #endregion

        #region [private] SyncManualUsers()
        /// <summary>
        /// Synchronize all manual users.
        /// </summary>
        private void SyncManualUsers()
        {
            var ss = new SelectionSettings();
            List<ArrayList> manualUsers = _sso.SelectObjects(ObjectDescriptors.SsoManualUser, ss, DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            SyncManualUsersFromRawData(manualUsers);
        }
        #endregion

        #region [private] SyncManualUsersFromRawData(IEnumerable<ArrayList> manualUsers)
        /// <summary>
        /// Synchronize all manual users.
        /// </summary>
        private void SyncManualUsersFromRawData(IEnumerable<ArrayList> manualUsers)
        {
            // A null result from SelectObjects means nothing to sync.
            if (manualUsers == null)
            {
                return;
            }
            foreach (ArrayList row in manualUsers)
            {
                // Manual users are attached to the provider registered under ObjectId.Empty. If
                // _providers has no such key, the SortedList indexer throws KeyNotFoundException
                // and the surrounding run fails.
                ObjectId providerKey = _providers[ObjectId.Empty].UserTypeId;
                string userName = row[ObjectDescriptors.SsoManualUser.Properties.Name.Index].ToString();
                // Missing descriptions become empty strings, so they compare equal to the empty
                // description the load gives to null values.
                string userDescription = row.ReadString(ObjectDescriptors.SsoManualUser.Properties.Description.Index, string.Empty);

                SyncManualUserOrGroup(providerKey, userName, userDescription);
            }
        }
        #endregion

        #endregion

        #region Manual Groups

        #region [private] SyncManualGroup(string groupName)
        /// <summary>
        /// Syncronize the specified manual group.
        /// </summary>
        private void SyncManualGroup(string groupName)
        {
            var ss = new SelectionSettings(ObjectDescriptors.SsoManualGroup.Properties.Name, groupName);
            List<ArrayList> manualGroup = _sso.SelectObjects(ObjectDescriptors.SsoManualGroup, ss, DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            SyncManualGroupsFromRawData(manualGroup);
        }
        #endregion

        #region [private] SyncManualGroups()
        /// <summary>
        /// Synchronize all manual groups.
        /// </summary>
        private void SyncManualGroups()
        {
            var ss = new SelectionSettings();
            List<ArrayList> manualGroups = _sso.SelectObjects(ObjectDescriptors.SsoManualGroup, ss, DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            SyncManualGroupsFromRawData(manualGroups);
        }
        #endregion

        #region [private] SyncManualGroupsFromRawData(IEnumerable<ArrayList> manualGroups)
        /// <summary>
        /// Synchronize all manual groups.
        /// </summary>
        private void SyncManualGroupsFromRawData(IEnumerable<ArrayList> manualGroups)
        {
            // A null row set from SelectObjects is treated as no groups.
            if (manualGroups == null)
            {
                return;
            }
            foreach (ArrayList row in manualGroups)
            {
                // Same lookup as for manual users, but the group type Id of the ObjectId.Empty
                // provider is used.
                ObjectId providerKey = _providers[ObjectId.Empty].GroupTypeId;
                string userName = row[ObjectDescriptors.SsoManualGroup.Properties.Name.Index].ToString();
                string userDescription = row.ReadString(ObjectDescriptors.SsoManualGroup.Properties.Description.Index, string.Empty);

                SyncManualUserOrGroup(providerKey, userName, userDescription);
            }
        }
        #endregion

        #region [private] SyncManualUserOrGroup(ObjectId objectSsoType, string name, string description)
        /// <summary>
        /// Copy the manual user or group to SSO and update state.
        /// </summary>
        private void SyncManualUserOrGroup(ObjectId objectSsoType, string name, string description)
        {
            string identity;
            // Manual identities are built from the upper-cased name with a prefix for users or
            // groups. For example, name admin as a user becomes MU:ADMIN, and as a group MG:ADMIN.
            if (objectSsoType == SsoProviderDefinitions.Basic.UserTypeId)
            {
                identity = "MU:" + name.ToUpper();
            }
            else if (objectSsoType == SsoProviderDefinitions.Basic.GroupTypeId)
            {
                identity = "MG:" + name.ToUpper();
            }
            else
            {
                // Any type other than the basic user or group type is logged and skipped, so its
                // existing object stays in the dictionary and is deactivated at the end of a full
                // run.
                Log.Warning(3011,
                    "Cannot synchronize manual user or group '{0}'. Sso object type '{1}' is unknown.",
                    name,
                    objectSsoType);
                return;
            }
            // The key concatenates the type Id text with the lowercased identity, matching the
            // load's shape. MU:ADMIN under the basic user type becomes that type's Id text
            // followed by mu:admin.
            string authenticationKey = objectSsoType + identity.ToLowerInvariant();
            if (!_authenticationObjects.ContainsKey(authenticationKey))
            {
                // No existing object carries this identity, so a new active object with a fresh Id
                // is inserted.
                AddAuthorizationObject(ObjectId.NewId(), name, description, objectSsoType, identity);
            }
            else
            {
                SAuthentication authenticationObject = _authenticationObjects[authenticationKey];
                // Manual objects are rewritten only when something differs. Identifier comparison
                // works because the load upper-cases identities of basic types, just as this
                // method does.
                if (!authenticationObject.Active ||
                    authenticationObject.Name != name ||
                    authenticationObject.Description != description ||
                    authenticationObject.Identifier != identity)
                {
                    SetAuthorizationObjectState(authenticationObject, name, identity, description, true);
                }
                // Removing the entry marks the object as seen, so
                // DeactivateUnknownAuthorizationObjects leaves it active.
                _authenticationObjects.Remove(authenticationKey);
            }
        }
        #endregion

        #endregion

        #region Custom Users

        #region [private] SyncCustomUser(string userIdentifier)
        /// <summary>
        /// Syncronize the specified custom user.
        /// </summary>
        private void SyncCustomUser(string userIdentifier)
        {
            var ss = new SelectionSettings(ObjectDescriptors.SsoCustomUser.Properties.Identifier, userIdentifier);
            List<ArrayList> customUser = _sso.SelectObjects(ObjectDescriptors.SsoCustomUser, ss, DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            SyncCustomUsersFromRawData(customUser);
        }
        #endregion

        #region [private] SyncCustomUsers()
        /// <summary>
        /// Synchronize all from BI-Repository registered custom users.
        /// </summary>
        private void SyncCustomUsers()
        {
            var ss = new SelectionSettings();
            List<ArrayList> customUsers = _sso.SelectObjects(ObjectDescriptors.SsoCustomUser, ss, DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            SyncCustomUsersFromRawData(customUsers);
        }
        #endregion

        #region [private] SyncCustomUsersFromRawData(IEnumerable<ArrayList> customUsers)
        /// <summary>
        /// Synchronize all from BI-Repository registered custom users.
        /// </summary>
        private void SyncCustomUsersFromRawData(IEnumerable<ArrayList> customUsers)
        {
            if (customUsers == null)
            {
                return;
            }
            foreach (ArrayList row in customUsers)
            {
                // The SSOType column names the provider that owns this custom user. It is read as
                // an ObjectId and used as the key into _providers.
                ObjectId providerKey = row.ReadObjectId(ObjectDescriptors.SsoCustomUser.Properties.SSOType.Index);
                // Rows of providers that are not currently registered are skipped entirely; their
                // objects stay in the dictionaries and become inactive in a full run.
                if (_providers.ContainsKey(providerKey))
                {
                    ObjectId objectSsoType = _providers[providerKey].UserTypeId;
                    string userName = row[ObjectDescriptors.SsoCustomUser.Properties.Name.Index].ToString();
                    string userDescription = row.ReadString(ObjectDescriptors.SsoCustomUser.Properties.Description.Index, string.Empty);
                    string userIdentifier = row[ObjectDescriptors.SsoCustomUser.Properties.Identifier.Index].ToString();
                    // The values read from the row are kept, because the provider refresh below
                    // may replace them and the dictionary removals need the pre-refresh keys.
                    string origUserName = userName;
                    string origUserIdentifier = userIdentifier;
                    // Only in a full run is the provider asked for the member's current data.
                    if (_fullSync)
                    {
                        // Update current user
                        try
                        {
                            SsoProvider provider = _sso.SsoProviders[providerKey];
                            var user = new SsoUser(provider.Definition, null, null, userIdentifier);
                            // The provider receives a user carrying only the identifier, and
                            // returns the member with its current name and description. A result
                            // that is not an SsoUser is treated as no answer.
                            user = provider.Provider.UpdateMember(user) as SsoUser;
                            if (user != null)
                            {
                                // The SSO row is rewritten only when the name or description
                                // changed, using a checkout, update and checkin sequence on the
                                // SsoCustomUser object.
                                if (userName != user.Name || userDescription != user.Description)
                                {
                                    userName = user.Name;
                                    userDescription = user.Description;
                                    var bolCheckedOut = false;
                                    var objId = ObjectId.Empty;
                                    List<OperationResult> result = null;
                                    ArrayList customObject = null;
                                    ArrayList customObjectUpdated = null;
                                    try
                                    {
                                        // The row's own Id addresses the SsoCustomUser object for
                                        // checkout, reload and update.
                                        objId = row.ReadObjectId(ObjectProperties.IdProperty.Index);
                                        result = _sso.Checkout(ObjectDescriptors.SsoCustomUser, objId, false, false);
                                        bolCheckedOut = true;

                                        customObject = _sso.SelectObject(ObjectDescriptors.SsoCustomUser, objId, DataLoadingType.LoadDataOnly, DataReturnType.DataRow);
                                        if (customObject != null)
                                        {
                                            // The freshly loaded row is stripped of system values
                                            // before the edited name and description are written
                                            // back through Update.
                                            customObject = _sso.ObjectTypes.RemoveSystemValues(ObjectDescriptors.SsoCustomUser, customObject);
                                            customObject[ObjectDescriptors.SsoCustomUser.Properties.Name.Index] = userName;
                                            customObject[ObjectDescriptors.SsoCustomUser.Properties.Description.Index] = userDescription;

                                            customObjectUpdated = _sso.Update(ObjectDescriptors.SsoCustomUser, objId, customObject, true, false, false);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // On any failure the local values fall back to the row's
                                        // name and description, so matching below uses stored
                                        // data, and a held checkout is undone.
                                        Log.Error(3011, ex, "Updating custom user '{0}' failed.", origUserIdentifier);
                                        userName = origUserName;
                                        userDescription = row.ReadString(ObjectDescriptors.SsoCustomUser.Properties.Description.Index, string.Empty);
                                        if (bolCheckedOut)
                                        {
                                            bolCheckedOut = false;
                                            _sso.UndoCheckout(ObjectDescriptors.SsoCustomUser, objId, false);
                                        }
                                    }
                                    finally
                                    {
                                        // bolCheckedOut is still true only when no exception
                                        // occurred, so checkin and notifications follow only a
                                        // successful update.
                                        if (bolCheckedOut)
                                        {
                                            try
                                            {
                                                List<OperationResult> resultCi = _sso.Checkin(ObjectDescriptors.SsoCustomUser, objId, false, string.Empty);
                                                // Notifications are added in operation order
                                                // (checkout, update, checkin), even though the
                                                // checkout result is recorded after the checkin
                                                // call.
                                                AddStateChangeNotifiation(StatusChangeOperation.Checkout, result, false);
                                                DateTime transactionTime = _connection.ObjectTypes.GetCurrentStampTime(ObjectDescriptors.SsoCustomUser,
                                                    customObjectUpdated);
                                                AddUpdateNotification(objId, customObject, ObjectDescriptors.SsoCustomUser, DataLoadingType.LoadDataOnly, false,
                                                    transactionTime);
                                                AddStateChangeNotifiation(StatusChangeOperation.Checkin, resultCi, false);
                                            }
                                            catch
                                            {
                                                // If checkin or notification building throws, the
                                                // checkout is undone and the failure is not
                                                // propagated.
                                                _sso.UndoCheckout(ObjectDescriptors.SsoCustomUser, objId, false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Nothing!
                        }
                    }
                    // Two keys are built with the possibly refreshed values: one by identifier and
                    // one by name, both prefixed with the user type Id text.
                    string objectSsoTypeIdentifier = objectSsoType.ToString();
                    string objectAuthenticationKeyId = objectSsoTypeIdentifier + (userIdentifier.ToLowerInvariant());
                    string objectAuthenticationKeyName = objectSsoTypeIdentifier + (userName.ToLowerInvariant());
                    // A new object is inserted only when neither the name nor the identifier
                    // matches an existing object of this user type.
                    if (!_authenticationObjectsByName.ContainsKey(objectAuthenticationKeyName) &&
                        !_authenticationObjects.ContainsKey(objectAuthenticationKeyId))
                    {
                        AddAuthorizationObject(ObjectId.NewId(), userName, userDescription, _providers[providerKey].UserTypeId,
                            userIdentifier);
                    }
                    else
                    {
                        SAuthentication authenticationObject;
                        // A name match takes precedence. The object found this way may carry a
                        // different identity, which SetAuthorizationObjectState then overwrites
                        // with userIdentifier.
                        if (_authenticationObjectsByName.ContainsKey(objectAuthenticationKeyName))
                        {
                            authenticationObject = _authenticationObjectsByName[objectAuthenticationKeyName];
                        }
                        else
                        {
                            authenticationObject = _authenticationObjects[objectAuthenticationKeyId];
                        }

                        // The object is updated only if it is inactive or any of its name,
                        // description or identifier differs from the current values; otherwise it
                        // is left alone.
                        if (!authenticationObject.Active ||
                            authenticationObject.Name != userName ||
                            authenticationObject.Description != userDescription ||
                            authenticationObject.Identifier != userIdentifier)
                        {
                            SetAuthorizationObjectState(authenticationObject, userName, userIdentifier, userDescription, true);
                        }
                        // Remove by the name and identifier read from the row, not by the values
                        // the provider may have returned. The dictionaries were keyed from the
                        // database before the update, so the new values would miss the entry, and
                        // it would then be deactivated. The entry under the object's stored
                        // identity is removed too, since a match by name may carry another identity.
                        _authenticationObjectsByName.Remove(objectSsoTypeIdentifier + (origUserName.ToLowerInvariant()));
                        _authenticationObjects.Remove(objectSsoTypeIdentifier + (origUserIdentifier.ToLowerInvariant()));
                        _authenticationObjects.Remove(objectSsoTypeIdentifier + authenticationObject.Identifier.ToLowerInvariant());
                    }
                    // The identifier key is recorded whether the object was added or matched, so
                    // group member syncing recognizes this user.
                    _customObjects.Add(objectAuthenticationKeyId);
                }
            }
        }
        #endregion

        #endregion

        #region Custom Groups

        #region [private] SyncCustomGroup(string groupIdentifier)
        /// <summary>
        /// Syncronize the specified custom group.
        /// </summary>
        private void SyncCustomGroup(string groupIdentifier)
        {
            // Selects the custom group rows whose Identifier equals the given value and runs the
            // shared per-row logic.
            var ss = new SelectionSettings(ObjectDescriptors.SsoCustomGroup.Properties.Identifier, groupIdentifier);
            List<ArrayList> customUser = _sso.SelectObjects(ObjectDescriptors.SsoCustomGroup, ss, DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            SyncCustomGroupsFromRawData(customUser);
        }
        #endregion

        #region [private] SyncCustomGroups()
        /// <summary>
        /// Synchronize all from BI-Repository registered custom groups.
        /// </summary>
        private void SyncCustomGroups()
        {
            var ss = new SelectionSettings();
            List<ArrayList> customGroups = _sso.SelectObjects(ObjectDescriptors.SsoCustomGroup, ss, DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            SyncCustomGroupsFromRawData(customGroups);
        }
        #endregion

        #region [private] SyncCustomGroupFromRawData(IEnumerable<ArrayList> customGroups)
        /// <summary>
        /// Synchronize all from BI-Repository registered custom groups.
        /// </summary>
        private void SyncCustomGroupsFromRawData(IEnumerable<ArrayList> customGroups)
        {
            if (customGroups == null)
            {
                return;
            }
            foreach (ArrayList row in customGroups)
            {
                // Group rows follow the same path as custom users, but use each provider's
                // GroupTypeId and additionally register the group for member syncing.
                ObjectId providerKey = row.ReadObjectId(ObjectDescriptors.SsoCustomGroup.Properties.SSOType.Index);
                if (_providers.ContainsKey(providerKey))
                {

                    ObjectId objectSsoType = _providers[providerKey].GroupTypeId;
                    string groupName = row[ObjectDescriptors.SsoCustomGroup.Properties.Name.Index].ToString();
                    string groupDescription = row.ReadString(ObjectDescriptors.SsoCustomGroup.Properties.Description.Index, string.Empty);
                    string groupIdentifier = row[ObjectDescriptors.SsoCustomGroup.Properties.Identifier.Index].ToString();
                    string origGroupName = groupName;
                    string origGroupIdentifier = groupIdentifier;
                    // In a full run, the group's current name and description are fetched from its
                    // provider and written back to the SsoCustomGroup row when they differ.
                    if (_fullSync)
                    {
                        // Update current group
                        try
                        {
                            SsoProvider provider = _sso.SsoProviders[providerKey];
                            // Only the identifier is passed to the provider, which returns the
                            // group with its current name and description.
                            var group = new SsoGroup(provider.Definition, null, null, groupIdentifier);
                            group = provider.Provider.UpdateMember(group) as SsoGroup;
                            if (@group != null)
                            {
                                if (groupName != @group.Name || groupDescription != @group.Description)
                                {
                                    groupName = @group.Name;
                                    groupDescription = @group.Description;
                                    var bolCheckedOut = false;
                                    var objId = ObjectId.Empty;
                                    ArrayList customObject = null;
                                    ArrayList customObjectUpdated = null;
                                    List<OperationResult> result = null;
                                    try
                                    {
                                        objId = row.ReadObjectId(ObjectProperties.IdProperty.Index);
                                        result = _sso.Checkout(ObjectDescriptors.SsoCustomGroup, objId, false, false);
                                        bolCheckedOut = true;

                                        customObject = _sso.SelectObject(ObjectDescriptors.SsoCustomGroup, objId, DataLoadingType.LoadDataOnly, DataReturnType.DataRow);
                                        if ((customObject != null))
                                        {
                                            customObject = _sso.ObjectTypes.RemoveSystemValues(ObjectDescriptors.SsoCustomGroup, customObject);
                                            customObject[ObjectDescriptors.SsoCustomGroup.Properties.Name.Index] = groupName;
                                            customObject[ObjectDescriptors.SsoCustomGroup.Properties.Description.Index] = groupDescription;

                                            customObjectUpdated = _sso.Update(ObjectDescriptors.SsoCustomGroup, objId, customObject, true, false, false);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed update restores the row values for matching and
                                        // undoes the checkout if one is held.
                                        Log.Error(3011, ex, "Updating custom group '{0}' failed.", origGroupIdentifier);
                                        groupName = origGroupName;
                                        groupDescription = row.ReadString(ObjectDescriptors.SsoCustomGroup.Properties.Description.Index, string.Empty);
                                        if (bolCheckedOut)
                                        {
                                            bolCheckedOut = false;
                                            _sso.UndoCheckout(ObjectDescriptors.SsoCustomGroup, objId, false);
                                        }
                                    }
                                    finally
                                    {
                                        // Unlike the user branch, checkin here is not wrapped in
                                        // its own try. A checkin failure reaches the outer catch,
                                        // which ignores it.
                                        if (bolCheckedOut)
                                        {
                                            List<OperationResult> resultCi = _sso.Checkin(ObjectDescriptors.SsoCustomGroup, objId, false, string.Empty);
                                            AddStateChangeNotifiation(StatusChangeOperation.Checkout, result, false);
                                            DateTime transactionTime = _connection.ObjectTypes.GetCurrentStampTime(ObjectDescriptors.SsoCustomGroup,
                                                customObjectUpdated);
                                            AddUpdateNotification(objId, customObject, ObjectDescriptors.SsoCustomGroup, DataLoadingType.LoadDataOnly, false,
                                                transactionTime);
                                            AddStateChangeNotifiation(StatusChangeOperation.Checkin, resultCi, false);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Nothing!
                        }
                    }

                    // The same two-key lookup as for custom users, prefixed with the group type Id
                    // text.
                    string objectSsoTypeIdentifier = objectSsoType.ToString();
                    string objectAuthenticationKeyId = objectSsoTypeIdentifier + (groupIdentifier.ToLowerInvariant());
                    string objectAuthenticationKeyName = objectSsoTypeIdentifier + (groupName.ToLowerInvariant());
                    if (!_authenticationObjectsByName.ContainsKey(objectAuthenticationKeyName) &&
                        !_authenticationObjects.ContainsKey(objectAuthenticationKeyId))
                    {
                        AddAuthorizationObject(ObjectId.NewId(), groupName, groupDescription, _providers[providerKey].GroupTypeId,
                            groupIdentifier);
                    }
                    else
                    {
                        SAuthentication authenticationObject;
                        // A match by name wins over a match by identifier, as with custom users.
                        if (_authenticationObjectsByName.ContainsKey(objectAuthenticationKeyName))
                        {
                            authenticationObject = _authenticationObjectsByName[objectAuthenticationKeyName];
                        }
                        else
                        {
                            authenticationObject = _authenticationObjects[objectAuthenticationKeyId];
                        }

                        if (!authenticationObject.Active ||
                            authenticationObject.Name != groupName ||
                            authenticationObject.Description != groupDescription ||
                            authenticationObject.Identifier != groupIdentifier)
                        {
                            SetAuthorizationObjectState(authenticationObject, groupName, groupIdentifier, groupDescription, true);
                        }
                        // Keys are removed by the original row values for the same reason as with
                        // custom users: the loaded dictionaries still hold the pre-update name and
                        // identifier. The entry under the object's stored identity is removed too,
                        // since a match by name may carry another identity.
                        _authenticationObjectsByName.Remove(objectSsoTypeIdentifier + (origGroupName.ToLowerInvariant()));
                        _authenticationObjects.Remove(objectSsoTypeIdentifier + (origGroupIdentifier.ToLowerInvariant()));
                        _authenticationObjects.Remove(objectSsoTypeIdentifier + authenticationObject.Identifier.ToLowerInvariant());
                    }
                    // Recording the group key keeps it in step with the user path; group member
                    // syncing itself checks only user-type keys.
                    _customObjects.Add(objectAuthenticationKeyId);

                    // Every custom group of a known provider is queued, with its possibly
                    // refreshed name, for SyncCustomGroupsUsers, whether or not it was added or
                    // updated.
                    var cGrp = new SCustGroup();
                    cGrp.Name = groupName;
                    cGrp.Identifier = groupIdentifier;

                    _providers[providerKey].RegisterredGroups.Add(cGrp);
                }
            }
        }
        #endregion

        /// <summary>
        /// Name and identifier of a custom group queued for member syncing; SsoGroup instances are
        /// built from them later.
        /// </summary>
        private class SCustGroup
        {
            public string Name { get; set; }
            public string Identifier { get; set; }
        }

        #endregion

        #region Custom Groups User's

        #region [private] SyncCustomGroupsUsers()
        /// <summary>
        /// Synchronize the users of registered and activated group's.
        /// </summary>
        private void SyncCustomGroupsUsers()
        {
            // Adds or reactivates an authorization object for every member of each registered
            // custom group, for providers that are configured to show users of registered groups.
            foreach (SProvider provider in _providers.Values)
            {
                // Providers with no registered groups, or with ShowUsersOfRegisteredGroups off,
                // are skipped.
                if (!provider.RegisterredGroups.Any() || !provider.Provider.Provider.ShowUsersOfRegisteredGroups)
                {
                    continue;
                }
                SsoProvider ssoProvider = _sso.SsoProviders[provider.ProviderId];
                // Collects the user keys handled for this provider, so a user belonging to several
                // groups is processed only once. Only the keys are used.
                var users = new SortedList<string, object>();
                foreach (SCustGroup customGroup in provider.RegisterredGroups)
                {
                    var group = new SsoGroup(ssoProvider.Definition, customGroup.Name, string.Empty,
                        customGroup.Identifier);
                    IEnumerable<SsoUser> grpUsers;

                    try
                    {
                        // Non-user members returned by the provider, such as nested groups, are
                        // filtered out by OfType.
                        grpUsers = ssoProvider.Provider.GetGroupMembers(group).OfType<SsoUser>();
                    }
                    catch (Exception)
                    {
                        // If member lookup fails for one group, that group is skipped and the
                        // remaining groups are still processed.
                        continue;
                    }

                    /*
                        User Connection
                        ---------------
                        If user is not in the database, the user will be registered
                        with enabled status.
                    */

                    foreach (SsoUser user in grpUsers)
                    {
                        string objectSsoTypeIdentifier = provider.UserTypeId.ToString();
                        // Members are matched only by identifier, using the provider's user type
                        // Id text plus the lowercased identifier, the same shape as the load's
                        // keys.
                        string objectAuthenticationKeyId = objectSsoTypeIdentifier + user.Identifier.ToLowerInvariant();
                        if (!users.ContainsKey(objectAuthenticationKeyId))
                        {
                            // A member is inserted only when no existing object and no custom user
                            // of this run already has the key.
                            if (!_authenticationObjects.ContainsKey(objectAuthenticationKeyId) && !_customObjects.Contains(objectAuthenticationKeyId))
                            {
                                AddAuthorizationObject(ObjectId.NewId(), user.Name, user.Description, provider.UserTypeId,
                                        user.Identifier);
                            }
                            else
                            {
                                // A key found only in _customObjects belongs to a custom user
                                // synced earlier in this run and is left as that step set it.
                                if (_authenticationObjects.ContainsKey(objectAuthenticationKeyId))
                                {
                                    SAuthentication authenticationObject = _authenticationObjects[objectAuthenticationKeyId];
                                    if (!authenticationObject.Active ||
                                        authenticationObject.Name != user.Name ||
                                        authenticationObject.Description != user.Description ||
                                        authenticationObject.Identifier != user.Identifier)
                                    {
                                        SetAuthorizationObjectState(authenticationObject, user.Name, user.Identifier, user.Description, true);
                                    }
                                }
                                // Removing the key marks the existing object as seen, so it is not
                                // deactivated; when the key is absent, Remove has no effect.
                                _authenticationObjects.Remove(objectAuthenticationKeyId);
                            }
                            // The key is recorded after the first group, so later groups of the
                            // same provider skip this user.
                            users.Add(objectAuthenticationKeyId, null);
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Handling

        #region [private] DeactivateUnknownAuthorizationObjects()
        /// <summary>
        /// Deactivate objects which was not touched but exists.
        /// </summary>
        private void DeactivateUnknownAuthorizationObjects()
        {
            // Every object still in the identity dictionary was matched by no step of this run,
            // whatever its type or how it was added.
            foreach (SAuthentication authenticationObject in _authenticationObjects.Values)
            {
                if (authenticationObject.Active)
                {
                    // Only the Active flag changes; name, identifier and description are written
                    // back as loaded. Static objects are skipped inside
                    // SetAuthorizationObjectState.
                    SetAuthorizationObjectState(authenticationObject, authenticationObject.Name, authenticationObject.Identifier, authenticationObject.Description, false);
                }
            }
        }
        #endregion

        #region [private] EnsureAuthorizationObjectTypes()
        /// <summary>
        /// Ensures that all sso authorization object types exists and load the current object types.
        /// </summary>
        private void EnsureAuthorizationObjectTypes()
        {
            // Loads the current types first, so that only missing user and group types are
            // inserted.
            GetCurrentAuthorizationObjectTypes();
            // _providers is rebuilt from the connection's SsoProviders on every run.
            _providers.Clear();
            var bolRegister = false;
            foreach (SsoProvider provider in _sso.SsoProviders)
            {
                var sProvider = new SProvider(provider);
                sProvider.ProviderId = provider.Id;
                sProvider.UserTypeId = provider.Definition.UserTypeId;
                if (!_authenticationTypes.ContainsKey(provider.Definition.UserTypeId))
                {
                    AddAuthorizationObjectType(provider.Definition.UserTypeId, provider.Definition.Type.Name + "User",
                        provider.Definition.Type.Description, GetNextAuthenticationTypeEnum(), provider.Id, 1);
                    bolRegister = true;
                }
                sProvider.GroupTypeId = provider.Definition.GroupTypeId;
                if (!_authenticationTypes.ContainsKey(provider.Definition.GroupTypeId))
                {
                    AddAuthorizationObjectType(provider.Definition.GroupTypeId, provider.Definition.Type.Name + "Group",
                        provider.Definition.Type.Description, GetNextAuthenticationTypeEnum(), provider.Id, 2);
                    bolRegister = true;
                }

                // Each run starts with an empty group queue per provider, which
                // SyncCustomGroupsFromRawData fills.
                sProvider.RegisterredGroups = new List<SCustGroup>();
                // SortedList.Add throws ArgumentException if two providers share an Id.
                _providers.Add(provider.Id, sProvider);
            }

            if (bolRegister)
            {
                // Reloads the types only if something was inserted, so _authenticationTypes
                // includes the new rows.
                GetCurrentAuthorizationObjectTypes();
            }
        }
        #endregion

        #region [private] GetCurrentAuthorizationObjectTypes()
        /// <summary>
        /// Get current authorization object types.
        /// </summary>
        private void GetCurrentAuthorizationObjectTypes()
        {
            // Reads every authorization object type row into _authenticationTypes, keyed by Id,
            // with the Type column's text as value.
            List<ArrayList> authTypes = _connection.SelectObjects(ObjectDescriptors.AuthorizationObjectType, new SelectionSettings(), DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            // The map is cleared only when a result exists; a null result leaves the previous
            // contents in place.
            if (authTypes != null)
            {
                _authenticationTypes.Clear();
                foreach (ArrayList dr in authTypes)
                {
                    ObjectId objId = DataConversion.ToObjectId(dr[ObjectProperties.IdProperty.Index].ToString());
                    string ssoTypeId = dr[ObjectDescriptors.AuthorizationObjectType.Properties.Type.Index].ToString();
                    _authenticationTypes.Add(objId, ssoTypeId);
                }
            }
        }
        #endregion

        #region [private] GetCurrentAuthorizationObjects()
        /// <summary>
        /// Get current authorization objects.
        /// </summary>
        private void GetCurrentAuthorizationObjects()
        {
            // All three collections are reset, so entries from a previous run on the same instance
            // cannot be matched or deactivated again.
            _authenticationObjects.Clear();
            _authenticationObjectsByName.Clear();
            _customObjects.Clear();
            List<ArrayList> authObjects = _connection.SelectObjects(ObjectDescriptors.AuthorizationObject, new SelectionSettings(), DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            if (authObjects != null)
            {
                foreach (ArrayList dr in authObjects)
                {
                    var sa = new SAuthentication();
                    sa.Id = DataConversion.ToObjectId(dr[ObjectProperties.IdProperty.Index].ToString());
                    sa.Name = dr[ObjectDescriptors.AuthorizationObject.Properties.Name.Index].ToString();
                    sa.Active =
                        DataConversion.ToBoolean(
                            dr[ObjectDescriptors.AuthorizationObject.Properties.Active.Index]);
                    sa.AddedByLogon =
                        DataConversion.ToBoolean(
                            dr[ObjectDescriptors.AuthorizationObject.Properties.AddedByLogon.Index]);
                    sa.Type = DataConversion.ToObjectId(dr[ObjectDescriptors.AuthorizationObject.Properties.IDAuthorizationObjectType.Index]);
                    // The static flag is read through the property the object type reports for it.
                    // Static objects are never changed by SetAuthorizationObjectState.
                    sa.IsStatic = DataConversion.ToBoolean(dr[_connection.ObjectTypes[ObjectDescriptors.AuthorizationObject].IsStaticProperty.Index]);
                    sa.Description = string.Empty;
                    // A null description is stored as an empty string, matching the empty-string
                    // default used when SSO rows are read.
                    if (dr[ObjectDescriptors.AuthorizationObject.Properties.Description.Index] != null)
                    {
                        sa.Description = dr[ObjectDescriptors.AuthorizationObject.Properties.Description.Index].ToString();
                    }
                    // The lowercased identity forms the dictionary key. For example, an identity
                    // MU:ADMIN under a type with Id text T gives key T followed by mu:admin.
                    string iden = dr[ObjectDescriptors.AuthorizationObject.Properties.Identity.Index].ToString().ToLowerInvariant();
                    string saTypeId = dr[ObjectDescriptors.AuthorizationObject.Properties.IDAuthorizationObjectType.Index].ToString();
                    var tyId = new ObjectId(saTypeId);
                    // Basic user and group identities are kept upper-cased in memory, the same
                    // form SyncManualUserOrGroup builds, so its Identifier comparison ignores
                    // case.
                    if (tyId == SsoProviderDefinitions.Basic.GroupTypeId || tyId == SsoProviderDefinitions.Basic.UserTypeId)
                    {
                        sa.Identifier = dr[ObjectDescriptors.AuthorizationObject.Properties.Identity.Index].ToString().ToUpper();
                    }
                    else
                    {
                        sa.Identifier = dr[ObjectDescriptors.AuthorizationObject.Properties.Identity.Index].ToString();
                    }

                    // When two rows share a type and identity, the first row read stays in the
                    // dictionary and later ones are not entered there.
                    if (!_authenticationObjects.ContainsKey(saTypeId + iden))
                    {
                        _authenticationObjects.Add(saTypeId + iden, sa);
                    }

                    string nme = dr[ObjectDescriptors.AuthorizationObject.Properties.Name.Index].ToString().ToLowerInvariant();
                    // The first row with a given type and name is kept for name lookups; every
                    // later row with the same type and name is deleted from the database right
                    // away.
                    if (!_authenticationObjectsByName.ContainsKey(saTypeId + nme))
                    {
                        _authenticationObjectsByName.Add(saTypeId + nme, sa);
                    }
                    else
                    {
                        DeleteAuthorizationObject(sa.Id);
                        SAuthentication byIdentity;
                        // The deleted row is removed from the identity dictionary only if it is
                        // the instance stored there, so a first row that shares the identity
                        // stays.
                        if (_authenticationObjects.TryGetValue(saTypeId + iden, out byIdentity) && byIdentity == sa)
                        {
                            _authenticationObjects.Remove(saTypeId + iden);
                        }
                    }
                }
            }
        }
        #endregion

        #region [private] GetNextAuthenticationTypeEnum()
        /// <summary>
        /// Get last+1 authentication object enum.
        /// </summary>
        private int GetNextAuthenticationTypeEnum()
        {
            // Returns one more than the largest Enum value among all types, or 0 when there are
            // none. For example, stored values 0, 3 and 1 yield 1, then 4, with 1 skipped, so the
            // result is 4.
            var lastAuthObjType = 0;
            List<ArrayList> aots = _connection.SelectObjects(ObjectDescriptors.AuthorizationObjectType, new SelectionSettings(), DataLoadingType.LoadDataOnly, DataReturnType.DataRows);
            if (aots != null)
            {
                foreach (ArrayList dr in aots)
                {
                    int enumValue = Convert.ToInt32(dr[ObjectDescriptors.AuthorizationObjectType.Properties.Enum.Index]);
                    // Checking >= against last plus one keeps the running result at max plus one
                    // regardless of row order.
                    if (enumValue >= lastAuthObjType)
                    {
                        lastAuthObjType = enumValue + 1;
                    }
                }
            }
            return lastAuthObjType;
        }
        #endregion

        #region [private] AddAuthorizationObjectType(ObjectId id, string name, string description, int enumvalue, ObjectId ssotype, int membertype)
        /// <summary>
        /// Add new authorization object type.
        /// </summary>
        /// <param name="id">Authorization object type identifier</param>
        /// <param name="name">Authorization object type name</param>
        /// <param name="description">Authorization object type description</param>
        /// <param name="enumvalue">Authorization object type enum value</param>
        /// <param name="ssotype">Authorization object type sso type identifier</param>
        /// <param name="membertype">Authorization object member type</param>
        private void AddAuthorizationObjectType(ObjectId id, string name, string description, int enumvalue, ObjectId ssotype, int membertype)
        {
            // Builds a fresh type record from the descriptor's initial values and fills in Id,
            // name, description, enum, SSO type and member type. Callers pass member type 1 for
            // users and 2 for groups.
            ArrayList newAot = ObjectType.GetInitialRecord(ObjectDescriptors.AuthorizationObjectType);
            newAot[ObjectProperties.IdProperty.Index] = id;
            newAot[ObjectDescriptors.AuthorizationObjectType.Properties.Name.Index] = name;
            newAot[ObjectDescriptors.AuthorizationObjectType.Properties.Description.Index] = description;
            newAot[ObjectDescriptors.AuthorizationObjectType.Properties.Enum.Index] = enumvalue;
            newAot[ObjectDescriptors.AuthorizationObjectType.Properties.SsoType.Index] = ssotype;
            newAot[ObjectDescriptors.AuthorizationObjectType.Properties.Type.Index] = membertype;

            // The type is inserted and then checked in. No notifications are raised for types.
            _connection.Insert(ObjectDescriptors.AuthorizationObjectType, newAot, false, false);
            _connection.Checkin(ObjectDescriptors.AuthorizationObjectType, id, false, string.Empty);
        }
        #endregion

        #region [private] AddAuthorizationObject(ObjectId id, string name, string description, ObjectId authorizationtype, string identity)
        /// <summary>
        /// Add new authorization object.
        /// </summary>
        private void AddAuthorizationObject(ObjectId id, string name, string description, ObjectId authorizationtype, string identity)
        {
            // New objects always start active and not added by logon.
            ArrayList newAo = ObjectType.GetInitialRecord(ObjectDescriptors.AuthorizationObject);
            newAo[ObjectProperties.IdProperty.Index] = id;
            newAo[ObjectDescriptors.AuthorizationObject.Properties.Name.Index] = name;
            newAo[ObjectDescriptors.AuthorizationObject.Properties.Description.Index] = description;
            newAo[ObjectDescriptors.AuthorizationObject.Properties.IDAuthorizationObjectType.Index] = authorizationtype;
            newAo[ObjectDescriptors.AuthorizationObject.Properties.Identity.Index] = identity;
            newAo[ObjectDescriptors.AuthorizationObject.Properties.Active.Index] = true;
            newAo[ObjectDescriptors.AuthorizationObject.Properties.AddedByLogon.Index] = false;

            // The returned row supplies the database stamp time, while the insert notification
            // carries the locally built record.
            ArrayList inserted = _connection.Insert(ObjectDescriptors.AuthorizationObject, newAo, false, false);
            DateTime databaseTime = _connection.ObjectTypes.GetCurrentStampTime(ObjectDescriptors.AuthorizationObject, inserted);
            AddInsertNotification(newAo, ObjectDescriptors.AuthorizationObject, databaseTime);

            // The checkin result is reported as a separate state-change notification after the
            // insert notification.
            List<OperationResult> result = _connection.Checkin(ObjectDescriptors.AuthorizationObject, id, false, string.Empty);
            // The new object is not entered into the lookup dictionaries, so it is not a candidate
            // for deactivation in this run.
            AddStateChangeNotifiation(StatusChangeOperation.Checkin, result, false);
        }
        #endregion

        #region [private] SetAuthorizationObjectState(SAuthentication ao, string name, string identifier, string description, bool active)
        /// <summary>
        /// Set state of authorization object via checkout-edit-checkin.
        /// </summary>
        private void SetAuthorizationObjectState(SAuthentication ao, string name, string identifier, string description, bool active)
        {
            // Static objects are returned early, so they are never renamed, reactivated or
            // deactivated by any sync step.
            if (ao.IsStatic)
            {
                return;
            }

            var bolCheckedOut = false;
            List<OperationResult> checkoutResult = null;
            ArrayList editedAo = null;
            ArrayList updatedAo = null;
            try
            {
                checkoutResult = _connection.Checkout(ObjectDescriptors.AuthorizationObject, ao.Id, false, false);
                bolCheckedOut = true;

                // The edit record is built from scratch, not loaded. Only the columns set below
                // carry values, and AddedByLogon and the type are copied from the loaded state.
                editedAo = ObjectType.GetInitialRecord(ObjectDescriptors.AuthorizationObject);
                editedAo[ObjectProperties.IdProperty.Index] = ao.Id;
                editedAo[ObjectDescriptors.AuthorizationObject.Properties.Name.Index] = name;
                editedAo[ObjectDescriptors.AuthorizationObject.Properties.Description.Index] = description;
                editedAo[ObjectDescriptors.AuthorizationObject.Properties.IDAuthorizationObjectType.Index] =
                    ao.Type;
                editedAo[ObjectDescriptors.AuthorizationObject.Properties.Identity.Index] = identifier;
                editedAo[ObjectDescriptors.AuthorizationObject.Properties.Active.Index] = active;
                editedAo[ObjectDescriptors.AuthorizationObject.Properties.AddedByLogon.Index] = ao.AddedByLogon;

                // The returned row supplies the stamp time for the update notification.
                updatedAo = _connection.Update(ObjectDescriptors.AuthorizationObject, ao.Id, editedAo, true, false, false);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so one bad object does not abort the run.
                // The cached SAuthentication stays unchanged either way.
                Log.Error(3011, ex, "Updating authorization object '{0}' failed.", ao.Id);
                if (bolCheckedOut)
                {
                    bolCheckedOut = false;
                    _connection.UndoCheckout(ObjectDescriptors.AuthorizationObject, ao.Id, false);
                }
            }
            finally
            {
                // Check-in and the notifications happen only if checkout and update succeeded.
                if (bolCheckedOut)
                {
                    try
                    {
                        List<OperationResult> checkinResult = _connection.Checkin(ObjectDescriptors.AuthorizationObject, ao.Id, false, string.Empty);
                        AddStateChangeNotifiation(StatusChangeOperation.Checkout, checkoutResult, false);
                        DateTime databaseTime = _connection.ObjectTypes.GetCurrentStampTime(ObjectDescriptors.AuthorizationObject, updatedAo);
                        AddUpdateNotification(ao.Id, editedAo, ObjectDescriptors.AuthorizationObject, DataLoadingType.LoadDataOnly, false,
                            databaseTime);
                        AddStateChangeNotifiation(StatusChangeOperation.Checkin, checkinResult, false);
                    }
                    catch
                    {
                        // A failed checkin or notification leads to undoing the checkout; that
                        // failure is likewise not propagated.
                        _connection.UndoCheckout(ObjectDescriptors.AuthorizationObject, ao.Id, false);
                    }
                }
            }
        }
        #endregion

        #region [private] DeleteAuthorizationObject(ObjectId id)
        /// <summary>
        /// Delete athorization object.
        /// </summary>
        private void DeleteAuthorizationObject(ObjectId id)
        {
            // Deletes one object through a recursive checkout, delete and checkin. Exceptions from
            // checkout or delete are not propagated.
            var bolCheckedOut = false;
            List<OperationResult> result1 = null;
            List<OperationResult> result2 = null;
            try
            {
                result1 = _connection.Checkout(ObjectDescriptors.AuthorizationObject, id, true, false);
                bolCheckedOut = true;
                result2 = _connection.Delete(ObjectDescriptors.AuthorizationObject, id, true);
            }
            catch (Exception)
            {
            }
            finally
            {
                // When the checkout succeeded, checkin runs even if the delete threw, and three
                // notifications follow; only the delete notification is marked recursive.
                if (bolCheckedOut)
                {
                    List<OperationResult> result3 = _connection.Checkin(ObjectDescriptors.AuthorizationObject, id, true, string.Empty);
                    AddStateChangeNotifiation(StatusChangeOperation.Checkout, result1, false);
                    AddStateChangeNotifiation(StatusChangeOperation.Delete, result2, true);
                    AddStateChangeNotifiation(StatusChangeOperation.Checkin, result3, false);
                }
            }
        }
        #endregion

        #region [private] AddUpdateNotification(ObjectId id, ArrayList dr, ObjectDescriptor objectType, DataLoadingType loadingType, bool parentChanged, DateTime databaseTime)
        /// <summary>
        /// Add update notification for given parameters.
        /// </summary>
        private void AddUpdateNotification(ObjectId id, ArrayList dr, ObjectDescriptor objectType, DataLoadingType loadingType, bool parentChanged, DateTime databaseTime)
        {
            // The notification carries both the database stamp time and a creation time from
            // DateTime.UtcNow, and is always marked non-atomic.
            List<ObjectNotification> nfs = Notifications;
            nfs.Add(new ObjectUpdatedNotification(DateTime.UtcNow)
            {
                ObjectTypePacket = objectType,
                RepositoryId = _connection.Registration.Id,
                UserDescriptor = RepositoryUserContext.UserDescriptor,
                Data = dr,
                DataLoadingType = loadingType,
                DatabaseTimeStamp = databaseTime,
                Id = id,
                ParentChanged = parentChanged,
                IsAtomic = false
            });
        }
        #endregion

        #region [private] AddStateChangeNotifiation(StatusChangeOperation operation, List<OperationResult> result, bool recursive)
        /// <summary>
        /// Add state change notification for specified operation.
        /// </summary>
        private void AddStateChangeNotifiation(StatusChangeOperation operation, List<OperationResult> result, bool recursive)
        {
            // Wraps the operation results of a checkout, checkin or delete for the current run's
            // notification list.
            List<ObjectNotification> nfs = Notifications;
            nfs.Add(new ObjectStateChangedNotification(DateTime.UtcNow)
            {
                RepositoryId = _connection.Registration.Id,
                UserDescriptor = RepositoryUserContext.UserDescriptor,
                Recursive = recursive,
                Results = result,
                Status = operation
            });
        }
        #endregion

        #region [private] AddInsertNotification(ArrayList data, ObjectDescriptor objectType, DateTime databaseTime)
        /// <summary>
        /// Add insert notification for given parameters.
        /// </summary>
        private void AddInsertNotification(ArrayList data, ObjectDescriptor objectType, DateTime databaseTime)
        {
            // Records an inserted row with its type and database stamp time; only
            // AddAuthorizationObject calls it.
            List<ObjectNotification> nfs = Notifications;
            nfs.Add(new ObjectInsertedNotification(DateTime.UtcNow)
            {
                Data = data,
                ObjectTypePacket = objectType,
                RepositoryId = _connection.Registration.Id,
                DatabaseTimeStamp = databaseTime,
                UserDescriptor = RepositoryUserContext.UserDescriptor
            });
        }
        #endregion

        #endregion

        #endregion

        #endregion

        #region Private Classes

        /// <summary>
        /// Per-run view of one provider: its Id, the user and group type Ids taken from its
        /// definition, and the custom groups queued for member syncing.
        /// </summary>
        private class SProvider
        {
            public SProvider(SsoProvider provider)
            {
                Provider = provider;
            }

            public SsoProvider Provider { get; private set; }
            public ObjectId ProviderId { get; set; }
            public ObjectId UserTypeId { get; set; }
            public ObjectId GroupTypeId { get; set; }
            /// <summary>
            /// Set to a new empty list for each provider during registration, and filled by
            /// SyncCustomGroupsFromRawData.
            /// </summary>
            public List<SCustGroup> RegisterredGroups { get; set; }
        }

        /// <summary>
        /// In-memory copy of one authorization object row, used for matching and as the source of
        /// the unchanged columns when its state is rewritten.
        /// </summary>
        private class SAuthentication
        {
            public ObjectId Id { get; set; }
            public ObjectId Type { get; set; }
            public bool Active { get; set; }
            public bool AddedByLogon { get; set; }
            public string Name { get; set; }
            public string Identifier { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// Read from the object type's static property during load. When true,
            /// SetAuthorizationObjectState returns without writing anything.
            /// </summary>
            public bool IsStatic { get; set; }
        }
        
        #endregion
    }
}
