/*
 * Defines the user kind of SSO member; both constructors pass SsoMemberType.User to the base, so
 * MemberType always reads User.
 */
namespace AlnoLix.SsoProvider
{
    using System;

    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class SsoUser : SsoMember
    {
        public SsoUser()
            : base(SsoMemberType.User)
        {
        }

        public SsoUser(Guid ProviderType, string Name, string Description, string Identifier)
            : base(SsoMemberType.User, ProviderType, Name, Description, Identifier)
        {
        }
    }
}
