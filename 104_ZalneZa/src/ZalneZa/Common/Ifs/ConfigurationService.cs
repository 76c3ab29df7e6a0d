using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ZalneZa.Common.Security.Ifs {

    public class ConfigurationService : ConfigurationServiceClient, IDisposable {

        public ConfigurationService(Binding binding, EndpointAddress endpoint) : 
                base(binding, endpoint) {
        }

        /// <summary>
        /// Close throws on a faulted channel, so it is only attempted while the channel is still
        /// open or opening; a faulted channel is aborted.
        /// </summary>
        public void Dispose()
        {
            if (State != CommunicationState.Closing && State != CommunicationState.Closed &&
                State != CommunicationState.Faulted)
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
