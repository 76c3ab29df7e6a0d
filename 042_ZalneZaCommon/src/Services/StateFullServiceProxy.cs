using System.ServiceModel;
using System.ServiceModel.Channels;
using ZalneZa.Common.Exceptions;
using Timer = System.Timers.Timer;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// A wcf proxy communicating with state-full services. State-full services are provided by primary service instances and use reliable messing (wsReliableMessaging_11) and two-way, session-full WS stack over TCP for communication.
    /// </summary>
    /// <typeparam name="TContract"></typeparam>
    /// <seealso cref="StateLessServiceProxy{TContract}"/>
    public abstract class StateFullServiceProxy<TContract> : ServiceProxy<TContract>, IApplicationStateFullContract where TContract : class, IApplicationStateFullContract
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of StateFullServiceProxy.
        /// </summary>
        /// <param name="factory">An instance of the service factory containing infrastructure required for service proxy initializationand operaton.<see cref="Service"/></param>
        /// <param name="remoteService">An remote party providing a service this proxy communicates with.</param>
        /// <param name="contractName">A name of the service contract supported by this proxy.</param>
        /// <param name="useWorkers">A flag indicating whether this proxy uses channels via service workers (sevice host's load-balancer).</param>
        /// <param name="keepSessionAlive">A flag indicating whether this proxy should send system keep-alive messages to server to keep the session alive.</param>
        protected StateFullServiceProxy(IServiceFactory factory, ApplicationRealm remoteService, string contractName, bool useWorkers, bool keepSessionAlive)
            : base(factory, remoteService, contractName, useWorkers)
        {
            if (keepSessionAlive)
            {
                // Fires at 80% of the connection timeout, in seconds, converted to milliseconds.
                // For example, a 60 s timeout gives a ping every 48000 ms, which stays inside the
                // session's idle limit.
                _keepAlive = new Timer { Interval = 0.8 * Infrastructure.ConnectionTimeout * 1000 };
                _keepAlive.Elapsed += (sender, args) =>
                {
                    // No ping is sent until a valid current party exists, so the timer never opens
                    // a session by itself.
                    if (IsCreated)
                    {
                        ExecuteVoidMethod(ExecuteSystemCall);
                    }
                };
                // Start followed by Enabled = false leaves the timer stopped. It is switched on in
                // ConfigureChannelFactory, once a channel factory exists.
                _keepAlive.Start();
                _keepAlive.Enabled = false;
            }
        }

        #endregion
        #region Implementation KeepAlive

        /// <summary>
        /// Communicates with the remote service.
        /// </summary>
        public void KeepAlive()
        {
            ExecuteVoidMethod(proxy => proxy.KeepAlive());
        }

        #endregion
        #region Service Protocol

        /// <summary>
        /// Ensures data contract resolvers and descovery data are available for service proxy.
        /// </summary>
        public void WarmUpTransmissionWindow()
        {
            ExecuteVoidMethod(proxy => proxy.WarmUpTransmissionWindow());
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Gets a value indicating whether this proxy can recover from communication failures.
        /// </summary>
        /// <remarks>
        /// Stateful proxies cannot recover from communication failures, because they represent secure, stateful sessions that are not replicated in a failover environment.
        /// </remarks>
        protected override bool IsRecoverable
        {
            // The session state lives on a single server. A communication failure closes the whole
            // proxy instead of failing over to another instance.
            get { return false; }
        }

        /// <summary>
        /// Gets instance of framework behavior parameters to be inserted in proxy endpoint behaviors to inspect method calls. State-full proxies do not support calling methods in reversed direction.
        /// </summary>
        protected virtual FrameworkBehaviorParameters BehaviorParameters
        {
            get
            {
                return new FrameworkBehaviorParameters(this, true);
            }
        }

        /// <summary>
        /// Implements <see cref="ServiceProxy{TContract}.CreateBinding"/>.
        /// </summary>
        protected override Binding CreateBinding(EndpointSecurityMode securityMode)
        {
            return Infrastructure.CreateApplicationBinding(true, securityMode, false, Factory);
        }

        /// <summary>
        /// Implements <see cref="ServiceProxy{TContract}.ConfigureChannelFactory"/>.
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="securityMode"></param>
        protected override void ConfigureChannelFactory(ChannelFactory<TContract> factory, EndpointSecurityMode securityMode)
        {
            base.ConfigureChannelFactory(factory, securityMode);
            var behaviorParameters = BehaviorParameters;
            // The framework behavior must be built for this proxy in stateful mode. If an override
            // returns parameters for another proxy or in stateless mode, creation stops here.
            if (!(behaviorParameters.StateFull && ReferenceEquals(behaviorParameters.Proxy, this)))
            {
                throw new FrameworkCommunicationException(GetType(), "Framework behavior parameters are invalid.");
            }
            factory.Endpoint.Behaviors.Add(ServiceCoreContext.CreateFrameworkBehavior(behaviorParameters));
            _behaviorParameters = behaviorParameters;
            // The keep-alive starts only now, when the first channel is being created.
            ChangeKeepAlive(true);
            LogDebug(
                GetType(),
                60,
                "Proxy {0} created: receiveTimeout={1}, sessionTimeout={2}",
                Name,
                factory.Endpoint.Binding.ReceiveTimeout,
                factory.Endpoint.Binding.CreateBindingElements().Find<ReliableSessionBindingElement>().InactivityTimeout);
        }

        /// <summary>
        /// Implements <see cref="ServiceProxy{TContract}.BeforeExecuteMethod"/>.
        /// </summary>
        protected override void BeforeExecuteMethod()
        {
            base.BeforeExecuteMethod();
            // The timer pauses while a call is in flight, so a ping cannot run alongside a real
            // request on the same session.
            ChangeKeepAlive(false);
        }

        /// <summary>
        /// Implements <see cref="ServiceProxy{TContract}.AfterExecutedMethod"/>.
        /// </summary>
        protected override void AfterExecutedMethod()
        {
            base.AfterExecutedMethod();
            ChangeKeepAlive(true);
        }

        /// <summary>
        /// Implements <see cref="ServiceProxy{TContract}.OnProxyOpened"/>.
        /// </summary>
        /// <param name="proxy"></param>
        protected override void OnProxyOpened(TContract proxy)
        {
            base.OnProxyOpened(proxy);
        }

        /// <summary>
        /// Implements <see cref="ServiceProxy{TContract}.OnProxyClosed"/>.
        /// </summary>
        protected override void OnProxyClosed()
        {
            base.OnProxyClosed();
            // A proxy can have several parties, and closing each one stops the shared timer.
            // The timer stays usable, so it can be switched on again for a later party.
            if (_keepAlive != null)
            {
                ChangeKeepAlive(false);
            }
        }

        /// <summary>
        /// Implements <see cref="EasyDispose.DestroyManagedResources"/>.
        /// </summary>
        protected override void DestroyManagedResources()
        {
            base.DestroyManagedResources();
            // The keep-alive timer is only stopped when a party closes; it is released here.
            if (_keepAlive != null)
            {
                _keepAlive.Dispose();
            }
        }

        #endregion
        #region Keep Alive Support

        private void ChangeKeepAlive(bool enabled)
        {
            if (_keepAlive == null)
            {
                return;
            }
            lock (_syncRoot)
            {
                _keepAlive.Enabled = enabled;
            }
        }

        private void ExecuteSystemCall(TContract proxy)
        {
            LogInfo("Issuing keep-alive for contract '{0}'", Name);

            // Keep-live does have to know when it sends the system call to never turn itself on.
            try
            {
                // Flags the keep-alive call itself for the framework behavior. It is reset in
                // finally even if KeepAlive throws.
                _behaviorParameters.ExecuteSystemCall.Value = true;
                proxy.KeepAlive();
            }
            finally
            {
                _behaviorParameters.ExecuteSystemCall.Value = false;
            }
            
        }

        private readonly object _syncRoot = new object();

        private Timer _keepAlive;
        private FrameworkBehaviorParameters _behaviorParameters;

        #endregion
    }
}
