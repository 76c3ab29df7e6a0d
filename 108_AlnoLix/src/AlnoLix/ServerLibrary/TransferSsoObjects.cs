/*
 * Reconciles the repository's authorization objects and their types with the users and groups held
 * by the SSO store and its registered providers. Execute fixes the order: it registers the
 * providers first, creating any missing user and group types. It then loads every existing
 * authorization object into keyed maps, and matches manual users, manual groups, custom users,
 * custom groups and the members of custom groups against those maps, inserting new objects or
 * rewriting changed ones. Each match removes its entry from _authenticationObjects, so whatever is
 * left at the end is deactivated. Synchronize differs from Transfer only in that it also asks each
 * provider for fresh names and descriptions of custom users and groups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using ZalneZa.Common.Application;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Security.AuthorizationDatabase;

namespace AlnoLix.ServerLibrary
{
    /// <summary>Provide all operations to manage SSO objects in Repository database.</summary>
    internal class TransferSsoObjects
    {
        #region Constants

        /// <summary>
        /// Repository connection. Every authorization object and type is read and written through
        /// it, and Execute takes the SSO data object from it.
        /// </summary>
        private readonly DWCoreDataObject _connection;
        /// <summary>
        /// Providers keyed by provider type, except the built-in one, which is stored under
        /// Guid.Empty so that the manual sync methods can find it without knowing its type.
        /// </summary>
        private readonly SortedList<Guid, SProvider> _providers;
        /// <summary>
        /// Maps each authorization type id to its Type column value. It is only used to test
        /// whether a provider's user or group type already exists, and it is reloaded after each
        /// type insert.
        /// </summary>
        private readonly SortedList<Guid, string> _authenticationTypes;
        /// <summary>
        /// Existing objects with StampStatus Exist, keyed by the upper-case type id plus the
        /// lower-cased identity. Entries are removed as they are matched, so at the end the map
        /// holds exactly the objects to deactivate.
        /// </summary>
        private readonly SortedList<string, SAuthentication> _authenticationObjects;
        /// <summary>
        /// All loaded objects, keyed by the upper-case type id plus the lower-cased name. Custom
        /// users and groups are looked up here first, so an object whose identity changed is still
        /// matched through its name.
        /// </summary>
        private readonly SortedList<string, SAuthentication> _authenticationObjectsByName;
        /// <summary>
        /// Identity keys of the custom users and groups handled in this run. SyncCustomGroupsUsers
        /// checks it so that it does not insert them again after their entries have left
        /// _authenticationObjects.
        /// </summary>
        private readonly List<string> _customObjects;

        /// <summary>
        /// SSO data object taken from the connection at the start of Execute. The same object is
        /// cast to ISsoProviderManager to reach the providers.
        /// </summary>
        private IDWCoreDataObject _sso;

        /// <summary>Add all custom authentication users from SSO providers in repository.</summary>
        public void Transfer()
        {
            // Add-only pass: the stored names and descriptions of custom users and groups are used
            // as they are and are not refreshed from the providers.
            _fullSync = false;
            Execute();
        }

        /// <summary>
        /// Read only by SyncCustomUsers and SyncCustomGroups, to decide whether to query the
        /// providers for current member details.
        /// </summary>
        private bool _fullSync;

        /// <summary>Synchronize all custom authentication users from SSO providers in repository.</summary>
        public void Synchronize()
        {
            // Full pass: custom users and groups get their current name and description from the
            // provider before they are matched.
            _fullSync = true;
            Execute();
        }

        #endregion

        #region Methods

        /// <summary>Initialize a new instance of <see cref="TransferSsoObjects"/> using specific <see cref="DWCoreDataObject"/>.</summary>
        /// <param name="data">Database connection where transfer data.</param>
        public TransferSsoObjects(DWCoreDataObject data)
        {
            _connection = data;

            // The maps start empty and are never cleared, so one instance serves a single Transfer
            // or Synchronize call. A second call throws when RegisterDecisionwareProvider adds
            // Guid.Empty again, because SortedList.Add rejects duplicate keys.
            _providers = new SortedList<Guid, SProvider>();
            _authenticationTypes = new SortedList<Guid, string>();

            _authenticationObjects = new SortedList<string, SAuthentication>();
            _authenticationObjectsByName = new SortedList<string, SAuthentication>(); 
            _customObjects = new List<string>();
        }

        /// <summary>Transfer and synchronize all SSO object in repository.</summary>
        private void Execute()
        {
            // Get DecisionWare Original SSO.
            _sso = _connection.SsoDataObject();

            // Users from DW SSO provider.
            RegisterDecisionwareProvider();

            // Users from other registe SSO providers.
            RegisterAdditionalProviders();

            // Current SSO information.
            GetCurrentAuthorizationObjects();

            // Synchronize objects.
            SyncManualUsers();

            // Synchronize objects.
            SyncManualGroups();

            // Synchronize objects.
            SyncCustomUsers();

            // Synchronize objects.
            SyncCustomGroups();

            // Synchronize users of custom groups.
            SyncCustomGroupsUsers();

            // Deactivate obsolete objects.
            DeactivateUnknownAuthorizationObjects();
        }

        /// <summary>
        /// Matches each manual user in the SSO store against the built-in provider's user type.
        /// Unknown keys are inserted as new active objects. Known ones are rewritten only when they
        /// are inactive or differ, and are then dropped from the map so that they escape
        /// deactivation.
        /// </summary>
        private void SyncManualUsers()
        {
            using (var users = _sso.SelectObjects(ObjectManualUser, string.Empty, string.Empty, true))
            {
                // The built-in provider, registered under Guid.Empty by
                // RegisterDecisionwareProvider, which must run first or this indexer throws.
                var provider = _providers[Guid.Empty];

                var usertypestring = provider.UserTypeId.ToString().ToUpper();
                foreach (DataRow item in users.Rows)
                {
                    var name = item[MemberName].ToString();
                    var description = string.Empty;
                    // A null description becomes an empty string, as
                    // GetCurrentAuthorizationObjects also does, so rows without a description are
                    // not reported as changed on every run.
                    if (!(item[MemberDescription] is DBNull))
                    {
                       description = item[MemberDescription].ToString();
                    }
                    // Example: a user named jdoe gets identity MU:JDOE and key <user type
                    // id>mu:jdoe. Upper-casing matches GetCurrentAuthorizationObjects, which
                    // upper-cases stored identities of the built-in types, so the Identifier
                    // comparison below sees equal strings.
                    var identifier = "MU:" + name.ToUpper();
                 
                    var key = usertypestring + identifier.ToLowerInvariant();
                    if (!_authenticationObjects.ContainsKey(key))
                    {
                        AddAuthorizationObject(Guid.NewGuid(), name, description, _providers[Guid.Empty].UserTypeId, identifier);
                    }
                    else
                    {
                        var obj = _authenticationObjects[key];
                        // Only the four stored fields are compared. A match that was inactive is
                        // reactivated here.
                        if (!obj.Active || obj.Name != name || obj.Description != description || obj.Identifier != identifier)
                        {
                            SetAuthorizationObjectState(obj.Id, name, identifier, description, true);
                        }
                        // Removing the key marks the object as seen. Anything still in the map
                        // reaches DeactivateUnknownAuthorizationObjects.
                        _authenticationObjects.Remove(key);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same flow as SyncManualUsers, applied to manual groups with the built-in group type and
        /// the MG: prefix. For example, a group named Sales gets identity MG:SALES.
        /// </summary>
        private void SyncManualGroups()
        {
            using (var users = _sso.SelectObjects(ObjectManualGroup, string.Empty, string.Empty, true))
            {
                var provider = _providers[Guid.Empty];

                var grouptypestring = provider.GroupTypeId.ToString().ToUpper();
                foreach (DataRow item in users.Rows)
                {
                    var name = item[MemberName].ToString();
                    var description = string.Empty;
                    if (!(item[MemberDescription] is DBNull))
                    {
                        description = item[MemberDescription].ToString();
                    }
                    var identifier = "MG:" + name.ToUpper();

                    var key = grouptypestring + identifier.ToLowerInvariant();
                    if (!_authenticationObjects.ContainsKey(key))
                    {
                        AddAuthorizationObject(Guid.NewGuid(), name, description, _providers[Guid.Empty].GroupTypeId, identifier);
                    }
                    else
                    {
                        var obj = _authenticationObjects[key];
                        if (!obj.Active || obj.Name != name || obj.Description != description || obj.Identifier != identifier)
                        {
                            SetAuthorizationObjectState(obj.Id, name, identifier, description, true);
                        }
                        _authenticationObjects.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles the custom users stored in the SSO store. Rows whose SsoType does not resolve
        /// to a registered provider are skipped, so their objects stay in the map and are
        /// deactivated at the end. In a full sync the provider's current name and description
        /// replace the stored ones, and the SSO row is rewritten as well.
        /// </summary>
        private void SyncCustomUsers()
        {
            // Get a list with registered custom users in repository database.
            using (var users = _sso.SelectObjects(ObjectCustomUser, string.Empty, string.Empty, true))
            {
                // Process users.
                foreach (DataRow item in users.Rows)
                {
                    // Verify if custom provider is registered
                    var id = DWConvertion.ToGuid(item[MemberSsoType].ToString());
                    if (_providers.ContainsKey(id))
                    {
                        // Get provider user type.
                        var provider = _providers[id];
                        var typeid = provider.UserTypeId;
                        var name = item[MemberName].ToString();
                        var description = string.Empty;
                        if (!(item[MemberDescription] is DBNull))
                        {
                            description = item[MemberDescription].ToString();
                        }

                        // Get user identifier.
                        var identifier = item[MemberIdentifier].ToString();

                        // info
                        var oldname = name;
                        // The values read from the row are kept because the maps may still be
                        // keyed by them after the provider has renamed the user.
                        var oldidentifier = identifier;
                        if (_fullSync)
                        {
                            // Any exception from the provider lookup or refresh is swallowed, and
                            // the values read from the row are then used.
                            try
                            {
                                var api = _sso as ISsoProviderManager;
                                var info = api.Providers[id];
                                // The member passed in carries only the provider type and
                                // identifier. A null result, or one that is not an SsoUser, fails
                                // the as cast and leaves the values unchanged.
                                var user = new SsoUser(info.ProviderType, null, null, identifier);
                                user = info.UpdateMember(user) as SsoUser;
                                if (user != null)
                                {
                                    // cambia info
                                    if (name != user.Name || description != user.Description)
                                    {
                                        // The new values are assigned before the SSO row is
                                        // updated, so they are used for the authorization object
                                        // below even if that update fails.
                                        name = user.Name;
                                        description = user.Description;

                                        var ischeck = false;
                                        var objectid = string.Empty;
                                        try
                                        {
                                            objectid = item[MemberId].ToString();
                                            // The row must be checked out before Update. ischeck
                                            // records success so that the finally block checks in
                                            // only a row this code checked out.
                                            _sso.Checkout(ObjectCustomUser, objectid, false, false);
                                            ischeck = true;
                                            using (var obj = _sso.SelectObject(ObjectCustomUser, objectid, false))
                                            {
                                                // Only the first row returned by SelectObject is
                                                // modified.
                                                obj.Rows[0][MemberName] = name;
                                                obj.Rows[0][MemberDescription] = description;
                                                _sso.Update(ObjectCustomUser, objectid, obj);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // nothing
                                        }
                                        finally
                                        {
                                            if (ischeck)
                                            {
                                                // If the check-in throws, the checkout is undone so
                                                // the row is not left checked out.
                                                try
                                                {
                                                    _sso.Checkin(ObjectCustomUser, objectid, false, string.Empty);
                                                }
                                                catch
                                                {
                                                    _sso.UndoCheckout(ObjectCustomUser, objectid, false);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Do nothing.
                            }
                        }

                        // Set repository identifier key.
                        var uppertypeid = typeid.ToString().ToUpper();
                        // The keys use the original identifier and the possibly refreshed name.
                        // For example, identity CN=Ann gives <user type id>cn=ann.
                        var keyId = uppertypeid + identifier.ToLowerInvariant();
                        var keyName = uppertypeid + name.ToLowerInvariant();
                        
                        // The user counts as new only when neither its name nor its identity is
                        // known for this type.
                        if (!_authenticationObjectsByName.ContainsKey(keyName) && !_authenticationObjects.ContainsKey(keyId))
                        {
                            // Add new custom user to repository.
                            AddAuthorizationObject(Guid.NewGuid(), name, description, _providers[id].UserTypeId, identifier);
                        }
                        else
                        {
                            SAuthentication obj;
                            // A name match takes precedence over an identity match, so an object
                            // found by name gets its identity rewritten by
                            // SetAuthorizationObjectState.
                            if (_authenticationObjectsByName.ContainsKey(keyName))
                            {
                                obj = _authenticationObjectsByName[keyName];
                            }
                            else
                            {
                                obj = _authenticationObjects[keyId];
                            }
                            
                            if (!obj.Active || obj.Name != name || obj.Description != description || obj.Identifier != identifier)
                            {
                                SetAuthorizationObjectState(obj.Id, name, identifier, description, true);
                            }
                            // Entries are removed under the old name, the old identity and the
                            // matched object's stored identity. This covers a match found through
                            // the name map whose stored identity differs from the row's.
                            _authenticationObjectsByName.Remove(uppertypeid + oldname.ToLowerInvariant());
                            _authenticationObjects.Remove(uppertypeid + oldidentifier.ToLowerInvariant());
                            _authenticationObjects.Remove(uppertypeid + obj.Identifier.ToLowerInvariant());
                        }
                        // Recorded for new and existing users alike, so SyncCustomGroupsUsers
                        // leaves these keys alone.
                        _customObjects.Add(keyId);
                    }
                }
            }
        }

        /// <summary>
        /// Same reconciliation as SyncCustomUsers, applied to custom groups with the provider's
        /// group type. In addition, every group of a registered provider is queued on that provider
        /// for SyncCustomGroupsUsers, which must therefore run after this method.
        /// </summary>
        private void SyncCustomGroups()
        {
            using (var groups = _sso.SelectObjects(ObjectCustomGroup, string.Empty, string.Empty, true))
            {
                foreach (DataRow item in groups.Rows)
                {
                    // Verify if custom provider is registered
                    var id = DWConvertion.ToGuid(item[MemberSsoType].ToString());
                    if (_providers.ContainsKey(id))
                    {
                        // Get provider user type.
                        var provider = _providers[id];
                        var typeid = provider.GroupTypeId;
                        var name = item[MemberName].ToString();
                        var description = string.Empty;
                        if (!(item[MemberDescription] is DBNull))
                        {
                            description = item[MemberDescription].ToString();
                        }

                        // Get user identifier.
                        var identifier = item[MemberIdentifier].ToString();

                        // info
                        var oldname = name;
                        var oldidentifier = identifier;

                        // The refresh mirrors SyncCustomUsers, passing an SsoGroup to
                        // UpdateMember. Exceptions leave the values read from the row in place.
                        if (_fullSync)
                        {
                            try
                            {
                                var api = _sso as ISsoProviderManager;
                                var info = api.Providers[id];
                                var group = new SsoGroup(info.ProviderType, null, null, identifier);
                                group = info.UpdateMember(group) as SsoGroup;
                                if (group != null)
                                {
                                    if (name != group.Name || description != group.Description)
                                    {
                                        name = group.Name;
                                        description = group.Description;

                                        var ischeck = false;
                                        var objectid = string.Empty;
                                        try
                                        {
                                            objectid = item[MemberId].ToString();
                                            _sso.Checkout(ObjectCustomGroup, objectid, false, false);
                                            ischeck = true;
                                            using (var obj = _sso.SelectObject(ObjectCustomGroup, objectid, false))
                                            {
                                                obj.Rows[0][MemberName] = name;
                                                obj.Rows[0][MemberDescription] = description;
                                                _sso.Update(ObjectCustomGroup, objectid, obj);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // nothing
                                        }
                                        finally
                                        {
                                            if (ischeck)
                                            {
                                                _sso.Checkin(ObjectCustomGroup, objectid, false, string.Empty);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Do nothing.
                            }
                        }

                        // Set repository identifier key.
                        var uppertypeid = typeid.ToString().ToUpper();
                        var keyId = uppertypeid + identifier.ToLowerInvariant();
                        var keyName = uppertypeid + name.ToLowerInvariant();

                        // Same matching rules as SyncCustomUsers: the name map is tried first,
                        // then the identity map.
                        if (!_authenticationObjectsByName.ContainsKey(keyName) && !_authenticationObjects.ContainsKey(keyId))
                        {
                            // Add new custom group to repository.
                            AddAuthorizationObject(Guid.NewGuid(), name, description, _providers[id].GroupTypeId, identifier);
                        }
                        else
                        {
                            SAuthentication obj;
                            if (_authenticationObjectsByName.ContainsKey(keyName))
                            {
                                obj = _authenticationObjectsByName[keyName];
                            }
                            else
                            {
                                obj = _authenticationObjects[keyId];
                            }

                            if (!obj.Active || obj.Name != name || obj.Description != description || obj.Identifier != identifier)
                            {
                                SetAuthorizationObjectState(obj.Id, name, identifier, description, true);
                            }
                            _authenticationObjectsByName.Remove(uppertypeid + oldname.ToLowerInvariant());
                            _authenticationObjects.Remove(uppertypeid + oldidentifier.ToLowerInvariant());
                            _authenticationObjects.Remove(uppertypeid + obj.Identifier.ToLowerInvariant());
                        }
                        _customObjects.Add(keyId);
                        // The group is queued with its possibly refreshed name. SProvider is a
                        // struct, so _providers[id] returns a copy, but RegisterredGroups is a
                        // List reference shared with the stored entry, so the Add reaches it.
                        var custgroup = new SCustGroup();
                        custgroup.Name = name;
                        custgroup.Identifier = identifier;
                        _providers[id].RegisterredGroups.Add(custgroup);
                    }
                }
            }
        }

        /// <summary>
        /// For each provider with queued groups, asks the provider for every group's users and
        /// reconciles them against that provider's user type. custusers makes a user who appears in
        /// several groups be handled only once per provider. Keys already claimed by
        /// SyncCustomUsers are in _customObjects and no longer in the map, so neither branch
        /// touches them.
        /// </summary>
        private void SyncCustomGroupsUsers()
        {
            foreach (var provider in _providers.Values)
            { 
                if (provider.RegisterredGroups.Count != 0)
                {
                    // The provider is looked up by its ProviderId, not by its key in _providers.
                    var info = (_sso as ISsoProviderManager).Providers[provider.ProviderId];
                    var custusers=new SortedList<string,object>();
                    foreach (var custgroup in provider.RegisterredGroups)
                    {
                        var group = new SsoGroup(provider.ProviderId, custgroup.Name, string.Empty, custgroup.Identifier);
                        var users = info.GetGroupUsers(group);
                        foreach (SsoUser user in users)
                        { 
                            var usertypestring = provider.UserTypeId.ToString().ToUpper();

                            // Same key shape as SyncCustomUsers, so a member who is also a stored
                            // custom user maps to the same key.
                            var key = usertypestring + user.Identifier.ToLowerInvariant();
                            // no repetidos
                            if (!custusers.ContainsKey(key))
                            {                            
                                // Verify if object exist
                                if (!_authenticationObjects.ContainsKey(key) && !_customObjects.Contains(key))
                                {
                                    // A name with disallowed characters is logged and skipped
                                    // rather than stopping the run. Any other exception propagates
                                    // out of Execute.
                                    try
                                    {
                                        AddAuthorizationObject(Guid.NewGuid(), user.Name, user.Description, provider.UserTypeId, user.Identifier);
                                    }
                                    catch (DWCoreCharacterNotAllowedException e)
                                    {
                                        ApplicationContext.Log.Error(GetType(), e, null);
                                    }
                                }
                                else if(_authenticationObjects.ContainsKey(key))
                                {
                                    // Get object.
                                    var obj = _authenticationObjects[key];
                                    if (!obj.Active || obj.Name != user.Name || obj.Description != user.Description || obj.Identifier != user.Identifier)
                                    {
                                        SetAuthorizationObjectState(obj.Id, user.Name, user.Identifier, user.Description, true);
                                    }
                                }
                            
                                // Remove all correct objects to mark as inactive the unknow objects.
                                _authenticationObjects.Remove(key);
                                 // The value is never read: the list only serves as a set of keys
                                 // already handled for this provider.
                                 custusers.Add(key,null);
                            }                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs last. Every entry still in _authenticationObjects was matched by no sync step.
        /// Active entries are rewritten with their stored values and Active set to false, and
        /// entries that are already inactive are left as they are.
        /// </summary>
        private void DeactivateUnknownAuthorizationObjects()
        {
            foreach (var item in _authenticationObjects.Values)
            {
                if (item.Active)
                {
                    SetAuthorizationObjectState(item.Id, item.Name, item.Identifier, item.Description, false);
                }
            }
        }

        /// <summary>
        /// Entry for the built-in provider, stored under Guid.Empty. Its group list is created here
        /// because SProvider is a struct with no initializer, and SyncCustomGroupsUsers reads Count
        /// on every provider.
        /// </summary>
        private void RegisterDecisionwareProvider()
        {
            var sso = new SProvider();
            sso.ProviderId = SsoDefinition.BasicSsoProviderType;
            sso.UserTypeId = SsoDefinition.BasicSsoProviderUserType;
            sso.GroupTypeId = SsoDefinition.BasicSsoProviderGroupType;
            sso.RegisterredGroups = new List<SCustGroup>();
            _providers.Add(Guid.Empty, sso);
        }

        /// <summary>
        /// Registers every provider exposed by the SSO object and creates a user type and a group
        /// type in the repository when their ids are missing. The new types take enum values from
        /// GetNextAuthenticationTypeEnum. SortedList.Add throws if two providers share a provider
        /// type.
        /// </summary>
        private void RegisterAdditionalProviders()
        {
            GetCurrentAuthorizationObjectTypes();

            var api = _sso as ISsoProviderManager;
            foreach (var info in api.Providers)
            {
                var sso = new SProvider();
                sso.ProviderId = info.ProviderType;

                // Verificar si esta registrado el tipo de usuarios
                if (_authenticationTypes.ContainsKey(info.ProviderUserType))
                {
                    sso.UserTypeId = info.ProviderUserType;
                }
                else
                {
                    sso.UserTypeId = info.ProviderUserType;
                    const int ismanual = 1;
                    // The value 1 is written to the Type column of user types and 2 to that of
                    // group types. For example, a provider named Corp gets the types CorpUser and
                    // CorpGroup.
                    AddAuthorizationObjectType(info.ProviderUserType, info.Name + "User", info.Description, GetNextAuthenticationTypeEnum(), info.ProviderType, ismanual);
                    // The map is reloaded so that the next containment check, for this provider's
                    // group type or a later provider, sees the insert.
                    GetCurrentAuthorizationObjectTypes();
                }

                // Verificando si existe el tipo de grupo.
                if (_authenticationTypes.ContainsKey(info.ProviderGroupType))
                {
                    sso.GroupTypeId = info.ProviderGroupType;
                }
                else
                {
                    sso.GroupTypeId = info.ProviderGroupType;
                    const int ismanual = 2;
                    AddAuthorizationObjectType(info.ProviderGroupType, info.Name + "Group", info.Description, GetNextAuthenticationTypeEnum(), info.ProviderType, ismanual);
                    GetCurrentAuthorizationObjectTypes();
                }

                // registre
                sso.RegisterredGroups = new List<SCustGroup>();
                _providers.Add(info.ProviderType, sso);
            }
        }

        /// <summary>
        /// Replaces the type map with the current AuthorizationObjectType rows, keyed by Id with
        /// the Type column as value. The map is cleared first, so repeated calls do not hit
        /// duplicate keys.
        /// </summary>
        private void GetCurrentAuthorizationObjectTypes()
        {
            // Obtaining all registered SSO provider in Repository.
            using (var providers = _connection.SelectObjects(ObjectAuthorizationType, string.Empty, string.Empty, true))
            {
                _authenticationTypes.Clear();
                foreach (DataRow item in providers.Rows)
                {
                    var typeid = DWConvertion.ToGuid(item[MemberId].ToString());
                    var value = item[MemberType].ToString();
                    _authenticationTypes.Add(typeid, value);
                }
            }
        }

        /// <summary>
        /// Loads every AuthorizationObject row into the two maps. Identities are lower-cased for
        /// keys. Only rows with StampStatus Exist enter the identity map, so other rows are never
        /// matched there nor deactivated.
        /// </summary>
        private void GetCurrentAuthorizationObjects()
        {
            using (var data = _connection.SelectObjects(ObjectAuthorization, string.Empty, string.Empty, true))
            {
                foreach (DataRow item in data.Rows)
                {
                    var info = new SAuthentication();
                    info.Id = DWConvertion.ToGuid(item[MemberId].ToString());
                    info.Name = item[MemberName].ToString();
                    info.Active = DWConvertion.ToBoolean(item[MemberActive]);
                    info.AddedByLogon = DWConvertion.ToBoolean(item[MemberAddedByLogon]);
                    info.Description = string.Empty;
                    if (!(item[MemberDescription] is DBNull))
                    {
                        info.Description = item[MemberDescription].ToString();
                    }
                    var unique = item[MemberIdentity].ToString().ToLowerInvariant();
                    var typeid = item[MemberIdAuthorizationObjectType].ToString().ToUpper();

                    // The type column must parse as a GUID, or the constructor throws and the
                    // whole run stops.
                    var type = new Guid(typeid);
                    if(type == SsoDefinition.BasicSsoProviderGroupType || type == SsoDefinition.BasicSsoProviderUserType)
                    {
                        // Built-in types keep upper-case identities to match the MU: and MG:
                        // identities built by the manual sync methods. Identities of other types
                        // keep their stored case.
                        info.Identifier = item[MemberIdentity].ToString().ToUpper();
                    }
                    else
                    {
                        info.Identifier = item[MemberIdentity].ToString();
                    }
                    
                    if (Convert.ToInt32(item[MemberStampStatus]) == (int)DWCoreStampStatus.DWCoreStampStatusExist)
                    {
                        _authenticationObjects.Add(typeid + unique, info);
                    }

                    var uniquename = item[MemberName].ToString().ToLowerInvariant();
                    // The name map keeps the first row per type and name. A later row with the
                    // same type and name is deleted from the repository and removed from the
                    // identity map, so it is neither matched nor deactivated afterwards.
                    if (!_authenticationObjectsByName.ContainsKey(typeid + uniquename))
                    {
                        _authenticationObjectsByName.Add(typeid + uniquename, info);
                    }
                    else
                    {
                        DeleteAuthorizationObject(info.Id);
                        _authenticationObjects.Remove(typeid + unique);
                    }
                }
            }
        }

        /// <summary>
        /// A queued custom group: the name and identifier used to ask its provider for the group's
        /// users.
        /// </summary>
        private struct SCustGroup
        {
            public string Name { get; set; }
            public string Identifier { get; set; }
        }

        /// <summary>Internal information of SSO authentication provider.</summary>
        private struct SProvider
        {
            public Guid ProviderId { get; set; }
            public Guid UserTypeId { get; set; }
            public Guid GroupTypeId { get; set; }
            /// <summary>
            /// A reference type, so every copy of this struct shares the same list.
            /// </summary>
            public List<SCustGroup> RegisterredGroups{ get; set; }

        }

        /// <summary>Internal information of SSO authentication information type.</summary>
        private struct SAuthentication
        {
            public Guid Id { get; set; }
            public bool Active { get; set; }
            public bool AddedByLogon { get; set; }
            public string Name { get; set; }
            public string Identifier { get; set; }            
            public string Description { get; set; }
        }

        /// <summary>
        /// Returns one more than the highest Enum value among the existing types, or 0 when there
        /// are none. For example, the values 0, 3 and 1 raise the result to 1, then 4, and 1 leaves
        /// it at 4.
        /// </summary>
        private int GetNextAuthenticationTypeEnum()
        {
            var enumvalue = 0;

            using (var types = _connection.SelectObjects(ObjectAuthorizationType, string.Empty, string.Empty, true))
            {
                foreach (var item in types.Rows.Cast<DataRow>())
                {
                    var value = Convert.ToInt32(item[MemberEnum]);
                    if (value >= enumvalue)
                    {
                        enumvalue = value + 1;
                    }
                }
            }
            return enumvalue;
        }

        /// <summary>
        /// Inserts a single AuthorizationObjectType row built from a blank table of that object. Id
        /// and SSO type are written as upper-case GUID strings.
        /// </summary>
        private void AddAuthorizationObjectType(Guid id, string name, string description, int enumvalue, Guid ssotype, int membertype)
        {
            using (var type = _connection.SelectBlanco(ObjectAuthorizationType))
            {
                var item = type.NewRow();
                item[MemberId] = id.ToString().ToUpper();      
                item[MemberName] = name;
                item[MemberDescription] = description;
                item[MemberEnum] = enumvalue;
                item[MemberSsoType] = ssotype.ToString().ToUpper();
                item[MemberType] = membertype;
                type.Rows.Add(item);
                _connection.Insert(ObjectAuthorizationType, type);
            }
        }

        /// <summary>Add a new custom autentication object.</summary>
        /// <param name="id">Autenticacion object identifier.</param>
        /// <param name="name">Autenticacion object name.</param>
        /// <param name="description">Autenticacion object description.</param>
        /// <param name="authorizationtype">Autenticacion object type identifier.</param>
        /// <param name="identity">Autenticacion object unique identifier.</param>
        private void AddAuthorizationObject(Guid id, string name, string description, Guid authorizationtype, string identity)
        {
            // A blank table supplies the schema for one new row. Every object added here starts
            // active with AddedByLogon false. After Insert it is checked in under its upper-case
            // id.
            using (var type = _connection.SelectBlanco(ObjectAuthorization))
            {
                var item = type.NewRow();

                item[MemberId] = id.ToString().ToUpper();
                item[MemberName] = name;
                item[MemberDescription] = description;
                item[MemberIdAuthorizationObjectType] = authorizationtype.ToString().ToUpper();
                item[MemberIdentity] = identity;
                item[MemberActive] = true;
                item[MemberAddedByLogon] = false;
                type.Rows.Add(item);
                _connection.Insert(ObjectAuthorization, type);
                _connection.Checkin(ObjectAuthorization, id.ToString().ToUpper(), false, string.Empty);
            }
        }

        /// <summary>
        /// Writes the active flag, name, identity and description of one object under checkout. Any
        /// failure is swallowed, so callers get no signal that the update did not happen. Check-in
        /// runs only after a successful checkout, and a failed check-in is followed by
        /// UndoCheckout.
        /// </summary>
        private void SetAuthorizationObjectState(Guid id, string name, string identifier, string description, bool active)
        {
            var objectid = id.ToString().ToUpper();
            var ischeck = false;
            try
            {
                _connection.Checkout(ObjectAuthorization, objectid, false, false);
                ischeck = true;
                using (var obj = _connection.SelectObject(ObjectAuthorization, objectid, false))
                {
                    obj.Rows[0][MemberActive] = active;
                    obj.Rows[0][MemberName] = name;
                    obj.Rows[0][MemberIdentity] = identifier;
                    obj.Rows[0][MemberDescription] = description;
                    _connection.Update(ObjectAuthorization, objectid, obj);
                }
            }
            catch (Exception)
            {
                // Nothing
            }
            finally
            {
                if (ischeck)
                {
                    try
                    {
                        _connection.Checkin(ObjectAuthorization, objectid, false, string.Empty);
                    }
                    catch
                    {
                        _connection.UndoCheckout(ObjectAuthorization, objectid, false);
                    }
                }
            }
        }
        /// <summary>
        /// Checks out and deletes one object, passing true as the flag of each call. Failures are
        /// swallowed, and check-in runs only if the checkout succeeded.
        /// </summary>
        private void DeleteAuthorizationObject(Guid id)
        {
            var objectid = id.ToString().ToUpper();
            var ischeck = false;
            try
            {
                _connection.Checkout(ObjectAuthorization, objectid, true, false);
                ischeck = true;
                _connection.Delete(ObjectAuthorization, objectid, true);
            }
            catch (Exception)
            {
                // Nothing
            }
            finally
            {
                if (ischeck)
                {
                    _connection.Checkin(ObjectAuthorization, objectid, true, string.Empty);
                }
            }
        }

        #endregion
        /// <summary>
        /// Repository object names passed to the connection and SSO calls.
        /// </summary>
        private const string ObjectAuthorization = "AuthorizationObject";
        private const string ObjectAuthorizationType = "AuthorizationObjectType";
        private const string ObjectManualUser = "SsoManualUser";
        private const string ObjectManualGroup = "SsoManualGroup";
        private const string ObjectCustomUser = "SsoCustomUser";
        private const string ObjectCustomGroup = "SsoCustomGroup";

        /// <summary>
        /// Column names read from or written to the rows of those objects.
        /// </summary>
        private const string MemberId = "Id";
        private const string MemberName = "Name";
        private const string MemberDescription = "Description";
        private const string MemberEnum = "Enum";
        private const string MemberSsoType = "SsoType";
        private const string MemberType = "Type";
        private const string MemberIdAuthorizationObjectType = "IDAuthorizationObjectType";
        private const string MemberIdentity = "Identity";
        private const string MemberActive = "Active";
        private const string MemberAddedByLogon = "AddedByLogon";
        private const string MemberIdentifier = "Identifier";
        private const string MemberStampStatus = "StampStatus";
    }
}
