namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Represents an instance of OLAP service.
    /// </summary>
    public interface IOlapServiceInstance : IServiceInstance
    {
        /// <summary>
        /// Gets or sets path to temporary location for locally cached resources.
        /// </summary>
        string LocalTemporaryFolder { get; set; }

        /// <summary>
        /// Gets or sets path to SSL root certificate.
        /// </summary>
        string RootCertificatePath { get; set; }

        /// <summary>
        /// Gets or sets path to custom certificate for HTTPS access.
        /// </summary>
        string ServerCertificatePath { get; set; }
    }
}
