/*
 * Carries what one run learns about the collaboration site and the service client it uses.
 * AuthControl.GetCollaborationSiteInfo fills part of it, and ApplicationConfig reads it to write
 * web.config and register the site.
 */
namespace Dorveren.IFS.Social.Configuration
{
    public class AppInfo
    {
        public string HostName { get; set; }
        public string Protocol { get; set; }
        public int Port { get; set; }
        public string AuthType { get; set; }
        public string realm { get; set; }
        public string Issuer { get; set; }
        public string Thumbprint { get; set; }
        public string trustedIssuerUrl { get; set; }
        public string ifsUrl { get; set; }
        public ConfigurationServiceClient ifsClient { get; set; }
    }
}
