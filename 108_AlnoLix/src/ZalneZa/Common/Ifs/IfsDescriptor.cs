/*
 * Builds a serializable snapshot of an IFS server's service endpoints and security settings by
 * querying its configuration service. Create rejects servers older than version 2.4, then picks
 * the attribute and provisioning URLs matching the server's security mode, derives the token
 * issuer's metadata address from the issuer URL, and pulls a certificate thumbprint out of the
 * trusted-issuers XML. The private constructor leaves Create as the only way to get an instance,
 * and the setters are private too.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using ZalneZa.Common.Ifs.Configuration;

namespace ZalneZa.Common.Ifs
{
    /// <summary>
    /// Describes Ifs configuration.
    /// </summary>
    [DataContract]
    public sealed class IfsDescriptor
    {
        private IfsDescriptor()
        {
        }

        [DataMember]
        public bool SamlSecurity { get; private set; }

        [DataMember]
        public bool UseSsl { get; private set; }

        [DataMember]
        public String ConfigurationServiceUrl { get; private set; }

        [DataMember]
        public String AttributeServiceUrl { get; private set; }

        [DataMember]
        public String ProvisioningServiceUrl { get; private set; }

        [DataMember]
        public String TokenIssuerUrl { get; private set; }

        [DataMember]
        public String TokenIssuerMetadataUrl { get; private set; }

        [DataMember]
        public String TokenIssuerCertificate { get; private set; }

        public static IfsDescriptor Create(ConfigurationServiceClient service)
        {
            IfsDescriptor descriptor = new IfsDescriptor();
            var version = new System.Version(service.GetVersion());
            // Comparison is by full version, so "2.3.9" is rejected while "2.4" or "2.10" passes;
            // the message shows only major.minor.
            if (version < new System.Version(2, 4))
            {
                throw new InvalidOperationException(String.Format(
                        "The version of IFS application ({0}) is not supported.", version.ToString(2)));
            }
            
            descriptor.ConfigurationServiceUrl = service.Endpoint.Address.Uri.ToString();
            SecurityModeSecurityModeEnum mode = service.GetSecurityMode();
            // A mode not listed here leaves both service URLs null and both flags false.
            switch (mode)
            {
                case SecurityModeSecurityModeEnum.Windows:
                    descriptor.AttributeServiceUrl = service.GetAttributeServiceURL(ServiceSecurityMethod.Windows);
                    descriptor.ProvisioningServiceUrl = service.GetProvisioningServiceURL(ServiceSecurityMethod.Windows);
                    descriptor.SamlSecurity = false;
                    descriptor.UseSsl = false;
                    break;

                case SecurityModeSecurityModeEnum.SAMLTokenAllowingWindowsForWebServices:
                    descriptor.AttributeServiceUrl = service.GetAttributeServiceURL(ServiceSecurityMethod.WindowsOverSSL);
                    descriptor.ProvisioningServiceUrl = service.GetProvisioningServiceURL(ServiceSecurityMethod.WindowsOverSSL);
                    descriptor.SamlSecurity = false;
                    descriptor.UseSsl = true;
                    break;

                case SecurityModeSecurityModeEnum.SAMLToken:
                    descriptor.AttributeServiceUrl = service.GetAttributeServiceURL(ServiceSecurityMethod.SAMLToken);
                    descriptor.ProvisioningServiceUrl = service.GetProvisioningServiceURL(ServiceSecurityMethod.SAMLToken);
                    descriptor.SamlSecurity = true;
                    descriptor.UseSsl = true;
                    break;
            }

            descriptor.TokenIssuerUrl = service.GetTokenIssuerURL();
            // Keeps everything up to and including "/adfs/" and replaces the rest from "ls" on, so
            // ".../adfs/ls/x" becomes ".../adfs/services/trust/mex"; a URL without "/adfs/ls"
            // passes through unchanged.
            descriptor.TokenIssuerMetadataUrl = _addressRegex.Replace(
                                 descriptor.TokenIssuerUrl, "$1services/trust/mex");

            String trustedIssuersXml = service.GetTrustedIssuersXML();
            var start = trustedIssuersXml.IndexOf("thumbprint=");
            // Without a thumbprint attribute the certificate stays null.
            if (start > 0)
            {
                // Skips the 11 characters of thumbprint= plus the opening quote, so the value
                // starts right after it and the substring runs to the next quote.
                start += 12;
                var end = trustedIssuersXml.IndexOf('"', start);
                descriptor.TokenIssuerCertificate = trustedIssuersXml.Substring(start, end - start);
            }

            return descriptor;
        }

        private static readonly Regex _addressRegex = new Regex(@"(.*\/adfs\/)ls.*");
    }
}
