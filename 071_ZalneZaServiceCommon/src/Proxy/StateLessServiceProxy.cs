using ZalneZa.Common;
using ZalneZa.Service.Common.Behaviors;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace ZalneZa.Service.Common.Proxy
{
	/// <summary>
	/// Base client proxy of state-less BI services.
	/// </summary>
	/// <typeparam name="TContract">WCF contract type.</typeparam>
	public abstract class StateLessServiceProxy<TContract> : ServiceProxy<TContract>
		where TContract : class, IApplicationContract
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StateLessServiceProxy{TContract}"/> class.
		/// </summary>
		/// <param name="factory">Proxy factory.</param>
		/// <param name="remoteService">Remote application.</param>
		/// <exception cref="ArgumentNullException">Parameter is not defined.</exception>
		/// <param name="contractName">Service contract name.</param>
		/// <param name="useWorkers">Value indicating whether to use workers.</param>
		protected StateLessServiceProxy(
			IServiceFactory factory,
			ApplicationRealm remoteService,
			string contractName,
			bool useWorkers)
			: base(factory, remoteService, contractName, useWorkers)
		{
		}

		#region ServiceProxy<TContract> Members

		/// <summary>
		/// Gets <see cref="SessionId"/> of the proxy.
		/// </summary>
		public override SessionId SessionId
		{
			get
			{
				// Stateless proxies have no session, so SessionId is always null.
				return null;
			}
		}

		#endregion

		/// <summary>
		/// When overridden in a derived class, this property returns a value indicating whether the proxy
		/// retries operations on failures.
		/// </summary>
		protected sealed override bool IsRecoverable
		{
			// Stateless proxies hold no server session, so the base class may retry a failed
			// operation on a new channel.
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Creates <see cref="Binding"/> instance for the specified type of the proxy and the security mode.
		/// </summary>
		/// <param name="securityMode">Endpoint security mode.</param>
		/// <returns>
		/// The binding instance.
		/// </returns>
		/// <exception cref="ArgumentException">Binding type is not supported.</exception>
		protected override Binding CreateBinding(EndpointSecurityMode securityMode)
		{
			return Infrastructure.CreateBinding(ContractType.Application, securityMode);
		}

		/// <summary>
		/// Configures created WCF channel factory.
		/// </summary>
		/// <param name="factory">Created WCF channel factory of the target type of the proxy.</param>
		/// <param name="securityMode">Endpoint security mode.</param>
		protected override void ConfigureChannelFactory(ChannelFactory<TContract> factory, EndpointSecurityMode securityMode)
		{
			base.ConfigureChannelFactory(factory, securityMode);

			Infrastructure.AddClientEndpointBehaviors(factory.Endpoint, securityMode, stateFullContract: false);
			Infrastructure.CreateClientCredentials(factory.Endpoint, securityMode, stateFullContract: false);

			// The behavior parameters are marked not stateful, which matches the stateless
			// endpoint behaviors and credentials set above.
			factory.Endpoint.Behaviors.Add(this.Factory.CreateBehavior(
				new FrameworkBehaviorParameters(this, false)));

			this.LogDebug(
				"Proxy {0} created: receiveTimeout={1}, sessionTimeout=NA",
				this.Name,
				factory.Endpoint.Binding.ReceiveTimeout);
		}

		/// <summary>
		/// Creates <see cref="EndpointAddress"/> instance for the specified type, security mode and endpoint URI.
		/// </summary>
		/// <param name="securityMode">Endpoint security mode.</param>
		/// <param name="uri">Full URI of endpoint address.</param>
		/// <returns>
		/// The endpoint address instance.
		/// </returns>
		protected override EndpointAddress CreateEndpoint(EndpointSecurityMode securityMode, string uri)
		{
			// Stateless endpoints are built without a session flag, factory or proxy, so no
			// per-proxy session data goes into the address.
			return Infrastructure.CreateEndpointAddress(securityMode, false, uri, null, null);
		}
	}
}
