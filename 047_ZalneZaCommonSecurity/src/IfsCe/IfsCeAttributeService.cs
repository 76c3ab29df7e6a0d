/*
 * Gives the AttributeServiceNewClient client a lazily parsed service version and disposal that
 * follows the channel state, so it can be used in a using block. The first Version read calls
 * GetVersion, and later reads reuse the parsed result held in _version.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace ZalneZa.Common.Security.IfsCe
{

    public sealed class IfsCeAttributeService : AttributeServiceNewClient, IDisposable
    {
        private Version _version;

        /// <summary>
        /// Without arguments the client uses a default WSHttpBinding and the localhost endpoint
        /// address.
        /// </summary>
        public IfsCeAttributeService()
            : base(new WSHttpBinding(), new EndpointAddress("http://localhost"))
        {
        }

        public IfsCeAttributeService(Binding binding, EndpointAddress endpoint)
            : base(binding, endpoint)
        {
        }

        public Version Version
        {
            get
            {
                if (_version == null)
                {
                    // The Version constructor throws on a null or non-numeric string such as
                    // "beta". _version then stays null, so every later read retries the remote
                    // call.
                    _version = new Version(GetVersion());
                }
                return _version;
            }
        }

        public void Dispose()
        {
            // Close throws on a faulted channel, so Dispose aborts it there and skips Close when the
            // channel is already closing or closed.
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
