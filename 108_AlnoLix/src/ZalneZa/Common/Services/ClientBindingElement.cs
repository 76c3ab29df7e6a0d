/*
 * Provides a WCF binding element that wraps the inner request channel factory so outgoing requests
 * can carry the current tenant name. BuildChannelFactory wraps the inner factory in ClientFactory,
 * and the channels that factory creates are ClientChannel instances around inner channels. Open,
 * close and abort on both wrappers are forwarded unchanged. Before each Request or BeginRequest,
 * the channel adds a BIFrameworkTenant header, but only when the message action ends with
 * /CreateSequence. The element, its clones, the factory and every channel share one tenant
 * provider, and its Tenant is read at send time.
 */
using System;

using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;

#pragma warning disable 1591

namespace ZalneZa.Common.Services
{
	public class ClientBindingElement : BindingElement
	{
		private readonly ITenantProvider _tenantProvider;
        
		/// <summary>
		/// WCF may clone binding elements while it builds a channel stack. The clone shares the
		/// same tenant provider instead of copying it.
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
		/// Adds no properties of its own, so every query passes to the next element in the stack.
		/// </summary>
		public override T GetProperty<T>(BindingContext context)
		{
			return context.GetInnerProperty<T>();
		}
        
		/// <summary>
		/// Only request-reply channels are wrapped. Any other shape reports false here, and
		/// BuildChannelFactory throws for it.
		/// </summary>
		public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
		{
			return typeof(TChannel) == typeof(IRequestChannel) && context.CanBuildInnerChannelFactory<TChannel>();
		}
        
		public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
		{
			if (typeof(TChannel) != typeof(IRequestChannel))
			{
				throw new InvalidOperationException("Only IRequestChannel is supported");
			}
            
			// The inner factory is built for IRequestChannel, and the check above makes TChannel
			// equal IRequestChannel, so the cast back cannot fail.
			IChannelFactory factory = new ClientFactory(context.BuildInnerChannelFactory<IRequestChannel>(), _tenantProvider);
			return (IChannelFactory<TChannel>)factory;
		}
        
		#region ClientFactory Class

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
			/// The wrapper factory is passed as the channel manager, which ties the new channel's
			/// lifetime to this factory.
			/// </summary>
			protected override IRequestChannel OnCreateChannel(EndpointAddress address, Uri via)
			{
				IRequestChannel innerChannel = _innerFactory.CreateChannel(address, via);
				return new ClientChannel(this, innerChannel, _tenantProvider);
			}
            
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
		#endregion
        
		#region ClientChannel Class
		private class ClientChannel : ChannelBase, IRequestChannel
		{
			private readonly IRequestChannel _innerChannel;
			private readonly ITenantProvider _tenantProvider;
            /// <summary>
            /// The $ anchors the pattern at the end, so only actions ending in /CreateSequence
            /// match, and an action ending in /CreateSequenceResponse does not.
            /// </summary>
            private readonly System.Text.RegularExpressions.Regex _createSequenceRegex = new System.Text.RegularExpressions.Regex(@"/CreateSequence$");
			public ClientChannel(ChannelManagerBase channelManager, IRequestChannel innerChannel, ITenantProvider tenantProvider)
				: base(channelManager)
			{
				_innerChannel = innerChannel;
				_tenantProvider = tenantProvider;
			}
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
			/// The asynchronous overloads add the tenant header as the synchronous Request
			/// overloads do.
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
			/// Replies pass through untouched, because the header is only added on outgoing
			/// messages.
			/// </summary>
			public Message EndRequest(IAsyncResult result)
			{
				return _innerChannel.EndRequest(result);
			}

			public EndpointAddress RemoteAddress
			{
				get
				{
					return _innerChannel.RemoteAddress;
				}
			}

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
				get
				{
					return _innerChannel.Via;
				}
			}

			/// <summary>
			/// Leaves the message unchanged when it is null, has no headers or action, or has any
			/// action other than a sequence creation.
			/// </summary>
			private void AddTenantHeader(Message message)
			{
				if (message == null ||
					message.Headers == null ||
					message.Headers.Action == null ||
					!_createSequenceRegex.IsMatch(message.Headers.Action))
				{
					return;
				}

				// The header uses an empty namespace. When the provider has no tenant, the header
				// is still added, with an empty string as its value. The header is added to the
				// caller's own Message object.
				message.Headers.Add(MessageHeader.CreateHeader("BIFrameworkTenant", string.Empty, _tenantProvider.Tenant != null ? _tenantProvider.Tenant.Name : string.Empty));
			}
		}

		#endregion
	}
}

#pragma warning restore 1591
