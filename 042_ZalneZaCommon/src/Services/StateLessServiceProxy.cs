using System.ServiceModel;
using System.ServiceModel.Channels;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// A wcf proxy communicating with state-less services. State-less services are provided by secondary service instances and in addition to regular messing also provide load-balancing (thru wsAddressing) and use two-way, session less WS stack over HTTP for communication.
    /// </summary>
    /// <typeparam name="TContract"></typeparam>
    /// <seealso cref="StateFullServiceProxy{TContract}"/>
    public abstract class StateLessServiceProxy<TContract> : ServiceProxy<TContract> where TContract : class, IApplicationContract
    {
        /// <summary>
        /// Initializes a new instance of StateLessServiceProxy.
        /// </summary>
        /// <param name="factory">An instance of the service factory containing infrastructure required for service proxy initializationand operaton.<see cref="Service"/></param>
        /// <param name="remoteService">An remote party providing a service this proxy communicates with.</param>
        /// <param name="contractName">A name of the service contract supported by this proxy.</param>
        /// <param name="useWorkers">A flag indicating whether this proxy uses channels via service workers (sevice host's load-balancer).</param>
        protected StateLessServiceProxy(IServiceFactory factory, ApplicationRealm remoteService, string contractName, bool useWorkers)
            : base(factory, remoteService, contractName, useWorkers)
        {
        }

        /// <summary>
        /// Gets a value indicating whether this proxy can recover from communication failures.
        /// </summary>
        /// <remarks>
        /// Stateless proxies are always recoverable.
        /// </remarks>
        protected sealed override bool IsRecoverable
        {
            get { return true; }
        }
        /// <summary>
        /// Implements <see cref="ServiceProxy{TContract}.CreateBinding"/>.
        /// </summary>
        protected override Binding CreateBinding(EndpointSecurityMode securityMode)
        {
            // The first argument is false here and true in the stateful proxy. This stateless
            // binding is built without a reliable session.
            return Infrastructure.CreateApplicationBinding(false, securityMode, false, Factory);
        }

        /// <summary>
        /// Implements <see cref="ServiceProxy{TContract}.ConfigureChannelFactory"/>
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="securityMode"></param>
        protected override void ConfigureChannelFactory(ChannelFactory<TContract> factory, EndpointSecurityMode securityMode)
        {
            base.ConfigureChannelFactory(factory, securityMode);
            // Unlike the stateful proxy, this does not check the behavior parameters, and there is
            // no keep-alive timer to start.
            factory.Endpoint.Behaviors.Add(ServiceCoreContext.CreateFrameworkBehavior(
                new FrameworkBehaviorParameters(
                    this,
                    false)));
            LogDebug("Proxy {0} created: receiveTimeout={1}, sessionTimeout=NA", 
                Name, 
                factory.Endpoint.Binding.ReceiveTimeout);
        }
    }
}
