namespace AlnoLix.LdapSsoProvider
{
    using System;
    using ZalneZa.Repository.SsoApi;
    using ZalneZa.Repository.SsoProvider;

    internal partial class LdapHelper
    {
        /// <summary>
        /// Creates the user or group (as T asks) of this provider from a directory entry's name, description and id.
        /// </summary>
        private static T CreateSsoMember<T>(Guid providerType, string name, string description, string identifier) where T : SsoMember
        {
            if (typeof(T) == typeof(SsoGroup))
                return (T)(SsoMember)new SsoGroup(SsoMemberProvider.Definition(providerType), name, description, identifier);
            return (T)(SsoMember)new SsoUser(SsoMemberProvider.Definition(providerType), name, description, identifier);
        }
    }
}
