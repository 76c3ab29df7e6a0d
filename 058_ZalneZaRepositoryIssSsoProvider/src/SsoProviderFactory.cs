/*
 * Supplies the SSO API's factory base with a concrete provider, returning a new IssSsoProvider on
 * each Create call.
 */
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;
using Factory = ZalneZa.Repository.SsoApi.Provider.SsoProviderFactory;

namespace ZalneZa.Repository.IssSsoProvider
{
    internal sealed class SsoProviderFactory : Factory
    {
        public override ISsoProvider Create()
        {
            return new IssSsoProvider();
        }
    }
}
