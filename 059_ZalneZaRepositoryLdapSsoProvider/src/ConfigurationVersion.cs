namespace ZalneZa.Repository.LdapSsoProvider
{
    /// <summary>
    /// Versions of a stored configuration (SsoConfiguration.Version).
    /// </summary>
    internal static class ConfigurationVersion
    {
        /// <summary>
        /// Stored with the header but without a version line, as the older provider saved it
        /// (one boolean property per authentication flag); the base loads it as version 1.
        /// </summary>
        public const int OldXml = 1;
    }
}
