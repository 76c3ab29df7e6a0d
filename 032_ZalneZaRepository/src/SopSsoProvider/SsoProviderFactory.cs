/*
 * Derives from the SsoApi factory of the same name, so the base type is written fully qualified.
 * Each Create call builds a new SopSsoProvider.
 */
namespace ZalneZa.Repository.SopSsoProvider
{
    using ZalneZa.Repository.SsoApi;
    using ZalneZa.Repository.SsoApi.Provider;

    /// <summary>
    /// Provides the factory for the S&amp;OP SSO provider.
    /// </summary>
    internal sealed class SsoProviderFactory : ZalneZa.Repository.SsoApi.Provider.SsoProviderFactory
    {
        /// <summary>
        /// Creates a provider based on the specific provider.
        /// </summary>
        /// <returns>
        /// Returns a dynamic created provider of type SopSsoProvider
        /// </returns>
        public override ISsoProvider Create()
        {
            return new SopSsoProvider();
        }
    }
}
