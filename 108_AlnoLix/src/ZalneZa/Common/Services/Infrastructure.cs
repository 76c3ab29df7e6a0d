/*
 * Builds the WCF addresses, bindings and credentials that the framework's services and clients
 * share, chosen by EndpointSecurityMode. Endpoint URLs start from GetUriBuilder, which combines
 * scheme, server and port, with the scheme picked by GetUrlScheme; a root path is then added for
 * each contract type. The binding factories return a plain WSHttpBinding, a CustomBinding built
 * from one, or a federation binding. The certificate and federation paths both load the single
 * framework certificate from the local machine store. The static FederatedSecurity descriptor must
 * be set before any federation binding or federated service credentials are created, or those
 * calls throw.
 */
using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;

using System.ServiceModel;
using System.Xml;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Security.Tokens;
using System.Web;
using Microsoft.IdentityModel.Configuration;
using Microsoft.IdentityModel.Tokens;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Ifs;

namespace ZalneZa.Common.Services
{
	/// <summary>
	/// Holds no instance state: every member is static and shared across the process, including
	/// FederatedSecurity.
	/// </summary>
	public sealed class Infrastructure
	{
		#region Constants

		public const int Version = 1;				// When the version is changed also update the one in "ApplicationsManager.cs" and "CloudFileStorage.cs".
		/// <summary>
		/// Root path segment under which every service address sits; the infrastructure and testing
		/// roots below are built from it, so changing it moves all three.
		/// </summary>
		public const string ServiceRootUri = "BI";
		public const string InfrastructureRootUri = ServiceRootUri + "/Infrastructure";
		public const string ServiceTestingRootUri = ServiceRootUri + "/Testing";

		/// <summary>
		/// Subject name that GetServiceCertificate looks up in the LocalMachine personal store;
		/// exactly one valid match must exist.
		/// </summary>
		public const string CertificateName = "BIFrameworkCertificate";
		public const string FrameworkMessageHeader = "BIFrameworkInfrastructure";
		public const string FrameworkTenantHeaderElement = "Tenant";

		#endregion

		#region Public Properties

		/// <summary>
		/// Shared federation settings read by CreateServiceCredentials and CreateFederationBinding;
		/// both throw CommonException while this is null.
		/// </summary>
		public static IfsDescriptor FederatedSecurity { get; set; }

		#endregion

		#region Public Method

		/// <summary>
		/// Federation endpoints get https because the federation binding uses
		/// TransportWithMessageCredential; every other mode uses plain http.
		/// </summary>
		public static string GetUrlScheme(EndpointSecurityMode mode)
		{
			return (mode == EndpointSecurityMode.Federation ? Uri.UriSchemeHttps : Uri.UriSchemeHttp);
		}

		public static string GetEndpointUrl(EndpointSecurityMode security, string server, int port, ApplicationDescriptor service, string endpoint, ContractType contractType)
		{
			StringBuilder uriBuilder = GetUriBuilder(GetUrlScheme(security), server, port);
			switch(contractType)
			{
				case ContractType.Infrastructure:
					uriBuilder.Append(InfrastructureRootUri);
					break;
				case ContractType.Testing:
					uriBuilder.Append(ServiceTestingRootUri);
					break;
				case ContractType.Application:
					if(server.IndexOf('/') == -1)
					{
						uriBuilder.Append(ServiceRootUri);
						uriBuilder.Append("/");
						uriBuilder.Append(service.ServiceName);
					}
					break;
				default:
					throw new CommonException(typeof(Infrastructure), 26, "Contract type '{0}' is not supported. Server = '{1}', Port = '{2}', Service = '{3}', Endpoint = '{4}'.", contractType, server, port, service, endpoint);
			}

			// The infrastructure, testing and service roots end without a slash, while the bare
			// builder from GetUriBuilder already ends with one, so the separator is added only
			// when it is missing, which avoids a doubled slash.
			if(uriBuilder[uriBuilder.Length -1] != '/')
			{
				uriBuilder.Append("/");
			}
			
			uriBuilder.Append(endpoint);

			return uriBuilder.ToString();
		}

		/// <summary>
		/// Path replaces whatever path GetUriBuilder put after the port, including one taken from a
		/// server value containing '/'; the result is passed through System.Uri before being
		/// returned.
		/// </summary>
		public static string GetEndpointUrl(string scheme, string server, int port, string path)
		{
			var builder = new UriBuilder(GetUriBuilder(scheme, server, port).ToString()) { Path = path};

			return builder.Uri.ToString();
		}

