namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials {
    /// <summary>
    /// Federation sign-in carries no user name or password; the provider is identified by its fixed
    /// GUID.
    /// </summary>
    public class DorverenFederationServices : ICredentials {
        #region Overrides of ICredentials

        public string UserName {
            get { return string.Empty; }
        }

        public string Password {
            get { return string.Empty; }
        }

        public string ProviderGuid {
            get { return "43A11889-6723-4AFB-A448-CF65668D98DA"; }
        }

        public AuthenticationSystems AuthenticationSystem {
            get { return AuthenticationSystems.DorverenFs; }
        }

        #endregion
    }
}
