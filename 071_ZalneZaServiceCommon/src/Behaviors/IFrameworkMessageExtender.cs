using System.ServiceModel.Channels;
using System.Xml;
using ZalneZa.Common.Xml;

namespace ZalneZa.Service.Common.Behaviors
{
    /// <summary>
    /// Extension of a framework inspector.
    /// </summary>
    public interface IFrameworkMessageExtender
    {
        /// <summary>
        /// Gets a value indicating whether method applies to given parameters.
        /// </summary>
        /// <param name="parameters">Service behavior parameters.</param>
        /// <returns>True if applies, false if it doesn't apply.</returns>
        bool AppliesTo(FrameworkBehaviorParameters parameters);

        /// <summary>
        /// Allocates and resolves a context in which custom headers are stored.
        /// </summary>
        /// <param name="parameters">Service behavior parameters.</param>
        /// <returns>A context object which is supplied to other methods.</returns>
        object GetMessageContext(FrameworkBehaviorParameters parameters);

        /// <summary>
        /// Extension channel method of a system inspector at request to read custom header set
        /// by non-infra code.
        /// </summary>
        /// <param name="message">Message to be read.</param>
        /// <param name="parameters">Service behavior parameters.</param>
        void ReadSystemRequestCustomHeader(Message message, FrameworkBehaviorParameters parameters);

        /// <summary>
        /// Extension channel method of a framework inspector at server receive.
        /// </summary>
        /// <param name="message">Received message.</param>
        /// <param name="loader">Connected XML loader component. Useful for non configuration customizations using dependency injection.</param>
        /// <param name="parameters">Service behavior parameters.</param>
        void ReadRequestCustomHeader(Message message, XmlLoader loader, FrameworkBehaviorParameters parameters);

        /// <summary>
        /// Extension channel method of a framework inspector at server reply.
        /// </summary>
        /// <param name="writer">Writer to write custom header to.</param>
        /// <param name="parameters">Service behavior parameters.</param>
        /// <param name="messageContext">Context object as returned from <see cref="GetMessageContext" />.</param>
        void WriteResponseCustomHeader(XmlDictionaryWriter writer, FrameworkBehaviorParameters parameters, object messageContext);

        /// <summary>
        /// Extension channel method of a framework inspector at client receive.
        /// </summary>
        /// <param name="loader">Connected XML loader component. Useful for non configuration customizations using dependency injection.</param>
        /// <param name="parameters">Service behavior parameters.</param>
        void ReadResponseCustomHeader(XmlLoader loader, FrameworkBehaviorParameters parameters);

        /// <summary>
        /// Extension channel method of a framework inspector at client send.
        /// </summary>
        /// <param name="writer">Writer to write custom header to.</param>
        /// <param name="parameters">Service behavior parameters.</param>
        /// <param name="messageContext">Context object as returned from <see cref="GetMessageContext" />.</param>
        void WriteRequestCustomHeader(XmlDictionaryWriter writer, FrameworkBehaviorParameters parameters, object messageContext);
    }
}