		public static string GetListenerUri(EndpointSecurityMode security, string server, int port)
		{
			StringBuilder uriBuilder = GetUriBuilder(GetUrlScheme(security), server, port);
			return uriBuilder.ToString();
		}

		/// <summary>
		/// Infrastructure endpoints accept only no security or certificate message security, both
		/// without reliable sessions. Windows and federation are rejected, and an unlisted enum
		/// value returns null instead of throwing.
		/// </summary>
		public static Binding CreateInfrastructureBinding(EndpointSecurityMode securityMode)
		{
			switch(securityMode)
			{
				case EndpointSecurityMode.None:
					return CreateWsBinding(false);
				
				case EndpointSecurityMode.Certificate:
					return CreateWsBinding(false, MessageCredentialType.Certificate);

				case EndpointSecurityMode.Windows:
					throw new CommonException(typeof(Infrastructure), "Windows security is not allowed for infrastructure endpoints.");

				case EndpointSecurityMode.Federation:
					throw new CommonException(typeof(Infrastructure), "Federated security is not allowed for infrastructure endpoints.");

				default:
					return null;
			}
		}

		/// <summary>
		/// A stateful endpoint without security still goes through CreateCustomBinding, so that a
		/// client can receive the tenant binding element. Certificate mode always uses the custom
		/// binding, Windows uses WSHttpBinding with Windows message credentials, and federation
		/// requires FederatedSecurity to be set. Unlisted modes return null.
		/// </summary>
		public static Binding CreateApplicationBinding(bool stateFul, EndpointSecurityMode securityMode, bool isService = true, ITenantProvider tenantProvider = null)
		{
			switch(securityMode)
			{
				case EndpointSecurityMode.None:
					return (stateFul ? CreateCustomBinding(true, securityMode, isService, tenantProvider) : CreateWsBinding(false));
				
				case EndpointSecurityMode.Certificate:
					return CreateCustomBinding(stateFul, securityMode, isService, tenantProvider);

				case EndpointSecurityMode.Windows:
					return CreateWsBinding(stateFul, MessageCredentialType.Windows);

				case EndpointSecurityMode.Federation:
					return CreateFederationBinding();

				default:
					return null;
			}
		}

		/// <summary>
		/// Probes the store without throwing: a store error, no match or several matches all give
		/// false.
		/// </summary>
		public static bool IsFrameworkCertificateAvailable()
		{
			return GetServiceCertificate(false) != null;
		}

		public static X509Certificate2 GetFrameworkCertificate()
		{
			return GetServiceCertificate(false);
		}

		/// <summary>
		/// Adds a credentials behavior to the service description for certificate or federation
		/// mode and leaves the description unchanged for other modes. Both branches need the
		/// framework certificate and throw CommonException when it cannot be found exactly once.
		/// </summary>
		public static void CreateServiceCredentials(ServiceDescription descriptor, EndpointSecurityMode securityMode)
		{
			ServiceCredentials credentials = null;
			
			if(securityMode == EndpointSecurityMode.Certificate)
			{
				credentials = new ServiceCredentials();
				credentials.ServiceCertificate.Certificate = GetServiceCertificate(true);
				// The service presents the framework certificate, and client certificates must
				// chain to a trusted root.
				credentials.ClientCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
			}
			else if(securityMode == EndpointSecurityMode.Federation)
			{
				if(FederatedSecurity == null)
				{
					throw new CommonException(typeof(Infrastructure), "There is no federated security configured.");
				}

				var configuration = new ServiceConfiguration();
				configuration.AudienceRestriction.AllowedAudienceUris.Add(new Uri("https://localhost:8801/BI/ApplicationsWorker/Tests"));
				configuration.AudienceRestriction.AllowedAudienceUris.Add(new Uri("https://localhost:8811/BI/ApplicationsWorker/Tests"));
				configuration.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
				configuration.ServiceCertificate = GetServiceCertificate(true);

				// Issued tokens are accepted only from the issuer registered here, keyed by
				// FederatedSecurity.TokenIssuerCertificate and named by its issuer URL.
				var issuers = new ConfigurationBasedIssuerNameRegistry();
				issuers.AddTrustedIssuer(FederatedSecurity.TokenIssuerCertificate, FederatedSecurity.TokenIssuerUrl);
				configuration.IssuerNameRegistry = issuers;

				credentials = new FederatedServiceCredentials(configuration);
				credentials.IssuedTokenAuthentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
			}

			if(credentials != null)
			{
				descriptor.Behaviors.Add(credentials);
			}
		}

