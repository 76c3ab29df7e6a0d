/*
 * Builds an IfsDescriptor from a configuration service client. Create first rejects service
 * versions below 2.4. It then maps the service's security mode to the attribute and provisioning
 * service URLs and to the SAML and SSL flags, and reads the token issuer URL. Properties can be
 * set only inside Create.
 */
namespace ZalneZa.Common.Security.Ifs
{
    using System;

    public sealed class IfsDescriptor
    {
        /// <summary>
        /// The private constructor means Create is the only way to get an instance.
        /// </summary>
        private IfsDescriptor()
        {
        }

        public Boolean SamlSecurity { get; private set; }
        public Boolean UseSsl { get; private set; }
        public String AttributeServiceUrl { get; private set; }
        public String ProvisioningServiceUrl { get; private set; }
        public String TokenIssuerUrl { get; private set; }

        public static IfsDescriptor Create(ConfigurationServiceClient service)
        {
            IfsDescriptor descriptor = new IfsDescriptor();
            // new Version parses the returned string. For example, "2.3.1" becomes 2.3.1, which is
            // below 2.4, so Create throws and the message shows "2.3". "2.4" itself passes.
            Version ifsVersion = new Version(service.GetVersion());
            Version minimumVersion = new Version(2, 4);
            if (ifsVersion < minimumVersion)
            {
                String message = String.Format("The version of IFS application ({0}) is not supported.", ifsVersion.ToString(2));
                throw new InvalidOperationException(message);
            }
            SecurityModeSecurityModeEnum securityMode = service.GetSecurityMode();
            // Windows uses plain Windows URLs with SSL off. The mode that allows Windows for web
            // services uses WindowsOverSSL URLs with SSL on but SAML off. SAMLToken turns both
            // flags on. Any other mode leaves both URLs null and both flags false.
            switch (securityMode)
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
            // Read for every security mode, including plain Windows.
            descriptor.TokenIssuerUrl = service.GetTokenIssuerURL();
            return descriptor;
        }
    }
}
