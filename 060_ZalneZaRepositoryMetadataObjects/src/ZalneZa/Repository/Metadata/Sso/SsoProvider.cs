/*
 * Wraps one registered SSO provider descriptor and forwards each query and configuration call to
 * the repository's admin data service, keyed by the provider type id. Members crossing that
 * boundary are converted between SsoMember objects and SsoMemberInfo records, and calls taking a
 * member first reject one whose ProviderType differs from this provider's. The settings definition
 * is loaded once, on demand, and then gives names and value types to stored configuration values.
 * Unregister has the parent drop this instance and clears the descriptor, so members that read the
 * descriptor are no longer usable afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Threading;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Service.Common;

using PostSharp.Aspects;


namespace ZalneZa.Repository.Metadata.Sso
{
  internal class SsoProvider : ISsoProvider, ISsoProviderEx
  {
    private SsoProviders _parent;
    private SsoProviderDescriptor _data;
    /// <summary>
    /// Filled on the first read of ConfigurationDefinition by LoadSettingDefinition; Lazy's default
    /// mode runs the loader only once even when threads race.
    /// </summary>
    private Lazy<SsoProviderSettings> _configDefinition;

    private AuthorizationObjectType _userAuthorizationObjectType;

    private AuthorizationObjectType _groupAuthorizationObjectType;

    /// <summary>
    /// Passed as the lock object when either the user or the group authorization object type is
    /// resolved.
    /// </summary>
    private object _syncAuthObjType = new object();

    public SsoProvider(SsoProviders parent, SsoProviderDescriptor data)
    {
      _parent = parent;
      _data = data;
      _configDefinition = new Lazy<SsoProviderSettings>(LoadSettingDefinition);
    }

    public AuthenticationSystem Type
    {
      get { return _data.Type; }
    }

    public ObjectId ProviderUserId
    {
      get { return _data.UserId; }
    }

    public ObjectId ProviderGroupId
    {
      get { return _data.GroupId; }
    }

    public AuthorizationObjectType UserAuthorizationObjectType
    {
      get
      {
        // On first read, ProviderUserId is looked up in the repository's authorization object
        // types through the FilteredCollection ObjectId indexer, and the result is stored in the
        // field passed by ref.
        return ThreadHelper.EnsureInitialized(
          ref _userAuthorizationObjectType,
          () => ((FilteredCollection<ObjectId, AuthorizationObjectType>)_parent.Repository.AuthorizationObjectTypes)[ProviderUserId],
          _syncAuthObjType);
      }
    }

    public AuthorizationObjectType GroupAuthorizationObjectType
    {
      get
      {
        return ThreadHelper.EnsureInitialized(
          ref _groupAuthorizationObjectType,
          () => ((FilteredCollection<ObjectId, AuthorizationObjectType>)_parent.Repository.AuthorizationObjectTypes)[ProviderGroupId],
          _syncAuthObjType);
      }
    }

    public bool NeedsUserName
    {
      get { return _data.NeedsUserName; }
    }

    public bool NeedsUserPassword
    {
      get { return _data.NeedsPassword; }
    }

    public bool SupportsCurrentUser
    {
      get { return _data.SupportsCurrentUser; }
    }

    public string CurrentUserName
    {
      get
      {
        // Null is returned both when the provider cannot report a current user and when the
        // service returns no user.
        if (!SupportsCurrentUser)
          return null;

        var result = _parent.Repository.AdminData.GetSsoCurrentUser(_data.Type.Id);
        if (result == null)
          return null;

        return result.Name;
      }
    }

    public SsoProviderSettings ConfigurationDefinition
    {
      get { return _configDefinition.Value; }
    }

    public SsoProviderSettings GetConfiguration()
    {
      // Stored values come back as key and value pairs, and each key is looked up in the
      // definition to supply its name and value type. A null reply yields an empty settings
      // object.
      var set = _parent.Repository.AdminData.GetSsoConfiguration(_data.Type.Id);

      var settings = new SsoProviderSettings();
      if (set != null)
      {
        foreach (var pair in set)
        {
          var t = ConfigurationDefinition[pair.Item1];
          settings.Add(t.Name, t.Type, pair.Item2);
        }
      }

      return settings;
    }

    public void ValidateConfiguration(SsoProviderSettings settings)
    {
      ArgumentValidator.IsNotNull("settings", settings);

      // The service may return adjusted values, and each returned pair overwrites the matching
      // setting in place, so the caller's object carries the result. A null reply leaves the
      // settings unchanged.
      var validated = _parent.Repository.AdminData.ValidateSsoConfiguration(_data.Type.Id, settings.GetValues());

      if (validated != null)
      {
        foreach (var pair in validated)
        {
          settings[pair.Item1].Value = pair.Item2;
        }
      }
    }

    public void SaveConfiguration(SsoProviderSettings settings)
    {
      ArgumentValidator.IsNotNull("settings", settings);

      _parent.Repository.AdminData.SaveSsoConfiguration(_data.Type.Id, settings.GetValues());
    }

    public bool ValidateMember(SsoMember member)
    {
      ArgumentValidator.IsNotNull("member", member);
      // A member from another provider is refused here, before the service is called.
      EnsureProviderType(member);

      return _parent.Repository.AdminData.ValidateSsoMember(Convert(member));
    }

    public IEnumerable<string> GetContexts()
    {
      return _parent.Repository.AdminData.GetSsoContexts(_data.Type.Id);
    }

    public IEnumerable<SsoGroup> GetAllGroups(String context)
    {
      // Each record becomes an SsoUser or an SsoGroup according to IsUser and is then cast. ToList
      // reads the service reply once, at call time.
      return _parent.Repository.AdminData.GetSsoGroups(_data.Type.Id, context).Select(Convert).Cast<SsoGroup>().ToList();
    }

    public IEnumerable<SsoUser> GetAllUsers(String context)
    {
      return _parent.Repository.AdminData.GetSsoUsers(_data.Type.Id, context).Select(Convert).Cast<SsoUser>().ToList();
    }

    public IEnumerable<SsoGroup> GetUserGroups(SsoUser user)
    {
      ArgumentValidator.IsNotNull("user", user);
      EnsureProviderType(user);

      var result = _parent.Repository.AdminData.GetSsoUserGroups(Convert(user));
      // This result is not materialized, so Select converts the records again on each enumeration.
      return result.Select(Convert).Cast<SsoGroup>();
    }

    public IEnumerable<SsoMember> GetGroupMembers(SsoGroup group)
    {
      ArgumentValidator.IsNotNull("group", group);
      EnsureProviderType(group);

      var result = _parent.Repository.AdminData.GetSsoGroupMembers(Convert(group));
      return result.Select(Convert);
    }

    public IEnumerable<SsoMember> SearchMembers(string context, SsoMember example, bool searchUsersAndGroups, int limit)
    {
      ArgumentValidator.IsNotNull("example", example);
      ArgumentValidator.IsGreaterThan("limit", limit, 0);

      // The example's provider type is replaced with this provider's id, so its own ProviderType
      // is neither checked nor sent. limit must be at least 1.
      var result = _parent.Repository.AdminData.SearchSsoMembers(context, Convert(example, _data.Type.Id), searchUsersAndGroups, limit);
      return result.Select(Convert);
    }

    public void Unregister()
    {
      // The AdministerSSO permission is checked before anything changes. The service call comes
      // before OnUnregister, so a failing service call leaves the parent's collection as it was.
      _parent.Repository.CheckPermission(GetType(), PermissionID.SsoPermission.AdministerSSO);

      _parent.Repository.AdminData.UnregisterSsoProvider(_data.Type.Id);
      _parent.OnUnregister(_data.Type.Id);
      _data = null;
    }

    #region Private members

    private void EnsureProviderType(SsoMember member)
    {
      // The exception message names the member and this provider's display name.
      if (member.ProviderType != Type.Id)
        throw new SsoProviderException(GetType(), "SSO member '{0}' does not belong to this SSO provider '{1}'.", member, Type.DisplayName);
    }

    private SsoMember Convert(SsoMemberInfo member)
    {
      if (member.IsUser)
        return new SsoUser(member.ProviderType, member.Identifier, member.Name, member.Description);

      return new SsoGroup(member.ProviderType, member.Identifier, member.Name, member.Description);
    }

    /// <summary>
    /// When providerTypeOverride is given, it replaces the member's own ProviderType, and all other
    /// fields are copied as they are.
    /// </summary>
    private SsoMemberInfo Convert(SsoMember member, ObjectId providerTypeOverride = null)
    {
      return new SsoMemberInfo(providerTypeOverride ?? member.ProviderType, member.Identifier, member.Name, member.Description, member.IsUser);
    }

    private SsoProviderSettings LoadSettingDefinition()
    {
      SsoProviderSettings settings = new SsoProviderSettings();
      foreach (var def in _parent.Repository.AdminData.GetSsoConfigurationProperties(_data.Type.Id))
      {
        // Each property definition names its assembly and type as strings. The type is resolved by
        // reflection and stays null when the assembly lacks a type of that name.
        var asm = Assembly.Load(def.Assembly);

        Type valueType = null;
        if (asm != null)
          valueType = asm.GetType(def.Type);

        settings.Add(def.Name, valueType);
      }

      return settings;
    }

    #endregion
  }
}
