/*
 * Runtime side of an SSO provider: it checks members, finds the current user, and maps users to
 * groups.
 */
using System.Runtime.InteropServices;

namespace AlnoLix.SsoProvider
{
  [ComVisible(false)]
  public interface ISsoProvider : ISsoProviderBase
  {
    bool IsValid(SsoMember Member);
    SsoUser GetCurrentUser(out string ProviderTicket);
    /// <summary>
    /// Resolves only against the groups passed in as RegisteredGroups. GetGroupUsers does the same
    /// with RegisteredUsers.
    /// </summary>
    SsoGroup[] GetUserGroups(SsoUser User, SsoGroup[] RegisteredGroups);
    SsoUser[] GetGroupUsers(SsoGroup Group, SsoUser[] RegisteredUsers);
  }
}
