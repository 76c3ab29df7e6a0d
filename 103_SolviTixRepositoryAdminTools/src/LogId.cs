namespace SolviTix.Repository.AdminTools
{
    /// <summary>
    /// Log ID for Admin Tools.
    /// </summary>
    public static class LogId
    {
        /// <summary>
        /// Admin tool log IDs are offsets from 2000, so GeneralError is 2000 and RepositoryNotFound
        /// is 2004.
        /// </summary>
        private const int FirstAdminToolsId = 2000;

        /// <summary>
        /// When a general error occurred.
        /// </summary>
        public const int GeneralError = FirstAdminToolsId + 0;

        /// <summary>
        /// When authentication is failed. The OutputResult is the user name.
        /// </summary>
        public const int AuthenticationFailed = FirstAdminToolsId + 1;

        /// <summary>
        /// When the specified SSO provider couldn't be loaded. The OutputResult is user provider id.
        /// </summary>
        public const int SsoUnknownProvider = FirstAdminToolsId + 2;

        /// <summary>
        /// When the connection to the repository failed. The OutputResult is repository uri
        /// </summary>
        public const int RepositoryConnectionFailed = FirstAdminToolsId + 3;

        /// <summary>
        /// Value 2004. New IDs should take the next offset so that all IDs stay unique.
        /// </summary>
        public const int RepositoryNotFound = FirstAdminToolsId + 4;
    }
}
