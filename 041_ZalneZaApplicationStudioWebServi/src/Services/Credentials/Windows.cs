namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials {
    /// <summary>
    /// Windows sign-in carries no user name or password, only its fixed provider GUID.
    /// </summary>
    public class Windows : ICredentials {
        #region Overrides of ICredentials

        public string UserName {
            get { return string.Empty; }
        }

        public string Password {
            get { return string.Empty; }
        }

        public AuthenticationSystems AuthenticationSystem {
            get { return AuthenticationSystems.Windows; }
        }

        public string ProviderGuid {
            get { return "7F59033D-A4BD-4D98-9493-0886580FFE3D"; }
        }

        #endregion
    }
}
