/*
 * Gives the SSO provider framework a new OaSsoProvider on every Create call.
 */
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.OaSsoProvider
{
    internal sealed class SsoProviderFactory : ZalneZa.Repository.SsoApi.Provider.SsoProviderFactory
    {
        public override ISsoProvider Create()
        {
            return new OaSsoProvider();
        }
    }
}
