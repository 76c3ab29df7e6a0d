/*
 * Built-in Basic SSO provider that serves as its own ISsoProvider, because LoadProvider returns
 * the instance itself. It reports that it needs a user name and a password and cannot use the
 * current user. Its configuration, authentication and directory members do no work: list and
 * object results are null, ValidateMember returns false, and Configure and Close are empty.
 * Callers that use it through the interface have to handle those null results.
 */
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using SsoApi = ZalneZa.Repository.SsoApi;
using SsoProviderDefinitions = ZalneZa.Repository.SsoApi.SsoProviderDefinitions;

namespace ZalneZa.Repository.Core.Sso
{
  internal class BasicSsoProvider : SsoProvider, SsoApi.ISsoProvider
  {
    /// <summary>
    /// Passes null and the Basic definition to the SsoProvider base; Definition, read by the Type
    /// property below, comes from that base.
    /// </summary>
    public BasicSsoProvider()
      : base(null, SsoProviderDefinitions.Basic)
    {}

    #region ISsoProvider implementation

    AuthenticationSystem SsoApi.ISsoProvider.Type
    {
      get { return Definition.Type; }
    }

    /// <summary>
    /// The group and user type ids are read directly from SsoProviderDefinitions.Basic rather than
    /// through Definition.
    /// </summary>
    ObjectId SsoApi.ISsoProvider.GroupTypeId
    {
      get { return SsoProviderDefinitions.Basic.GroupTypeId; }
    }

    ObjectId SsoApi.ISsoProvider.UserTypeId
    {
      get { return SsoProviderDefinitions.Basic.UserTypeId; }
    }

    bool SsoApi.ISsoProvider.NeedsUserName
    {
      get { return true; }
    }

    bool SsoApi.ISsoProvider.NeedsPassword
    {
      get { return true; }
    }

    bool SsoApi.ISsoProvider.SupportsCurrentUser
    {
      get { return false; }
    }

    bool SsoApi.ISsoProvider.ShowUsersOfRegisteredGroups
    {
      get { return false; }
    }

    List<System.Tuple<string, System.Type>> SsoApi.ISsoProvider.GetConfigurationProperties()
    {
      return null;
    }

    List<System.Tuple<string, string>> SsoApi.ISsoProvider.GetConfiguration()
    {
      return null;
    }

    List<System.Tuple<string, string>> SsoApi.ISsoProvider.ValidateConfiguration(List<System.Tuple<string, string>> values)
    {
      return null;
    }

    string SsoApi.ISsoProvider.TransformConfiguration(System.Version interfaceVersion, List<System.Tuple<string, string>> values)
    {
      return null;
    }

    void SsoApi.ISsoProvider.Configure(string parameters)
    {}

    /// <summary>
    /// No authentication happens here; every call returns null, whatever user and password are
    /// given.
    /// </summary>
    SsoApi.SsoAuthentication SsoApi.ISsoProvider.AuthenticateUser(string user, string password, params string[] additionalData)
    {
      return null;
    }

    bool SsoApi.ISsoProvider.ValidateMember(SsoApi.SsoMember member)
    {
      return false;
    }

    SsoApi.SsoMember SsoApi.ISsoProvider.UpdateMember(SsoApi.SsoMember member)
    {
      return null;
    }

    IReadOnlyCollection<string> SsoApi.ISsoProvider.GetContexts()
    {
      return null;
    }

    IReadOnlyCollection<SsoApi.SsoGroup> SsoApi.ISsoProvider.GetGroups(string context)
    {
      return null;
    }

    IReadOnlyCollection<SsoApi.SsoUser> SsoApi.ISsoProvider.GetUsers(string context)
    {
      return null;
    }

    IReadOnlyCollection<SsoApi.SsoMember> SsoApi.ISsoProvider.GetGroupMembers(SsoApi.SsoGroup group)
    {
      return null;
    }

    IReadOnlyCollection<SsoApi.SsoGroup> SsoApi.ISsoProvider.GetUserGroups(SsoApi.SsoUser user)
    {
      return null;
    }

    IReadOnlyCollection<SsoApi.SsoMember> SsoApi.ISsoProvider.SearchMembers(string context, SsoApi.SsoMember example, bool searchUsersAndGroups, int limit)
    {
      return null;
    }

    void SsoApi.ISsoProvider.Close()
    {}
    #endregion

    /// <summary>
    /// Returning this makes the SsoProvider base use this same object as its ISsoProvider.
    /// </summary>
    protected override SsoApi.ISsoProvider LoadProvider()
    {
      return this;
    }

  }
}
