/*
 * Supplies new LdapSsoProvider instances through the SSO API provider factory's Create override.
 */
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.LdapSsoProvider
{
    internal sealed class SsoProviderFactory : Repository.SsoApi.Provider.SsoProviderFactory
    {
        public override ISsoProvider Create()
        {
            return new LdapSsoProvider();
        }
    }
}
