namespace ZalneZa.Common.Security.Ifs
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

	#region Proxy

	public class ProvisioningService : ProvisioningServiceClient, IDisposable
	{
		public ProvisioningService(Binding binding, EndpointAddress endpoint) :
			base(binding, endpoint)
		{ }

		public void Dispose()
		{
			// Close throws on a faulted channel and is not needed once it is closing or closed, so
			// a faulted channel is aborted and the other two states are skipped.
			if (this.State != CommunicationState.Closing &&
				this.State != CommunicationState.Closed &&
				this.State != CommunicationState.Faulted)
			{
				Close();
			}
			else if (this.State == CommunicationState.Faulted)
			{
				Abort();
			}
		}

	}

	#endregion
}
