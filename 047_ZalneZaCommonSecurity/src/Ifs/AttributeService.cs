/*
 * Wraps a service client so it can sit in a using block, adding a cached version and state-aware
 * disposal. Version calls the service at most once per successful read, and Dispose ends the
 * channel according to its current state.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace ZalneZa.Common.Security.Ifs
{

    public class AttributeService : AttributeServiceClient, IDisposable
    {
        private Version _version;

        /// <summary>
        /// With no arguments the client gets a default WSHttpBinding and a localhost endpoint
        /// address.
        /// </summary>
        public AttributeService()
            : base(new WSHttpBinding(), new EndpointAddress("http://localhost"))
        {
        }

        public AttributeService(Binding binding, EndpointAddress endpoint)
            : base(binding, endpoint)
        {
        }

        public Version Version
        {
            get
            {
                if (_version == null)
                {
                    // If GetVersion returns null or a string that is not a dotted numeric version
                    // such as "2.1.0", the Version constructor throws. Nothing is cached in that
                    // case, so the next read calls the service again.
                    _version = new Version(GetVersion());
                }
                return _version;
            }
        }

        public void Dispose()
        {
            // Closing a faulted channel throws, so a faulted channel is aborted, and the closing
            // and closed states bypass Close.
            if (State != CommunicationState.Closing &&
                State != CommunicationState.Closed &&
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
