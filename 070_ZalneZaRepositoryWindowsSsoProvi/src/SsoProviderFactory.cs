/*
 * Supplies the single SsoProviderFactory subclass that this assembly offers; every Create call
 * returns a fresh WindowsSsoProvider.
 */
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.WindowsSsoProvider
{
    internal sealed class SsoProviderFactory : SsoApi.Provider.SsoProviderFactory
    {
        #region Overrides

        public override ISsoProvider Create()
        {
            return new WindowsSsoProvider();
        }

        #endregion
    }
}
