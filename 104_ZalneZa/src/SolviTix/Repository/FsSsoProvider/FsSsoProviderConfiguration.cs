namespace SolviTix.Repository.FsSsoProvider
{
    using ZalneZa.Repository.Sso;
    using ZalneZa.Repository.SsoApi;
    using ZalneZa.Repository.SsoProvider;

    /// <summary>
    /// The provider's settings: the IFS federation server and the administrator account that lists
    /// and searches its users and roles. The account is stored encrypted.
    /// </summary>
    internal class FsSsoProviderConfiguration : SsoConfiguration
    {
        public FsSsoProviderConfiguration(ISsoCryptography cryptography)
            : base(SsoDefinition.Provider.DorverenFs, cryptography)
        {
            RegisterProperty("FederationServerUrl", typeof(string), false, () => FederationServerUrl, value => FederationServerUrl = value);
            RegisterProperty("AdminUser", typeof(string), true, () => AdminUser, value => AdminUser = value);
            RegisterProperty("AdminUserPassword", typeof(string), true, () => AdminUserPassword, value => AdminUserPassword = value);
        }

        public string FederationServerUrl { get; set; }

        public string AdminUser { get; set; }

        public string AdminUserPassword { get; set; }
    }
}
