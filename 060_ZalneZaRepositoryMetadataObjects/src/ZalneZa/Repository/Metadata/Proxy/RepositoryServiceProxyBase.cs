using System;
using System.ServiceModel.Channels;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Services;

namespace ZalneZa.Repository.Metadata.Proxy
{
    /// <summary>
    /// Abstract base class for repository proxies.
    /// </summary>
    /// <typeparam name="TContract">Contract type implemented by the service.</typeparam>
    internal abstract class RepositoryServiceProxyBase<TContract> : StateFullServiceProxy<TContract>
        where TContract : class, IApplicationStateFullContract
    {
        /// <summary>
        /// Timeout in seconds; zero or a negative value keeps the binding's default timeouts.
        /// </summary>
        private readonly int _longOperationTimeout;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryServiceProxyBase{TContract}"/> class.
        /// </summary>
        /// <param name="factory">Creating service factory.</param>
        /// <param name="contractName">Name of the contract.</param>
        /// <param name="longOperationTimeout">The maximum time to wait until another message will be sent. If that time passes the channel faults and the session dies.</param>
        protected RepositoryServiceProxyBase(IServiceFactory factory, string contractName, int longOperationTimeout)
            : base(factory, ApplicationRealm.Repository, contractName, false, true)
        {
            _longOperationTimeout = longOperationTimeout;

        }
        /// <summary>
        /// Gets a value indicating whether the proxy is recoverable.
        /// </summary>
        protected override bool IsRecoverable
        {
            get	{
                // Always true, so the base proxy may try to recover a faulted channel instead of
                // giving up.
                return true;
            }
        }

        /// <summary>
        /// Gets the framework behavior parameters.
        /// </summary>
        protected override FrameworkBehaviorParameters BehaviorParameters
        {
            get
            {
                // Changes the base parameter object and returns it; session security enforcement
                // is always off for repository proxies.
                var p = base.BehaviorParameters;
                p.EnforceSessionSecurity = false;
                return p;
            }

        }

        /// <summary>
        /// Creates the binding.
        /// </summary>
        /// <param name="securityMode">The security mode.</param>
        /// <returns>Created binding object.</returns>
        protected override Binding CreateBinding(EndpointSecurityMode securityMode)
        {
            var binding = base.CreateBinding(securityMode);
            // A value of 600 gives ten-minute send and receive timeouts; the default binding
            // values stay when the timeout is not positive.
            if (_longOperationTimeout > 0)
            {
                binding.ReceiveTimeout = TimeSpan.FromSeconds(_longOperationTimeout);
                binding.SendTimeout = TimeSpan.FromSeconds(_longOperationTimeout);
            }
            return binding;
        }

        /// <summary>
        /// Writes the given error to log.
        /// </summary>
        /// <param name="type">Type calling this method.</param>
        /// <param name="id">Id of the error to log.</param>
        /// <param name="e">Exception which should be logged.</param>
        /// <param name="format">Format string for the message.</param>
        /// <param name="args">Optional format arguments.</param>
        protected override void LogError(Type type, int id, Exception e, string format, params object[] args)
        {
            // All three logging hooks write to the application-wide log from ApplicationContext,
            // so proxy messages go to the same sink as the rest of the application.
            ApplicationContext.Log.Error(type, id, e, format, args);
        }

        /// <summary>
        /// Writes the given info to log.
        /// </summary>
        /// <param name="type">Type calling this method.</param>
        /// <param name="id">Id of the message to log.</param>
        /// <param name="format">Format string for the message.</param>
        /// <param name="args">Optional format arguments.</param>
        protected override void LogInfo(Type type, int id, string format, params object[] args)
        {
            ApplicationContext.Log.Info(type, id, format, args);
        }

        /// <summary>
        /// Writes the given debug message to log.
        /// </summary>
        /// <param name="type">Type calling this method.</param>
        /// <param name="id">Id of the message to log.</param>
        /// <param name="format">Format string for the message.</param>
        /// <param name="args">Optional format arguments.</param>
        protected override void LogDebug(Type type, int id, string format, params object[] args)
        {
            ApplicationContext.Log.Debug(type, id, format, args);
        }
    }
}
