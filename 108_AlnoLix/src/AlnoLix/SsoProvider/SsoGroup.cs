/*
 * Defines the group kind of SSO member; both constructors pass SsoMemberType.Group to the base, so
 * MemberType always reads Group.
 */
namespace AlnoLix.SsoProvider
{
    using System;

    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class SsoGroup : SsoMember
    {
        public SsoGroup()
            : base(SsoMemberType.Group)
        {
        }

        public SsoGroup(Guid ProviderType, string Name, string Description, string Identifier)
            : base(SsoMemberType.Group, ProviderType, Name, Description, Identifier)
        {
        }
    }
}
