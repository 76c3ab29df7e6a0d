namespace ZalneZa.Service.Common
{
    /// <summary>
    /// Type of web service contract.
    /// </summary>
    public enum ContractType
    {
        /// <summary>Web service that has to be called with application-scoped impersonation.</summary>
        Application,

        /// <summary>Web service that has to be called with application-scoped impersonation and secured by another encryption.</summary>
        ApplicationSecure,

        /// <summary>Specific web service for API.</summary>
        Api,

        /// <summary>Web service with framework-scoped impersonation.</summary>
        Infrastructure
    }
}
