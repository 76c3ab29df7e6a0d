using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Threading;
using ZalneZa.Common.Validation;
using ZalneZa.Service.Common.Behaviors;
using ZalneZa.Service.Common.Exceptions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Timers;

namespace ZalneZa.Service.Common.Proxy
{
	/// <summary>
	/// Client proxy of state-full BI services.
	/// </summary>
	/// <typeparam name="TContract">WCF contract type.</typeparam>
	public abstract class StateFullServiceProxy<TContract> : ServiceProxy<TContract>, IApplicationStateFullContract
		where TContract : class, IApplicationStateFullContract
	{
		/// <summary>
		/// Guards the enabled flag of the keep-alive timer, which is switched from calls made
		/// before and after each method and from channel factory configuration.
		/// </summary>
		private readonly object _syncRoot = new object();
		private Timer _keepAlive;
		private SessionId _sessionId;

		/// <summary>
		/// Initializes a new instance of the <see cref="StateFullServiceProxy{TContract}"/> class.
		/// </summary>
		/// <param name="factory">Proxy factory.</param>
		/// <param name="remoteService">Remote application.</param>
		/// <exception cref="ArgumentNullException">Parameter is not defined.</exception>
		/// <param name="contractName">Service contract name.</param>
		/// <param name="useWorkers">Value indicating whether to use workers.</param>
		/// <param name="keepSessionAlive">Value indicating whether to force re-opening session at constant intervals.</param>
		protected StateFullServiceProxy(
			IServiceFactory factory,
			ApplicationRealm remoteService,
			string contractName,
			bool useWorkers,
			bool keepSessionAlive)
			: base(factory, remoteService, contractName, useWorkers)
		{
			// Without keep-alive the timer stays null, and ChangeKeepAlive and OnProxyClosed then
			// do nothing.
			if (keepSessionAlive)
			{
				// With a ConnectionTimeout of 60 seconds the interval is 60 * 0.8 * 1000 = 48000
				// ms, so the probe fires about 12 seconds before the session would expire.
				_keepAlive = new Timer
				{
					// Timeout is defined in seconds, so multiply it by 0.8 to amortize another 20% for the network round-trip time,
					// then return from seconds to milliseconds to fulfill the requirements of the Timer class.
					Interval = Infrastructure.ConnectionTimeout * 0.8 * 1000,
				};

				// The handler runs on a thread-pool thread of System.Timers.Timer, so it must not
				// let exceptions escape; failures are only logged.
				_keepAlive.Elapsed += (sender, args) =>
				{
					// Do not attempt to probe the session when the proxy is invalid.
					if (!this.IsValid)
					{
						return;
					}

					// Dispose the default principal assumption automatically.
					using (ThreadHelper.WithDefaultPrincipal())
					{
						this.LogInfo("Issuing keep-alive for contract '{0}' and session '{1}'", this.Name, this.SessionId);

						// TryExecuteMethod goes through BeforeExecuteMethod and
						// AfterExecutedMethod, so the timer is disabled during the probe and
						// enabled again after it.
						try
						{
							// Some of the proxies may for some reasons throw SessionTimeoutException.
							// We should simply ignore it and recreate a proxy with a new session because the proxy comes
							// here only if it did not receive any calls during Infrastructure.ConnectionTimeout.
							// That is, the proxy has already been discarded and ServiceProxy will make sure to recreate it.
							TryExecuteMethod(proxy => proxy.KeepAlive());
						}
						catch (Exception exception)
						{
							this.LogError(exception, "Failed to issue keep-alive for contract '{0}' and session '{1}'", this.Name, this.SessionId);
						}
					}
				};

				// Start followed by Enabled = false leaves the timer configured but idle until
				// ConfigureChannelFactory enables it once a channel exists.
				_keepAlive.Start();
				_keepAlive.Enabled = false;
			}

			// Each proxy instance gets its own session id at construction, and it stays the same
			// for the whole life of the proxy.
			_sessionId = SessionId.Create();
		}

		#region IApplicationStateFullContract Members

		/// <summary>
		/// Gets <see cref="SessionId"/> of the proxy.
		/// </summary>
		public override SessionId SessionId
		{
			get
			{
				return _sessionId;
			}
		}

		/// <summary>
		/// Allocates server side state for the client.
		/// </summary>
		public void OpenSession()
		{
			// Do not do anything.
		}

		/// <summary>
		/// This method is used to keep the service session alive.
		/// </summary>
		public void KeepAlive()
		{
			// Do not do anything.
		}

		/// <summary>
		/// Deallocates server side state for the client.
		/// </summary>
		public void CloseSession()
		{
			// Do not do anything.
		}

		#endregion

		/// <summary>
		/// When overridden in a derived class, this property returns a value indicating whether the proxy
		/// retries operations on failures.
		/// </summary>
		protected override bool IsRecoverable
		{
			get
			{
				// Stateful proxies are not retried, because a retry on a new channel would not
				// carry the server-side session state.
				return false;
			}
		}

		/// <summary>
		/// Returns <see cref="FrameworkBehaviorParameters"/> for the service proxy.
		/// </summary>
		protected virtual FrameworkBehaviorParameters BehaviorParameters
		{
			get
			{
				return new FrameworkBehaviorParameters(this, true);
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
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Checks for two states.")]
		protected override void ConfigureChannelFactory(ChannelFactory<TContract> factory, EndpointSecurityMode securityMode)
		{
			base.ConfigureChannelFactory(factory, securityMode);

			Infrastructure.AddClientEndpointBehaviors(factory.Endpoint, securityMode, stateFullContract: true);
			Infrastructure.CreateClientCredentials(factory.Endpoint, securityMode, stateFullContract: true);

			FrameworkBehaviorParameters parameters = this.BehaviorParameters;

			// A derived class that overrides BehaviorParameters must still return parameters
			// marked stateful and bound to this very proxy; otherwise creation fails.
			if (!parameters.StateFull ||
				!object.ReferenceEquals(parameters.Proxy, this))
			{
				throw new FrameworkCommunicationException(
					this.GetType(),
					"Framework behavior parameters are invalid.");
			}

			factory.Endpoint.Behaviors.Add(this.Factory.CreateBehavior(parameters));

			// Keep-alive is armed only after the channel factory is configured, so no probe is
			// sent before a channel can be created.
			this.ChangeKeepAlive(enabled: true);

			this.LogDebug(
				this.GetType(),
				60,
				"Proxy {0} created: receiveTimeout={1}, sessionTimeout={2}",
				this.Name,
				factory.Endpoint.Binding.ReceiveTimeout,
				TimeSpan.FromSeconds(Infrastructure.ConnectionTimeout));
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
			return Infrastructure.CreateEndpointAddress(securityMode, true, uri, this.Factory, this);
		}

		/// <summary>
		/// Executes before invoke of any method on the proxy.
		/// </summary>
		protected override void BeforeExecuteMethod()
		{
			base.BeforeExecuteMethod();

			// The timer pauses while a call is in flight, because the call itself refreshes the
			// session.
			this.ChangeKeepAlive(enabled: false);
		}

		/// <summary>
		/// Executes after the proxy has invoked the method.
		/// </summary>
		protected override void AfterExecutedMethod()
		{
			// The timer is re-enabled before the base handler runs, so the idle countdown restarts
			// from the end of every call.
			this.ChangeKeepAlive(enabled: true);

			base.AfterExecutedMethod();
		}

		/// <summary>
		/// Does something when <see cref="ServiceProxy{TContract}"/> is opened.
		/// </summary>
		/// <param name="proxy">Inner WCF proxy.</param>
		protected override void OnProxyOpened(TContract proxy)
		{
			base.OnProxyOpened(proxy);

			// The server session is allocated right after the inner channel opens and before any
			// contract method runs on it.
			proxy.OpenSession();
		}

		/// <summary>
		/// Does something when <see cref="ServiceProxy{TContract}"/> is closed.
		/// </summary>
		protected override void OnProxyClosed()
		{
			// Stop the keep-alive timer, so no further Elapsed events probe a closed proxy; it is
			// kept so that a reopened proxy can enable it again.
			this.ChangeKeepAlive(enabled: false);

			base.OnProxyClosed();
		}

		/// <summary>
		/// Releases the keep-alive timer, which a closing party only stops.
		/// </summary>
		protected override void DestroyManagedResources()
		{
			base.DestroyManagedResources();
			if (_keepAlive != null)
			{
				_keepAlive.Dispose();
			}
		}

		/// <summary>
		/// Does something when <see cref="ServiceProxy{TContract}"/> is closing.
		/// </summary>
		/// <param name="proxy">Inner WCF proxy.</param>
		protected override void OnProxyClosing(TContract proxy)
		{
			// A session that has already timed out on the server has nothing left to release, so
			// SessionTimeoutException is ignored and closing goes on.
			try
			{
				proxy.CloseSession();
			}
			catch (SessionTimeoutException)
			{
			}

			base.OnProxyClosing(proxy);
		}

		/// <summary>
		/// Enables or disables keep-alive session.
		/// </summary>
		/// <param name="enabled">Value indicating whether the keep-alive shall be enabled.</param>
		private void ChangeKeepAlive(bool enabled)
		{
			// The proxy was created without keep-alive, so there is no timer to switch.
			if (_keepAlive == null)
			{
				return;
			}

			lock (_syncRoot)
			{
				_keepAlive.Enabled = enabled;
			}
		}
	}
}
