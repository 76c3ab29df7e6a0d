/*
 * Disposable wrapper over ConfigurationServiceClient that ends the WCF channel in a way that
 * depends on its current state.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ZalneZa.Common.Ifs
{
	public class ConfigurationService : ConfigurationServiceClient, IDisposable
	{
		public ConfigurationService(Binding binding, EndpointAddress endpoint)
			: base(binding, endpoint)
		{
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Closes the channel only if it is not already closing, closed or faulted. A faulted
			// channel is aborted instead, because Close on it would throw.
			if (State != CommunicationState.Closing && State != CommunicationState.Closed && State != CommunicationState.Faulted)
			{
				Close();
			}
			else if (State == CommunicationState.Faulted)
			{
				Abort();
			}
		}
	}
}
