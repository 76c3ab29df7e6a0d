/*
 * Answers user, group and account questions for one Windows SSO provider configuration by
 * delegating to WindowsHelper. The constructor rejects a null configuration and builds the
 * AuthenticationInfo once. Directory lookups pass that AuthenticationInfo, credential checks and
 * the current user take the configuration itself, and the current user's groups take neither.
 * Search results are cut to the requested limit after WindowsHelper returns them. GetMember uses
 * the account search to confirm that a name still belongs to an identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.WindowsSsoProvider
{
  /// <summary>
  /// The directory lookups of one provider configuration, through WindowsHelper; they bind with
  /// the configured administrator account when one is set.
  /// </summary>
  internal class AdHelper
  {
    private readonly WindowsSsoProviderConfiguration _configuration;
    private readonly AuthenticationInfo _authentication;

    public AdHelper(WindowsSsoProviderConfiguration configuration)
    {
      ArgumentValidator.IsNotNull("configuration", configuration);
      _configuration = configuration;
      _authentication = AuthenticationInfo.Create(configuration);
    }

    /// <summary>
    /// The user is given as "domain\name"; credentials the directory refuses throw.
    /// </summary>
    public void ValidateCredentials(string user, string password)
    {
      if (!WindowsHelper.ValidateCredentials(_configuration, user, password))
      {
        // A false result becomes an exception, so callers get no return value to check.
        throw new InvalidOperationException(string.Format("The directory refuses the credentials of '{0}'.", user));
      }
    }

    public SsoUser GetCurrentUser()
    {
      return WindowsHelper.GetCurrentUser(_configuration);
    }

    public List<SsoGroup> GetCurrentUserGroups()
    {
      return WindowsHelper.GetCurrentUserGroups();
    }

    public List<SsoGroup> GetUserGroups(SsoUser user)
    {
      return WindowsHelper.GetUserGroups(_authentication, user);
    }

    public List<string> GetDomains()
    {
      return WindowsHelper.GetDomains(_authentication);
    }

    public List<SsoUser> GetDomainUsers(string domain)
    {
      return WindowsHelper.GetDomainUsers(_authentication, domain);
    }

    public List<SsoGroup> GetDomainGroups(string domain)
    {
      return WindowsHelper.GetDomainGroups(_authentication, domain);
    }

    public List<SsoMember> GetGroupMembers(SsoGroup group, bool includeGroups, bool includeUsers)
    {
      return WindowsHelper.GetGroupMembers(_authentication, group, includeGroups, includeUsers);
    }

    public List<SsoMember> SearchMembersByName(string domain, string name, int limit, bool includeGroups, bool includeUsers)
    {
      // Take cuts the list after the full search; a limit of zero or below gives an empty list.
      return WindowsHelper.SearchMembersByName(_authentication, domain, name, includeGroups, includeUsers).Take(limit).ToList();
    }

    public List<SsoMember> SearchMembersByAccount(string domain, string accountName, int limit, bool includeGroups, bool includeUsers)
    {
      return WindowsHelper.SearchMembersByAccount(_authentication, domain, accountName, includeGroups, includeUsers).Take(limit).ToList();
    }

    /// <summary>
    /// The account of that "domain\name" that still has that SID, or null.
    /// </summary>
    public SsoMember GetMember(string name, string identifier)
    {
      // Searches with a null domain and includes both groups and users; the member's identifier
      // must equal the given one.
      return WindowsHelper.SearchMembersByAccount(_authentication, null, name, true, true).FirstOrDefault(m => m.Identifier == identifier);
    }

    public bool IsIdentifierValid(string name, string identifier)
    {
      return GetMember(name, identifier) != null;
    }

    /// <summary>
    /// A well-known SID (Everyone, Administrators, ...) names no account of a directory.
    /// </summary>
    public bool IsWellKnown(string identifier)
    {
      SecurityIdentifier sid;
      try
      {
        // A string that is not in SID form, including null, makes the constructor throw an
        // ArgumentException, which is read as "not well known" rather than as an error.
        sid = new SecurityIdentifier(identifier);
      }
      catch (ArgumentException)
      {
        return false;
      }

      // Tests the SID against every WellKnownSidType value; one match is enough.
      return Enum.GetValues(typeof(WellKnownSidType)).Cast<WellKnownSidType>().Any(sid.IsWellKnown);
    }
  }
}
