/*
 * Client-side service behavior that puts an OAuth2 Authorization header on outgoing HTTP requests.
 * It creates a nested message inspector that holds the same authentication object. Before each
 * request is sent, the inspector asks that object to authorize the request and writes the result
 * into the message's HTTP request property. There is no server side: the server inspector type is
 * null, and creating a server inspector throws.
 */
using System;
using System.Collections.Specialized;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using ZalneZa.Common.Security;
using ZalneZa.Common.Security.OAuth2;
using ZalneZa.Common.Validation;

namespace ZalneZa.Service.Common.Behaviors
{
  public sealed class OAuth2SecurityBehavior : ServiceBehavior
  {
    private OAuth2Authentication _authentication;

    public OAuth2SecurityBehavior(OAuth2Authentication authentication)
    {
      ArgumentValidator.IsNotNull("authentication", authentication);

      _authentication = authentication;
    }

    protected override Type ClientInspectorType
    {
      get { return typeof(ClientMessageInspector); }
    }

    protected override Type ServerInspectorType
    {
      get { return null; }
    }

    protected override IClientMessageInspector CreateClientInspector()
    {
      return new ClientMessageInspector(_authentication);
    }

    protected override IDispatchMessageInspector CreateServerInspector()
    {
      throw new NotSupportedException("OAuth2 server side behavior not supported.");
    }

    private class ClientMessageInspector : IClientMessageInspector
    {
      private OAuth2Authentication _authentication;

      public ClientMessageInspector(OAuth2Authentication authentication)
      {
        _authentication = authentication;
      }

      public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
      {
        HttpRequestMessageProperty httpRequestProperty = MessageExtender.EnsureHttpRequestProperty(request);
        NameValueCollection headers = httpRequestProperty.Headers;

        // AuthorizeRequest runs once per outgoing message, and setting through the indexer
        // replaces any Authorization value already on the request.
        headers["Authorization"] = _authentication.AuthorizeRequest().ToString();
        // No correlation state is needed, because AfterReceiveReply does nothing.
        return null;
      }

      public void AfterReceiveReply(ref Message reply, object correlationState)
      {

      }
    }
  }
}
