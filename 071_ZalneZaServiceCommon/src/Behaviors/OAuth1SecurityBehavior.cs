/*
 * Attaches an OAuth1 Authorization header to every outgoing WCF client request. The
 * ServiceBehavior base is given the client inspector type and a factory for it. Each inspector
 * that factory creates shares the one OAuth1Security and, before a request goes out, asks it to
 * authorize that request's target address and HTTP method. Only the client side exists: the server
 * inspector type is null, and asking for a server inspector throws.
 */
using System;
using System.Net.Http;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using ZalneZa.Common.Security;
using ZalneZa.Common.Security.OAuth1;
using ZalneZa.Common.Validation;

namespace ZalneZa.Service.Common.Behaviors
{
  /// <summary>
  /// Client-only behavior that signs every outgoing request with an OAuth1 Authorization header
  /// for the address and HTTP method it is sent with; the server side is unsupported.
  /// </summary>
  public sealed class OAuth1SecurityBehavior : ServiceBehavior
  {
    private OAuth1Security _security;

    public OAuth1SecurityBehavior(OAuth1Security security)
    {
      // Rejected here so that every inspector created later holds a security instance.
      ArgumentValidator.IsNotNull("security", security);

      _security = security;
    }

    protected override Type ClientInspectorType
    {
      get { return typeof(ClientMessageInspector); }
    }

    protected override Type ServerInspectorType
    {
      // Null marks the server side as absent; CreateServerInspector below throws rather than build
      // one.
      get { return null; }
    }

    protected override IClientMessageInspector CreateClientInspector()
    {
      return new ClientMessageInspector(_security);
    }

    protected override IDispatchMessageInspector CreateServerInspector()
    {
      throw new NotSupportedException("OAuth1 server side behavior not supported.");
    }

    private class ClientMessageInspector : IClientMessageInspector
    {
      private OAuth1Security _security;

      public ClientMessageInspector(OAuth1Security security)
      {
        _security = security;
      }

      public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
      {
        // The HTTP request property is fetched or created so the header has somewhere to go, and
        // its Method is the verb passed to AuthorizeRequest.
        HttpRequestMessageProperty httpRequestProperty = MessageExtender.EnsureHttpRequestProperty(request);
        // The message's To header is used when present; the channel's remote address is the
        // fallback when the message carries none.
        Uri address = request.Headers.To ?? channel.RemoteAddress.Uri;

        // A new header is computed for each request and replaces any Authorization value already
        // set, because the signature depends on the URI and method. Returning null means
        // AfterReceiveReply gets no correlation state.
        httpRequestProperty.Headers["Authorization"] = _security.AuthorizeRequest(address, new HttpMethod(httpRequestProperty.Method)).ToString();
        return null;
      }

      public void AfterReceiveReply(ref Message reply, object correlationState)
      {
      }
    }
  }
}