		/// <summary>
		/// In federation mode an empty ClientCredentials is installed, and tokens are obtained
		/// through the federation binding's issuer settings. None and Windows modes leave the
		/// endpoint's behaviors untouched.
		/// </summary>
		public static void CreateClientCredentials(ServiceEndpoint endpoint, EndpointSecurityMode securityMode)
		{
			ClientCredentials credentials = null;

			if(securityMode == EndpointSecurityMode.Certificate)
			{
				credentials = new ClientCredentials();
				credentials.ClientCertificate.Certificate = GetServiceCertificate(true);
				credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
			}
			else if(securityMode == EndpointSecurityMode.Federation)
			{
				credentials = new ClientCredentials();
			}

			if(credentials != null)
			{
				// An endpoint can hold only one behavior of a given type, and ClientBase adds a
				// ClientCredentials by default, so the existing one is removed before the new one
				// is added.
				endpoint.Behaviors.Remove<ClientCredentials>();
				endpoint.Behaviors.Add(credentials);
			}
		}

		/// <summary>
		/// Each behavior type is added only if it is absent, so calling this twice on one
		/// description still leaves a single instance of each.
		/// </summary>
		public static void AddServiceBehaviors(ServiceDescription descriptor)
		{
			if(!descriptor.Behaviors.Contains(typeof(ServiceDebugBehavior)))
			{
				descriptor.Behaviors.Add(new ServiceDebugBehavior { IncludeExceptionDetailInFaults = true });
			}

			if(!descriptor.Behaviors.Contains(typeof(ExceptionMarshallingBehavior)))
			{
				descriptor.Behaviors.Add(new ExceptionMarshallingBehavior());
			}
		}

		public static void AddEndpointBehaviors(ServiceEndpoint endpoint)
		{
			if(!endpoint.Behaviors.Contains(typeof(ExceptionMarshallingBehavior)))
			{
				endpoint.Behaviors.Add(new ExceptionMarshallingBehavior());
			}
		}

		#endregion

		#region Private Methods

		private static StringBuilder GetUriBuilder(string scheme, string server, int port)
		{
			var builder = new StringBuilder();
			builder.Append(scheme);
			builder.Append("://");

			int index = server.IndexOf('/');
			builder.Append((index > 0) ? server.Substring(0, index) : server);

			if(port > 0)
			{
				builder.Append(":");
				builder.Append(port);
			}

			if(index > 0)
			{
				builder.Append(server.Substring(index));
			}

			if(builder[builder.Length - 1] != '/')
			{
				builder.Append("/");
			}

			return builder;
		}

		/// <summary>
		/// Base HTTP binding for every non-federated mode. Size limits and reader quotas are raised
		/// to Int32.MaxValue so large messages are not rejected by the WCF defaults, and message
		/// security is turned on only when a client credential type is given.
		/// </summary>
		private static WSHttpBinding CreateWsBinding(bool allowSession, MessageCredentialType security = MessageCredentialType.None)
		{
			var binding =
				new WSHttpBinding
					{
						AllowCookies = true,
						BypassProxyOnLocal = false,
						TransactionFlow = false,
						MessageEncoding = WSMessageEncoding.Text,
						TextEncoding = System.Text.Encoding.UTF8,
						UseDefaultWebProxy = true,
						HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
						MaxReceivedMessageSize = Int32.MaxValue
					};

			binding.ReliableSession.Enabled = allowSession;

			binding.Security.Mode = ((security == MessageCredentialType.None) ? SecurityMode.None : SecurityMode.Message);
			binding.Security.Transport.Realm = string.Empty;
			binding.Security.Message.NegotiateServiceCredential = true;
			binding.Security.Message.ClientCredentialType = security;

			binding.MaxBufferPoolSize = Int32.MaxValue;
			binding.MaxReceivedMessageSize = Int32.MaxValue;
			binding.ReaderQuotas = new XmlDictionaryReaderQuotas { MaxStringContentLength = Int32.MaxValue, MaxArrayLength = Int32.MaxValue, MaxBytesPerRead = Int32.MaxValue, MaxDepth = Int32.MaxValue, MaxNameTableCharCount = Int32.MaxValue };
			
			return binding;
		}

