namespace ZalneZa.Repository.SsoApi.Provider
{
    /// <summary>
    /// Factory that creates SSO providers.
    /// </summary>
    public abstract class SsoProviderFactory
    {
        /// <summary>
        /// Each call is expected to return a provider instance for one authentication system.
        /// </summary>
        public abstract ISsoProvider Create();
    }
}
