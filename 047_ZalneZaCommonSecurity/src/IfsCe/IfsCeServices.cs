/*
 * Builds a WCF proxy for the attribute service reached over an ION API endpoint.
 * CreateAttributeService sets up a transport-secured WSHttpBinding that authenticates with a
 * client certificate from the descriptor, then attaches TenantEndpointBehavior, which registers
 * ClientMessageInspector to stamp the tenant on the HTTP headers of every outgoing request. The
 * tenant string is captured once per proxy and shared by all its calls.
 */
namespace ZalneZa.Common.Security.IfsCe
{
    using System.Security.Principal;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Web;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Common.Validation;

    public sealed class IfsCeServices
    {
        /// <summary>
        /// Create an attribute service proxy that uses an ION API endpoint
        /// </summary>
        public static IfsCeAttributeService CreateAttributeService(IfsCeDescriptor descriptor, string tenant)
        {
            var binding = new WSHttpBinding()
            {
                AllowCookies = true,
                TransactionFlow = false,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                UseDefaultWebProxy = true,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard
            };
            // Transport mode secures the HTTPS connection itself, so the client certificate below
            // is presented in the TLS handshake rather than inside the SOAP message.
            binding.Security.Mode = SecurityMode.Transport;
            binding.Security.Transport.Realm = string.Empty;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
            // The descriptor must hold loadable certificate bytes with a private key;
            // MachineKeySet and PersistKeySet keep that key in the machine key store.
            var certificate = new X509Certificate2(descriptor.AttributeServiceCertificate, "", X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            return new IfsCeAttributeService(binding, new EndpointAddress(descriptor.AttributeServiceUrl))
            {
                Endpoint = { Behaviors = { new TenantEndpointBehavior(tenant) } },
                ClientCredentials = { ClientCertificate = { Certificate = certificate } }
            };
        }

        private class TenantEndpointBehavior : System.ServiceModel.Description.IEndpointBehavior
        {
            private string _tenant;
            public TenantEndpointBehavior(string tenant)
            {
                _tenant = tenant;
            }
            public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
            {
                // Applied when the client runtime is built, so every request through this proxy
                // carries the same tenant.
                clientRuntime.ClientMessageInspectors.Add(new ClientMessageInspector(_tenant));
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }
        }

        private class ClientMessageInspector : IClientMessageInspector
        {
            private string _tenant;
            public ClientMessageInspector(string tenant)
            {
                _tenant = tenant;
            }
            public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel)
            {
                // Sets an HTTP header rather than a SOAP header; the name matches
                // IonApiSecurity.TenantHeader, which the receiving side checks.
                var requestProp = request.EnsureHttpRequestProperty();
                // Add ION tenant ID header
                requestProp.Headers["X-Dorveren-TenantId"] = _tenant;

                // No correlation state is needed because AfterReceiveReply ignores the reply.
                return null;
            }

            public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
            { }
        }
    }
}
