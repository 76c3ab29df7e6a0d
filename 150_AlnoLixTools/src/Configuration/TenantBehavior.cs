/*
 * Attaches a TenantInspector to the client runtime of any endpoint this behavior is added to. The
 * binding, dispatch and validation hooks are empty, so the behavior has no effect on the service
 * side.
 */
namespace AlnoLix.Tools.Configuration
{
    using System.ServiceModel.Description;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Dispatcher;

    public class TenantBehavior : IEndpointBehavior
    {

        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Adds a new inspector on each call, so applying the behavior twice to the same
            // runtime registers two inspectors.
            clientRuntime.MessageInspectors.Add(new TenantInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

    }
}
