using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// Communication settings shared by the framework proxies: the framework version, the
    /// connection timeout, the bindings, the client credentials and the endpoint addresses.
    /// </summary>
    public static class Infrastructure
    {
        public const int Version = 1;

        public const string CertificateName = "BIFrameworkCertificate";

        /// <summary>
        /// Seconds a channel may stay idle before its session is dropped; stateful proxies send
        /// their keep-alive before that.
        /// </summary>
        public static int ConnectionTimeout { get; set; } = 600;

        /// <summary>
        /// Stateful channels have a reliable session; a stateful client channel also carries the
        /// tenant of its provider. Federated security needs a token issuer, which is not
        /// configured here.
        /// </summary>
        public static Binding CreateApplicationBinding(bool stateFul, EndpointSecurityMode securityMode, bool isService = true, ITenantProvider tenantProvider = null)
        {
            switch (securityMode)
            {
                case EndpointSecurityMode.None:
                case EndpointSecurityMode.Certificate:
                    var binding = CreateWsBinding(stateFul, securityMode == EndpointSecurityMode.None ? MessageCredentialType.None : MessageCredentialType.Certificate);
                    if (isService || !stateFul)
                        return binding;

                    if (tenantProvider == null)
                        throw new CommonException(typeof(Infrastructure), "Tenant Provider cannot be null.");

                    var elements = binding.CreateBindingElements();
                    elements.Insert(elements.Count - 1, new ClientBindingElement(tenantProvider));
                    return new CustomBinding(elements);
                case EndpointSecurityMode.Windows:
                    return CreateWsBinding(stateFul, MessageCredentialType.Windows);
                default:
                    throw new CommonException(typeof(Infrastructure), "There is no federated security configured.");
            }
        }

        public static void CreateClientCredentials(ServiceEndpoint endpoint, EndpointSecurityMode securityMode)
        {
            if (securityMode != EndpointSecurityMode.Certificate)
                return;

            var credentials = new ClientCredentials();
            credentials.ClientCertificate.Certificate = GetFrameworkCertificate();
            credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
            endpoint.Behaviors.Remove<ClientCredentials>();
            endpoint.Behaviors.Add(credentials);
        }

        /// <summary>
        /// Proxies add their framework behavior themselves; every endpoint allows the largest
        /// object graphs in its messages.
        /// </summary>
        public static void AddEndpointBehaviors(ServiceEndpoint endpoint)
        {
            foreach (var operation in endpoint.Contract.Operations)
            {
                var serializer = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (serializer != null)
                    serializer.MaxItemsInObjectGraph = int.MaxValue;
            }
        }

        /// <summary>
        /// With certificate security the service is expected to present the framework
        /// certificate.
        /// </summary>
        public static EndpointAddress CreateEndpointAddress(ServiceEndpoint endpoint, EndpointSecurityMode securityMode, string url)
        {
            return securityMode == EndpointSecurityMode.Certificate
                ? new EndpointAddress(new Uri(url), EndpointIdentity.CreateDnsIdentity(CertificateName))
                : new EndpointAddress(url);
        }

        private static WSHttpBinding CreateWsBinding(bool allowSession, MessageCredentialType security)
        {
            var binding = new WSHttpBinding
            {
                AllowCookies = true,
                MaxBufferPoolSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas = new XmlDictionaryReaderQuotas { MaxStringContentLength = int.MaxValue, MaxArrayLength = int.MaxValue, MaxBytesPerRead = int.MaxValue, MaxDepth = int.MaxValue, MaxNameTableCharCount = int.MaxValue },
                ReceiveTimeout = TimeSpan.FromSeconds(ConnectionTimeout)
            };
            binding.ReliableSession.Enabled = allowSession;
            binding.ReliableSession.InactivityTimeout = TimeSpan.FromSeconds(ConnectionTimeout);
            binding.Security.Mode = (security == MessageCredentialType.None) ? SecurityMode.None : SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = security;
            return binding;
        }

        private static X509Certificate2 GetFrameworkCertificate()
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                var certificates = store.Certificates.Find(X509FindType.FindBySubjectName, CertificateName, true);
                if (certificates.Count != 1)
                    throw new CommonException(typeof(Infrastructure), "BI Service certificate not available in certificate store.");
                return certificates[0];
            }
            finally
            {
                store.Close();
            }
        }
    }
}