		/// <summary>
		/// Turns a WSHttpBinding into its binding elements so they can be edited. Only None and
		/// Certificate are accepted, matching the two credential types it can request from
		/// CreateWsBinding.
		/// </summary>
		private static Binding CreateCustomBinding(bool allowSession, EndpointSecurityMode securityMode, bool isService, ITenantProvider tenantProvider)
		{
			if(securityMode != EndpointSecurityMode.None && securityMode != EndpointSecurityMode.Certificate)
			{
				throw new CommonException(typeof(Infrastructure), string.Format("Security Mode '{0}' not supported.", securityMode));
			}

			WSHttpBinding binding = CreateWsBinding(allowSession, securityMode == EndpointSecurityMode.None ? MessageCredentialType.None : MessageCredentialType.Certificate);
			BindingElementCollection bindings = binding.CreateBindingElements();

			// This element exists only when message security is on, so with no security this step
			// is skipped; the X509 protection token is set never to be included in messages.
			var security = bindings.Find<SymmetricSecurityBindingElement>();
			if(security != null)
			{
				security.ProtectionTokenParameters = new X509SecurityTokenParameters
																{ InclusionMode = System.ServiceModel.Security.Tokens.SecurityTokenInclusionMode.Never };
			}

			if(!isService)
			{
				if(allowSession && bindings.Count > 0)
				{
					if(tenantProvider == null)
					{
						throw new CommonException(typeof(Infrastructure), "Tenant Provider cannot be null.");
					}

					// The tenant element is inserted at Count - 1 so that it sits just above the
					// transport element, which must stay last in a custom binding. It is added
					// only for sessionful client bindings, which is why those require a tenant
					// provider.
					bindings.Insert(bindings.Count - 1, new ClientBindingElement(tenantProvider));
				}
			}

			return new CustomBinding(bindings);
		}

		/// <summary>
		/// Uses transport security with message credentials, which is why GetUrlScheme returns
		/// https for federation. The issuer's metadata address comes from FederatedSecurity.
		/// </summary>
		private static WS2007FederationHttpBinding CreateFederationBinding()
		{
			if(FederatedSecurity == null)
			{
				throw new CommonException(typeof(Infrastructure), "There is no federated security configured.");
			}

			var binding = 
				new WS2007FederationHttpBinding
                {
                    BypassProxyOnLocal = false,
                    TransactionFlow = false,
                    MessageEncoding = WSMessageEncoding.Text,
                    TextEncoding = System.Text.Encoding.UTF8,
                    UseDefaultWebProxy = true,
                    HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                    MaxReceivedMessageSize = Int32.MaxValue,
                };

			binding.Security.Mode = WSFederationHttpSecurityMode.TransportWithMessageCredential;
			binding.Security.Message.IssuerMetadataAddress = new EndpointAddress(FederatedSecurity.TokenIssuerMetadataUrl);

			return binding;
		}

		/// <summary>
		/// Opens LocalMachine\My read-only and searches for valid certificates whose subject
		/// matches CertificateName; validOnly true excludes certificates that fail validation. Zero
		/// or several matches, or any store error, raise an exception. It is wrapped in
		/// CommonException when throwError is set and otherwise becomes a null result.
		/// </summary>
		private static X509Certificate2 GetServiceCertificate(bool throwError)
		{
			try
			{
				var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
				store.Open(OpenFlags.ReadOnly);

				X509Certificate2Collection certificates = store.Certificates.Find(X509FindType.FindBySubjectName, CertificateName, true);
				if(certificates.Count == 0)
				{
					throw new InvalidOperationException("No certificate matches the framework certificate.");
				}
				if(certificates.Count > 1)
				{
					throw new InvalidOperationException("Multiple certificates matches the framework certificate.");
				}

				return certificates[0];
			}
			catch(Exception error)
			{
				if(throwError)
				{
					throw new CommonException(typeof(Infrastructure), error, "BI Service certificate not available in certificate store.");
				}
			}

			return null;
		}
		#endregion
	}
}
