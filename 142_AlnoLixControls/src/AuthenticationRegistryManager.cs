/*
 * Reads, writes and deletes saved logon credentials for one repository, keyed by the fixed
 * application name plus the repository's UniqueName. Each method builds a fresh
 * AuthenticationCredentials for that key pair, so no state lives between calls. HasInfo and
 * GetAuthenticationCredentials wrap TryLoad and turn any exception into false or null, while both
 * TrySave overloads and DeleteInfo let failures reach the caller.
 */
namespace AlnoLix.Controls
{
	using System;
	using AlnoLix.Tools;
    using QuateTo.Tools.Authentication;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Resource;


    public class AuthenticationRegistryManager
    {
        private const string Const_RegistryAppName = "COS-Admin";

        /// <summary>
        /// Returns the object whether or not anything loaded, so callers check IsSaved. If the
        /// first Load fails, a second object for the same key is loaded and, on success, gets
        /// RepositoryName set to the unique name and is saved back.
        /// </summary>
        public AuthenticationCredentials TryLoad(IRepositoryRegistration cos)
        {
            AuthenticationCredentials oAuthInfo = new AuthenticationCredentials(
                Const_RegistryAppName, cos.UniqueName);

            if (!oAuthInfo.Load())
            {
                oAuthInfo = new AuthenticationCredentials(
                    Const_RegistryAppName, cos.UniqueName);
                if (oAuthInfo.Load())
                {
                    oAuthInfo.RepositoryName = cos.UniqueName;
                    oAuthInfo.Save();
                }
            }

            return oAuthInfo;
        }

        /// <summary>
        /// Password storage and automatic login are always switched on here; a false result from
        /// Save becomes a DWCoreException with a localized message.
        /// </summary>
        public void TrySave(bool userPasswordAuthentication, string userName, string password, IRepositoryRegistration cos)
        {
            AuthenticationCredentials oAuthInfo = new AuthenticationCredentials(
                Const_RegistryAppName, cos.UniqueName);
            // True selects BasicAuthentication; false selects CustomAuthentication.
            oAuthInfo.Authentication = (userPasswordAuthentication) ? 
                AuthenticationType.BasicAuthentication : AuthenticationType.CustomAuthentication;
            oAuthInfo.SavePassword = true;
            oAuthInfo.UserName = userName;
            oAuthInfo.Password = password;
            oAuthInfo.AutomaticLogin = true;

            if (!oAuthInfo.Save())
            {
                throw new DWCoreException(StringResource.Singleton.GetString("Msg_Error_CredentialSaveToRegistry"));
            }
        }

        /// <summary>
        /// Single sign-on variant: the provider GUID goes into SsoProviderType, and the caller
        /// chooses whether the password is stored; AutomaticLogin is still forced on.
        /// </summary>
        public void TrySave(Guid providerID, string userName, string password, bool savePassword, IRepositoryRegistration cos)
        {
            AuthenticationCredentials oAuthInfo = new AuthenticationCredentials(
                Const_RegistryAppName, cos.UniqueName);
            oAuthInfo.SsoProviderType = providerID;
            oAuthInfo.SavePassword = savePassword;
            oAuthInfo.UserName = userName;
            oAuthInfo.Password = password;
            oAuthInfo.AutomaticLogin = true;

            if (!oAuthInfo.Save())
            {
                throw new DWCoreException(StringResource.Singleton.GetString("Msg_Error_CredentialSaveToRegistry"));
            }
        }

        /// <summary>
        /// Returns true only when stored credentials were loaded; false when none are stored or
        /// when TryLoad throws, for example when cos is null.
        /// </summary>
        public bool HasInfo(IRepositoryRegistration cos)
        {
            try
            {
                AuthenticationCredentials oAuthInfo = this.TryLoad(cos);
                return oAuthInfo.IsSaved;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the object even when nothing was stored; null only means TryLoad threw, so
        /// callers must check for null.
        /// </summary>
        public AuthenticationCredentials GetAuthenticationCredentials(IRepositoryRegistration cos)
        {
            try
            {
                AuthenticationCredentials oAuthInfo = this.TryLoad(cos);
                return oAuthInfo;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Removes the entry under the same key pair TryLoad reads; a null cos throws here because
        /// nothing catches it.
        /// </summary>
        public void DeleteInfo(IRepositoryRegistration cos)
        {
            AuthenticationCredentials.DeleteValue(Const_RegistryAppName, cos.UniqueName);
        }
    }
}
