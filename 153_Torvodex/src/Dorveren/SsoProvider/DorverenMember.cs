using AlnoLix.SsoProvider;
using XMLSystem.Security3.Common;

namespace Torvodex.Dorveren.SsoProvider
{
    /// <summary>
    /// A row of the provider's member list: the SSO user or group and the security-service or
    /// directory object it was made from.
    /// </summary>
    public class DorverenMember
    {
        public DorverenMember(Torvodex.Dorveren.SsoProvider2.Role role, SsoGroup group)
        {
            SecurityRole = role;
            SsoMember = group;
        }

        public DorverenMember(Torvodex.Dorveren.SsoProvider2.User user, SsoUser ssoUser)
        {
            SecurityUser = user;
            SsoMember = ssoUser;
        }

        public DorverenMember(People people, SsoUser ssoUser)
        {
            People = people;
            SsoMember = ssoUser;
        }

        public DorverenMember(Role role, SsoGroup group)
        {
            Role = role;
            SsoMember = group;
        }

        public SsoMember SsoMember { get; private set; }

        public Torvodex.Dorveren.SsoProvider2.User SecurityUser { get; private set; }

        public Torvodex.Dorveren.SsoProvider2.Role SecurityRole { get; private set; }

        public People People { get; private set; }

        public Role Role { get; private set; }

        public string Name
        {
            get { return SsoMember == null ? null : SsoMember.Name; }
        }

        public SsoMemberType MemberType
        {
            get { return SsoMember.MemberType; }
        }

        /// <summary>
        /// Lets go of the member and its source object.
        /// </summary>
        public void Close()
        {
            SsoMember = null;
            SecurityUser = null;
            SecurityRole = null;
            People = null;
            Role = null;
        }
    }
}
