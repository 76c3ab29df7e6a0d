using System;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ZalneZa.Service.Common.Behaviors
{
  /// <summary>
  /// Endpoint behavior that adds one message inspector of its kind to a client runtime or to a
  /// service endpoint's dispatch runtime; an inspector of the same type already there is kept.
  /// </summary>
  public abstract class ServiceBehavior : IEndpointBehavior
  {
    protected abstract Type ClientInspectorType { get; }

    protected abstract Type ServerInspectorType { get; }

    protected abstract IClientMessageInspector CreateClientInspector();

    protected abstract IDispatchMessageInspector CreateServerInspector();

    public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
      if (!clientRuntime.ClientMessageInspectors.Any(i => i.GetType() == ClientInspectorType))
      {
        clientRuntime.ClientMessageInspectors.Add(CreateClientInspector());
      }
    }

    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
      if (!endpointDispatcher.DispatchRuntime.MessageInspectors.Any(i => i.GetType() == ServerInspectorType))
      {
        endpointDispatcher.DispatchRuntime.MessageInspectors.Add(CreateServerInspector());
      }
    }

    public void Validate(ServiceEndpoint endpoint)
    {
    }
  }
}
