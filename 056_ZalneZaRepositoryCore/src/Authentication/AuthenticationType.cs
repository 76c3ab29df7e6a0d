namespace ZalneZa.Repository.Core.Authentication
{
    /// <summary>
    /// Defines the different authentication types.
    /// </summary>
    internal enum AuthenticationType
    {
        /// <summary>
        /// Defines the authentication type used by passed user and password.
        /// </summary>
        UserPassword = 0,
        
        /// <summary>
        /// Defines the authentication type used by custom user.
        /// </summary>
        CustomUser = 1,
        
        /// <summary>
        /// Defines the authentication type used by custom groups.
        /// </summary>
        CustomGroups = 2,
        
        /// <summary>
        /// Defines the authentication type used by mixed authentication type (for example custom user and custom groups).
        /// </summary>
        CustomUserAndGroups = 3
    }
}
