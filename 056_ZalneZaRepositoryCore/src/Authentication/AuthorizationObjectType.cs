namespace ZalneZa.Repository.Core.Authentication
{
    /// <summary>
    /// Defines the authorization object types.
    /// </summary>
    internal enum AuthorizationObjectType
    {
        /// <summary>
        /// Defines a user which was added manually.
        /// </summary>
        ManualUser = 0,

        /// <summary>
        /// Defines a user which was assigned using SSO.
        /// </summary>
        CustomUser = 1,

        /// <summary>
        /// Defines a group which was assigned using SSO but cannot be mapped to a repository user group.
        /// </summary>
        CustomGroup = 2,

        /// <summary>
        /// Defines a group which was added manually.
        /// </summary>
        ManualGroup = 3
    }
}
