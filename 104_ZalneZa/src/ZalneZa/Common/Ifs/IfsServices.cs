/*
 * Builds WCF client proxies for a remote server's configuration, attribute and provisioning
 * services. The configuration service gets a WSHttpBinding addressed from a base URL. The other
 * two take their address and security from an IfsDescriptor, through CreateBinding, which picks
 * one of three bindings. Each of these two proxies then gets matching credentials: user name
 * credentials on the token path, Windows credentials otherwise. The static factory properties,
 * when set, replace the proxy constructors for every caller in the process.
 */
using System;
using System.IdentityModel.Tokens;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZalneZa.Common.Security.Ifs
{
    public static class IfsServices
    {
        /// <summary>
        /// Optional hooks that receive the prepared binding and endpoint and return the proxy; when
        /// a hook is null, the proxy is built with its own constructor.
        /// </summary>
        public static Func<Binding, EndpointAddress, ProvisioningService> ProvisioningServiceFactory { get; set; }
        public static Func<Binding, EndpointAddress, ConfigurationService> ConfigurationServiceFactory { get; set; }
        public static Func<Binding, EndpointAddress, AttributeService> AttributeServiceFactory { get; set; }

        /// <summary>
        /// The service path is appended directly to url, so a base "X" yields
        /// "X/ConfigurationService.svc/ConfigurationService", and a trailing slash on url would
        /// give a double slash.
        /// </summary>
        public static ConfigurationService CreateConfigurationService(string url)
        {
            // A MaxReceivedMessageSize of 2147483647 is int.MaxValue, which lifts the 65536-byte
            // default so large responses are not rejected.
            WSHttpBinding binding = new WSHttpBinding
            {
                AllowCookies = false,
                BypassProxyOnLocal = false,
                TransactionFlow = false,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                UseDefaultWebProxy = true,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxReceivedMessageSize = 2147483647
            };
            binding.ReliableSession.Enabled = false;
            binding.Security.Mode = SecurityMode.None;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            binding.Security.Transport.Realm = string.Empty;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
            binding.Security.Message.NegotiateServiceCredential = true;

            EndpointAddress endPoint = new EndpointAddress(url + @"/ConfigurationService.svc/ConfigurationService");

            return ConfigurationServiceFactory != null ? ConfigurationServiceFactory(binding, endPoint) : new ConfigurationService(binding, endPoint);
        }

        /// <summary>
        /// The endpoint comes from descriptor.AttributeServiceUrl and the binding from
        /// CreateBinding. On the SamlSecurity path the user name and password feed the token issuer
        /// request; otherwise they feed HTTP Windows authentication.
        /// </summary>
        public static AttributeService CreateAttributeService(IfsDescriptor descriptor, string user, string password)
        {
            Binding binding = CreateBinding(descriptor);
            EndpointAddress endPoint = new EndpointAddress(descriptor.AttributeServiceUrl);

            AttributeService attributeService = AttributeServiceFactory != null ? AttributeServiceFactory(binding, endPoint) : new AttributeService(binding, endPoint);
            if (descriptor.SamlSecurity)
            {
                attributeService.ClientCredentials.UserName.UserName = user;
                attributeService.ClientCredentials.UserName.Password = password;
            }
            else
            {
                attributeService.ClientCredentials.Windows.ClientCredential.UserName = user;
                attributeService.ClientCredentials.Windows.ClientCredential.Password = password;
            }
            return attributeService;
        }

        /// <summary>
        /// Follows the same steps as CreateAttributeService but with
        /// descriptor.ProvisioningServiceUrl, so both proxies authenticate the same way for a given
        /// descriptor.
        /// </summary>
        public static ProvisioningService CreateProvisioningService(IfsDescriptor descriptor, string user, string password)
        {
            Binding binding = CreateBinding(descriptor);
            EndpointAddress endPoint = new EndpointAddress(descriptor.ProvisioningServiceUrl);

            ProvisioningService provisioningService = ProvisioningServiceFactory != null ? ProvisioningServiceFactory(binding, endPoint) : new ProvisioningService(binding, endPoint);
            if (descriptor.SamlSecurity)
            {
                provisioningService.ClientCredentials.UserName.UserName = user;
                provisioningService.ClientCredentials.UserName.Password = password;
            }
            else
            {
                provisioningService.ClientCredentials.Windows.ClientCredential.UserName = user;
                provisioningService.ClientCredentials.Windows.ClientCredential.Password = password;
            }
            return provisioningService;
        }

        /// <summary>
        /// Checks descriptor flags in a fixed order. SamlSecurity wins over UseSsl, so a descriptor
        /// with both set gets the federation binding. Only when neither is set does the
        /// Windows-authenticated BasicHttpBinding apply.
        /// </summary>
        private static Binding CreateBinding(IfsDescriptor descriptor)
        {
            if (descriptor.SamlSecurity)
            {
                // Captures everything up to and including the "/adfs/" segment that precedes "ls".
                // A TokenIssuerUrl of "X/adfs/ls/?a=1" becomes
                // "X/adfs/services/trust/13/usernamemixed" and "X/adfs/services/trust/mex" below.
                // A URL that does not match is returned unchanged by Replace.
                Regex urlRegex = new Regex("(.*\\/adfs\\/)ls.*");

                // issuer binding
                WS2007HttpBinding issuerBinding = new WS2007HttpBinding() 
                {
                    AllowCookies = false,
                    BypassProxyOnLocal = false,
                    TransactionFlow = false,
                    MessageEncoding = WSMessageEncoding.Text,
                    TextEncoding = Encoding.UTF8,
                    UseDefaultWebProxy = true,
                    HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                    MaxReceivedMessageSize = 2147483647,
                };
                // This binding only requests the token. TLS protects the channel while the user
                // name and password travel as a message credential. EstablishSecurityContext false
                // makes each token request stand alone, with no secure conversation session.
                issuerBinding.ReliableSession.Enabled = false;
                issuerBinding.Security.Mode = SecurityMode.TransportWithMessageCredential;
                issuerBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                issuerBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                issuerBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                issuerBinding.Security.Message.NegotiateServiceCredential = true;
                issuerBinding.Security.Message.EstablishSecurityContext = false;
                issuerBinding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;

                // service binding
                WS2007FederationHttpBinding serviceBinding = new WS2007FederationHttpBinding() 
                { 
                    BypassProxyOnLocal = false, 
                    TransactionFlow = false, 
                    MessageEncoding = WSMessageEncoding.Text, 
                    TextEncoding = Encoding.UTF8, 
                    UseDefaultWebProxy = true, 
                    HostNameComparisonMode = HostNameComparisonMode.StrongWildcard, 
                    MaxReceivedMessageSize = 2147483647 
                };
                serviceBinding.ReliableSession.Enabled = false;
                // The service channel runs over TLS and presents the issued token as its message
                // credential. SymmetricKey asks the issuer for a proof key shared with the
                // service.
                serviceBinding.Security.Mode = WSFederationHttpSecurityMode.TransportWithMessageCredential;
                serviceBinding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
                serviceBinding.Security.Message.IssuedKeyType = SecurityKeyType.SymmetricKey;
                serviceBinding.Security.Message.NegotiateServiceCredential = true;
                serviceBinding.Security.Message.IssuerBinding = issuerBinding;
                // Both issuer endpoints are derived from TokenIssuerUrl through urlRegex. The
                // first receives WS-Trust 1.3 token requests carrying user name credentials; the
                // second serves the issuer's metadata exchange.
                serviceBinding.Security.Message.IssuerAddress = new EndpointAddress(urlRegex.Replace(descriptor.TokenIssuerUrl, "$1services/trust/13/usernamemixed"));
                serviceBinding.Security.Message.IssuerMetadataAddress = new EndpointAddress(urlRegex.Replace(descriptor.TokenIssuerUrl, "$1services/trust/mex"));
                // Adds WS-Trust secondary parameters to each token request. They ask for a 256-bit
                // symmetric key with the key wrap, encryption, signing and canonicalization
                // algorithms listed in the XML; the document root element is what gets attached.
                XmlDocument trp = new XmlDocument();
                trp.LoadXml("<trust:SecondaryParameters xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\"><trust:KeyType xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://docs.oasis-open.org/ws-sx/ws-trust/200512/SymmetricKey</trust:KeyType><trust:KeySize xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">256</trust:KeySize><trust:KeyWrapAlgorithm xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2001/04/xmlenc#rsa-oaep-mgf1p</trust:KeyWrapAlgorithm><trust:EncryptWith xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2001/04/xmlenc#aes256-cbc</trust:EncryptWith><trust:SignWith xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2000/09/xmldsig#hmac-sha1</trust:SignWith><trust:CanonicalizationAlgorithm xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2001/10/xml-exc-c14n#</trust:CanonicalizationAlgorithm><trust:EncryptionAlgorithm xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2001/04/xmlenc#aes256-cbc</trust:EncryptionAlgorithm></trust:SecondaryParameters>");
                serviceBinding.Security.Message.TokenRequestParameters.Add(trp.DocumentElement);

                return serviceBinding;
            }

            // Transport security needs https service URLs, with the client authenticating by
            // Windows credentials at the HTTP layer.
            if (descriptor.UseSsl)
            {
                WSHttpBinding sslBinding = new WSHttpBinding 
                {
                    AllowCookies = false,
                    BypassProxyOnLocal = false,
                    TransactionFlow = false,
                    MessageEncoding = WSMessageEncoding.Text,
                    TextEncoding = Encoding.UTF8,
                    UseDefaultWebProxy = true,
                    HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                    MaxReceivedMessageSize = 2147483647
                };
                sslBinding.ReliableSession.Enabled = false;
                sslBinding.Security.Mode = SecurityMode.Transport;
                sslBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                sslBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                sslBinding.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
                sslBinding.Security.Message.NegotiateServiceCredential = true;

                return sslBinding;
            }

            // Fallback when neither flag is set. TransportCredentialOnly sends Windows credentials
            // over plain HTTP without encrypting messages, so the service URLs must use http.
            BasicHttpBinding binding = new BasicHttpBinding 
            {
                AllowCookies = false,
                BypassProxyOnLocal = false,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                UseDefaultWebProxy = true,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxReceivedMessageSize = 2147483647
            };
            binding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
            binding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;

            return binding;
        }
   }
}
