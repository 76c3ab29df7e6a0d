namespace ZalneZa.Service.Common
{
    /// <summary>
    /// Specifies the webservice authentication := identity providers.
    /// </summary>
    public enum EndpointSecurityMode
    {
        /// <summary>
        /// No authentication required. this isn't valid option for web application, but this transfered
        /// identity ines to ambient authentication in gateway service.
        /// </summary>
        None = 0,

        /// <summary>
        /// Service requires SSL with certificates so users can be identified by passed certificate.
        /// </summary>
        Certificate,

        /// <summary>
        /// Service requires federation security token so users can be identified by passed token.
        /// </summary>
        Federation,

        /// <summary>
        /// Service use windows credentials provided by passed token or current logged-in windows account.
        /// </summary>
        Windows
    }
}
