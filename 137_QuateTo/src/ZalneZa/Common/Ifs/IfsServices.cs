/*
 * Builds client proxies for three remote services: configuration, attribute and provisioning.
 * CreateConfigurationService uses one fixed HTTP binding without security and appends a fixed
 * suffix to the given URL. The other two take an IfsDescriptor and get their binding from
 * CreateBinding. They then put the given user name and password into the credential slot that
 * matches the descriptor's security mode. Each create method uses its static factory delegate when
 * it is set and the service class constructor otherwise, and these delegates are shared
 * process-wide by every later call.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZalneZa.Common.Ifs
{
    /// <summary>
    /// Factory class for creating Ifs services.
    /// </summary>
    public static class IfsServices
    {
        /// <summary>
        /// Gets or sets method for creating provisioning service. If not set
        /// the default one from IFS reference is used.
        /// </summary>
        public static Func<System.ServiceModel.Channels.Binding, System.ServiceModel.EndpointAddress, ProvisioningService> ProvisioningServiceFactory
        {
            // Static, so a value set here applies to every later CreateProvisioningService call in
            // the process until it is set back to null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets method for creating configuration service. If not set
        /// the default one from IFS reference is used.
        /// </summary>
        public static Func<System.ServiceModel.Channels.Binding, System.ServiceModel.EndpointAddress, ConfigurationService> ConfigurationServiceFactory
        {
            // Read on every CreateConfigurationService call; a null value falls back to the
            // constructor.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets method for creating attribute service. If not set
        /// the default one from IFS reference is used.
        /// </summary>
        public static Func<System.ServiceModel.Channels.Binding, System.ServiceModel.EndpointAddress, AttributeService> AttributeServiceFactory
        {
            // Read on each CreateAttributeService call. The delegate receives the binding and
            // address already built, so it only chooses the proxy instance.
            get;
            set;
        }

        /// <summary>
        /// Cretes configuration service endpoint.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static ConfigurationService CreateConfigurationService(string url)
        {
            // Raising MaxReceivedMessageSize to Int32.MaxValue lifts the WCF default of 65536
            // bytes, so large replies are not rejected.
            var binding = new WSHttpBinding()
                              {
                                  AllowCookies = false,
                                  BypassProxyOnLocal = false,
                                  TransactionFlow = false,
                                  MessageEncoding = WSMessageEncoding.Text,
                                  TextEncoding = System.Text.Encoding.UTF8,
                                  UseDefaultWebProxy = true,
                                  HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                                  MaxReceivedMessageSize = Int32.MaxValue,
                              };
            binding.ReliableSession.Enabled = false;
            // With Mode None no security is applied, so the transport and message credential
            // settings that follow take effect only if the mode is changed.
            binding.Security.Mode = SecurityMode.None;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            binding.Security.Transport.Realm = string.Empty;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
            binding.Security.Message.NegotiateServiceCredential = true;
            // The URL is concatenated as is: a url value of X yields
            // X/ConfigurationService.svc/ConfigurationService, and a trailing slash on X gives a
            // doubled slash.
            var ep = new EndpointAddress(url + "/ConfigurationService.svc/ConfigurationService");

            // No credentials are set on this proxy, unlike the two descriptor-based create
            // methods.
            if (ConfigurationServiceFactory == null)
            {
                return new ConfigurationService(binding, ep);
            }
            return ConfigurationServiceFactory(binding, ep);
        }

        /// <summary>
        /// Creates attribute service endpoint.
        /// </summary>
        /// <param name="descriptor">Ifs descriptor.</param>
        /// <param name="user">Full user name with domain.</param>
        /// <param name="password">User's password.</param>
        /// <returns>Ifs endpoint.</returns>
        public static AttributeService CreateAttributeService(IfsDescriptor descriptor, string user,
                                                              string password)
        {
            // Binding and address both come from the descriptor. The factory, if set, receives
            // them and returns the proxy before any credentials are filled in.
            var binding = CreateBinding(descriptor);
            var ep = new EndpointAddress(descriptor.AttributeServiceUrl);
            var client = AttributeServiceFactory == null
                             ? new AttributeService(binding, ep)
                             : AttributeServiceFactory(binding, ep);
            // In the SAML case the user name and password are used by the issuer binding, which
            // authenticates with UserName message credentials to obtain a token. Otherwise they
            // become the Windows credential used by the SSL and plain HTTP bindings.
            if (descriptor.SamlSecurity)
            {
                client.ClientCredentials.UserName.UserName = user;
                client.ClientCredentials.UserName.Password = password;
            }
            else
            {
                client.ClientCredentials.Windows.ClientCredential.UserName = user;
                client.ClientCredentials.Windows.ClientCredential.Password = password;
            }
            return client;
        }

        /// <summary>
        /// Creates provisioning service endpoint.
        /// </summary>
        /// <param name="descriptor">Ifs descriptor.</param>
        /// <param name="user">Full user name with domain.</param>
        /// <param name="password">User's password.</param>
        /// <returns>Ifs endpoint.</returns>
        public static ProvisioningService CreateProvisioningService(IfsDescriptor descriptor, string user,
                                                                    string password)
        {
            // Follows the same steps as CreateAttributeService but with the provisioning URL and
            // factory. Any change to credential handling has to be made in both methods.
            var binding = CreateBinding(descriptor);
            var ep = new EndpointAddress(descriptor.ProvisioningServiceUrl);
            var client = ProvisioningServiceFactory == null
                             ? new ProvisioningService(binding, ep)
                             : ProvisioningServiceFactory(binding, ep);
            // This test mirrors the first branch of CreateBinding, so the credential slot always
            // matches the binding built from the same descriptor.
            if (descriptor.SamlSecurity)
            {
                client.ClientCredentials.UserName.UserName = user;
                client.ClientCredentials.UserName.Password = password;
            }
            else
            {
                client.ClientCredentials.Windows.ClientCredential.UserName = user;
                client.ClientCredentials.Windows.ClientCredential.Password = password;
            }
            return client;
        }

        /// <summary>
        /// Chooses one of three bindings by the descriptor flags. SamlSecurity is checked before
        /// UseSsl, so a descriptor with both flags set gets the federated binding.
        /// </summary>
        private static Binding CreateBinding(IfsDescriptor descriptor)
        {
            if (descriptor.SamlSecurity)
            {
                // Group 1 captures TokenIssuerUrl up to and including the /adfs/ segment that
                // precedes ls, taking the last such segment because the first .* is greedy. The
                // trailing .* makes Replace swap the whole URL, so a URL ending in /adfs/ls/ plus
                // a query becomes that prefix followed by services/trust/13/usernamemixed. A URL
                // that does not match is returned unchanged.
                var stsConstructionRegex = new Regex("(.*\\/adfs\\/)ls.*");
                // This binding talks only to the token issuer, not to the target service.
                var stsBiding = new WS2007HttpBinding()
                                    {
                                        AllowCookies = false,
                                        BypassProxyOnLocal = false,
                                        TransactionFlow = false,
                                        MessageEncoding = WSMessageEncoding.Text,
                                        TextEncoding = System.Text.Encoding.UTF8,
                                        UseDefaultWebProxy = true,
                                        HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                                        MaxReceivedMessageSize = Int32.MaxValue,
                                    };
                stsBiding.ReliableSession.Enabled = false;

                // TransportWithMessageCredential needs an HTTPS issuer address, and the user name
                // and password travel inside the message. Because EstablishSecurityContext is
                // false, they are sent with each request instead of a session token being
                // negotiated.
                stsBiding.Security.Mode = SecurityMode.TransportWithMessageCredential;
                stsBiding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                stsBiding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                stsBiding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                stsBiding.Security.Message.NegotiateServiceCredential = true;
                stsBiding.Security.Message.EstablishSecurityContext = false;
                stsBiding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;

                // This is the binding to the service itself. The proxy first requests a token from
                // IssuerAddress over stsBiding, then presents that token to the service over
                // HTTPS.
                var binding = new WS2007FederationHttpBinding()
                                  {
                                      BypassProxyOnLocal = false,
                                      TransactionFlow = false,
                                      MessageEncoding = WSMessageEncoding.Text,
                                      TextEncoding = System.Text.Encoding.UTF8,
                                      UseDefaultWebProxy = true,
                                      HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                                      MaxReceivedMessageSize = Int32.MaxValue,
                                  };
                binding.ReliableSession.Enabled = false;

                binding.Security.Mode = WSFederationHttpSecurityMode.TransportWithMessageCredential;
                binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
                // SymmetricKey here has to agree with the KeyType sent in the secondary parameters
                // below.
                binding.Security.Message.IssuedKeyType = System.IdentityModel.Tokens.SecurityKeyType.SymmetricKey;
                binding.Security.Message.NegotiateServiceCredential = true;
                binding.Security.Message.IssuerBinding = stsBiding;

                // Both issuer addresses are derived from the same TokenIssuerUrl by the regex,
                // with different suffixes: usernamemixed for token requests and mex for metadata.
                binding.Security.Message.IssuerAddress =
                    new EndpointAddress(stsConstructionRegex.Replace(descriptor.TokenIssuerUrl,
                                                                     "$1services/trust/13/usernamemixed"));
                binding.Security.Message.IssuerMetadataAddress = new EndpointAddress(stsConstructionRegex.Replace(
                    descriptor.TokenIssuerUrl, "$1services/trust/mex"));
                // these guys require weird tags
                XmlDocument doc = new XmlDocument();
                // The XML sends, as WS-Trust SecondaryParameters, the key type, a 256-bit key size
                // and the algorithm identifiers. Adding its root element to TokenRequestParameters
                // includes it in each token request.
                doc.LoadXml("<trust:SecondaryParameters xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\"><trust:KeyType xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://docs.oasis-open.org/ws-sx/ws-trust/200512/SymmetricKey</trust:KeyType><trust:KeySize xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">256</trust:KeySize><trust:KeyWrapAlgorithm xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2001/04/xmlenc#rsa-oaep-mgf1p</trust:KeyWrapAlgorithm><trust:EncryptWith xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2001/04/xmlenc#aes256-cbc</trust:EncryptWith><trust:SignWith xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2000/09/xmldsig#hmac-sha1</trust:SignWith><trust:CanonicalizationAlgorithm xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2001/10/xml-exc-c14n#</trust:CanonicalizationAlgorithm><trust:EncryptionAlgorithm xmlns:trust=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://www.w3.org/2001/04/xmlenc#aes256-cbc</trust:EncryptionAlgorithm></trust:SecondaryParameters>");
                binding.Security.Message.TokenRequestParameters.Add(doc.DocumentElement);
                return binding;
            }
            else if (descriptor.UseSsl)
            {
                // Uses HTTPS with Windows authentication at the transport level. The message
                // settings below have no effect in Transport mode.
                var binding = new WSHttpBinding()
                                  {
                                      AllowCookies = false,
                                      BypassProxyOnLocal = false,
                                      TransactionFlow = false,
                                      MessageEncoding = WSMessageEncoding.Text,
                                      TextEncoding = System.Text.Encoding.UTF8,
                                      UseDefaultWebProxy = true,
                                      HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                                      MaxReceivedMessageSize = Int32.MaxValue,
                                  };
                binding.ReliableSession.Enabled = false;
                binding.Security.Mode = SecurityMode.Transport;
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                binding.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
                binding.Security.Message.NegotiateServiceCredential = true;
                return binding;
            }
            else
            {
                // Used for descriptors with neither flag set: Windows authentication at the HTTP
                // layer without requiring HTTPS.
                var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly)
                {
                    AllowCookies = false,
                    BypassProxyOnLocal = false,
                    MessageEncoding = WSMessageEncoding.Text,
                    TextEncoding = System.Text.Encoding.UTF8,
                    UseDefaultWebProxy = true,
                    HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                    MaxReceivedMessageSize = Int32.MaxValue,
                };
                // Sets the same mode the constructor already received. The message settings that
                // follow apply only to modes that use message security.
                binding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
                binding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                return binding;
            }
        }
    }
}
