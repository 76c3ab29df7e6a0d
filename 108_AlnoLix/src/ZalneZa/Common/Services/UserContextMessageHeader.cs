/*
 * Carries a user, a tenant and a list of severity-tagged messages in a WCF message header named
 * BIFrameworkInfrastructure, with an empty namespace. On the sending side, OnWriteHeaderContents
 * writes the properties as Security and Messages elements. On the receiving side, Read finds the
 * header in an incoming message, loads it into an XmlDocument and fills the same properties.
 * ExceptionMarshallingBehavior works as a service, endpoint or contract behavior. It adds an
 * exception-marshalling message inspector to client runtimes and an exception-marshalling error
 * handler to each dispatcher it reaches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Web;
using System.Xml;
using System.Xml.Serialization;

using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Services
{
    public class UserContextMessageHeader : MessageHeader
    {
        public Tenant Tenant { get; set; }
        public string User { get; set; }
        public IEnumerable<Tuple<int, string>> Messages { get; set; }

        public override string Name 
        {
            get
            {
                return "BIFrameworkInfrastructure";
            }
        }
        public override string Namespace
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns false when the header is absent or has no Security element, and in that case the
        /// properties keep their earlier values.
        /// </summary>
        public bool Read(Message message)
        {
            // Looks up the same literal that Name returns; the two must change together, or Read
            // will stop finding headers this class writes.
            var index = message.Headers.FindHeader("BIFrameworkInfrastructure", Namespace);
            if (index == -1)
            {
                return false;
            }

            // ReadSubtree limits the reader to this header's element, so loading the document
            // consumes only this header and not the headers after it.
            var reader = message.Headers.GetReaderAtHeader(index).ReadSubtree();
            var document = new XmlDocument();
            document.Load(reader);

            var loader = new XmlLoader(document);
            if (loader.CustomVersion != 1)
            {
                throw new InfrastructureVersionException(loader.CustomVersion);
            }

            // Read Security element.
            if (!loader.SelectElement("Security"))
            {
                return false;
            }
            loader.ReadAttribute<string>("User", value => this.User = value);
            string tenant;
            if (loader.ReadAttribute<string>("Tenant", out tenant))
            {
                // An empty Tenant attribute maps to Tenant.Invalid rather than a Tenant built from an
                // empty string; a missing attribute leaves Tenant as it was.
                this.Tenant = Common.Tenant.Create(tenant);
            }
            loader.UnselectElement();

            // Read Messages element.
            if (loader.SelectElement("Messages"))
            {
                var messages = new List<Tuple<int, string>>();
                // Each child of Messages becomes one pair made of its Severity attribute and its
                // element text.
                loader.ForEachChildElement(() =>
                {
                    int severity;
                    loader.ReadAttribute<int>("Severity", out severity);
                    string value;
                    loader.ReadElement<string>(out value);
                    messages.Add(new Tuple<int, string>(severity, value));
                });
                this.Messages = messages;
                loader.UnselectElement();
            }

            return true;
        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            // Read throws unless the loader reports custom version 1, and this writer always
            // declares Version 1.
            writer.WriteAttributeString("Version", 1.ToString());

            // Write Security element.
            writer.WriteStartElement("Security");
            writer.WriteAttributeString("User", this.User);
            // Tenant is written only when set, while User is always written; Read leaves Tenant as
            // it was when the attribute is missing.
            if (this.Tenant != null)
            {
                writer.WriteAttributeString("Tenant", this.Tenant.ToString());
            }
            writer.WriteEndElement();

            // Write Messages element.
            if (this.Messages != null)
            {
                writer.WriteStartElement("Messages");
                foreach (var message in this.Messages)
                {
                    writer.WriteStartElement("Message");
                    writer.WriteAttributeString("Severity", message.Item1.ToString());
                    writer.WriteValue(message.Item2);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
    }

    internal class ExceptionMarshallingBehavior : Attribute, IServiceBehavior, IEndpointBehavior, IContractBehavior
    {
        #region IContractBehavir interface

        /// <summary>
        /// Binding parameters and validation do nothing in all three interfaces; only the Apply
        /// methods act.
        /// </summary>
        void IContractBehavior.AddBindingParameters(ContractDescription contract, ServiceEndpoint endpoint, BindingParameterCollection parameters)
        {
        }

        void IContractBehavior.ApplyClientBehavior(ContractDescription contract, ServiceEndpoint endpoint, ClientRuntime runtime)
        {
            ApplyClientBehavior(runtime);
        }

        void IContractBehavior.ApplyDispatchBehavior(ContractDescription contract, ServiceEndpoint endpoint, DispatchRuntime runtime)
        {
            ApplyDispatchBehavior(runtime.ChannelDispatcher);
        }

        void IContractBehavior.Validate(ContractDescription contract, ServiceEndpoint endpoint)
        {
        }

        #endregion

        #region IEndpointBehavior interface

        void IEndpointBehavior.AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters)
        {
        }

        void IEndpointBehavior.ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime)
        {
            ApplyClientBehavior(runtime);
        }

        void IEndpointBehavior.ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher)
        {
            ApplyDispatchBehavior(dispatcher.ChannelDispatcher);
        }

        void IEndpointBehavior.Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

        #region IServiceBehavir interface

        void IServiceBehavior.AddBindingParameters(ServiceDescription service, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
        }

        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription service, ServiceHostBase host)
        {
            // A service-level behavior has no single endpoint, so it walks every channel
            // dispatcher on the host.
            foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
            {
                ApplyDispatchBehavior(dispatcher);
            }
        }

        void IServiceBehavior.Validate(ServiceDescription service, ServiceHostBase host)
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Each helper first checks for an existing inspector or handler of its type. Applying the
        /// behavior at service, endpoint and contract level therefore adds at most one per runtime
        /// or dispatcher.
        /// </summary>
        private void ApplyClientBehavior(ClientRuntime runtime)
        {
            if (runtime.MessageInspectors.OfType<ExceptionMarshallingMessageInspector>().Any())
            {
                return;
            }
            runtime.MessageInspectors.Add(new ExceptionMarshallingMessageInspector());
        }

        private void ApplyDispatchBehavior(ChannelDispatcher dispatcher)
        {
            if (dispatcher.ErrorHandlers.OfType<ExceptionMarshallingErrorHandler>().Any())
            {
                return;
            }
            dispatcher.ErrorHandlers.Add(new ExceptionMarshallingErrorHandler());
        }

        #endregion
    }
}
