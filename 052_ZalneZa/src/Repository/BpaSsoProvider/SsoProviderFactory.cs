/*
 * Lets the single sign-on framework create this provider through the shared factory base type;
 * each Create call returns a new BpaSsoProvider.
 */
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.BpaSsoProvider
{
    internal sealed class SsoProviderFactory : ZalneZa.Repository.SsoApi.Provider.SsoProviderFactory
    {
        public override ISsoProvider Create()
        {
            return new BpaSsoProvider();
        }
    }
}
