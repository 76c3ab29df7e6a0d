using System;
using ZalneZa.Common;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
    /// <summary>
    /// The provider type of an SSO member as a Guid, and the member's provider definition for a Guid
    /// (the provider ids of SsoDefinition are the authentication system ids of SsoProviderDefinitions).
    /// </summary>
    internal static class SsoMemberProvider
    {
        internal static Guid ProviderType(this SsoMember member)
        {
            return member.Provider == null ? Guid.Empty : new Guid(member.Provider.Type.Id.ToString());
        }

        internal static SsoProviderDefinition Definition(Guid providerType)
        {
            return SsoProviderDefinitions.Get(new ObjectId(providerType));
        }
    }
}
