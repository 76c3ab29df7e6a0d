/*
 * Extends ISsoProviderBase with member validation, current-user lookup, group queries and member
 * update; GetCurrentUser also returns a ticket through an out parameter.
 */
using System.Collections.Generic;

namespace ZalneZa.Repository.SsoApi {

    public interface ISsoProvider : ISsoProviderBase {

        bool IsValid(SsoMember member);
        SsoUser GetCurrentUser(out string providerTicket);

        IEnumerable<SsoGroup> GetUserGroups(SsoUser user, IEnumerable<SsoGroup> registeredGroups);
        IEnumerable<SsoUser> GetGroupUsers(SsoGroup group);

        SsoMember UpdateMember(SsoMember member);        
    }
}
