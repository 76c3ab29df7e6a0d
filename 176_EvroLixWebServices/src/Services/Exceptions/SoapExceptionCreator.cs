/*
 * Wraps an exception in a SoapException whose detail element holds an Error node with
 * ErrorMessage, ErrorSource and ErrorStackTrace children, all in the given web service namespace.
 */
using System;
using System.Web;
using System.Xml;
using System.Web.Services.Protocols;

namespace EvroLix.WebServices.Services.Exceptions
{
    public class SoapExceptionCreator
    {
        private const string ERROR = "Error";        
        private const string ERROR_MESSAGE = "ErrorMessage";
        private const string ERROR_SOURCE = "ErrorSource";
        private const string ERROR_STACKTRACE = "ErrorStackTrace";

        public static SoapException Create(Exception ex, string uri, string webServiceNamespace)
        {
            XmlDocument doc = new XmlDocument();
            // The outer node takes the detail element name and namespace that SoapException itself
            // defines.
            XmlNode node = doc.CreateNode(XmlNodeType.Element, SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
            // The fault code is the exception's full type name, for example
            // System.ArgumentNullException, with no namespace.
            XmlQualifiedName codeName = new XmlQualifiedName(ex.GetType().ToString());

            XmlNode xmlExceptionNode = doc.CreateNode(XmlNodeType.Element, ERROR, webServiceNamespace);

            XmlNode xmlExceptionMsgNode = doc.CreateNode(XmlNodeType.Element, ERROR_MESSAGE, webServiceNamespace);
            xmlExceptionMsgNode.InnerText = ex.Message;

            XmlNode xmlExceptionSourceNode = doc.CreateNode(XmlNodeType.Element, ERROR_SOURCE, webServiceNamespace);
            xmlExceptionSourceNode.InnerText = ex.Source;

            XmlNode xmlExceptionStackTraceNode = doc.CreateNode(XmlNodeType.Element, ERROR_STACKTRACE, webServiceNamespace);
            xmlExceptionStackTraceNode.InnerText = ex.StackTrace;

            xmlExceptionNode.AppendChild(xmlExceptionMsgNode);
            xmlExceptionNode.AppendChild(xmlExceptionSourceNode);
            xmlExceptionNode.AppendChild(xmlExceptionStackTraceNode);

            node.AppendChild(xmlExceptionNode);

            // The message appears twice, as the fault message here and inside ErrorMessage in the
            // detail; uri becomes the fault actor.
            SoapException se = new SoapException(ex.Message, codeName, uri, node);

            return se;
        }
    }
}
