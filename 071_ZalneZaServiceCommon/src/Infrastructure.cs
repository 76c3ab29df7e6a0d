/*
 * Builds the WCF plumbing shared by framework services and their clients: URL schemes, endpoint
 * addresses, bindings, credentials and behaviors, all chosen from a contract type and an endpoint
 * security mode. CreateClientFactory shows the usual order. CreateBinding picks a binding,
 * GetEndpointUrl composes the address through GetUriBuilder, and CreateEndpointAddress adds tenant
 * and session headers and an identity. Endpoint behaviors and client credentials are then applied
 * to the factory's endpoint. Service hosts apply CreateServiceCredentials, AddServiceBehaviors and
 * AddServerEndpointBehaviors to their descriptions instead. Every certificate mode resolves the
 * same local-machine certificate through GetServiceCertificate, and every binding reads
 * ConnectionTimeout at the moment it is created.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Configuration;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Text;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Principal;
using System.IdentityModel.Policy;
using System.Collections.Generic;
using System.Security.Claims;
using System.Xml;

using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Security;
using ExceptionMarshallingBehavior = ZalneZa.Common.Services.ExceptionMarshallingBehavior;
using ZalneZa.Common.Validation;
using ZalneZa.Service.Common.Behaviors;
using ZalneZa.Service.Common.Exceptions;
using ZalneZa.Service.Common.Proxy;

namespace ZalneZa.Service.Common
{
	/// <summary>
	/// Represents the BIFramework infrastructure and provides helper methods
	/// </summary>
	public static class Infrastructure
	{
		#region Constants

		/// <summary>
		/// BIFramework assembly version
		/// </summary>
		public static readonly Version Version = new Version(1, 2, 0, 0);

		/// <summary>
		/// BIFramework service root URI
		/// </summary>
		public const string ServiceRootUri = "BI";

		/// <summary>
		/// BIFramework infrastructure root URI
		/// </summary>
		public const string InfrastructureRootUri = "BI/Infrastructure";

		/// <summary>
		/// BIFramework service api root URI
		/// </summary>
		public const string ServiceApiRootUri = "BI/API";


		/// <summary>
		/// BIFramework heartbeat URI
		/// </summary>
		public const string HeartBeatUri = "BI/heartbeat";

		/// <summary>
		/// BIFramework service api suite
		/// </summary>
		public const string ServiceApiSuite = "BI";

		/// <summary>
		/// Name of the certificate to use for the framework certificate and signing.
        /// </summary>
		public const string CertificateName = "BIFrameworkCertificate";

		/// <summary>
		/// SOAP message header associated with framework (session/security associations).
		/// </summary>
		public const string FrameworkMessageHeader = "BIFramework";

		/// <summary>
		/// SOAP message header namespace for framework (used for session/security association).
		/// </summary>
		public const string FrameworkHeaderNamespace = "http://www.dorveren.example/BIFramework";

		/// <summary>
		/// BIFramework message header element (as appeared in soap message) for tenant name
		/// </summary>
		public const string FrameworkSessionHeaderElement = "Session";

		/// <summary>
		/// BIFramework message header element (as appeared in soap message) for user credentials
		/// </summary>
		public const string FrameworkSecurityHeaderElement = "Security";
        
        /// <summary>
		/// BIFramework message header element (as appeared in soap message) for user tenant
		/// </summary>
		public const string FrameworkTenantHeaderElement = "Tenant";

		#endregion

		#region Static structure

		/// <summary>
		/// Runs once, before any member of the class is first used, so every binding sees the
		/// default timeouts and the process-wide connection settings are applied even if no caller
		/// invokes UpdateServicePointManagerConfiguration.
		/// </summary>
		static Infrastructure()
		{
			// Passes 99 as ServicePointManager.DefaultConnectionLimit for the whole process; a
			// later call to UpdateServicePointManagerConfiguration overwrites it.
			UpdateServicePointManagerConfiguration(99);

			// 7200 seconds is two hours. Both timeouts start equal, which meets ChangeTimeout's
			// rule that the long-operation timeout is never smaller than the connection timeout.
			ConnectionTimeout = 7200;
			LongOperationTimeout = 7200;
		}
		#endregion

		#region Infrastructure Configuration

		/// <summary>
		/// HTTP connection timeout for message exchange in seconds, Default = two hours
		/// </summary>
		public static int ConnectionTimeout
		{
			get;
			// Written only by the static constructor and ChangeTimeout. CreateWsBinding,
			// CreateWebBinding and CreateTcpBinding read it as whole seconds for their timeouts.
			private set;
		}

		/// <summary>
		/// HTTP connection timeout in seconds for message exchange for "long running operations" (client observes great requests), Default = two hours
		/// </summary>
		public static int LongOperationTimeout
		{
			get;
			// Written only by the static constructor and ChangeTimeout; none of the binding
			// builders here reads it.
			private set;
		}
		#endregion

		/// <summary>
		/// Retrieves a url scheme for an endpoint based on server security mode (infrastructure and we assume application contracts).
		/// </summary>
		/// <param name="mode">Security mode used to sign-off endpoint.</param>
		/// <returns>Url scheme for endpoint.</returns>
		public static string GetUrlScheme(EndpointSecurityMode mode)
		{
			// ContractType.Application maps to false in IsSecured and is not the infrastructure
			// case, so this overload returns http for every mode.
			return GetUrlScheme(mode, ContractType.Application);
		}

		/// <summary>
		/// Retrieves a url scheme for an endpoint based on server security mode and contract type.
		/// </summary>
		/// <param name="mode">Security mode used to sign-off endpoint.</param>
		/// <param name="type">Type of the contract as segregated by the endpoints hosted.</param>
		/// <returns>Url scheme for endpoint.</returns>
		public static string GetUrlScheme(EndpointSecurityMode mode, ContractType type)
		{
			// IsSecured runs first, so an unknown contract type throws here. ApplicationSecure and
			// Api give https, and Application gives http, whatever the mode.
			bool secured = IsSecured(type);
			// For infrastructure contracts the mode replaces the contract rule: only Federation
			// gives https, so None and Certificate give http.
			if (type == ContractType.Infrastructure)
				secured = mode == EndpointSecurityMode.Federation;

            return secured ? Uri.UriSchemeHttps : Uri.UriSchemeHttp;
		}

		/// <summary>
		/// Formats an endpoint url for an endpoint based on server address infrastructure and endpoint names.
		/// </summary>
		/// <param name="security">Security mode for the endpoint.</param>
		/// <param name="server">Name of the server.</param>
		/// <param name="port">Port name where service is hosted.</param>
		/// <param name="service">Service meta data.</param>
		/// <param name="endpoint">Name of the endpoint.</param>
		/// <param name="contractType">Type of contract segregation.</param>
		/// <returns>Full endpoint url.</returns>
		public static string GetEndpointUrl(EndpointSecurityMode security, string server, int port, ApplicationDescriptor service, string endpoint, ContractType contractType)
		{
			// The builder returned by GetUriBuilder already ends with '/', after the scheme, host,
			// optional port and any path carried inside server.
			var builder = GetUriBuilder(GetUrlScheme(security, contractType), server, port);

			switch (contractType)
			{
				case ContractType.Infrastructure:
					builder.Append(InfrastructureRootUri);
					break;

				case ContractType.Application:
				case ContractType.ApplicationSecure:
					builder.Append(ServiceRootUri);
					builder.Append("/");
					builder.Append(service.ServiceName);
					break;
                    
				case ContractType.Api:
					builder.Append(ServiceApiRootUri);
					break;
                    
				// Any other contract type is rejected, and the message carries the call's
				// arguments. GetUrlScheme above already throws for such types through IsSecured.
				default:
					throw new CommonException(
						typeof(Infrastructure),
						CommonErrorCode.NotSupported,
						"Contract type '{0}' is not supported. Server = '{1}', Port = '{2}', Service = '{3}', Endpoint = '{4}'.",
						new object[] { contractType, server, port, service, endpoint });
			}

			// The root constants end without a slash, so one is added before the endpoint name;
			// the endpoint itself is appended as given.
			if (builder[builder.Length - 1] != '/')
				builder.Append("/");

			builder.Append(endpoint);
			return builder.ToString();
		}

        /// <summary>
        /// Build an endpoint URL by including path from root and scheme.
        /// </summary>
        /// <param name="scheme">The type of scheme to support (http[s]://)</param>
        /// <param name="server">The server name or ip</param>
        /// <param name="port">The port to access the server on</param>
        /// <param name="path">The endpoint path from root</param>
        /// <returns>Full endpoint url.</returns>
        public static string GetEndpointUrl(string scheme, string server, int port, string path)
        {
            // Unlike the contract-based overload, path goes directly after the root slash supplied
            // by GetUriBuilder, with no BI prefix.
            StringBuilder builder = Infrastructure.GetUriBuilder(scheme, server, port);
            if (!string.IsNullOrEmpty(path))
            {
                path = path.TrimStart('/');
                builder.Append(path);
            }
            return builder.ToString();
        }

		/// <summary>
        /// Build the listener URL (including wildcard)
        /// </summary>
        /// <param name="security">Security mode for the endpoint.</param>
        /// <param name="contractType">Type of contract segregation.</param>
        /// <param name="port">Port number.</param>
        /// <returns>Listener url.</returns>
		public static string GetListenerUrl(EndpointSecurityMode security, ContractType contractType, int port)
		{
			return GetUriBuilder(GetUrlScheme(security, contractType), "+", port).ToString();
		}

		/// <summary>
		/// Infrastructure contracts are handled first and never get transport security, because
		/// isSecured is passed as false. They also reject Windows and Federation. Other contracts
		/// get a WSHttpBinding for None, Certificate and Windows, with https decided by IsSecured;
		/// Federation goes to CreateFederationBinding, which always throws.
		/// </summary>
		public static Binding CreateBinding(ContractType contract, EndpointSecurityMode securityMode)
		{
            // Infrastructure allows no security or certificate authentication.
			if (contract == ContractType.Infrastructure)
			{
				switch (securityMode)
				{
					case EndpointSecurityMode.None:
						return CreateWsBinding(MessageCredentialType.None, false);

					case EndpointSecurityMode.Certificate:
						return CreateWsBinding(MessageCredentialType.Certificate, false);

					case EndpointSecurityMode.Windows:
						throw new CommonException(typeof(Infrastructure), "Windows security is not allowed for infrastructure endpoints.");

					case EndpointSecurityMode.Federation:
						throw new CommonException(typeof(Infrastructure), "Federated security is not allowed for infrastructure endpoints.");
				}
			}

			switch (securityMode)
			{
				case EndpointSecurityMode.None:
				    
				    // With no client credential, ApplicationSecure and Api get https transport
				    // security, while Application gets no security at all.
				    return CreateWsBinding(MessageCredentialType.None, IsSecured(contract));
				    
				case EndpointSecurityMode.Certificate:
				    
					// A credential type always selects message security in CreateWsBinding, and
					// the isSecured flag is then not consulted.
					return CreateWsBinding(MessageCredentialType.Certificate, IsSecured(contract));
				    
				case EndpointSecurityMode.Windows:
				
					return CreateWsBinding(MessageCredentialType.Windows, IsSecured(contract));
				
				case EndpointSecurityMode.Federation:
				
					return CreateFederationBinding();
            }

			// Reached only for enum values outside the four modes handled above.
			throw new CommonException(typeof(Infrastructure), "Unexpected security mode for an endpoint.");
		}

		/// <summary>
		/// Every mode that returns yields a WebHttpBinding with transport security on; the mode
		/// only sets the client credential type, so None means https with no client credential.
		/// </summary>
		public static Binding CreateRestBinding(EndpointSecurityMode securityMode)
		{
			switch (securityMode)
			{
				case EndpointSecurityMode.None:
					return CreateWebBinding(HttpClientCredentialType.None);

				case EndpointSecurityMode.Certificate:
					return CreateWebBinding(HttpClientCredentialType.Certificate);

				case EndpointSecurityMode.Windows:
					return CreateWebBinding(HttpClientCredentialType.Windows);

				case EndpointSecurityMode.Federation:
					throw new CommonException(typeof(Infrastructure), "Federated security is not allowed for REST endpoints.");
			}

			throw new CommonException(typeof(Infrastructure), "Unexpected security mode for an endpoint.");
		}

		/// <summary>
		/// Checks for the framework certificate presence on the server.
		/// </summary>
		/// <returns>True if certificate is present, false if not.</returns>
		public static bool IsFrameworkCertificateAvailable()
		{
			// Passing false turns every lookup failure, including zero or several matches, into
			// null rather than an exception.
			return GetServiceCertificate(false) != null;
		}

		/// <summary>
		/// Checks if certificate private keys are accessible (used by wcf services to sign messages and responses).
		/// </summary>
		/// <returns>True if the keys can be read, false if not.</returns>
		public static bool AreFrameworkCertificateKeysAccessible()
		{
			// Passing true means a missing or ambiguous certificate makes this method throw
			// CommonException instead of returning false.
			X509Certificate2 certificate = GetServiceCertificate(true);
			if (certificate != null && certificate.HasPrivateKey)
			{
				try
				{
					// Reading both keys forces them to load. If the process cannot open the
					// private key, the exception is swallowed and the method returns false.
					var publicKey = certificate.PublicKey.Key;
					var privateKey = certificate.PrivateKey.KeyExchangeAlgorithm;
					return true;
				}
				catch { }
			}
			return false;
		}

		/// <summary>
		/// Retrieves the service certificate for encryption purposes.
		/// </summary>
		/// <returns>The framework certificate, or null if not available.</returns>
		public static X509Certificate2 GetFrameworkCertificate()
		{
			// Returns null, never an exception, when the certificate is missing, ambiguous or the
			// store cannot be read.
			return GetServiceCertificate(false);
		}

		/// <summary>
		/// Certificate mode presents the framework certificate as the service identity and
		/// validates client certificates by chain trust. Windows mode refuses anonymous logons,
		/// None adds no behavior, and Federation throws.
		/// </summary>
		public static void CreateServiceCredentials(ServiceDescription descriptor, EndpointSecurityMode securityMode, bool stateFul)
		{
			ServiceCredentials credentials = null;
			if (securityMode == EndpointSecurityMode.Certificate)
			{
				credentials = new ServiceCredentials();
				// Passing true makes a missing certificate abort service setup with
				// CommonException.
				credentials.ServiceCertificate.Certificate = GetServiceCertificate(true);
				credentials.ClientCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
			}
			else if (securityMode == EndpointSecurityMode.Windows)
			{
				credentials = new ServiceCredentials();
				credentials.WindowsAuthentication.AllowAnonymousLogons = false;
			}
			else if (securityMode == EndpointSecurityMode.Federation)
			{
				throw new NotSupportedException("Federation is not supported");
			}

			if (credentials != null)
				descriptor.Behaviors.Add(credentials);
		}

		/// <summary>
		/// Client-side counterpart of CreateServiceCredentials. Certificate presents the framework
		/// certificate and checks the service certificate by chain trust. Windows allows delegation
		/// of the caller's identity, Federation installs default credentials, and None leaves the
		/// endpoint unchanged.
		/// </summary>
		public static void CreateClientCredentials(ServiceEndpoint endpoint, EndpointSecurityMode securityMode, bool stateFullContract)
		{
			ClientCredentials credentials = null;
			if (securityMode == EndpointSecurityMode.Certificate)
			{
				credentials = new ClientCredentials();
				credentials.ClientCertificate.Certificate = GetServiceCertificate(true);
				credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
			}
			else if (securityMode == EndpointSecurityMode.Windows)
			{
				credentials = new ClientCredentials();
				credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Delegation;
			}
			else if (securityMode == EndpointSecurityMode.Federation)
			{
				credentials = new ClientCredentials();
			}

			if (credentials != null)
			{
				// The endpoint behaviors collection holds one instance per type, so any existing
				// ClientCredentials is removed before the configured one is added.
				endpoint.Behaviors.Remove<ClientCredentials>();
				endpoint.Behaviors.Add(credentials);
			}
		}

		/// <summary>
		/// Address headers are attached to the endpoint address, so the tenant and session values
		/// go out with every message sent through a channel built on it. Each value is serialized
		/// as a string with DataContractSerializer in the framework header namespace.
		/// </summary>
		internal static EndpointAddress CreateEndpointAddress(EndpointSecurityMode securityMode, bool stateFul, string uri, ITenantProvider tenantProvider, ISessionProvider sessionProvider)
		{
			var builder = new EndpointAddressBuilder(new EndpointAddress(uri));

			if (stateFul)
			{
				// A missing provider, a null tenant or an empty tenant name all end here in
				// FrameworkSecurityException, before any header is added.
				string tenant = tenantProvider != null && tenantProvider.Tenant != null ? tenantProvider.Tenant.Name : string.Empty;
				if (string.IsNullOrEmpty(tenant))
                {
                    throw new FrameworkSecurityException(typeof(Infrastructure), "Tenant is required when configuring endpoint address for statefull proxy.");
                }
            
                AddressHeader tenantHeader = AddressHeader.CreateAddressHeader(FrameworkTenantHeaderElement, FrameworkHeaderNamespace, tenant, new System.Runtime.Serialization.DataContractSerializer(typeof(string)));
				builder.Headers.Add(tenantHeader);

                // Unlike the tenant, the session id is optional: with no provider or no id, the
                // header is still added, carrying an empty string.
                string sessionId = sessionProvider != null && sessionProvider.SessionId != null ? sessionProvider.SessionId.ToString() : string.Empty;
                AddressHeader sessionHeader = AddressHeader.CreateAddressHeader(FrameworkSessionHeaderElement, FrameworkHeaderNamespace, sessionId, new System.Runtime.Serialization.DataContractSerializer(typeof(string)));
                builder.Headers.Add(sessionHeader);
			}

			// Add specific endpoint identities.
			if (securityMode == EndpointSecurityMode.Certificate)
			{
				// Certificate mode expects the service to identify itself with the same framework
				// certificate, so both ends must hold it.
				builder.Identity = new X509CertificateEndpointIdentity(GetServiceCertificate(true));
			}
			else if (securityMode == EndpointSecurityMode.Windows)
			{
				// Windows mode always expects the DNS identity localhost, whatever host the uri
				// names.
				builder.Identity = new DnsEndpointIdentity("localhost");
			}

			return builder.ToEndpointAddress();
		}

		public static void AddServiceBehaviors(ServiceDescription descriptor, ContractType contract)
		{
			// Configure service behaviors.
			descriptor.Behaviors.Remove<ServiceDebugBehavior>();
            // The existing debug behavior is removed first because the collection holds one
            // instance per type; exception details are then included in faults.
            descriptor.Behaviors.Add(new ServiceDebugBehavior() { IncludeExceptionDetailInFaults = true });
			// Unlike the debug and throttling behaviors, this one is added without removing an
			// existing instance first.
			descriptor.Behaviors.Add(new ExceptionMarshallingBehavior());
			descriptor.Behaviors.Remove<ServiceThrottlingBehavior>();
			// All three throttles are raised to Int32.MaxValue, so WCF puts no limit on concurrent
			// calls, instances or sessions.
			descriptor.Behaviors.Add(new ServiceThrottlingBehavior()
				{
					MaxConcurrentCalls = Int32.MaxValue,
					MaxConcurrentInstances = Int32.MaxValue,
					MaxConcurrentSessions = Int32.MaxValue
				});
		}

		public static void AddClientEndpointBehaviors(ServiceEndpoint endpoint, EndpointSecurityMode securityMode, bool stateFullContract)
		{
			// Configure endpoint behaviors.
			if (securityMode != EndpointSecurityMode.None)
			{
				// Secured modes require messages to be signed but not encrypted.
				endpoint.Contract.ProtectionLevel = ProtectionLevel.Sign;
			}
			else if (stateFullContract)
			{
				// With no security, a stateful contract explicitly drops protection; a stateless
				// unsecured contract keeps whatever level it already had.
				endpoint.Contract.ProtectionLevel = ProtectionLevel.None;
			}
			// The check stops a second marshalling behavior from being added when the endpoint
			// already has one.
			if (!endpoint.Behaviors.Contains(typeof(ExceptionMarshallingBehavior)))
			{
				endpoint.Behaviors.Add(new ExceptionMarshallingBehavior());
			}

            if (stateFullContract)
			{
				// The client never requests impersonation, so operation behaviors on the client
				// contract are left as they are.
				CoerceOperationBehaviors(endpoint, securityMode, false);
			}
		}

		/// <summary>
		/// Server-side counterpart of AddClientEndpointBehaviors. It signs messages for secured
		/// modes, but leaves protection untouched when security is None, and adds no exception
		/// marshalling.
		/// </summary>
		public static void AddServerEndpointBehaviors(ServiceEndpoint endpoint, EndpointSecurityMode securityMode, bool stateFul, bool impersonate)
		{
			if (securityMode != EndpointSecurityMode.None)
			{
				endpoint.Contract.ProtectionLevel = ProtectionLevel.Sign;
			}

			// NOTE: Operation behaviors and the session behavior are used with statefull endpoints.
			if (stateFul)
			{
				// Impersonation is allowed on operations only for Windows mode with impersonate
				// set; SessionEndpointBehavior is added for every stateful endpoint.
				CoerceOperationBehaviors(endpoint, securityMode, impersonate);
				endpoint.EndpointBehaviors.Add(new SessionEndpointBehavior());
			}
		}

		public static ChannelFactory<TContract> CreateApplicationClientFactory<TContract>(bool statefull, EndpointSecurityMode securityMode, string url, int port, ApplicationDescriptor descriptor, string endpoint, ITenantProvider tenantProvider, ISessionProvider sessionProvider)
		{
			// ContractType.Application always yields the http scheme, and transport security never
			// applies; only the message credentials from securityMode protect the traffic.
			return CreateClientFactory<TContract>(statefull, securityMode, url, port, descriptor, endpoint, ContractType.Application, tenantProvider, sessionProvider);
		}

		public static ChannelFactory<TContract> CreateInfrastructureClientFactory<TContract>(EndpointSecurityMode securityMode, string url, int port, ApplicationDescriptor descriptor, string endpoint)
		{
			// Infrastructure proxies are never stateful, so no tenant or session providers are
			// needed and no address headers are added.
			return CreateClientFactory<TContract>(false, securityMode, url, port, descriptor, endpoint, ContractType.Infrastructure, null, null);
		}

		public static ChannelFactory<TContract> CreateClientFactory<TContract>(bool isStatefull, EndpointSecurityMode securityMode, string url, int port, ApplicationDescriptor descriptor, string endpoint, ContractType contractType, ITenantProvider tenantProvider, ISessionProvider sessionProvider)
		{
			// CreateBinding and GetEndpointUrl throw for unsupported combinations before any
			// factory exists. For example, Infrastructure with Windows fails here.
			Binding binding = CreateBinding(contractType, securityMode);
			string uri = GetEndpointUrl(securityMode, url, port, descriptor, endpoint, contractType);
			var factory = new ChannelFactory<TContract>(binding, CreateEndpointAddress(securityMode, isStatefull, uri, tenantProvider, sessionProvider));
			// Behaviors and credentials are applied to the factory's own endpoint after
			// construction, so they act on the address and binding chosen above.
			AddClientEndpointBehaviors(factory.Endpoint, securityMode, isStatefull);
			CreateClientCredentials(factory.Endpoint, securityMode, isStatefull);
			return factory;
		}

		public static void ChangeTimeout(int connectionTimeout, int longOperationTimeout)
		{
			// All three checks run before either value changes, so a rejected call leaves both
			// timeouts as they were. Example: ChangeTimeout(600, 300) fails because 300 is smaller
			// than 600.
			ArgumentValidator.IsGreaterThan("connectionTimeout", connectionTimeout, 0);
			ArgumentValidator.IsGreaterThan("longOperationTimeout", longOperationTimeout, 0);
			ArgumentValidator.IsGreaterThanOrEqual("longOperationTimeout", longOperationTimeout, connectionTimeout);
			// Only bindings created after this call pick up the new values; bindings and factories
			// that already exist keep their timeouts.
			ConnectionTimeout = connectionTimeout;
			LongOperationTimeout = longOperationTimeout;
		}

        /// <summary>
        /// Updates the global ServicePointManager connection settings.
        /// Under the typical HTTP model where the number of possible connections between a client and server is two,
        /// HTTP KeepAlive (that is, HTTP 1.1) become useful because it ensures that both connections are kept very busy.
        /// Namely, having one call and one callback go over the same TCP connection increases the throughput of the session.
        /// This is both the simplest configuration and in most scenarios the more efficient and reliable one.
        /// </summary>
        /// <param name="concurrency">Default connection limit.</param>
        /// <param name="logAction">Optional action receiving the resulting configuration.</param>
        public static void UpdateServicePointManagerConfiguration(int concurrency, Action<string> logAction = null)
        {
            // NOTE: DefaultConnectionLimit does NOT ensure sockets are ACTUALLY closed
            ServicePointManager.DefaultConnectionLimit = concurrency;
            // 100 seconds expressed in milliseconds, that is 100000.
            ServicePointManager.MaxServicePointIdleTime = (int)TimeSpan.FromSeconds(100).TotalMilliseconds;
            ServicePointManager.MaxServicePoints = 0; //0 for unlimited
            ServicePointManager.UseNagleAlgorithm = false; //for fast transmission of small packets in a high throughput scenario

            // These settings apply to the whole process; the callback only reports the values now
            // in effect.
            if (logAction != null)
                logAction(string.Format("Updated ServicePointManager configuration: DefaultConnectionLimit - '{0}', MaxServicePointIdleTime - '{1}ms', MaxServicePoints - '{2}', UseNagleAlgorithm - '{3}'", ServicePointManager.DefaultConnectionLimit, ServicePointManager.MaxServicePointIdleTime, ServicePointManager.MaxServicePoints == 0 ? "unlimited" : ServicePointManager.MaxServicePoints.ToString(), ServicePointManager.UseNagleAlgorithm));
        }

		#region Helper methods

		/// <summary>
		/// Determines whether the specified contract is secured (https) or insecured (http).
		/// </summary>
		/// <param name="contract">Contract type.</param>
		/// <returns>
		/// 	<c>true</c> if the specified contract is secured; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsSecured(ContractType contract)
		{
			// Unknown contract types throw here. That also makes GetUrlScheme, GetEndpointUrl,
			// GetListenerUrl and the non-federated branches of CreateBinding reject them.
			switch (contract)
			{
				case ContractType.Application:
				case ContractType.Infrastructure:
					return false;

				case ContractType.ApplicationSecure:
				case ContractType.Api:
					return true;
			}

			throw new CommonException(
				typeof(Infrastructure),
				CommonErrorCode.NotSupported,
				"Contract type '{0}' is not supported");
		}

		/// <summary>
		/// Create an initial URI from scheme, server, port, and application name.
		/// </summary>
		/// <param name="scheme">URI Scheme.</param>
		/// <param name="server">Server address.</param>
		/// <param name="port">Port number.</param>
		/// <returns>URI starting part gathered from arguments.</returns>
		private static StringBuilder GetUriBuilder(string scheme, string server, int port)
		{
			StringBuilder builder = new StringBuilder();
            
			string hostName = server;
            int position = server.IndexOf("://", StringComparison.InvariantCultureIgnoreCase);
            
			if (position > 0)
            {
                hostName = server.Substring(position + 3);
            }
            
			string hostPath = null;
            position = hostName.IndexOf("/", StringComparison.InvariantCultureIgnoreCase);
            
			if (position > 0)
            {
                hostPath = hostName.Substring(position + 1);
                hostName = hostName.Substring(0, position);
            }

			builder.Append(scheme);
			builder.Append("://");
			builder.Append(hostName);
			
			// A port of zero or less is left out, so the scheme's default port applies.
			if (port > 0)
			{
				builder.Append(":");
				builder.Append(port);
			}
            
			if (!string.IsNullOrEmpty(hostPath))
			{
				builder.Append("/");
				builder.Append(hostPath);
			}

			// Always ends with '/', so callers can append path segments directly.
			if (builder[builder.Length - 1] != '/')
				builder.Append("/");
            
			return builder;
		}

        private static Binding CreateWsBinding(MessageCredentialType security, bool isSecured)
		{
			// Timeouts come from ConnectionTimeout at the moment of creation. The settings allow
			// cookies, use the default proxy even for local addresses, and use UTF-8 text
			// encoding.
			WSHttpBinding result = new WSHttpBinding
				{
					AllowCookies = true,
					BypassProxyOnLocal = false,
					TransactionFlow = false,
					MessageEncoding = WSMessageEncoding.Text,
					TextEncoding = Encoding.UTF8,
					UseDefaultWebProxy = true,
					HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
					MaxReceivedMessageSize = Int32.MaxValue,
					ReceiveTimeout = new TimeSpan(0, 0, ConnectionTimeout),
					SendTimeout = new TimeSpan(0, 0, ConnectionTimeout)
				};
			
			result.ReliableSession.Enabled = false; // Infrastructure uses iteration service through session and doesn't work here with enabled reliable session.

			// A credential type always selects message security, which negotiates the service
			// credential and sets up a security context. Otherwise isSecured chooses between https
			// transport with no client credential and no security at all.
			if (security != MessageCredentialType.None)
			{
				// This means that we're using our auth.
				result.Security.Mode = SecurityMode.Message;
				result.Security.Message.NegotiateServiceCredential = true;
				result.Security.Message.ClientCredentialType = security;
				result.Security.Message.EstablishSecurityContext = true;
            }
			else if (isSecured)
			{
				result.Security.Mode = SecurityMode.Transport;
				result.Security.Transport.Realm = string.Empty;
                result.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
			}
			else
			{
				result.Security.Mode = SecurityMode.None;
			}

            // Buffer, message size and reader quotas are all raised to Int32.MaxValue, so none of
            // them caps message size, nesting depth or string length.
            result.MaxBufferPoolSize = Int32.MaxValue;
            result.MaxReceivedMessageSize = Int32.MaxValue;
            result.ReaderQuotas = new XmlDictionaryReaderQuotas()
            {
                MaxStringContentLength = Int32.MaxValue,
                MaxArrayLength = Int32.MaxValue,
                MaxBytesPerRead = Int32.MaxValue,
                MaxDepth = Int32.MaxValue,
                MaxNameTableCharCount = Int32.MaxValue,
            };
            
			return result;
		}

		private static Binding CreateWebBinding(HttpClientCredentialType security)
		{
			// Unlike CreateWsBinding, no mode maps to plain http here: transport security is
			// always switched on below.
			WebHttpBinding result = new WebHttpBinding
				{
					AllowCookies = true,
					CrossDomainScriptAccessEnabled = false,
					BypassProxyOnLocal = false,
					UseDefaultWebProxy = true,
					HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
					MaxReceivedMessageSize = Int32.MaxValue,
					ReceiveTimeout = new TimeSpan(0, 0, ConnectionTimeout),
					SendTimeout = new TimeSpan(0, 0, ConnectionTimeout)
				};

			result.Security.Mode = WebHttpSecurityMode.Transport;
			result.Security.Transport.ClientCredentialType = security;

            result.MaxBufferPoolSize = Int32.MaxValue;
            result.MaxReceivedMessageSize = Int32.MaxValue;
            result.ReaderQuotas = new XmlDictionaryReaderQuotas()
            {
                MaxStringContentLength = Int32.MaxValue,
                MaxArrayLength = Int32.MaxValue,
                MaxBytesPerRead = Int32.MaxValue,
                MaxDepth = Int32.MaxValue,
                MaxNameTableCharCount = Int32.MaxValue,
            };

            return result;
		}

        /// <summary>
        /// A TCP binding for local window services (namely service list)
        /// </summary>
        /// <param name="security">Message credential type.</param>
		private static Binding CreateTcpBinding(MessageCredentialType security)
		{
			// Only the receive timeout is taken from ConnectionTimeout; the send timeout keeps the
			// binding's default.
			NetTcpBinding result = new NetTcpBinding
			{
				TransactionFlow = false,
				HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
				MaxReceivedMessageSize = Int32.MaxValue,
				ReceiveTimeout = new TimeSpan(0, 0, ConnectionTimeout),
            };

			result.ReliableSession.Enabled = false; // Infrastructure uses iteration service through session and doesn't work here with enabled reliable session.

			result.Security.Mode = SecurityMode.None;
			result.Security.Message.ClientCredentialType = security;

            result.MaxBufferPoolSize = Int32.MaxValue;
            result.MaxReceivedMessageSize = Int32.MaxValue;
            result.ReaderQuotas = new XmlDictionaryReaderQuotas()
            {
                MaxStringContentLength = Int32.MaxValue,
                MaxArrayLength = Int32.MaxValue,
                MaxBytesPerRead = Int32.MaxValue,
                MaxDepth = Int32.MaxValue,
                MaxNameTableCharCount = Int32.MaxValue,
            };

			return result;
		}

		private static Binding CreateFederationBinding()
		{
			// Always throws, so the Federation branch of CreateBinding never returns a binding.
			throw new NotSupportedException("Federation is not supported");
		}

		private static X509Certificate2 GetServiceCertificate(bool throwError)
		{
			try
			{
				// Searches the local machine's personal store for subject names containing
				// CertificateName. Because validOnly is true, expired or untrusted certificates
				// are not matched.
				X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
				store.Open(OpenFlags.ReadOnly);

				X509Certificate2Collection certificates = store.Certificates.Find(X509FindType.FindBySubjectName, CertificateName, true);

				// Exactly one match is required. Zero or several become an exception, which is
				// then either wrapped in CommonException or swallowed to return null, depending on
				// throwError.
				if (certificates.Count == 0)
				{
					throw new InvalidOperationException("No certificate matches the framework certificate.");
				}

				if (certificates.Count > 1)
				{
					throw new InvalidOperationException("Multiple certificates matches the framework certificate.");
				}

				return certificates[0];
			}
			catch (Exception ex)
			{
				// Store failures, such as denied access, take the same path as a failed match.
				if (throwError)
				{
					throw new CommonException(typeof(Infrastructure), ex, "BI Service certificate not available in certificate store.");
				}
			}

			return null;
		}

		private static void CoerceOperationBehaviors(ServiceEndpoint endpoint, EndpointSecurityMode securityMode, bool impersonate)
		{
			// Every operation is visited, but only Windows mode with impersonate set changes
			// anything.
			foreach (OperationDescription operation in endpoint.Contract.Operations)
			{
				if (securityMode == EndpointSecurityMode.Windows)
				{
					if (impersonate)
					{
						OperationBehaviorAttribute behavior = operation.Behaviors.Find<OperationBehaviorAttribute>();
						// The operation's existing OperationBehaviorAttribute is reused, or a new
						// one is created, so the setting also reaches operations that declare
						// none.
						if (behavior == null)
						{
							behavior = new OperationBehaviorAttribute();
							operation.Behaviors.Add(behavior);
						}
						// Need this for windows auth.
						behavior.Impersonation = ImpersonationOption.Allowed;
					}
				}
			}
		}
		#endregion
	}
}
