namespace ZalneZa.Service.Common
{
    /// <summary>
    /// Web service security mode.
    /// </summary>
    public enum WebSecurityMode
    {
        /// <summary>
        /// Unknown security mode.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Anonymous security mode with user account.
        /// </summary>
        Anonymous,

        /// <summary>
        /// Windows authentication based security.
        /// </summary>
        Windows,

        /// <summary>
        /// Dorveren federation service based security.
        /// </summary>
        DorverenFederationService
    }
}
