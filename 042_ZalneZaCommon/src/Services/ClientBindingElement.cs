/*
 * Inserts a request-channel layer into a WCF client stack that stamps a tenant name onto certain
 * outgoing messages. BuildChannelFactory wraps the inner IRequestChannel factory in ClientFactory,
 * and ClientFactory wraps each inner channel it creates in ClientChannel. Both wrappers pass open,
 * close, abort and property lookups straight to the inner object. ClientChannel's only added work
 * is on sending requests: it adds a "Tenant" header before forwarding, but only when the message
 * action ends with "/CreateSequence". One ITenantProvider instance is passed from the element to
 * its clones, factories and channels, and the tenant is read each time a header is added.
 */
using System;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;

using IChannel = System.ServiceModel.Channels.IChannel;

namespace ZalneZa.Common.Services
{
    public class ClientBindingElement : BindingElement
    {
      private readonly ITenantProvider _tenantProvider;

        /// <summary>
        /// A clone shares the same tenant provider reference with this element, so every element
        /// built from one binding reads the same tenant.
        /// </summary>
        public override BindingElement Clone()
        {
            return new ClientBindingElement(_tenantProvider);
        }
          
        public ClientBindingElement(ITenantProvider tenantProvider)
        {
          _tenantProvider = tenantProvider;
        }

        /// <summary>
        /// Has no properties of its own, so every lookup is handed to the next element down the
        /// stack.
        /// </summary>
        public override T GetProperty<T>(BindingContext context)
        {
            return context.GetInnerProperty<T>();
        }

        /// <summary>
        /// Only request-reply channels are supported, and only when the inner element can build
        /// them too; any other channel shape reports false.
        /// </summary>
        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            return (typeof (TChannel) == typeof (IRequestChannel)) &&
                   context.CanBuildInnerChannelFactory<TChannel>();
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // This check also covers callers that skip CanBuildChannelFactory.
            if (typeof (TChannel) != typeof (IRequestChannel))
            {
                throw new InvalidOperationException("Only IRequestChannel is supported");
            }
            var factory = new ClientFactory(
                context.BuildInnerChannelFactory<IRequestChannel>(),
                _tenantProvider);

            // The cast holds because TChannel was just checked to be IRequestChannel, and
            // ClientFactory produces IRequestChannel.
            return (IChannelFactory<TChannel>)factory;
        }

        #region Client Classes

        private class ClientFactory : ChannelFactoryBase<IRequestChannel>
        {
            private readonly IChannelFactory<IRequestChannel> _innerFactory;

            private readonly ITenantProvider _tenantProvider;

            public ClientFactory(IChannelFactory<IRequestChannel> innerFactory, ITenantProvider tenantProvider)
            {
                _innerFactory = innerFactory;
                _tenantProvider = tenantProvider;
            }

            /// <summary>
            /// Each inner channel is wrapped, with this factory passed as the wrapper's channel
            /// manager.
            /// </summary>
            protected override IRequestChannel OnCreateChannel(
                System.ServiceModel.EndpointAddress address, Uri via)
            {
                var channel = _innerFactory.CreateChannel(address, via);
                return new ClientChannel(
                    this,
                    channel,
                    _tenantProvider);
            }

            /// <summary>
            /// The open and close overrides forward to the inner factory, so its lifecycle follows
            /// this wrapper's.
            /// </summary>
            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _innerFactory.BeginOpen(timeout, callback, state);
            }

            protected override void OnEndOpen(IAsyncResult result)
            {
                _innerFactory.EndOpen(result);
            }

            protected override void OnOpen(TimeSpan timeout)
            {
                _innerFactory.Open(timeout);
            }

            protected override void OnAbort()
            {
                _innerFactory.Abort();
            }

            /// <summary>
            /// Property queries bypass this wrapper entirely.
            /// </summary>
            public override T GetProperty<T>()
            {
                return _innerFactory.GetProperty<T>();
            }

            protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _innerFactory.BeginClose(timeout, callback, state);
            }

            protected override void OnClose(TimeSpan timeout)
            {
                _innerFactory.Close(timeout);
            }

            protected override void OnEndClose(IAsyncResult result)
            {
                _innerFactory.EndClose(result);
            }
        }

        private class ClientChannel : ChannelBase, IRequestChannel
        {
            private readonly IRequestChannel _innerChannel;

            private readonly ITenantProvider _tenantProvider;

            /// <summary>
            /// The $ anchor means only actions ending exactly in "/CreateSequence" match; an action
            /// ending in "/CreateSequenceResponse" does not.
            /// </summary>
            private readonly Regex _createSequenceRegex = new Regex(@"/CreateSequence$");
            
            public ClientChannel(ChannelManagerBase channelManager, IRequestChannel innerChannel, ITenantProvider tenantProvider)
                : base(channelManager)
            {
                _innerChannel = innerChannel;
                _tenantProvider = tenantProvider;
            }

            /// <summary>
            /// The lifecycle overrides only forward to the inner channel and add no state of their
            /// own.
            /// </summary>
            protected override void OnAbort()
            {
                _innerChannel.Abort();
            }

            protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _innerChannel.BeginClose(timeout, callback, state);
            }

            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return _innerChannel.BeginOpen(timeout, callback, state);
            }

            protected override void OnClose(TimeSpan timeout)
            {
                _innerChannel.Close(timeout);
            }

            protected override void OnEndClose(IAsyncResult result)
            {
                _innerChannel.EndClose(result);
            }

            protected override void OnEndOpen(IAsyncResult result)
            {
                _innerChannel.EndOpen(result);
            }

            protected override void OnOpen(TimeSpan timeout)
            {
                _innerChannel.Open(timeout);
            }

            /// <summary>
            /// The asynchronous request path adds the tenant header in the same way as the
            /// synchronous Request overloads.
            /// </summary>
            public IAsyncResult BeginRequest(Message message, TimeSpan timeout, AsyncCallback callback, object state)
            {
                AddTenantHeader(message);
                return _innerChannel.BeginRequest(message, timeout, callback, state);
            }

            public IAsyncResult BeginRequest(Message message, AsyncCallback callback, object state)
            {
                AddTenantHeader(message);
                return _innerChannel.BeginRequest(message, callback, state);
            }

            /// <summary>
            /// Replies come back untouched; no header handling happens on the receive side.
            /// </summary>
            public Message EndRequest(IAsyncResult result)
            {
                return _innerChannel.EndRequest(result);
            }

            /// <summary>
            /// The address and via values are those of the wrapped channel, since this layer does
            /// no addressing of its own.
            /// </summary>
            public System.ServiceModel.EndpointAddress RemoteAddress
            {
                get { return _innerChannel.RemoteAddress; }
            }

            /// <summary>
            /// The header must be added before forwarding, because the inner channel sends the
            /// message during this call.
            /// </summary>
            public Message Request(Message message, TimeSpan timeout)
            {
                AddTenantHeader(message);
                return _innerChannel.Request(message, timeout);
            }

            public Message Request(Message message)
            {
                AddTenantHeader(message);
                return _innerChannel.Request(message);
            }

            public Uri Via
            {
                get { return _innerChannel.Via; }
            }

            /// <summary>
            /// Returns without changing anything for a null message, null headers, a null action,
            /// or an action that does not match the regex. Otherwise it changes the caller's
            /// message in place.
            /// </summary>
            private void AddTenantHeader(Message message)
            {
                if( 
                    (message == null  || message.Headers == null || message.Headers.Action == null) ||
                    (!_createSequenceRegex.IsMatch(message.Headers.Action))
                ) {
                    return;
                }

                // The header is named "Tenant" with an empty namespace. Its value is the current
                // tenant's Name, or an empty string when the provider has no tenant.
                message.Headers.Add(MessageHeader.CreateHeader("Tenant", string.Empty, (_tenantProvider.Tenant != null) ? _tenantProvider.Tenant.Name : string.Empty));
            }
        }

        #endregion
    }
}
