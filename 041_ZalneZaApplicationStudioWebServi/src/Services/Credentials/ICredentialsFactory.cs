using System.Linq;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials
{
    /// <summary>
    /// Factory class which creates the different sorts of credentials
    /// </summary>
    public interface ICredentialsFactory
    {
        /// <summary>
        /// Creates the credentials based on the request.
        /// </summary>
        /// <param name="request">The request to source credentials from.</param>
        /// <returns>The credentials</returns>
        ICredentials CreateCredentials(ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RequestDefinitionBase request);

        /// <summary>
        /// Creates the credentials based on the information passed in.
        /// </summary>
        /// <param name="authenticationSystem">The authentication sytem to use for the credentials.</param>
        /// <param name="userName">The username to use for the credentials.</param>
        /// <param name="password">The password to use for the credentials.</param>
        /// <returns>The credentials</returns>
        ICredentials CreateCredentials(AuthenticationSystems authenticationSystem, string userName, string password);

        /// <summary>
        /// Creates basic credentials based on the information passed in.
        /// </summary>
        /// <param name="userName">The username to use for the credentials.</param>
        /// <param name="password">The password to use for the credentials.</param>
        /// <returns>The basic credentials</returns>
        ICredentials CreateBasicCredentials(string userName, string password);
        
        /// <summary>
        /// Creates Dorveren FS credentials.
        /// </summary>
        /// <returns>The DorverenFs credentials</returns>
        ICredentials CreateDorverenFsCredentials();

        /// <summary>
        /// Creates Windows credentials.
        /// </summary>
        /// <returns>The Windows credentials</returns>
        ICredentials CreateWindowsCredentials();
    }
}
