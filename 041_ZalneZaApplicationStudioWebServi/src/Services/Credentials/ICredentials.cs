namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials
{
    /// <summary>
    /// Data container for the user credentials.
    /// </summary>
    public interface ICredentials
    {
        /// <summary>
        /// The user's name string.
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// The user's password.
        /// </summary>
        string Password { get; }
        
        /// <summary>
        /// The authentication system used for this securtiy context. 
        /// </summary>
        AuthenticationSystems AuthenticationSystem { get; }

        /// <summary>
        /// The provider GUID for this security context.
        /// </summary>
        string ProviderGuid { get; }
    }
}
