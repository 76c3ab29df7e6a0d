using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security;
using ZalneZa.Common.Security.OAuth1;
using ZalneZa.Common.Security.OAuth2;
using ZalneZa.Common.Validation;
using ZalneZa.Service.Common.Behaviors;
using ZalneZa.Service.Common.Profiles;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace ZalneZa.Service.Common.Proxy
{
	/// <summary>
	/// Encapsulates base client proxy of BI Core Service API gateway.
	/// </summary>
	/// <typeparam name="TContract">WCF contract type.</typeparam>
	public abstract class ServiceApiProxy<TContract> : StateFullServiceProxy<TContract>
		where TContract : class, IApplicationStateFullContract
	{
		/// <summary>
		/// Exactly one pair of these fields is set, according to the constructor used: the cloud
		/// profile and authentication, or the farm profile and security.
		/// </summary>
		private CloudConnectionProfile _cloudProfile;
		private OAuth2Authentication _authentication;
		private FarmConnectionProfile _farmProfile;
		private OAuth1Security _security;

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceApiProxy{TContract}"/> class.
		/// </summary>
		/// <param name="factory">Proxy factory.</param>
		/// <param name="remoteService">Remote application.</param>
		/// <param name="contractName">Service contract name.</param>
		/// <param name="keepSessionAlive">Value indicating whether to force re-opening session at constant intervals.</param>
		/// <exception cref="ArgumentNullException">Parameter is not defined.</exception>
		protected ServiceApiProxy(
			IServiceFactory factory,
			ApplicationRealm remoteService,
			string contractName,
			bool keepSessionAlive)
			: base(factory, remoteService, contractName, useWorkers: false, keepSessionAlive: keepSessionAlive)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceApiProxy{TContract}"/> class. A connection profile shall be provided.
		/// </summary>
		/// <param name="profile">Connection profile with new connection settings.</param>
		/// <param name="factory">Proxy factory.</param>
		/// <param name="remoteService">Remote application.</param>
		/// <param name="contractName">Service contract name.</param>
		/// <param name="keepSessionAlive">Value indicating whether to force re-opening session at constant intervals.</param>
		/// <exception cref="ArgumentNullException">Parameter is not defined.</exception>
		protected ServiceApiProxy(
			FarmConnectionProfile profile,
			IServiceFactory factory,
			ApplicationRealm remoteService,
			string contractName,
			bool keepSessionAlive)
			: base(factory, remoteService, contractName, useWorkers: false, keepSessionAlive: keepSessionAlive)
		{
			// Make sure parameters are defined.
			ArgumentValidator.IsNotNull("profile", profile);

			_farmProfile = profile;

			// Farm calls are signed with OAuth1 HMAC-SHA1 using the profile's security keys, which
			// are fixed at construction.
			_security = new OAuth1Security(_farmProfile.SecurityKeys, SignatureMethod.HmacSha1);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceApiProxy{TContract}"/> class. A connection profile shall be provided.
		/// </summary>
		/// <param name="profile">Connection profile with new connection settings.</param>
		/// <param name="authentication">OAuth2 authentication.</param>
		/// <param name="provider">Tenant context.</param>
		/// <param name="remoteService">Remote application.</param>
		/// <param name="contractName">Service contract name.</param>
		/// <param name="keepSessionAlive">Value indicating whether to force re-opening session at constant intervals.</param>
		/// <exception cref="ArgumentNullException">Parameter is not defined.</exception>
		protected ServiceApiProxy(
			CloudConnectionProfile profile,
			OAuth2Authentication authentication,
			IFrameworkBehaviorProvider provider,
			ApplicationRealm remoteService,
			string contractName,
			bool keepSessionAlive)
			: base(new CloudServiceFactory(profile, provider), remoteService, contractName, useWorkers: false, keepSessionAlive: keepSessionAlive)
		{
			// Make sure parameters are defined.
			ArgumentValidator.IsNotNull("profile", profile);
			// The cloud constructor passes the profile to CloudServiceFactory in the base call,
			// before these checks run.
			ArgumentValidator.IsNotNull("authentication", authentication);

			_cloudProfile = profile;
			_authentication = authentication;
		}

		#region ServiceProxy<TContract> Members

		/// <summary>
		/// Creates <see cref="Binding"/> instance for the specified type of the proxy and the security mode.
		/// </summary>
		/// <param name="securityMode">Endpoint security mode.</param>
		/// <returns>
		/// The binding instance.
		/// </returns>
		/// <exception cref="ArgumentException">Binding type is not supported.</exception>
		protected sealed override Binding CreateBinding(EndpointSecurityMode securityMode)
		{
			return Infrastructure.CreateBinding(ContractType.Api, securityMode);
		}

		/// <summary>
		/// Configures created WCF channel factory.
		/// </summary>
		/// <param name="factory">Created WCF channel factory of the target type of the proxy.</param>
		/// <param name="securityMode">Endpoint security mode.</param>
		protected sealed override void ConfigureChannelFactory(ChannelFactory<TContract> factory, EndpointSecurityMode securityMode)
		{
			base.ConfigureChannelFactory(factory, securityMode);

			// Cloud settings take precedence over farm settings; exactly one signing behavior is
			// added after the stateful behaviors from the base class.
			if (_cloudProfile != null && _authentication != null)
			{
				factory.Endpoint.Behaviors.Add(new OAuth2SecurityBehavior(_authentication));
				return;
			}

			// With the first constructor neither profile is set, so no signing behavior is added.
			if (_farmProfile != null)
			{
				factory.Endpoint.Behaviors.Add(new OAuth1SecurityBehavior(_security));
			}
		}

		/// <summary>
		/// Creates <see cref="EndpointAddress"/> instance for the specified type, security mode and endpoint URI.
		/// </summary>
		/// <param name="securityMode">Endpoint security mode.</param>
		/// <param name="uri">Full URI of endpoint address.</param>
		/// <returns>
		/// The endpoint address instance.
		/// </returns>
		protected sealed override EndpointAddress CreateEndpoint(EndpointSecurityMode securityMode, string uri)
		{
			return Infrastructure.CreateEndpointAddress(securityMode, true, uri, this.Factory, this);
		}

		#endregion

		#region Nested Types

		/// <summary>
		/// Factory for cloud gateways: it reports a single tenant, no host service, an empty
		/// instance id and a single gateway URL, and it passes behavior creation on to the supplied
		/// provider.
		/// </summary>
		private class CloudServiceFactory : IServiceFactory, ITenantProvider, IFrameworkBehaviorProvider
		{
			private IFrameworkBehaviorProvider _provider;
			private CloudConnectionProfile _profile;

			public CloudServiceFactory(CloudConnectionProfile profile, IFrameworkBehaviorProvider provider)
			{
				_provider = provider;
				_profile = profile;
			}

			#region ITenantProvider Members

			public Tenant Tenant
			{
				get
				{
					return Tenant.Single;
				}
			}

			public Tenant SystemTenant
			{
				get
				{
					return Tenant.Single;
				}
			}

			public ApplicationDescriptor HostService
			{
				get
				{
					return null;
				}
			}

			public ObjectId ServiceInstanceId
			{
				get
				{
					return ObjectId.Empty;
				}
			}

			#endregion

			#region IFrameworkBehaviorProvider Members

			/// <summary>
			/// Creates framework specific behavior for the BI client proxy infrastructure.
			/// </summary>
			/// <param name="parameters">Framework behavior parameters.</param>
			/// <returns>
			/// Endpoint behavior.
			/// </returns>
			public IEndpointBehavior CreateBehavior(FrameworkBehaviorParameters parameters)
			{
				return _provider.CreateBehavior(parameters);
			}

			public EndpointSecurityMode GetServiceSecurityMode(ApplicationRealm service)
			{
				// The security mode is always None here; calls are signed by the OAuth2 behavior
				// instead of by WCF message security.
				return EndpointSecurityMode.None;
			}

			public IEnumerable<string> GetServiceUrls(ApplicationRealm service, string endpoint, bool useWorkers)
			{
				// For a gateway URL whose path is "/x", the host part becomes host + "/x/" + "BI".
				// The trailing slash is added only when the path lacks one.
				string serviceUrl = Infrastructure.GetEndpointUrl(EndpointSecurityMode.Federation,
					string.Format("{0}{1}{2}", _profile.GatewayUrl.Host, _profile.GatewayUrl.AbsolutePath.EnsureLastCharacter('/'), "BI"),
					_profile.GatewayUrl.Port,
					null,
					endpoint,
					ContractType.Api);
				var urls = new[] { serviceUrl };
				return urls;
			}

			#endregion
		}

		#endregion
	}
}
