/*
 * Hooks the framework into WCF's four message callbacks. On the client, BeforeSendRequest runs the
 * aspects, picks the extenders and writes the header, and those same extenders read the reply in
 * AfterReceiveReply. On the server, AfterReceiveRequest reads the required header and returns each
 * extender paired with its message context, which BeforeSendReply then writes back. Each
 * After-aspect step runs in a finally, so it follows even a failed header read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Xml;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// Carries the framework message header. Each request and reply gets one header element whose
    /// content the applicable message extenders write and read in turn; the operation aspects run
    /// before and after every client and server operation.
    /// </summary>
    internal sealed class FrameworkMessageInspector : IClientMessageInspector, IDispatchMessageInspector
    {
        /// <summary>
        /// Headers are found by this exact name and namespace.
        /// </summary>
        private const string HeaderName = "BI";
        private const string HeaderNamespace = "urn:zalneza:framework";

        private readonly FrameworkBehaviorParameters _parameters;

        public FrameworkMessageInspector(FrameworkBehaviorParameters parameters)
        {
            _parameters = parameters;
        }

        private ServiceCoreContext Context
        {
            get { return _parameters.ServiceContext; }
        }

        #region Client

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // ToList takes a snapshot, so a change to the aspect list during a callback cannot
            // break the loop.
            foreach (var aspect in Context.OperationAspects.ToList())
                aspect.BeforeClientOperation(_parameters);

            // Chosen once and returned as the correlation state, so the reply is read by the same
            // extenders that wrote the request.
            var extenders = Extenders();
            // The lambda runs when the message is serialized, so each extender's message context
            // is taken at write time, not here.
            request.Headers.Add(new FrameworkHeader(writer =>
            {
                foreach (var extender in extenders)
                    extender.WriteRequestCustomHeader(writer, _parameters, extender.GetMessageContext(_parameters));
            }));
            return extenders;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            try
            {
                var loader = ReadHeader(reply);
                // A reply without the header is accepted; the extenders are simply not called.
                if (loader != null)
                {
                    foreach (var extender in (List<IFrameworkMessageExtender>)correlationState)
                        extender.ReadResponseCustomHeader(loader, _parameters);
                }
            }
            finally
            {
                foreach (var aspect in Context.OperationAspects.ToList())
                    aspect.AfterClientOperation(_parameters);
            }
        }

        #endregion

        #region Server

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            foreach (var aspect in Context.OperationAspects.ToList())
                aspect.BeforeServerOperation(_parameters);

            var extenders = Extenders();
            var loader = ReadHeader(request);
            // A request without the header fails, after the Before aspects have run.
            if (loader == null)
                throw new Exceptions.FrameworkCommunicationException(GetType(), "BI message header is missing.");

            foreach (var extender in extenders)
                extender.ReadRequestCustomHeader(loader, _parameters);

            // Each message context is captured after its extender has read the request and is kept
            // with it for the reply.
            return extenders.Select(e => Tuple.Create(e, e.GetMessageContext(_parameters))).ToList();
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            try
            {
                // For a null reply, such as a one-way operation, no header is written, but the
                // aspects still run.
                if (reply != null)
                {
                    var extenders = (List<Tuple<IFrameworkMessageExtender, object>>)correlationState;
                    reply.Headers.Add(new FrameworkHeader(writer =>
                    {
                        foreach (var extender in extenders)
                            extender.Item1.WriteResponseCustomHeader(writer, _parameters, extender.Item2);
                    }));
                }
            }
            finally
            {
                foreach (var aspect in Context.OperationAspects.ToList())
                    aspect.AfterServerOperation(_parameters);
            }
        }

        #endregion

        private List<IFrameworkMessageExtender> Extenders()
        {
            return Context.MessageExtenders.Where(e => e.AppliesTo(_parameters)).ToList();
        }

        /// <summary>
        /// Returns a loader positioned at the header element, or null when the message has none.
        /// </summary>
        private static XmlLoader ReadHeader(Message message)
        {
            int index = message.Headers.FindHeader(HeaderName, HeaderNamespace);
            if (index < 0)
                return null;

            using (XmlDictionaryReader reader = message.Headers.GetReaderAtHeader(index))
            {
                // ReadOuterXml copies the whole header element, so the loader starts at it; the
                // reader is disposed after the copy.
                return new XmlLoader(reader.ReadOuterXml());
            }
        }

        /// <summary>
        /// Delegates the header body to the given writer action; the element itself uses the shared
        /// name and namespace.
        /// </summary>
        private sealed class FrameworkHeader : MessageHeader
        {
            private readonly Action<XmlDictionaryWriter> _write;

            public FrameworkHeader(Action<XmlDictionaryWriter> write)
            {
                _write = write;
            }

            public override string Name
            {
                get { return HeaderName; }
            }

            public override string Namespace
            {
                get { return HeaderNamespace; }
            }

            protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
            {
                _write(writer);
            }
        }
    }
}
