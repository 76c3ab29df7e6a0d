/*
 * A WCF endpoint behavior that attaches one framework message inspector to each side it is applied
 * to. Client and dispatch runtimes receive the same parameters, and the inspector comes from the
 * service context's factory methods.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// Endpoint behavior that adds the framework message inspector to a proxy's client runtime or
    /// to a service endpoint's dispatch runtime.
    /// </summary>
    public sealed class FrameworkBehavior : IEndpointBehavior
    {
        private readonly FrameworkBehaviorParameters _parameters;

        internal FrameworkBehavior(FrameworkBehaviorParameters parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Adds no binding parameters, and Validate accepts every endpoint.
        /// </summary>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Called by WCF when the client runtime is built; the inspector then sees every
            // request and reply on that proxy.
            clientRuntime.MessageInspectors.Add(_parameters.ServiceContext.CreateClientInspector(_parameters));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // The server inspector does the same for every message this endpoint dispatches.
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(_parameters.ServiceContext.CreateServerInspector(_parameters));
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
